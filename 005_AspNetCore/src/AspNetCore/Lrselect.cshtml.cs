/*
 * Emits a fixed HTML table of settings for a tree-style selector field. It holds the bound field,
 * default value, width, dialog title, and three checkboxes for multi-select, root-node and
 * parent-node selection. It also has a dictionary root with an option to load all children, and
 * the opener window name. Three WriteLiteral calls write the markup and together form one literal
 * span; no model data or helper enters the output.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Html;
    using System.Text.Encodings.Web;
    /// <summary>
    /// Pairs the view path with a SHA1 checksum of that view's source.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"69b8b683d5d0c04c72c03c019209e667a2bb22c0", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Lrselect.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Lrselect : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Declared async only to fit the override signature. Nothing is awaited, hence the 1998
        /// suppression.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // One span starting at offset 0 and 2254 characters long covers all three writes until
            // EndContext.
            BeginContext(0, 2254, true);
            // Picking an entry in defaultvalueselect calls insertElementText on the parent window
            // to put the value into the defaultvalue textarea. The page must therefore sit in a
            // frame whose parent defines that function.
            WriteLiteral(@"<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""95%"" class=""formtable"">
    <tr>
        <th style=""width:80px;"">绑定字段：</th>
        <td><select class=""myselect2"" id=""bindfiled"" style=""width:270px""></select></td>
    </tr>
    <tr>
        <th>默认值：</th>
        <td>
            <div style=""margin-bottom: 6px;""><select class=""myselect"" id=""defaultvalueselect"" onchange=""parent.insertElementText(document.getElementById('defaultvalue'), this.value);"" style=""width:290px""></select></div>
            <div><textarea class=""mytextarea"" id=""defaultvalue"" style=""width:98%; height:50px; margin-right:6px;""></textarea></div>
        </td>
    </tr>
    <tr>
        <th>宽度：</th>
        <td><input type=""text"" id=""width"" class=""mytext"" style=""width:150px"" /></td>
    </tr>
    <tr>
        <th>选择框标题：</th>
        <td><input type=""text"" class=""mytext"" id=""dialogtitle"" style=""width:270px;"" /></td>
    </tr>
    <tr>
        <th>选择控制：</th>
        <td>
            <span style=""margin-left:0px;"">
");
            // All three checkboxes carry value 1 and start unchecked, so only their checked state
            // tells the options apart. The ds_dict_value input carries the attributes
            // opener="parent" and more="0", which plain HTML ignores and only script can act on.
            WriteLiteral(@"                <input type=""checkbox"" id=""ismore"" value=""1"" style=""vertical-align:middle;"" /><label for=""ismore"" style=""vertical-align:middle;"">是否允许多选</label>
            </span>
            <span style=""margin-left:3px;"">
                <input type=""checkbox"" id=""isroot"" value=""1"" style=""vertical-align:middle;"" /><label for=""isroot"" style=""vertical-align:middle;"">是否允许选择根节点</label>
            </span>
            <span style=""margin-left:3px;"">
                <input type=""checkbox"" id=""isparent"" value=""1"" style=""vertical-align:middle;"" /><label for=""isparent"" style=""vertical-align:middle;"">是否允许选择父节点</label>
            </span>
        </td>
    </tr>
    <tr>
        <th>字典根：</th>
        <td>
            <input type=""text"" id=""ds_dict_value"" class=""mydict"" opener=""parent"" more=""0"" style=""width:160px;"" />
            <input type=""checkbox"" id=""ds_dict_allchild"" value=""1"" style=""vertical-align:middle;"" /><label for=""ds_dict_allchild"" style=""vertical-align:middle;"">是否加载所有下级节点</label>
        <");
            // The previous call ended with a lone "<" and this one begins with "/td>". Because the
            // writes append in order, the cell still closes normally.
            WriteLiteral(@"/td>
    </tr>
    <tr>
        <th>父窗口：</th>
        <td><input type=""text"" id=""opener"" class=""mytext"" style="""" /> <span style=""color:#666;"">打开弹窗的父窗口如:window,parent,top</span></td>
    </tr>
</table>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// The view activator sets these before ExecuteAsync runs; this page reads none of them.
        /// </summary>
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
