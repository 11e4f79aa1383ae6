/*
 * Renders the mobile to-do list under the mobile layout, with a title search box and infinite
 * scrolling that posts to the QueryWaitTask API one page at a time and appends a link for each
 * task. The pageNumber, loading and xhr variables in the script are shared between loadData and
 * query. loading keeps requests from overlapping, and query aborts any pending request and
 * restarts from page one.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"6c9cd146c53d22a8446cf1b651b8337c46de37d6", @"/Areas/LorbeRiaCore/Views/Mobile/WaitTask.cshtml")]
    public class Areas_LorbeRiaCore_Views_Mobile_WaitTask : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
#line 2 "E:\Shared\LorbeRia\Mvc\Areas\LorbeRiaCore\Views\Mobile\WaitTask.cshtml"
  
    // The layout reads ViewData["Title"], which is set in this same block before it renders.
    Layout = "~/Views/Shared/_LayoutMobile.cshtml";
    ViewData["Title"] = "待办事项";

#line default
#line hidden
            BeginContext(93, 3264, true);
            // The page loads once on ready, and the infinite event loads again whenever the user
            // scrolls near the bottom.
            WriteLiteral(@"<div class=""app_search"">
    <input class=""app_search_input"" id=""search_title"" style=""width:180px;margin-right:4px;"" placeholder=""输入标题关键字查询""><button class=""app_search_button"" type=""button"" onclick=""query(this);"">查询</button>
</div>

<div class=""weui-panel__hd"" style=""margin-top:40px;""><i class=""fa fa-reorder""></i><span style=""font-size:14px;"">待办事项</span><span style=""margin-left:4px;"">(共<span id=""tasktotal""></span>项)</span></div>
<div id=""waitdiv"">
   
</div>   

<div class=""weui-loadmore"">
    <i class=""weui-loading""></i>
    <span class=""weui-loadmore__tips"">正在加载</span>
</div>
<div class=""weui-loadmore weui-loadmore_line"" id=""nodata"" style=""display:none;"">
    <span class=""weui-loadmore__tips"">没有更多数据了</span>
</div>

<script type=""text/javascript"">
    $(function () {
        loadData();
        $(document.body).infinite().on(""infinite"", function () {
            loadData();
        });
    });
 
    var pageNumber = 1;
    var loading = false;//状态标记
    var xhr = null;
    function loadData() {
       ");
            // The early return on loading prevents a second scroll event from sending an
            // overlapping request. pageNumber++ sends the current page and then advances it, so
            // the first call sends 1 and the next sends 2. When the response is null or has no
            // rows, "no data" is shown and scrolling is detached. loading stays true in that case,
            // so later calls return early.
            WriteLiteral(@" if (loading) return;
        $("".weui-loadmore"").show();
        $(""#nodata"").hide();
        loading = true;
        xhr = $.ajax({
            url: ""../Api/Mobile/QueryWaitTask"", async: true, type: ""post"", data: { ""title"": $(""#search_title"").val(), ""pagenumber"": pageNumber++ }, dataType: ""json"", success: function (json) {
                if (json) $(""#tasktotal"").html(json.total);
                if (!json || json.data.length == 0) {
                    $("".weui-loadmore"").hide();
                    $(""#nodata"").show();
                    $(document.body).destroyInfinite();
                    return;
                }
                var html = '';
                for (var i = 0; i < json.data.length; i++) {
                    var j = json.data[i];
                    var address = ""/LorbeRiaCore/FlowRun/Index?ismobile=1&flowid="" + j[""FlowId""]
                    + ""&stepid="" + j[""StepId""] + ""&instanceid="" + j[""InstanceId""] + ""&taskid="" + j[""Id""] + ""&groupid="" + j[""GroupId""];
           ");
            // Each link carries FlowId, StepId, InstanceId, Id as taskid, and GroupId into
            // FlowRun. Title, ReceiveTime and SenderName are escaped through jQuery text() before
            // they are inserted. A hasnext of 0 ends paging in the same way as an empty page. Only
            // when more pages remain is loading reset to allow the next scroll. On an "abort"
            // error the handler returns immediately, so the cancelled request does not hide the
            // indicator that query's fresh load has shown.
            WriteLiteral(@"         html += '<a class=""weui-cell weui-cell_access"" href=""' + address + '"">';
                    html += '<div class=""weui-cell__bd"">';
                    html += '<p>' + $(""<div>"").text(j[""Title""]).html() + '</p><p class=""list_date""><span style=""margin-right:12px;"">接收时间：' + $(""<div>"").text(j[""ReceiveTime""]).html() + '</span><span>发送人：' + $(""<div>"").text(j[""SenderName""]).html() + '</span></p>';
                    html += '</div>';
                    html += '<div class=""weui-cell__ft"">';
                    html += '</div>';
                    html += '</a>';
                }
                $(""#waitdiv"").append(html);
                $("".weui-loadmore"").hide();
                if (json.hasnext == 0) {
                    $(""#nodata"").show();
                    $(document.body).destroyInfinite();
                    return;
                }
                loading = false;
            }, error: function (x, status) {
                if (status == ""abort"") return;
                $("".weui-loadmore"").hide();
                loading = false;
            }
        });
    }
    //点查询按钮
    function query(but)
    {
        if (xhr) xhr.abort();
        pageNumber = 1;
        loading = false;
        $(but).prop(""disabled"", true);
        $(""#waitdiv"").h");
            // query clears the list and reloads from page 1. It then re-enables the button at
            // once, because loadData returns before the response arrives. Finally it removes the
            // old infinite handler before binding a new one, so a single scroll does not trigger
            // loadData twice.
            WriteLiteral("tml(\"\");\r\n        loadData();\r\n        $(but).prop(\"disabled\", false);\r\n        $(document.body).destroyInfinite();\r\n        $(document.body).off(\"infinite\").infinite().on(\"infinite\", function () {\r\n            loadData();\r\n        });\r\n    }\r\n</script>");
            EndContext();
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
