#pragma checksum "C:\Users\LorbeRia\Documents\GitHub\LorbeRia\LorbeRiaWeb\Areas\LorbeRiaCore\Views\FlowTask\Instance.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "734e8a3fb9d6832968e80cd230d35f6b237a0a10"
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

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"734e8a3fb9d6832968e80cd230d35f6b237a0a10", @"/Areas/LorbeRiaCore/Views/FlowTask/Instance.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowTask_Instance : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<object>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 26, true);
            WriteLiteral("<form method=\"post\">\r\n    ");
            EndContext();
            BeginContext(27, 23, false);
#line 2 "C:\Users\LorbeRia\Documents\GitHub\LorbeRia\LorbeRiaWeb\Areas\LorbeRiaCore\Views\FlowTask\Instance.cshtml"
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
                    流程：<select class=""myselect2"" style=""width:210px;"" id=""FlowID"" name=""FlowID""><option value="""">全部</option>");
            EndContext();
            BeginContext(318, 33, false);
#line 9 "C:\Users\LorbeRia\Documents\GitHub\LorbeRia\LorbeRiaWeb\Areas\LorbeRiaCore\Views\FlowTask\Instance.cshtml"
                                                                                                                                                   Write(Html.Raw(ViewData["flowOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(351, 865, true);
            WriteLiteral(@"</select>
                    标题：<input type=""text"" class=""mytext"" id=""Title"" style=""width:190px;"" name=""Title"" value="""" />
                    接收人：<input type=""text"" style=""width:100px;"" class=""mymember"" id=""ReceiveID"" unit=""0"" dept=""0"" station=""0"" user=""1"" group=""0"" more=""0"" name=""ReceiveID"" value="""" />
                    发送时间：<input type=""text"" class=""mycalendar"" value="""" style=""width:80px;"" name=""Date1"" id=""Date1"" /> 至 <input type=""text"" style=""width:80px;"" value="""" class=""mycalendar"" name=""Date2"" id=""Date2"" />
                    <input type=""button"" name=""Search"" value=""&nbsp;&nbsp;查询&nbsp;&nbsp;"" class=""mybutton"" onclick=""query(null, 1);"" />
                </td>
            </tr>
        </table>
    </div>
    <table id=""listtable""></table>
    <div class=""buttondiv""></div>
</form>
<script type=""text/javascript"">
    var appid = """);
            EndContext();
            BeginContext(1217, 17, false);
#line 20 "C:\Users\LorbeRia\Documents\GitHub\LorbeRia\LorbeRiaWeb\Areas\LorbeRiaCore\Views\FlowTask\Instance.cshtml"
             Write(ViewData["appid"]);

#line default
#line hidden
            EndContext();
            BeginContext(1234, 133, true);
            WriteLiteral("\";\r\n    var curPageSize, curPageNumber;\r\n    $(function ()\r\n    {\r\n        $(\"#listtable\").jqGrid({\r\n            url: \"QueryInstance?");
            EndContext();
            BeginContext(1368, 27, false);
#line 25 "C:\Users\LorbeRia\Documents\GitHub\LorbeRia\LorbeRiaWeb\Areas\LorbeRiaCore\Views\FlowTask\Instance.cshtml"
                            Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(global::System.Convert.ToString(ViewData["query"]))));

#line default
#line hidden
            EndContext();
            BeginContext(1395, 2942, true);
            WriteLiteral(@""",
            postData: {
                ""appid"": appid
            },
            mtype: 'post',
            datatype: ""json"",
            colNames: ['标题', '所属流程', '所在步骤', '接收人', '接收时间', '当前状态', ''],
            colModel: [
                { name: 'Title', index: 'Title', sortable: false },
                { name: 'FlowName', index: 'FlowID', sortable: false, align: ""left"" },
                { name: 'StepName', index: 'StepID', sortable: false, align: ""left"" },
                { name: 'ReceiveName', index: 'ReceiveName', sortable: false, align: ""left"", width: 50 },
                { name: 'ReceiveTime', index: 'SenderTime', sortable: false, align: ""left"", width: 110 },
                { name: 'StatusTitle', index: 'Status', sortable: false, align: ""left"", width: 50 },
                { name: 'Opation', index: '', sortable: false, title: false, align: ""left"", width: 100 }
            ],
            sortname: ""ReceiveTime"",
            sortorder: ""desc"",
            height: '100%',
       ");
            WriteLiteral(@"     width: $(window).width(),
            loadComplete: function ()
            {
                var gridObj = $(""#listtable"");
                var records = gridObj.getGridParam(""userData"");
                curPageSize = records.pagesize;
                curPageNumber = records.pagenumber;
                $("".buttondiv"").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, ""query""));
            }
        });
    });
    $(window).resize(function ()
    {
        $(""#listtable"").setGridWidth($(window).width());
    });
    function query(size, number)
    {
        var data = {
            Title: $(""#Title"").val(),
            FlowID: $(""#FlowID"").val(),
            ReceiveID: $(""#ReceiveID"").val(),
            Date1: $(""#Date1"").val(),
            Date2: $(""#Date2"").val(),
            appid: appid,
            pagesize: size,
            pagenumber: number
        };
        $(""#listtable"").setGridParam({ postData: data }).trigger(""reloadGrid"");
    }");
            WriteLiteral(@"
    function openTask(url, title, id)
    {
        top.openApp(url, 0, title, id, 0, 0, false);
    }
    function manage(flowid, groupid)
    {
        new RoadUI.Window().open({
            url: '/LorbeRiaCore/FlowTask/InstanceManage?flowid=' + flowid + ""&groupid="" + groupid + '&appid=' + appid,
            width: 1100, height: 500, title: ""管理流程实例"", opener: window
        });
    }
    function delete1(flowid, groupid)
    {
        if (confirm(""您真的要删除该流程实例吗?""))
        {
            $.ajax({
                url: ""DeleteInstance?flowid="" + flowid + ""&groupid="" + groupid + ""&appid="" + appid,
                async: false,
                cache: false,
                success: function (txt)
                {
                    alert(txt);
                    query(curPageSize, curPageNumber);
                }
            });
        }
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
