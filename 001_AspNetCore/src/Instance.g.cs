#pragma warning disable 1591

namespace AspNetCore
{
    #line 1 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 2 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 3 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 4 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
    using System.Threading.Tasks;

#line default
#line hidden
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"42303937e468dfaa69531ccb25f818d2b4902dac", @"/Areas/LorbeRiaCore/Views/FlowTask/Instance.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowTask_Instance : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("<form method=\"post\">\r\n    <div class=\"querybar\">\r\n        <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"100%\">\r\n            <tr>\r\n                <td>\r\n                    流程：<select class=\"myselect2\" style=\"width:210px;\" id=\"FlowID\" name=\"FlowID\"><option");
            BeginWriteAttribute("value", " value=\"", 266, "\"", 274, 0);
            EndWriteAttribute();
            WriteLiteral(">全部</option>");
#nullable restore
#line 12 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowTask\Instance.cshtml"
                                                                                   Write(Html.Raw(ViewData["flowOptions"]));

#line default
#line hidden
#nullable disable
            WriteLiteral("</select>\r\n                    标题：<input type=\"text\" class=\"mytext\" id=\"Title\" style=\"width:190px;\" name=\"Title\"");
            BeginWriteAttribute("value", " value=\"", 433, "\"", 441, 0);
            EndWriteAttribute();
            WriteLiteral(" />\r\n                    接收人：<input type=\"text\" style=\"width:100px;\" class=\"mymember\" id=\"ReceiveID\" unit=\"0\" dept=\"0\" station=\"0\" user=\"1\" group=\"0\" more=\"0\" name=\"ReceiveID\"");
            BeginWriteAttribute("value", " value=\"", 617, "\"", 625, 0);
            EndWriteAttribute();
            WriteLiteral(" />\r\n                    发送时间：<input type=\"text\" class=\"mycalendar\"");
            BeginWriteAttribute("value", " value=\"", 693, "\"", 701, 0);
            EndWriteAttribute();
            WriteLiteral(" style=\"width:80px;\" name=\"Date1\" id=\"Date1\" /> 至 <input type=\"text\" style=\"width:80px;\"");
            BeginWriteAttribute("value", " value=\"", 790, "\"", 798, 0);
            EndWriteAttribute();
            WriteLiteral(" class=\"mycalendar\" name=\"Date2\" id=\"Date2\" />\r\n                    <input type=\"button\" name=\"Search\" value=\"&nbsp;&nbsp;查询&nbsp;&nbsp;\" class=\"mybutton\" onclick=\"query(null, 1);\" />\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n    <table id=\"listtable\"></table>\r\n    <div class=\"buttondiv\"></div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var appid = \"");
#nullable restore
#line 25 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowTask\Instance.cshtml"
            Write(ViewData["appid"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n    var curPageSize, curPageNumber;\r\n    $(function () {\r\n        $(\"#listtable\").jqGrid({\r\n            url: \"QueryInstance?");
#nullable restore
#line 28 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowTask\Instance.cshtml"
                           Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(global::System.Convert.ToString(ViewData["query"]))));

#line default
#line hidden
#nullable disable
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
            WriteLiteral(@"     loadComplete: function () {
                var gridObj = $(""#listtable"");
                var records = gridObj.getGridParam(""userData"");
                curPageSize = records.pagesize;
                curPageNumber = records.pagenumber;
                $("".buttondiv"").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, ""query""));
                gridObj.setGridWidth($(window).width());
            }
        });
    });
    $(window).resize(function () {
        $(""#listtable"").setGridWidth($(window).width());
    });
    function query(size, number) {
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
    }
  ");
            WriteLiteral(@"  function openTask(url, title, id) {
        try {
            top.openApp(url, 0, title, id, 0, 0, false);
        } catch (e) {
            window.location = url;
        }
    }
    function manage(flowid, groupid) {
        new RoadUI.Window().open({
            url: '/LorbeRiaCore/FlowTask/InstanceManage?flowid=' + flowid + ""&groupid="" + groupid + '&appid=' + appid,
            width: 1100, height: 500, title: ""管理流程实例"", opener: window
        });
    }
    function delete1(flowid, groupid) {
        if (confirm(""您真的要删除该流程实例吗?"")) {
            $.ajax({
                url: ""DeleteInstance?flowid="" + flowid + ""&groupid="" + groupid + ""&appid="" + appid,
                async: false,
                cache: false,
                success: function (txt) {
                    alert(txt);
                    query(curPageSize, curPageNumber);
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
