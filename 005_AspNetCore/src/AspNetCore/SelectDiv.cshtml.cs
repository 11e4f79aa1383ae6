/*
 * Renders the settings panel for one form-designer control as a fixed HTML table plus an inline
 * script, with one server value spliced in: the option list in ViewData["formTypes"]. ExecuteAsync
 * writes three spans in order: static markup, then the unencoded option list, then more markup, so
 * the options land inside the #form_types select. In the browser, picking a type loads its forms
 * into #form_forms, and picking a form loads its fields into #pkfield and #titlefield. Each step
 * sends a synchronous POST, and its HTML reply replaces the target list.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using LorbeRia.Utility;
    using LorbeRia.Business;
    using LorbeRia.Model;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

    /// <summary>
    /// Registers the page under the view path named here, together with a SHA1 checksum of that
    /// view's content.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"67d07927fd35f15837f5d7e6703b3b95c8a69d22", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/SelectDiv.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_SelectDiv : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            // Each BeginContext/EndContext pair marks a span by start offset and length, and its
            // flag says whether the span is literal markup (true) or code output (false); here the
            // spans run 0–1421, 1423–1453 and 1454–3409.
            BeginContext(0, 1422, true);
            WriteLiteral(@"<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" class=""formtable"">
    <tr>
        <th style=""width:80px;"">绑定字段：</th>
        <td><select class=""myselect2"" id=""bindfiled"" style=""width:290px""></select></td>
    </tr>
    <tr>
        <th>默认值：</th>
        <td>
            <div style=""margin-bottom: 6px;""><select class=""myselect"" id=""defaultvalueselect"" onchange=""parent.insertElementText(document.getElementById('defaultvalue'), this.value);"" style=""width:290px""></select></div>
            <div><textarea class=""mytextarea"" id=""defaultvalue"" style=""width:98%; height:50px; margin-right:6px;""></textarea></div>
        </td>
    </tr>
    <tr>
        <th>窗口标题：</th>
        <td>
            <input type=""text"" class=""mytext"" style=""width:90%;"" id=""windowtitle"" />
        </td>
    </tr>
    <tr>
        <th>控件宽度：</th>
        <td>
            <input type=""text"" id=""width"" class=""mytext"" style=""width:150px"" />
            弹出宽度：<input type=""text"" id=""windowwidth"" class=""mytext"" sty");
            // Continues the previous literal in the middle of an attribute; both writes go to the
            // same output in order, so the split style attribute reaches the browser whole.
            WriteLiteral(@"le=""width:80px"" />PX
            弹出高度：<input type=""text"" id=""windowheight"" class=""mytext"" style=""width:80px"" />PX
        </td>
    </tr>
    <tr>
        <th>弹出页面：</th>
        <td colspan=""3"">
            <select class=""myselect"" style=""width:130px; max-height:200px;"" onchange=""form_types_change(this.value);"" id=""form_types"">
                <option value=""""></option>
                ");
            EndContext();
            BeginContext(1423, 31, false);
#line 41 "Areas/LorbeRiaCore/Views/FormDesignerPlugin/SelectDiv.cshtml"
           Write(Html.Raw(ViewData["formTypes"]));

#line default
#line hidden
            EndContext();
            BeginContext(1454, 1956, true);
            WriteLiteral(@"
            </select>
            <select class=""myselect"" style=""width:290px;"" id=""form_forms"" onchange=""loadFields(this.value);""></select>
        </td>
    </tr>
    <tr>
        <th>获取标题：</th>
        <td>
            关键字段：<select class=""myselect"" id=""pkfield""></select>
            &nbsp;&nbsp;标题字段：<select class=""myselect"" id=""titlefield""></select>
        </td>
    </tr>
    <tr>
        <th>参数名称：</th>
        <td>
            <input type=""text"" class=""mytext"" style=""width:90%;"" id=""paramsname"" />
        </td>
    </tr>
    <tr>
        <th>参数值：</th>
        <td>
            <textarea class=""mytextarea"" style=""width:99%;height:60px;"" id=""paramsvalue""></textarea>
            <div><span style=""color:#666;"">这里写JS脚本，例 $(""#RF_TEST-F1"").val() 获取表单中某个控件值</span></div>
        </td>
    </tr>
    <tr>
        <th>父窗口：</th>
        <td><input type=""text"" id=""opener"" class=""mytext"" style="""" /> <span style=""color:#666;"">打开弹窗的父窗口如:window,parent,top，默认window</span></td>
    </tr>
</table");
            // form_types_change and loadFields return early on an empty value and otherwise block
            // on their POST. Each prepends an empty option so the list starts with no choice, and
            // loadFields fills both the key-field and title-field lists from the one reply.
            WriteLiteral(@">
<script type=""text/javascript"">
    function form_types_change(value) {
        if (!value) {
            return;
        }
        $.ajax({
            url: ""../Applibrary/GetOptionsByAppType"",
            type: ""post"",
            data: { ""type"": value, ""value"": """" },
            async: false,
            type: ""post"",
            success: function (txt) {
                $(""#form_forms"").html('<option value=""""></option>' + txt);
            }
        })
    }
    function loadFields(value) {
        if (!value) {
            return;
        }
        $.ajax({
            url: ""../ProgramDesigner/Set_ListField_Options"", data: { applibaryid: value }, async: false, type: ""post"", success: function (txt) {
                $(""#titlefield"").html('<option value=""""></option>' + txt);
                $(""#pkfield"").html('<option value=""""></option>' + txt);
            }
        });
    }
</script>");
            EndContext();
        }
        #pragma warning restore 1998

        /// <summary>
        /// These injected members are set before ExecuteAsync runs; Html supplies the Raw call used
        /// for the form-type options.
        /// </summary>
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
