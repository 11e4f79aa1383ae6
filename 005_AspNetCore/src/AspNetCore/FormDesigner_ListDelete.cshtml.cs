/*
 * Renders a second form list, filled from QueryDeleteList, with a name filter and one action
 * button that posts the selected ids to Delete with thoroughdelete set to 1. A reply function
 * posts a single id to Reply after a confirmation. As on the main list, appId, iframeId, openerId
 * and query come from ViewData and are spliced into the script between fixed text chunks.
 * loadComplete caches paging in currentSize and currnetNumber, and both posts reload the grid with
 * those values. Both posts also read the anti-forgery token written at the top of the form.
 */
namespace AspNetCore
{
    #line hidden
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Microsoft.AspNetCore.Mvc.ViewComponents;
#line 1 "/Areas/LorbeRiaCore/Views/_ViewImports.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"d90615b5628aa3d25f3641d8d8796890149d4b7b", @"/Areas/LorbeRiaCore/Views/FormDesigner/ListDelete.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesigner_ListDelete : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Emits the chunks in a fixed order; each literal only completes a script statement
        /// together with the dynamic write that follows it.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 26, true);
            WriteLiteral("<form method=\"post\">\r\n    ");
            EndContext();
            BeginContext(27, 23, false);
#line 3 "/Areas/LorbeRiaCore/Views/FormDesigner/ListDelete.cshtml"
// The hidden token input written here is read by name in both reply and delform.
Write(Html.AntiForgeryToken());

#line default
#line hidden
            EndContext();
            BeginContext(50, 633, true);
            WriteLiteral(@"
    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""99%"" align=""center"">
        <tr>
            <td align=""left"" height=""35"">
                名称：<input type=""text"" class=""mytext"" style=""width:220px;"" id=""form_name"" value="""" name=""form_name"" />
                <input type=""button"" class=""mybutton"" onclick=""query(null, 1);"" value="" 查 询 "" />
                <input type=""button"" class=""mybutton"" onclick=""delform(this);"" value=""彻底删除"" />
            </td>
        </tr>
    </table>
    <table id=""listtable""></table>
    <div class=""buttondiv""></div>
</form>
<script type=""text/javascript"">
    var appid = '");
            EndContext();
            BeginContext(684, 17, false);
#line 20 "/Areas/LorbeRiaCore/Views/FormDesigner/ListDelete.cshtml"
  Write(ViewData["appId"]);

#line default
#line hidden
            EndContext();
            BeginContext(701, 24, true);
            WriteLiteral("\';\r\n    var iframeid = \'");
            EndContext();
            BeginContext(726, 20, false);
#line 21 "/Areas/LorbeRiaCore/Views/FormDesigner/ListDelete.cshtml"
  Write(ViewData["iframeId"]);

#line default
#line hidden
            EndContext();
            BeginContext(746, 22, true);
            WriteLiteral("\';\r\n    var typeid = \'");
            EndContext();
            BeginContext(769, 20, false);
#line 22 "/Areas/LorbeRiaCore/Views/FormDesigner/ListDelete.cshtml"
  // openerId becomes the script's typeid, sent with every grid and filter request.
  Write(ViewData["openerId"]);

#line default
#line hidden
            EndContext();
            BeginContext(789, 135, true);
            WriteLiteral("\';\r\n    var currentSize, currnetNumber;\r\n    $(function ()\r\n    {\r\n        $(\"#listtable\").jqGrid({\r\n            url: \"QueryDeleteList?");
            EndContext();
            BeginContext(926, 27, false);
#line 26 "/Areas/LorbeRiaCore/Views/FormDesigner/ListDelete.cshtml"
                   Write(Html.Raw(EncodeJsString(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(954, 1804, true);
            // multiselect supplies the selection delform reads through selarrrow. loadComplete
            // expects userData with total, pagesize and pagenumber to build the pager, which calls
            // back into query.
            WriteLiteral(@""",
            postData: {
                appid: appid,
                typeid: typeid
            },
            mtype: 'post',
            datatype: ""json"",
            colNames: ['表单名称', '创建人', '创建时间', '修改时间', '操作'],
            colModel: [
                { name: 'Name', index: 'Name', width: 310 },
                { name: 'CreateUserName', index: 'CreateUserName', width: 90 },
                { name: 'CreateTime', index: 'CreateDate', width: 90 },
                { name: 'LastModifyTime', index: 'EditDate', width: 90 },
                { name: 'Edit', index: '', sortable: false, title: false, width: 70 }
            ],
            multiselect: true,
            sortname: ""CreateDate"",
            sortorder: ""ASC"",
            height: '100%',
            width: $(window).width(),
            loadComplete: function ()
            {
                var gridObj = $(""#listtable"");
                var records = gridObj.getGridParam(""userData"");
                currentSize = records.pag");
            // Here query passes size and number through unchanged. The search button's query(null,
            // 1) therefore posts a null pagesize, while reply and delform pass the cached
            // currentSize and currnetNumber. reply returns early if its confirm dialog is
            // cancelled.
            WriteLiteral("esize;\r\n                currnetNumber = records.pagenumber;\r\n                $(\".buttondiv\").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, \"query\"));\r\n            }\r\n        });\r\n\r\n    });\r\n    $(window).resize(function ()\r\n    {\r\n        $(\"#listtable\").setGridWidth($(window).width());\r\n    });\r\n    function query(size, number)\r\n    {\r\n        var data = {\r\n            form_name: $(\"#form_name\").val(), appid: appid, typeid: typeid,\r\n            pagesize: size, pagenumber: number\r\n        };\r\n        $(\"#listtable\").setGridParam({ postData: data }).trigger(\"reloadGrid\");\r\n    }\r\n    function reply(id, formname)\r\n    {\r\n        if (!confirm(\"您真的还原该表单吗?\")) {\r\n            return false;\r\n        }\r\n        $.ajax({\r\n            url: \"Reply?");
            EndContext();
            BeginContext(2760, 27, false);
#line 60 "/Areas/LorbeRiaCore/Views/FormDesigner/ListDelete.cshtml"
             Write(Html.Raw(EncodeJsString(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(2788, 724, true);
            // reply sends the single id as formid together with the token and blocks until Reply
            // answers, then alerts the text and reloads the same page. delform stops on an empty
            // selection or a cancelled confirm.
            WriteLiteral(@""",
            type: ""post"",
            data: { ""formid"": id, ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val()},
            async: false,
            cache: false,
            success: function (txt)
            {
                alert(txt);
                query(currentSize, currnetNumber);
            }
        });
    }
    function delform()
    {
        rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要彻底删除的表单!"");
            return false;
        }
        if (!confirm(""此操作会彻底删除所选表单，确认要删除吗?""))
        {
            return false;
        }
        $.ajax({
            url: ""Delete?");
            EndContext();
            BeginContext(3514, 27, false);
#line 88 "/Areas/LorbeRiaCore/Views/FormDesigner/ListDelete.cshtml"
             Write(Html.Raw(EncodeJsString(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(3542, 416, true);
            // Besides the comma-joined ids, for example "a,b", this post adds thoroughdelete: 1,
            // the only difference in payload from the main list's delete.
            WriteLiteral(@""",
            type: ""post"",
            data: { ""formid"": rowIds.join(','), ""thoroughdelete"": 1, ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val()},
            async: false,
            cache: false,
            success: function (txt)
            {
                alert(txt);
                query(currentSize, currnetNumber);
            }
        });
    }
</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// A null ViewData entry becomes an empty string, and the ?? keeps Encode from receiving
        /// null even when the conversion yields none.
        /// </summary>
        private static string EncodeJsString(object value)
        {
            return JavaScriptEncoder.Default.Encode(System.Convert.ToString(value) ?? string.Empty);
        }
        /// <summary>
        /// These properties are set by the view engine's injection before ExecuteAsync runs.
        /// </summary>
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
