/*
 * Renders the page for starting a flow. The model's flows are grouped by Type, groups are ordered
 * by key, and each group gets a heading from a dictionary lookup followed by one link tile per
 * flow. One Dictionary instance and the id looked up by the code "system_applibrarytype" are
 * created once per render and reused for every group heading. Each tile's onclick calls
 * top.openApp with the flow id in upper-case form and the flow name. A tile's background comes
 * from Color and its icon from Ico, with a default font icon when Ico is empty. The tile text is
 * the name passed through CutOut.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using LorbeRia.Model;
    using LorbeRia.Utility;
    using LorbeRia.Business;
    /// <summary>
    /// Checksum and path of the .cshtml source; the model is a sequence of FlowRun items.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"9764c374789b4e14c600a0ddf96c26917e4892d6", @"/Areas/LorbeRiaCore/Views/FlowRun/Starts.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowRun_Starts : Microsoft.AspNetCore.Mvc.Razor.RazorPage<IEnumerable<LorbeRia.Model.FlowRun>>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Model must be non-null, because GroupBy is called on it directly.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            LorbeRia.Business.Dictionary dic = new LorbeRia.Business.Dictionary();
            // The looked-up id is converted to a string once and passed to each GetAllParentTitle
            // call below.
            string applibrarytypeid = dic.GetIdByCode("system_applibrarytype").ToString();

            BeginContext(205, 34, true);
            WriteLiteral("<div style=\"height:20px;\"></div>\r\n");
            EndContext();
            #line 4 "/Areas/LorbeRiaCore/Views/FlowRun/Starts.cshtml"
             // GroupBy keeps flows in model order within each group, and OrderBy sorts only the
             // groups. For example, types B, A, B give group A first, then group B with its two
             // flows in their original order.
             foreach (var item in Model.GroupBy(p => p.Type).OrderBy(p => p.Key))
            {

            #line default
            #line hidden
            BeginContext(309, 96, true);
            WriteLiteral("<div class=\"\" style=\"width:97%; margin:0 auto;\">\r\n    <div>\r\n        <div class=\'startflowtype\'>");
            EndContext();
            BeginContext(407, 60, false);
#line 8 "/Areas/LorbeRiaCore/Views/FlowRun/Starts.cshtml"
                                // The heading is the title that GetAllParentTitle returns for the
                                // group's Type key; Write HTML-encodes it.
                                Write(dic.GetAllParentTitle(item.Key, true, false, applibrarytypeid, false));

#line default
#line hidden
            EndContext();
            BeginContext(468, 188, true);
            WriteLiteral("</div>\r\n        <div style=\"clear:both;\"></div>\r\n        <div style=\"padding-top:10px; float:left; font-weight:bold;\"></div>\r\n        <div style=\"padding-top:10px; float:left; margin:0\">\r\n");
            EndContext();
            #line 12 "/Areas/LorbeRiaCore/Views/FlowRun/Starts.cshtml"
             foreach (var item1 in item)
            {
                // A null or whitespace Color gives an empty bg, and a Color of "#3a8ee6" gives the
                // style "background:#3a8ee6;" below.
                string bg = item1.Color.IsNullOrWhiteSpace() ? "":item1.Color;
                // Only a null or empty Ico falls back to the fa-pencil-square-o font icon.
                string ico = item1.Ico.IsNullOrEmpty() ? "fa-pencil-square-o" : item1.Ico;

            #line default
            #line hidden
            BeginContext(872, 67, true);
            WriteLiteral("                <a class=\"startflowlink\" href=\"javascript:void(0);\"");
            EndContext();
            // The onclick value is assembled from five parts: the Index URL prefix, the
            // upper-cased id, the literal ',0,', the name and the closing ',''); so a flow named
            // Leave yields top.openApp('/LorbeRiaCore/FlowRun/Index?flowid=ID',0,'Leave',''); and
            // the non-literal parts are HTML-attribute encoded.
            BeginWriteAttribute("onclick", " onclick=\"", 939, "\"", 1036, 5);
            WriteAttributeValue("", 949, "top.openApp(\'/LorbeRiaCore/FlowRun/Index?flowid=", 949, 48, true);
#line 16 "/Areas/LorbeRiaCore/Views/FlowRun/Starts.cshtml"
WriteAttributeValue("", 997, item1.Id.ToUpperString(), 997, 21, false);

#line default
#line hidden
            WriteAttributeValue("", 1018, "\',0,\'", 1018, 5, true);
            WriteAttributeValue("", 1023, item1.Name, 1023, 7, false);
            WriteAttributeValue("", 1030, "\',\'\');", 1030, 6, true);
            EndWriteAttribute();
            BeginContext(1037, 48, true);
            WriteLiteral(">\r\n                    <div class=\"startflowdiv\"");
            EndContext();
            BeginWriteAttribute("style", " style=\"", 1085, "\"", 1153, 1);
#line 17 "/Areas/LorbeRiaCore/Views/FlowRun/Starts.cshtml"
// When bg is empty, this writes an empty value instead of a background rule.
WriteAttributeValue("", 1093, bg.IsNullOrWhiteSpace()?"":$"background:{bg};", 1093, 60, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(1154, 93, true);
            WriteLiteral(">\r\n                        <div>\r\n                            <div class=\"startflowdivico\">\r\n");
            EndContext();
            #line 20 "/Areas/LorbeRiaCore/Views/FlowRun/Starts.cshtml"
                                // When IsFontIco is true, ico is used as a CSS class next to "fa";
                                // otherwise it is used as an image URL.
                                if (ico.IsFontIco())
                                {

            #line default
            #line hidden
            BeginContext(1337, 40, true);
            WriteLiteral("                                    <div");
            EndContext();
            BeginWriteAttribute("class", " class=\"", 1377, "\"", 1392, 2);
            WriteAttributeValue("", 1385, "fa", 1385, 2, true);
            // The space prefix separates the two classes, giving for example class="fa
            // fa-pencil-square-o".
            WriteAttributeValue(" ", 1387, ico, 1388, 4, false);
            EndWriteAttribute();
            BeginContext(1393, 50, true);
            WriteLiteral(" style=\"font-size:28px; padding-top:6px;\"></div>\r\n");
            EndContext();
            #line 22 "/Areas/LorbeRiaCore/Views/FlowRun/Starts.cshtml"
                                }
                                else
                                {

            #line default
            #line hidden
            BeginContext(1551, 88, true);
            WriteLiteral("                                    <div style=\"margin-left:15px; padding-top:3px;\"><img");
            EndContext();
            BeginWriteAttribute("src", " src=\"", 1639, "\"", 1649, 1);
#line 26 "/Areas/LorbeRiaCore/Views/FlowRun/Starts.cshtml"
// Non-font icons are written as the img src, encoded as an attribute value.
WriteAttributeValue("", 1645, ico, 1645, 4, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(1650, 53, true);
            WriteLiteral(" border=\"0\" style=\"vertical-align:middle;\" /></div>\r\n");
            EndContext();
            #line 27 "/Areas/LorbeRiaCore/Views/FlowRun/Starts.cshtml"
                                }

            #line default
            #line hidden
            BeginContext(1738, 255, true);
            WriteLiteral("                            </div>\r\n                        </div>\r\n                        <div class=\"startflowdivtext\">\r\n                            <div class=\"startflowdivtextbg\"></div>\r\n                            <div class=\"startflowdivtextword\" >");
            EndContext();
            BeginContext(1994, 17, false);
#line 31 "/Areas/LorbeRiaCore/Views/FlowRun/Starts.cshtml"
                                                         // The name is shortened by CutOut with 16 and an
                                                         // ellipsis, then HTML-encoded by Write.
                                                         Write(item1.Name.CutOut(16, "…"));

#line default
#line hidden
            EndContext();
            BeginContext(2011, 90, true);
            WriteLiteral("</div>\r\n                        </div>\r\n                    </div>\r\n                </a>\r\n");
            EndContext();
            #line 34 "/Areas/LorbeRiaCore/Views/FlowRun/Starts.cshtml"
            }

            #line default
            #line hidden
            BeginContext(2116, 69, true);
            // Closes the group's containers and clears the floated tiles, so the next group's
            // heading starts on a new line.
            WriteLiteral("        </div>\r\n    </div>\r\n</div>\r\n<div style=\"clear:both;\"></div>\r\n");
            EndContext();
            #line 38 "/Areas/LorbeRiaCore/Views/FlowRun/Starts.cshtml"
            }

            #line default
            #line hidden
            BeginContext(2188, 4, true);
            WriteLiteral("\r\n\r\n");
            EndContext();
            #line 41 "/Areas/LorbeRiaCore/Views/FlowRun/Starts.cshtml"
        }

        #line default
        #line hidden
        #pragma warning restore 1998
        /// <summary>
        /// The view activator sets these injected properties before ExecuteAsync runs; Html is
        /// typed to this page's model.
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
        public IHtmlHelper<IEnumerable<LorbeRia.Model.FlowRun>> Html { get; private set; }
    }
}
#pragma warning restore 1591
