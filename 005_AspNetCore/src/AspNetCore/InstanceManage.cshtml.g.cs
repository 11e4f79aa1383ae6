#pragma checksum "C:\Users\LorbeRia\Documents\GitHub\LorbeRia\LorbeRiaWeb\Areas\LorbeRiaCore\Views\FlowTask\InstanceManage.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "fd3bcfd80ea4ebaa63293e54731827aa58099941"
namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #line 1 "C:\Users\LorbeRia\Documents\GitHub\LorbeRia\LorbeRiaWeb\Areas\LorbeRiaCore\Views\Shared\_ViewImports.cshtml"
    using LorbeRia.Model;

    #line default
    #line hidden
    using Microsoft.AspNetCore.Mvc.Razor;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"fd3bcfd80ea4ebaa63293e54731827aa58099941", @"/Areas/LorbeRiaCore/Views/FlowTask/InstanceManage.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowTask_InstanceManage : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<object>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 106, true);
            WriteLiteral("<form>\r\n    <table id=\"listtable\"></table>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var iframeid = \'");
            EndContext();
            BeginContext(107, 20, false);
#line 6 "C:\Users\LorbeRia\Documents\GitHub\LorbeRia\LorbeRiaWeb\Areas\LorbeRiaCore\Views\FlowTask\InstanceManage.cshtml"
              Write(ViewData["iframeid"]);

#line default
#line hidden
            EndContext();
            BeginContext(127, 21, true);
            WriteLiteral("\';\r\n    var appid = \'");
            EndContext();
            BeginContext(149, 17, false);
#line 7 "C:\Users\LorbeRia\Documents\GitHub\LorbeRia\LorbeRiaWeb\Areas\LorbeRiaCore\Views\FlowTask\InstanceManage.cshtml"
             Write(ViewData["appid"]);

#line default
#line hidden
            EndContext();
            BeginContext(166, 19, true);
            WriteLiteral("\';\r\n    var rows = ");
            EndContext();
            BeginContext(186, 26, false);
#line 8 "C:\Users\LorbeRia\Documents\GitHub\LorbeRia\LorbeRiaWeb\Areas\LorbeRiaCore\Views\FlowTask\InstanceManage.cshtml"
               Write(Html.Raw(ViewData["json"]));

#line default
#line hidden
            EndContext();
            BeginContext(212, 2144, true);
            WriteLiteral(@";
    $(function ()
    {
        $(""#listtable"").jqGrid({
            datatype: ""local"",
            colNames: ['步骤名称', '发送人', '处理人', '接收时间', '完成时间', '状态', '处理意见', '备注', ''],
            colModel: [
                { name: 'StepID', index: 'StepID' },
                { name: 'SenderName', index: 'SenderName' },
                { name: 'ReceiveName', index: 'ReceiveName' },
                { name: 'ReceiveTime', index: 'ReceiveTime', width: 170 },
                { name: 'CompletedTime1', index: 'CompletedTime1', width: 170 },
                { name: 'Status', index: 'Status' },
                { name: 'Comment', index: 'Comment' },
                { name: 'Note', index: 'Note' },
                { name: 'Opation', index: 'Opation', title: false, width: 190 }
            ],
            //rownumbers: true,//显示序号列
            height: 430,
            rowNum: rows.length,
            width: $(window).width(),
            data: rows
        });
    });
    function back(taskid)
    {
   ");
            WriteLiteral(@"     if (confirm(""您真的要将该任务退回吗?""))
        {
            $.ajax({
                url: ""Back?taskid="" + taskid + ""&appid="" + appid, async: false, cache: false, success: function (txt)
                {
                    alert(txt);
                    window.location = window.location;
                }
            });
        }
    }
    function designate(taskid)
    {
        new RoadUI.Window().open({
            url: 'Designate?taskid=' + taskid + ""&appid="" + appid,
            width: 500, height: 200, title: ""任务指派"", openerid: iframeid
        });
    }
    function goTo(taskid)
    {
        new RoadUI.Window().open({
            url: 'GoTo?taskid=' + taskid + ""&appid="" + appid,
            width: 600, height: 400, title: ""跳转任务"", openerid: iframeid, opener: parent, resize: false
        });
    }
    function cngStatus(taskid)
    {
        new RoadUI.Window().open({
            url: 'ChangeStatus?taskid=' + taskid + ""&appid="" + appid,
            width: 400, height: 200, t");
            WriteLiteral("itle: \"改变任务状态\", openerid: iframeid, opener: parent, resize: false\r\n        });\r\n    }\r\n</script>");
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<object> Html { get; private set; }
    }
}
#pragma warning restore 1591
