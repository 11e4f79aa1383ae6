#pragma checksum "C:\Users\LorbeRia\Documents\GitHub\LorbeRia\LorbeRiaWeb\Areas\LorbeRiaCore\Views\FlowTask\Wait.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "0291e235e5823df4bd1624745c674807a2388d2b"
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

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"0291e235e5823df4bd1624745c674807a2388d2b", @"/Areas/LorbeRiaCore/Views/FlowTask/Wait.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowTask_Wait : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<object>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 26, true);
            WriteLiteral("<form method=\"post\">\r\n    ");
            EndContext();
            BeginContext(27, 23, false);
#line 2 "C:\Users\LorbeRia\Documents\GitHub\LorbeRia\LorbeRiaWeb\Areas\LorbeRiaCore\Views\FlowTask\Wait.cshtml"
Write(Html.AntiForgeryToken());

#line default
#line hidden
            EndContext();
            BeginContext(50, 267, true);
            WriteLiteral(@"
    <div class=""querybar"">
        <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"">
            <tr>
                <td>
                    流程：<select class=""myselect2"" id=""FlowID"" name=""FlowID"" style=""width:210px;""><option value="""">全部</option>");
            EndContext();
            BeginContext(318, 33, false);
#line 9 "C:\Users\LorbeRia\Documents\GitHub\LorbeRia\LorbeRiaWeb\Areas\LorbeRiaCore\Views\FlowTask\Wait.cshtml"
                                                                                                                   Write(Html.Raw(ViewData["flowOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(351, 784, true);
            WriteLiteral(@"</select>
                    标题：<input type=""text"" class=""mytext"" id=""Title"" name=""Title"" value="""" style=""width:200px;"" />
                    接收时间：<input type=""text"" class=""mycalendar"" style=""width:90px;"" value="""" name=""Date1"" id=""Date1"" /> 至 <input type=""text"" value="""" style=""width:90px;"" class=""mycalendar"" name=""Date2"" id=""Date2"" />
                    <input type=""button"" name=""Search"" onclick=""query(null, 1);"" value=""&nbsp;查&nbsp;&nbsp;询&nbsp;"" class=""mybutton"" />
                </td>
            </tr>
        </table>
    </div>
    <table id=""listtable""></table>
    <div class=""buttondiv""></div>
</form>
<script type=""text/javascript"">
    var currentPage, currentNumber;
    $(function () {
        $(""#listtable"").jqGrid({
            url: ""QueryWait?");
            EndContext();
            BeginContext(1136, 27, false);
#line 25 "C:\Users\LorbeRia\Documents\GitHub\LorbeRia\LorbeRiaWeb\Areas\LorbeRiaCore\Views\FlowTask\Wait.cshtml"
                            Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(global::System.Convert.ToString(ViewData["query"]))));

#line default
#line hidden
            EndContext();
            BeginContext(1163, 2252, true);
            WriteLiteral(@""",
            mtype: 'POST',
            datatype: ""json"",
            colNames: ['标题', '流程', '步骤', '发送人', '接收时间', '状态', '备注', ''],
            colModel: [
                { name: 'Title', index: 'Title' },
                { name: 'FlowName', index: 'FlowID', align: ""left"", width: 80 },
                { name: 'StepName', index: 'StepID', align: ""left"", width: 70 },
                { name: 'SenderName', index: 'SenderName', align: ""left"", width: 50 },
                { name: 'ReceiveTime', index: 'ReceiveTime', align: ""left"", width: 100 },
                { name: 'StatusTitle', index: 'CompletedTime', align: ""left"", width: 50 },
                { name: 'Note', index: 'Note', sortable: false, align: ""left"", width: 80 },
                { name: 'Opation', index: '', sortable: false, title: false, align: ""left"", width: 110 }
            ],
            sortname: ""ReceiveTime"",
            sortorder: ""DESC"",
            height: '100%',
            width: $(window).width(),
            loadComple");
            WriteLiteral(@"te: function () {
                var gridObj = $(""#listtable"");
                var records = gridObj.getGridParam(""userData"");
                currentPage = records.pagesize;
                currentNumber = records.pagenumber;
                $("".buttondiv"").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, ""query""));
            }
        });

    });
    $(window).resize(function () {
        $(""#listtable"").setGridWidth($(window).width());
    });
    function query(size, number) {
        var data = {
            title: $(""#Title"").val(), flowid: $(""#FlowID"").val(),
            sender: $(""#SenderID"").val(), date1: $(""#Date1"").val(), date2: $(""#Date2"").val(),
            pagesize: size || currentPage, pagenumber: number || currentNumber
        };
        $(""#listtable"").setGridParam({postData: data}).trigger(""reloadGrid"");
    }
    function openTask(url, title, id, openModel, width, height) {
        top.openApp(url, openModel, title, ""tab_"" + id, wid");
            WriteLiteral("th, height, false);\r\n    }\r\n    function detail(flowid, groupid, taskid) {\r\n        new RoadUI.Window().open({\r\n            url: \'Detail?flowid=\' + flowid + \"&groupid=\" + groupid + \"&taskid=\" + taskid + \'");
            EndContext();
            BeginContext(3416, 27, false);
#line 32 "C:\Users\LorbeRia\Documents\GitHub\LorbeRia\LorbeRiaWeb\Areas\LorbeRiaCore\Views\FlowTask\Wait.cshtml"
                                                                                                                                   Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(global::System.Convert.ToString(ViewData["query"]))));

#line default
#line hidden
            EndContext();
            BeginContext(3443, 685, true);
            WriteLiteral(@"',
            width: 1024, height: 510, title: ""查看流程处理过程"", opener: window
        });
    }
    function delTask(flowid, groupid, taskid) {
        if (!confirm('您真的要作废吗?')) {
            return false;
        }
        $.ajax({
            url: ""DeleteTask?deltaskid="" + taskid,
            type: ""post"",
            cache: false,
            data: { ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val() },
            success: function (txt) {
                alert(txt);
                if (txt.indexOf('成功') >= 0) {
                    query(currentPage, currentNumber);
                }
            }
        });
    }
</script>");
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
