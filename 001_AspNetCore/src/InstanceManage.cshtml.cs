/*
 * Renders a task-instance list whose rows come from a JSON array written into the page, so the
 * jqGrid fills itself locally and makes no query request. ViewData also supplies iframeid and
 * appid as script variables. Row actions are page-level functions that take a task id and call the
 * Back, Designate, GoTo, ChangeStatus and Delete endpoints relative to the current URL, each with
 * the appid captured at render time. Back and Delete alert the server's reply and reload the page,
 * while the other three open RoadUI windows tied to the frame named by iframeid.
 */
namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    /// <summary>
    /// Ties the class to its view path and a SHA1 checksum of that view's source.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"9daef81da989968f573144b34d8d8f17bbd03002", @"/Areas/LorbeRiaCore/Views/FlowTask/InstanceManage.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowTask_InstanceManage : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page as one ordered run of literal text and inserted values with no await,
        /// which is why warning 1998 is disabled around it; the order of the writes is the order of
        /// the output.
        /// </summary>
        public override async Task ExecuteAsync()
        {
WriteLiteral("<form>\r\n    <table id=\"listtable\"></table>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var iframeid = \'");
 // Write HTML-encodes the value before it lands inside the single-quoted script string; a null
 // value writes nothing, leaving iframeid as an empty string.
 Write(ViewData["iframeid"]);
WriteLiteral("\';\r\n    var appid = \'");
 Write(ViewData["appid"]);
WriteLiteral("\';\r\n    var rows = ");
 // Html.Raw inserts the JSON unencoded so it becomes a JavaScript array literal; rowNum is later
 // set to rows.length, so every row shows on a single grid page.
 Write(Html.Raw(ViewData["json"]));
WriteLiteral(";\r\n    $(function ()\r\n    {\r\n        $(\"#listtable\").jqGrid({\r\n            datatype: \"local\",\r\n            colNames: [\'步骤名称\', \'发送人\', \'处理人\', \'接收时间\', \'完成时间\', \'状态\', \'处理意见\', \'备注\', \'\'],\r\n            colModel: [\r\n                { name: \'StepID\', index: \'StepID\' },\r\n                { name: \'SenderName\', index: \'SenderName\' },\r\n                { name: \'ReceiveName\', index: \'ReceiveName\' },\r\n                { name: \'ReceiveTime\', index: \'ReceiveTime\', width: 170 },\r\n                { name: \'CompletedTime1\', index: \'CompletedTime1\', width: 170 },\r\n                { name: \'Status\', index: \'Status\' },\r\n                { name: \'Comment\', index: \'Comment\' },\r\n                { name: \'Note\', index: \'Note\' },\r\n                { name: \'Opation\', index: \'Opation\', title: false, width: 270 }\r\n            ],\r\n            //rownumbers: true,//显示序号列\r\n            height: 420,\r\n            rowNum: rows.length,\r\n            width: $(window).width(),\r\n            data: rows\r\n        });\r\n    });\r\n    function back(taskid)\r\n    {\r\n        if (confirm(\"您");
WriteLiteral(@"真的要将该任务退回吗?""))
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
            width: 400, height: 200, title: ""改变任务状态"", openerid: iframeid, opener: parent, resize: false
        });
    }
    function del(taskid) {
        if (confirm(");
// Delete sends taskid and appid as a POST body rather than the query string Back uses; whatever
// the reply says, it is alerted and the page reloads.
WriteLiteral(@"""您真的要将该任务删除吗?"")) {
            $.ajax({
                url: ""Delete"", data: { ""taskid"": taskid, ""appid"": appid }, type: ""POST"", async: false, cache: false, success: function (txt) {
                    alert(txt);
                    window.location = window.location;
                }
            });
        }
    }
</script>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
