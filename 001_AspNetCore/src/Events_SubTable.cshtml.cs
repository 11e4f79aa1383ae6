/*
 * Renders the designer dialog for one sub-table event: a select for the event name and a textarea
 * for the body of a function that takes srcElement. The dynamic Model and ViewData["eid"] are
 * written into both element ids and into the arguments of the loadEvent and setEvent calls, so
 * every pair of controls carries the same two keys. The select is written with no options. All
 * output is produced in a single pass, in the order of the write calls.
 */
namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    #nullable restore
    #line 1 "E:\项目\LorbeRia\work\LorbeRiaCore2.9.0\Site\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc.Razor;

    #line default
    #line hidden
    #nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a787a13145c6d2ada3dbd2daa28abca6b3226d09", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Events_SubTable.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Events_SubTable : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 1998
        /// <summary>
        /// Nothing here is awaited, so the method finishes synchronously; warning 1998 is switched
        /// off around it for that reason.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            WriteLiteral("<table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"100%\" class=\"formtable\">\r\n    <tr>\r\n        <th style=\"width:60px;\">事件：</th>\r\n        <td>\r\n            <select class=\"myselect\"");
            // Each Begin/EndWriteAttribute pair builds one attribute from the pieces written
            // between them. The last argument is the number of those pieces (4 here), and the
            // quote in the prefix and suffix wraps them all. With Model "grid1" and eid "e2" the
            // result is id='event_name_grid1_e2'.
            BeginWriteAttribute("id", " id='", 185, "'", 226, 4);
            WriteAttributeValue("", 190, "event_name_", 190, 11, true);
            #nullable restore
#line 6 "E:\项目\LorbeRia\work\LorbeRiaCore2.9.0\Site\Areas\LorbeRiaCore\Views\FormDesignerPlugin\Events_SubTable.cshtml"
// Pieces passed with false as the last argument are HTML-encoded before they are written. Pieces
// marked true are written as they stand.
WriteAttributeValue("", 201, Model, 201, 8, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 209, "_", 209, 1, true);
#nullable restore
#line 6 "E:\项目\LorbeRia\work\LorbeRiaCore2.9.0\Site\Areas\LorbeRiaCore\Views\FormDesignerPlugin\Events_SubTable.cshtml"
WriteAttributeValue("", 210, ViewData["eid"], 210, 16, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // There are six pieces. The same example gives onchange="loadEvent(this.value,
            // 'e2','grid1');". The order here is eid then Model, the opposite of the order used in
            // the ids, so keep both orders in step when editing.
            BeginWriteAttribute("onchange", " onchange=\"", 227, "\"", 291, 6);
            WriteAttributeValue("", 238, "loadEvent(this.value,", 238, 21, true);
            // The space prefix puts a blank after the comma before the opening quote.
            WriteAttributeValue(" ", 259, "\'", 260, 2, true);
#nullable restore
#line 6 "E:\项目\LorbeRia\work\LorbeRiaCore2.9.0\Site\Areas\LorbeRiaCore\Views\FormDesignerPlugin\Events_SubTable.cshtml"
WriteAttributeValue("", 261, ViewData["eid"], 261, 16, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 277, "\',\'", 277, 3, true);
#nullable restore
#line 6 "E:\项目\LorbeRia\work\LorbeRiaCore2.9.0\Site\Areas\LorbeRiaCore\Views\FormDesignerPlugin\Events_SubTable.cshtml"
WriteAttributeValue("", 280, Model, 280, 8, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 288, "\');", 288, 3, true);
            EndWriteAttribute();
            // The header line shows the function signature and the closing brace is printed after
            // the textarea. The textarea therefore holds only the function body.
            WriteLiteral(@"></select>
        </td>
    </tr>
    <tr>
        <th>脚本：</th>
        <td>
            <div style=""font-family:Verdana; margin-bottom:5px;"">function methodName(srcElement){</div>
            <textarea class=""mytextarea""");
            // There are seven pieces, because the second quoted argument has its own space prefix.
            // The example gives onblur="setEvent(this.value, 'e2', 'grid1');", which runs when
            // focus leaves the textarea.
            BeginWriteAttribute("onblur", " onblur=\"", 521, "\"", 583, 7);
            WriteAttributeValue("", 530, "setEvent(this.value,", 530, 20, true);
            WriteAttributeValue(" ", 550, "\'", 551, 2, true);
#nullable restore
#line 11 "E:\项目\LorbeRia\work\LorbeRiaCore2.9.0\Site\Areas\LorbeRiaCore\Views\FormDesignerPlugin\Events_SubTable.cshtml"
WriteAttributeValue("", 552, ViewData["eid"], 552, 16, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 568, "\',", 568, 2, true);
            WriteAttributeValue(" ", 570, "\'", 571, 2, true);
#nullable restore
#line 11 "E:\项目\LorbeRia\work\LorbeRiaCore2.9.0\Site\Areas\LorbeRiaCore\Views\FormDesignerPlugin\Events_SubTable.cshtml"
WriteAttributeValue("", 572, Model, 572, 8, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 580, "\');", 580, 3, true);
            EndWriteAttribute();
            WriteLiteral(" style=\"font-family:Verdana;width:99%;height:240px;\"");
            // This follows the select's id pattern with the same Model-then-eid order. The example
            // yields event_script_grid1_e2.
            BeginWriteAttribute("id", " id='", 636, "'", 679, 4);
            WriteAttributeValue("", 641, "event_script_", 641, 13, true);
#nullable restore
#line 11 "E:\项目\LorbeRia\work\LorbeRiaCore2.9.0\Site\Areas\LorbeRiaCore\Views\FormDesignerPlugin\Events_SubTable.cshtml"
WriteAttributeValue("", 654, Model, 654, 8, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 662, "_", 662, 1, true);
#nullable restore
#line 11 "E:\项目\LorbeRia\work\LorbeRiaCore2.9.0\Site\Areas\LorbeRiaCore\Views\FormDesignerPlugin\Events_SubTable.cshtml"
WriteAttributeValue("", 663, ViewData["eid"], 663, 16, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(@"></textarea>
            <div style=""font-family:Verdana;"">}</div>
        </td>
    </tr>
</table>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The MVC view activator fills these through dependency injection before ExecuteAsync
        /// runs. This page's markup uses none of them.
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
