/*
 * Renders a read-only grid of flow steps. The page writes an empty #listtable element and a script
 * that embeds the rows from ViewData["json"] and a mobile flag from ViewData["ismobile"], then
 * builds a jqGrid over that local data with one column per row field. Because the script text is
 * assembled in template order, it only parses when the JSON lands between "var rows = " and the
 * following semicolon. A detail function in the same script opens a popup for one flow and group.
 */
namespace AspNetCore
{
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Hosting;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using System.Threading.Tasks;
    [RazorSourceChecksum("SHA1", "d365cbbc0af8af14c50b8102fd40ba573a037597", "/Areas/LorbeRiaCore/Views/FlowTask/DetailSubFlow.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowTask_DetailSubFlow : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        public override async Task ExecuteAsync()
        {
            // Each BeginContext/EndContext pair brackets one write with its offset and length in
            // the .cshtml source, plus a flag that is true for literal text.
            BeginContext(0, 80, true);
            WriteLiteral("<table id=\"listtable\"></table>\r\n<script type=\"text/javascript\">\r\n    var rows = ");
            EndContext();
            BeginContext(81, 26, false);
            // Html.Raw writes the value without HTML encoding, so it must already be a JavaScript
            // array literal, since the grid reads rows.length and uses rows as its data.
            Write(Html.Raw(ViewData["json"]));
            EndContext();
            BeginContext(107, 31, true);
            WriteLiteral(";\r\n    var ismobile = \"1\" === \"");
            EndContext();
            BeginContext(139, 20, false);
            // Written HTML-encoded inside the quotes, so ismobile is true only when the value
            // renders as exactly 1, giving a grid 320 high and 800 wide; any other value gives 440
            // high and the window's width.
            Write(ViewData["ismobile"]);
            EndContext();
            BeginContext(159, 1310, true);
            WriteLiteral(@""";
    $(function ()
    {
        $(""#listtable"").jqGrid({
            datatype: ""local"",
            colNames: ['流程名称', '步骤名称', '发送人', '接收时间', '处理人', '完成时间', '状态', ''],
            colModel: [
                { name: 'FlowName', index: 'FlowName' },
                { name: 'StepName', index: 'StepName' },
                { name: 'SenderName', index: 'SenderName', align: ""left"" },
                { name: 'SenderTime', index: 'SenderTime', width:200, align: ""left"" },
                { name: 'ReceiveName', index: 'ReceiveName', align: ""left"" },
                { name: 'CompletedTime1', index: 'CompletedTime1', width:200, align: ""left"" },
                { name: 'StatusTitle', index: 'StatusTitle', align: ""left"" },
                { name: 'Show', index: 'Show', align: ""left"" }
            ],
            //rownumbers: true,//显示序号列
            height: ismobile ? 320 :440,
            rowNum: rows.length,
            width: ismobile ? 800 : $(window).width(),
            data: rows
        });
    });");
            // detail(5, 7) opens '/LorbeRiaCore/FlowTask/Detail?flowid=5&groupid=7' in a 1000 by
            // 550 window with the parent frame as its opener.
            WriteLiteral(@"
    function detail(flowId, groupId)
    {
        new RoadUI.Window().open({
            title: '查看处理过程',
            url: '/LorbeRiaCore/FlowTask/Detail?flowid=' + flowId + '&groupid=' + groupId, width: 1000, height: 550, opener: parent
        });
    }
</script>
");
            EndContext();
        }
        #pragma warning restore 1998
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
