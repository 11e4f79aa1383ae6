/*
 * Renders the same event dropdown and script textarea, but gives each element an id and handler
 * arguments made from Model and ViewData["eid"]. This lets several copies sit on one page.
 * ExecuteAsync alternates fixed literals with attribute blocks. Each BeginWriteAttribute is
 * followed by its WriteAttributeValue parts and closed by EndWriteAttribute, so that order must be
 * kept. The loadEvent and setEvent functions called here take extra arguments and are not defined
 * in this page's markup.
 */
namespace AspNetCore
{
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    
    /// <summary>
    /// Holds the template path and its SHA1, so the class can be matched to that file's content.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c1c0fdb6397230db0c7b3e80ec1da6d552ad2a5a", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Events_SubTable.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Events_SubTable : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<object>
    {
        #line hidden
        /// <summary>
        /// The RazorInject properties are filled from services before ExecuteAsync runs.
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
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 185, true);
            WriteLiteral(@"<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" class=""formtable"">
    <tr>
        <th style=""width:60px;"">事件：</th>
        <td>
            <select class=""myselect""");
            EndContext();
            // The arguments are the attribute name, its prefix and suffix with their template
            // offsets, and 4. The 4 is the number of WriteAttributeValue calls that follow before
            // EndWriteAttribute.
            BeginWriteAttribute("id", " id='", 185, "'", 226, 4);
            WriteAttributeValue("", 190, "event_name_", 190, 11, true);
// Model and ViewData["eid"] are passed with isLiteral false, so they are HTML-encoded when
// written. For example, Model "orders" and eid "5" give id='event_name_orders_5'.
WriteAttributeValue("", 201, Model, 201, 8, false);

            WriteAttributeValue("", 209, "_", 209, 1, true);
WriteAttributeValue("", 210, ViewData["eid"], 210, 16, false);

            EndWriteAttribute();
            // With Model "orders" and eid "5", this renders onchange="loadEvent(this.value,
            // '5','orders');". The arguments put eid before Model, while the ids put Model first.
            BeginWriteAttribute("onchange", " onchange=\"", 227, "\"", 291, 6);
            WriteAttributeValue("", 238, "loadEvent(this.value,", 238, 21, true);
            // The " " prefix puts the space after the comma, and the single quote wraps the eid
            // value as a script string.
            WriteAttributeValue(" ", 259, "\'", 260, 2, true);
WriteAttributeValue("", 261, ViewData["eid"], 261, 16, false);

            WriteAttributeValue("", 277, "\',\'", 277, 3, true);
WriteAttributeValue("", 280, Model, 280, 8, false);

            WriteAttributeValue("", 288, "\');", 288, 3, true);
            EndWriteAttribute();
            BeginContext(292, 229, true);
            WriteLiteral(@"></select>
        </td>
    </tr>
    <tr>
        <th>脚本：</th>
        <td>
            <div style=""font-family:Verdana; margin-bottom:5px;"">function methodName(srcElement){</div>
            <textarea class=""mytextarea""");
            EndContext();
            // Seven parts build setEvent(this.value, 'eid', 'Model'), in the same argument order
            // as loadEvent above.
            BeginWriteAttribute("onblur", " onblur=\"", 521, "\"", 583, 7);
            WriteAttributeValue("", 530, "setEvent(this.value,", 530, 20, true);
            WriteAttributeValue(" ", 550, "\'", 551, 2, true);
WriteAttributeValue("", 552, ViewData["eid"], 552, 16, false);

            WriteAttributeValue("", 568, "\',", 568, 2, true);
            WriteAttributeValue(" ", 570, "\'", 571, 2, true);
WriteAttributeValue("", 572, Model, 572, 8, false);

            WriteAttributeValue("", 580, "\');", 580, 3, true);
            EndWriteAttribute();
            BeginContext(584, 52, true);
            WriteLiteral(" style=\"font-family:Verdana;width:99%;height:250px;\"");
            EndContext();
            // The textarea id follows the select's pattern: event_script_{Model}_{eid}.
            BeginWriteAttribute("id", " id='", 636, "'", 679, 4);
            WriteAttributeValue("", 641, "event_script_", 641, 13, true);
WriteAttributeValue("", 654, Model, 654, 8, false);

            WriteAttributeValue("", 662, "_", 662, 1, true);
WriteAttributeValue("", 663, ViewData["eid"], 663, 16, false);

            EndWriteAttribute();
            BeginContext(680, 103, true);
            // Closes the textarea and the table. The select is written with no options.
            WriteLiteral("></textarea>\r\n            <div style=\"font-family:Verdana;\">}</div>\r\n        </td>\r\n    </tr>\r\n</table>");
            EndContext();
        }
        #pragma warning restore 1998
    }
}
