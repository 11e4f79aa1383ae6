namespace AspNetCore
{
    #pragma warning disable 1591

    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a601c9f6e6a217f8d4f2fb11bc1e98b06735144b", @"/Areas/LorbeRiaCore/Views/Vote/Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_Vote_Index : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral(@"<form method=""post"" id=""form1"">
    <div class=""querybar"">
        <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"">
            <tr>
                <td>
                    主题：<input type=""text"" class=""mytext"" id=""Topic"" name=""Topic""");
            BeginWriteAttribute("value", " value=\"", 254, "\"", 262, 0);
            EndWriteAttribute();
            WriteLiteral(@" style=""width:200px"" />
                    创建时间：<input type=""text"" class=""mycalendar"" id=""Date1"" name=""Date1"" style=""width:90px;""");
            BeginWriteAttribute("value", " value=\"", 394, "\"", 402, 0);
            EndWriteAttribute();
            WriteLiteral(@" /> 至 <input type=""text"" class=""mycalendar"" id=""Date2"" name=""Date2"" style=""width:90px;""");
            BeginWriteAttribute("value", " value=\"", 490, "\"", 498, 0);
            EndWriteAttribute();
            WriteLiteral(@" />
                    <input type=""button"" name=""Search"" onclick=""query();"" value=""&nbsp;&nbsp;查&nbsp;询&nbsp;&nbsp;"" class=""mybutton"" />
                    <input type=""button"" onclick=""edit();"" value=""添加问卷"" class=""mybutton"" />
                    <input type=""button"" onclick=""del(this);"" value=""删除所选"" class=""mybutton"" />
                </td>
            </tr>
        </table>
    </div>
    <input type=""hidden"" name=""checkbox_app"" id=""checkbox_app""");
            BeginWriteAttribute("value", " value=\"", 963, "\"", 971, 0);
            EndWriteAttribute();
            WriteLiteral(@" />
    <table id=""listtable""></table>
    <div class=""buttondiv""></div>
</form>
<script type=""text/javascript"">
    var dialog = new RoadUI.Window();
    var curPageSize;
    var curPageNumber;
    $(function ()
    {
        $(""#listtable"").jqGrid({
            url: ""Query?");
#line 21 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\Index.cshtml"
                 Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? string.Empty)));

#line default
#line hidden
            WriteLiteral(@""",
            postData: { },
            mtype: 'POST',
            datatype: ""json"",
            colNames: ['主题', '创建时间', '参与人员', '结束时间', '状态','操作'],
            colModel: [
                { name: 'Topic', index: 'Topic' },
                { name: 'CreateTime', index: 'CreateTime', align: ""left"" },
                { name: 'PartakeUsers', index: 'PartakeUsers', align: ""left"" },
                { name: 'EndTime', index: 'EndTime', align: ""left"" },
                { name: 'Status', index: 'Status', align: ""left"", width:80 },
                { name: 'Opation', index: '', sortable: false, title: false, align: ""left"", width: 120 }
            ],
            sortname: ""CreateTime"",
            sortorder: ""DESC"",
            height: '100%',
            multiselect: true,
            loadComplete: function ()
            {
                var gridObj = $(""#listtable"");
                var records = gridObj.getGridParam(""userData"");
                curPageSize = records.pagesize;
                curPageNumber = records.pagenumber;
                $(""");
            WriteLiteral(".buttondiv\").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, \"query\"));\r\n                gridObj.setGridWidth($(window).width());\r\n            }\r\n        });\r\n    });\r\n    $(window).resize(function () {\r\n        $(\"#listtable\").setGridWidth($(window).width());\r\n    });\r\n    function query(size, number) {\r\n        var data = {\r\n            Topic: $(\"#Topic\").val(), Date1: $(\"#Date1\").val(), Date2: $(\"#Date2\").val(),\r\n            pagesize: size, pagenumber: number\r\n        };\r\n        $(\"#listtable\").setGridParam({ postData: data }).trigger(\"reloadGrid\");\r\n    }\r\n    function edit(id)\r\n    {\r\n        dialog.open({title: (id ? \"编辑\" : \"添加\") + \"问卷\", width: 700, height: 360, url: \'Edit?pagesize=\' + curPageSize + \"&pagenumber=\" + curPageNumber + \'&id=\' + (id || \"\") + \'&");
#line 55 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\Index.cshtml"
                                                                                                                                                 Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? string.Empty)));

#line default
#line hidden
            WriteLiteral(@"' });
    }
    function editOption(id) {
        dialog.open({title: ""选题管理"", width: 800, height: 500, url: 'EditItem?pagesize=' + curPageSize + ""&pagenumber="" + curPageNumber + '&id=' + (id || """") + '&");
#line 58 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\Index.cshtml"
                                                                                                                                                                                                                       Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? string.Empty)));

#line default
#line hidden
            WriteLiteral(@"' });
    }
    function publish(id, status, a)
    {
        if (!confirm('您确认要' + (status == 1 ? ""发布"" : ""取消发布"") + ""吗?"")) {
            return;
        }
        $.ajax({
            url: ""Publish?"" + """);
#line 66 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\Index.cshtml"
                           Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? string.Empty)));

#line default
#line hidden
            WriteLiteral(@""" + ""&pagesize="" + curPageSize + ""&pagenumber="" + curPageNumber,
            data: { ""id"": id || """", ""status"": status },
            type: ""post"",
            success: function (txt)
            {
                alert(txt);
                if (txt.indexOf(""成功"") >= 0) {
                    query(curPageSize, curPageNumber);
                }
            }
        });
        return true;
    }

    function del(but)
    {
        var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length==0)
        {
            alert(""您没有选择要删除的问卷!"");
            return false;
        }
        if (!confirm('您真的要删除所选问卷及其相关数据吗?'))
        {
            return false;
        }
        $(but).prop(""disabled"", true);
        $.ajax({
            url: ""Delete?"" + """);
#line 96 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\Index.cshtml"
                          Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? string.Empty)));

#line default
#line hidden
            WriteLiteral(@""" + ""&pagesize="" + curPageSize + ""&pagenumber="" + curPageNumber,
            data: { ""ids"": rowIds.join("","") },
            type: ""post"",
            success: function (txt)
            {
                alert(txt);
                $(but).prop(""disabled"", false);
                query(curPageSize, curPageNumber);
            }
        });
        return true;
    }
</script>");
        }
        #pragma warning restore 1998
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
