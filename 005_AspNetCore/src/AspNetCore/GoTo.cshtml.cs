/*
 * Renders a form for jumping a flow to chosen steps. Each entry of ViewData["steps"] becomes a
 * table row with a checkbox whose value is the step id and a text box named member_ plus that id
 * for the receivers. The script's goto function checks that at least one step is ticked and that
 * every ticked step has a non-blank receiver box. It then serializes the form and posts it to
 * SaveGoTo with ViewData["queryString"] appended. On success it shows the reply, reloads the
 * opening window and closes this one.
 */
namespace AspNetCore
{
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Hosting;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    [RazorSourceChecksum("SHA1", "89a8a2ca69683f0d99db5c2d5734a0ecae4c95d8", "/Areas/LorbeRiaCore/Views/FlowTask/GoTo.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowTask_GoTo : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 26, true);
            WriteLiteral("<form method=\"post\">\r\n    ");
            EndContext();
            BeginContext(27, 23, false);
            // Written inside the form element, so the token is one of the form's own fields.
            Write(Html.AntiForgeryToken());
            EndContext();
            BeginContext(50, 387, true);
            // The header checkbox copies its checked state to every input named step, ticking or
            // clearing all rows at once.
            WriteLiteral(@"
    <div>
        <table class=""listtable"">
            <thead>
                <tr>
                    <th><input type=""checkbox"" onclick=""$('[name=\'step\']').prop('checked', this.checked);"" style=""vertical-align:middle;"" id=""checkall"" /><label for=""checkall"">步骤</label></th>
                    <th>处理人员</th>
                </tr>
            </thead>
            <tbody>
");
            EndContext();
            #line 16 "/Areas/LorbeRiaCore/Views/FlowTask/GoTo.cshtml"
             // ViewData["steps"] must hold a List of FlowRunModel.Step. A null entry makes the
             // foreach throw NullReferenceException, and a value of another type throws
             // InvalidCastException. An empty list leaves the table body with no rows.
             foreach (LorbeRia.Model.FlowRunModel.Step step in (List<LorbeRia.Model.FlowRunModel.Step>)ViewData["steps"])
            {

#line default
#line hidden
            BeginContext(554, 119, true);
            WriteLiteral("                    <tr>\r\n                        <td><input type=\"checkbox\" style=\"vertical-align:middle;\" name=\"step\"");
            EndContext();
            // Id and value both come from step.Id, HTML-encoded, after the literal prefix step_:
            // for an id of 42 the checkbox gets id step_42 and value 42, and the label below
            // points at step_42.
            BeginWriteAttribute("id", " id=\"", 673, "\"", 691, 2);
            WriteAttributeValue("", 678, "step_", 678, 5, true);
#line 20 "/Areas/LorbeRiaCore/Views/FlowTask/GoTo.cshtml"
WriteAttributeValue("", 683, step.Id, 683, 8, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginWriteAttribute("value", " value=\"", 692, "\"", 708, 1);
#line 20 "/Areas/LorbeRiaCore/Views/FlowTask/GoTo.cshtml"
WriteAttributeValue("", 700, step.Id, 700, 8, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(709, 40, true);
            WriteLiteral(" /><label style=\"vertical-align:middle;\"");
            EndContext();
            BeginWriteAttribute("for", " for=\"", 749, "\"", 768, 2);
            WriteAttributeValue("", 755, "step_", 755, 5, true);
#line 20 "/Areas/LorbeRiaCore/Views/FlowTask/GoTo.cshtml"
WriteAttributeValue("", 760, step.Id, 760, 8, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(769, 1, true);
            WriteLiteral(">");
            EndContext();
            BeginContext(771, 9, false);
#line 20 "/Areas/LorbeRiaCore/Views/FlowTask/GoTo.cshtml"
                                                                                        // The step name is HTML-encoded into the label, and
                                                                                        // goto reads this label's text for its alert when
                                                                                        // the receiver box is empty.
                                                                                        Write(step.Name);

#line default
#line hidden
            EndContext();
            BeginContext(780, 138, true);
            WriteLiteral("</label></td>\r\n                        <td><input type=\"text\" value=\"\" opener=\"window.parent.parent\" style=\"width:200px;\" class=\"mymember\"");
            EndContext();
            // Id and name are member_ plus step.Id, so for id 42 the box is member_42. goto finds
            // it by joining member_ with the checkbox value, so both must use the same id text.
            BeginWriteAttribute("id", " id=\"", 918, "\"", 938, 2);
            WriteAttributeValue("", 923, "member_", 923, 7, true);
#line 21 "/Areas/LorbeRiaCore/Views/FlowTask/GoTo.cshtml"
WriteAttributeValue("", 930, step.Id, 930, 8, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginWriteAttribute("name", " name=\"", 939, "\"", 961, 2);
            WriteAttributeValue("", 946, "member_", 946, 7, true);
#line 21 "/Areas/LorbeRiaCore/Views/FlowTask/GoTo.cshtml"
WriteAttributeValue("", 953, step.Id, 953, 8, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(962, 37, true);
            WriteLiteral(" /></td>\r\n                    </tr>\r\n");
            EndContext();
            #line 23 "/Areas/LorbeRiaCore/Views/FlowTask/GoTo.cshtml"
            }

#line default
#line hidden
            BeginContext(1018, 1198, true);
            // In goto, returning true from the each callback moves on to the next checked step, so
            // one alert shows for every step without a receiver before the post is abandoned. The
            // button stays disabled while the request runs.
            WriteLiteral(@"            </tbody>
        </table>
        <div class=""buttondiv"" style=""margin-top:10px;"">
            <input type=""button"" class=""mybutton"" value=""确定跳转"" onclick=""goto(this);"" />
            <input type=""button"" class=""mybutton"" value=""关闭窗口"" onclick=""new RoadUI.Window().close();"" />
        </div>
    </div>
</form>
<script type=""text/javascript"">
    var win = new RoadUI.Window();
    function goto(but)
    {
        var f = document.forms[0];
        var isValidate = true;
        var $checkeds = $("":checked[name='step']"");
        if ($checkeds.size() == 0)
        {
            alert('未选择要跳转的步骤!');
            return;
        }
        $checkeds.each(function ()
        {
            var stepId = $(this).val();
            if ($.trim($(""#member_"" + stepId).val()).length == 0)
            {
                alert($(this).next(""label"").text() + '未选择接收人!');
                isValidate = false;
                return true;
            }
        });
        if (!isValidate)
        {
            return;
        }
        var o = RoadUI.Core.serializeForm($(f));
        $(but).prop(""disabled"", true);
        $.ajax({
            url: ""SaveGoTo");
            EndContext();
            BeginContext(2218, 33, false);
            // The query string is JavaScript-encoded and then written raw, so quotes and other
            // special characters in it are escaped and the value stays inside the url string
            // literal after SaveGoTo.
            Write(Html.Raw(System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(System.Convert.ToString(ViewData["queryString"]))));
            EndContext();
            BeginContext(2252, 257, true);
            WriteLiteral("\", data: o, type: \"post\", success: function (text)\r\n            {\r\n                alert(text);\r\n                $(but).prop(\"disabled\", false);\r\n                win.reloadOpener();\r\n                win.close();\r\n            }\r\n        });\r\n    }\r\n</script>");
            EndContext();
        }
        #pragma warning restore 1998
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Set by the view activator before ExecuteAsync runs; the anti-forgery token and the
        /// encoded query string are written through it.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
