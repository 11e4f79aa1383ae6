/*
 * Renders the edit form for one organization node from the Organize model, plus its action buttons
 * and the page's JavaScript. The form holds hidden id, parentId, sort and IntId fields, a name
 * box, type and status radio groups, two leader pickers, a note and a hidden move-to row.
 * ExecuteAsync writes all of it in document order, alternating fixed HTML with encoded model and
 * ViewData values. The ViewData keys parentsName, isAddDept, rootId, queryString, returnUrl and
 * refreshId decide which rows and buttons appear, where the scripts post, and which tree node is
 * reloaded. The anti-forgery token written at the top of the form is read back later by the delete
 * and move scripts.
 */
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
#nullable restore
#line 1 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// Records a SHA1 checksum of the view template at the given path, which Razor's hosting
    /// compares to tell whether the template changed. Deriving from RazorPage&lt;Organize&gt; makes
    /// Model an Organize everywhere below.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"130ee77d462e5645236cdb9bf4c6cd0ba8458338", @"/Areas/LorbeRiaCore/Views/Organize/Body.cshtml")]
    public class Areas_LorbeRiaCore_Views_Organize_Body : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.Organize>
    {
        #pragma warning disable 1998
        /// <summary>
        /// The view engine calls this after the RazorInject properties are assigned. It contains no
        /// await, hence the 1998 suppression, so it runs to completion synchronously. Each
        /// BeginContext/EndContext pair wraps one write with its offset and length in the template
        /// and a literal flag; they bracket output and do not alter the HTML.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(57, 159, true);
            // Creates the global validate object before the form, because saveOrg calls
            // validate.validateForm on it.
            WriteLiteral("<script type=\"text/javascript\">\r\n    var win = new RoadUI.Window();\r\n    var validate = new RoadUI.Validate();\r\n</script>\r\n<form method=\"post\" action=\"\">\r\n    ");
            EndContext();
            BeginContext(217, 23, false);
#nullable restore
#line 7 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
// Emits a hidden __RequestVerificationToken input. saveOrg sends it with the serialized form, and
// deleteOrg and deptmove3 read it by that name, so removing this line leaves those posts without a
// token.
Write(Html.AntiForgeryToken());

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(240, 48, true);
            WriteLiteral("\r\n    <br />\r\n    <input type=\"hidden\" name=\"id\"");
            EndContext();
            // A single-value attribute: Razor omits the whole attribute when that one value is
            // null, so a null Id yields an input with no value attribute at all.
            BeginWriteAttribute("value", " value=\"", 288, "\"", 305, 1);
#nullable restore
#line 10 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
// The final false marks the value as non-literal, so Model.Id is HTML-encoded inside the quotes.
WriteAttributeValue("", 296, Model.Id, 296, 9, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginContext(306, 45, true);
            WriteLiteral(" />\r\n    <input type=\"hidden\" name=\"parentId\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 351, "\"", 374, 1);
#nullable restore
#line 11 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
WriteAttributeValue("", 359, Model.ParentId, 359, 15, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginContext(375, 41, true);
            WriteLiteral(" />\r\n    <input type=\"hidden\" name=\"sort\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 416, "\"", 435, 1);
#nullable restore
#line 12 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
WriteAttributeValue("", 424, Model.Sort, 424, 11, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginContext(436, 42, true);
            WriteLiteral(" />\r\n    <input type=\"hidden\" name=\"IntId\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 478, "\"", 498, 1);
#nullable restore
#line 13 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
// IntId is round-tripped as a hidden field like id, parentId and sort, so a save posts it back
// unchanged.
WriteAttributeValue("", 486, Model.IntId, 486, 12, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginContext(499, 236, true);
            // The validate attribute here, and the max="100" written after the value, are read by
            // the client validator that saveOrg runs.
            WriteLiteral(" />\r\n    <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"95%\" class=\"formtable\">\r\n        <tr>\r\n            <th style=\"width:80px;\">名称：</th>\r\n            <td><input type=\"text\" name=\"name\" class=\"mytext\" validate=\"empty,minmax\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 735, "\"", 754, 1);
#nullable restore
#line 16 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
// Encoded as an attribute value, so a name such as A"B is written as A&quot;B and shows as A"B in
// the box.
WriteAttributeValue("", 743, Model.Name, 743, 11, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginContext(755, 184, true);
            WriteLiteral(" max=\"100\" style=\"width:75%\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width:80px;\">类型：</th>\r\n            <td>\r\n                <input type=\"radio\" validate=\"radio\" ");
            EndContext();
            BeginContext(941, 42, false);
#nullable restore
#line 20 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
// Each radio writes the checked attribute only when Model.Type equals its own value: 1, 2 or 3,
// labelled unit, department and station. For example, Type 2 checks only Type_2, and a Type
// outside 1–3 leaves all three unchecked.
Write(Model.Type==1?"checked='checked'":"");

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(984, 184, true);
            WriteLiteral(" value=\"1\" name=\"Type\" id=\"Type_1\" style=\"vertical-align:middle;\" /><label for=\"Type_1\" style=\"vertical-align:middle;\">单位</label>\r\n                <input type=\"radio\" validate=\"radio\" ");
            EndContext();
            BeginContext(1170, 42, false);
#nullable restore
#line 21 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
Write(Model.Type==2?"checked='checked'":"");

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(1213, 184, true);
            WriteLiteral(" value=\"2\" name=\"Type\" id=\"Type_2\" style=\"vertical-align:middle;\" /><label for=\"Type_2\" style=\"vertical-align:middle;\">部门</label>\r\n                <input type=\"radio\" validate=\"radio\" ");
            EndContext();
            BeginContext(1399, 42, false);
#nullable restore
#line 22 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
Write(Model.Type==3?"checked='checked'":"");

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(1442, 344, true);
            WriteLiteral(" value=\"3\" name=\"Type\" id=\"Type_3\" style=\"vertical-align:middle;\" /><label for=\"Type_3\" style=\"vertical-align:middle;\">岗位</label>\r\n                <span class=\"validate\"></span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width:80px;\">状态：</th>\r\n            <td>\r\n                <input type=\"radio\" validate=\"radio\" ");
            EndContext();
            BeginContext(1788, 44, false);
#nullable restore
#line 27 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
// Status works the same way with two values: 0 is labelled normal and 1 frozen. Any other Status
// leaves both radios unchecked.
Write(Model.Status==0?"checked='checked'":"");

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(1833, 190, true);
            WriteLiteral(" value=\"0\" name=\"Status\" id=\"Status_0\" style=\"vertical-align:middle;\" /><label for=\"Status_0\" style=\"vertical-align:middle;\">正常</label>\r\n                <input type=\"radio\" validate=\"radio\" ");
            EndContext();
            BeginContext(2025, 44, false);
#nullable restore
#line 28 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
Write(Model.Status==1?"checked='checked'":"");

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(2070, 335, true);
            WriteLiteral(" value=\"1\" name=\"Status\" id=\"Status_1\" style=\"vertical-align:middle;\" /><label for=\"Status_1\" style=\"vertical-align:middle;\">冻结</label>\r\n                <span class=\"validate\"></span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width:80px;\">部门/岗位领导：</th>\r\n            <td><input type=\"text\" class=\"mymember\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 2405, "\"", 2426, 1);
#nullable restore
#line 33 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
// Leader and ChargeLeader use identical picker markup with class mymember and the same
// unit/dept/station/user/group flags; only their id, name and header differ.
WriteAttributeValue("", 2413, Model.Leader, 2413, 13, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginContext(2427, 214, true);
            WriteLiteral(" unit=\"0\" dept=\"0\" station=\"0\" user=\"1\" group=\"0\" id=\"Leader\" name=\"Leader\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width:100px;\">分管领导：</th>\r\n            <td><input type=\"text\" class=\"mymember\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 2641, "\"", 2668, 1);
#nullable restore
#line 36 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
WriteAttributeValue("", 2649, Model.ChargeLeader, 2649, 19, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginContext(2669, 267, true);
            WriteLiteral(" unit=\"0\" dept=\"0\" station=\"0\" user=\"1\" group=\"0\" id=\"ChargeLeader\" name=\"ChargeLeader\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width:80px;\">备注：</th>\r\n            <td><textarea id=\"note\" name=\"note\" class=\"mytext\" style=\"width:90%; height:50px;\">");
            EndContext();
            BeginContext(2937, 10, false);
#nullable restore
#line 39 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
// Written between the textarea tags with HTML encoding, so a note containing </textarea> becomes
// &lt;/textarea&gt; and shows as plain text.
Write(Model.Note);

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(2947, 645, true);
            // The move-to row starts hidden; deptmove2 toggles it and its button calls deptmove3.
            // Its picker carries different flags from the leader pickers (user false; unit, dept
            // and station true).
            WriteLiteral(@"</textarea></td>
        </tr>

        <tr id=""deptmove_tr"" style=""display:none;"">
            <th style=""width:80px;"">移动到：</th>
            <td>
                <table cellpadding=""0"" cellspacing=""1"" border=""0"">
                    <tr>
                        <td><input type=""text"" style=""width:220px;"" class=""mymember"" id=""deptmove"" name=""deptmove"" more=""false"" user=""false"" station=""true"" dept=""true"" unit=""true"" /></td>
                        <td><input type=""button"" class=""mybutton"" onclick=""return deptmove3(this);"" value=""确定移动"" /></td>
                    </tr>
                </table>
            </td>
        </tr>
");
            EndContext();
#nullable restore
#line 53 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
         // The parent-path row appears only for a non-empty string, so a parentsName of "" omits
         // the row.
         if (ViewData["parentsName"].ToString().Length > 0)
        {

#line default
#line hidden
#nullable disable
            BeginContext(3664, 90, true);
            WriteLiteral("            <tr>\r\n                <th style=\"width:80px;\">所在组织：</th>\r\n                <td>");
            EndContext();
            BeginContext(3755, 23, false);
#nullable restore
#line 56 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
               // Write(object) HTML-encodes the parent path.
               Write(ViewData["parentsName"]);

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(3778, 26, true);
            WriteLiteral("</td>\r\n            </tr>\r\n");
            EndContext();
#nullable restore
#line 58 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
        }

#line default
#line hidden
#nullable disable
            BeginContext(3815, 91, true);
            WriteLiteral("    </table>\r\n    <div style=\"width:95%; margin:10px auto 10px auto; text-align:center;\">\r\n");
            EndContext();
#nullable restore
#line 61 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
         // string.Equals(object) is true only for the string "1". An int 1 stored under isAddDept
         // counts as edit mode, which shows the menu and add buttons.
         if (!"1".Equals(ViewData["isAddDept"]))
        {

#line default
#line hidden
#nullable disable
            BeginContext(3967, 137, true);
            WriteLiteral("            <input type=\"button\" class=\"mybutton\" value=\"设置菜单\" onclick=\"setMenu();\" />\r\n            <input type=\"button\" class=\"mybutton\"");
            EndContext();
            // A three-part attribute: literal prefix, encoded query string, literal suffix. The
            // query string is placed directly after the action name, so it must bring its own "?".
            // For example, "?id=7" gives Body?id=7&isadddept=1, while "" gives Body&isadddept=1.
            BeginWriteAttribute("onclick", " onclick=\"", 4104, "\"", 4185, 3);
            WriteAttributeValue("", 4114, "window.location=\'Body", 4114, 21, true);
#nullable restore
#line 64 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
WriteAttributeValue("", 4135, Html.Raw(JsString(ViewData["queryString"])), 4135, 36, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 4171, "&isadddept=1\';", 4171, 14, true);
            EndWriteAttribute();
            BeginContext(4186, 73, true);
            WriteLiteral(" value=\"添加单位/部门/岗位\" />\r\n            <input type=\"button\" class=\"mybutton\"");
            EndContext();
            BeginWriteAttribute("onclick", " onclick=\"", 4259, "\"", 4341, 3);
            WriteAttributeValue("", 4269, "window.location=\'Users", 4269, 22, true);
#nullable restore
#line 65 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
// Same construction as the Body link, targeting Users with isadduser=1.
WriteAttributeValue("", 4291, Html.Raw(JsString(ViewData["queryString"])), 4291, 36, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 4327, "&isadduser=1\';", 4327, 14, true);
            EndWriteAttribute();
            BeginContext(4342, 18, true);
            WriteLiteral(" value=\"添加人员\" />\r\n");
            EndContext();
#nullable restore
#line 66 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
            // Uses the boxed ViewData value's Equals. A rootId stored as a different type than
            // Model.Id never matches, so move and sort then appear even on the root.
            if (!ViewData["rootId"].Equals(Model.Id))
            {

#line default
#line hidden
#nullable disable
                BeginContext(4443, 220, true);
                WriteLiteral("            <input type=\"button\" class=\"mybutton\" value=\"&nbsp;移&nbsp;&nbsp;动&nbsp;\" onclick=\"deptmove2();\" />\r\n            <input type=\"button\" class=\"mybutton\" value=\"&nbsp;排&nbsp;&nbsp;序&nbsp;\" onclick=\"sort1();\" />\r\n");
                EndContext();
#nullable restore
#line 69 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
            }
        }

#line default
#line hidden
#nullable disable
            BeginContext(4689, 112, true);
            // Save is rendered in both modes, outside every conditional.
            WriteLiteral("        <input type=\"button\" class=\"mybutton\" onclick=\"saveOrg(this);\" value=\"&nbsp;保&nbsp;&nbsp;存&nbsp;\" />\r\n\r\n");
            EndContext();
#nullable restore
#line 73 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
         // The back button appears only in add mode, the exact opposite of the block above.
         if ("1".Equals(ViewData["isAddDept"]))
        {

#line default
#line hidden
#nullable disable
            BeginContext(4861, 49, true);
            WriteLiteral("            <input type=\"button\" class=\"mybutton\"");
            EndContext();
            BeginWriteAttribute("onclick", " onclick=\"", 4910, "\"", 4971, 3);
            WriteAttributeValue("", 4920, "window.location=\'", 4920, 17, true);
#nullable restore
#line 75 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
// returnUrl sits inside a single-quoted JavaScript string in onclick, so it goes through JsString
// before Html.Raw.
WriteAttributeValue("", 4937, Html.Raw(JsString(ViewData["returnUrl"])), 4937, 32, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 4969, "\';", 4969, 2, true);
            EndWriteAttribute();
            BeginContext(4972, 40, true);
            WriteLiteral(" value=\"&nbsp;返&nbsp;&nbsp;回&nbsp;\" />\r\n");
            EndContext();
#nullable restore
#line 76 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
        }

#line default
#line hidden
#nullable disable
            BeginContext(5023, 8, true);
            WriteLiteral("        ");
            EndContext();
#nullable restore
#line 77 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
         // Delete combines the two earlier conditions: edit mode and not the root node.
         if (!"1".Equals(ViewData["isAddDept"]) && !ViewData["rootId"].Equals(Model.Id))
        {

#line default
#line hidden
#nullable disable
            BeginContext(5124, 116, true);
            WriteLiteral("            <input type=\"button\" class=\"mybutton\" onclick=\"deleteOrg(this);\" value=\"&nbsp;删&nbsp;&nbsp;除&nbsp;\" />\r\n");
            EndContext();
#nullable restore
#line 79 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
        }

#line default
#line hidden
#nullable disable
            BeginContext(5251, 322, true);
            // saveOrg runs the validator first and posts only on success. It disables the button
            // to block repeat clicks while the request runs, then serializes the whole form, token
            // included.
            WriteLiteral(@"    </div>
</form>

<script type=""text/javascript"">
    function saveOrg(but)
    {
        var f = document.forms[0];
        if (validate.validateForm(f))
        {
            $(but).prop(""disabled"", true);
            var o = RoadUI.Core.serializeForm($(f));
            $.ajax({
                url: ""Save");
            EndContext();
            BeginContext(5575, 33, false);
#nullable restore
#line 91 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
          // Save gets the same query string as the buttons, so the target URL follows the same "?"
          // rule.
          Write(Html.Raw(JsString(ViewData["queryString"])));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(5609, 315, true);
            // On success the script alerts the response text only when checkLogin returns true and
            // re-enables the button. It then reloads the refreshId node in parent frame 0 and
            // reloads this page to show saved values.
            WriteLiteral(@""", data: o, type: ""post"", success: function (text)
                {
                    if (RoadUI.Core.checkLogin(text, false))
                    {
                        alert(text);
                    }
                    $(but).prop(""disabled"", false);
                    parent.frames[0].reLoad('");
            EndContext();
            BeginContext(5925, 21, false);
#nullable restore
#line 100 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
                                                             // refreshId names the tree node that the parent
                                                             // frame's reLoad refreshes after a save, delete or
                                                             // move.
                                                             Write(ViewData["refreshId"]);

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(5946, 333, true);
            // deleteOrg first asks for confirmation; the prompt says the organization's
            // subordinate organizations and people go with it. It then posts only the token read
            // from the hidden input.
            WriteLiteral(@"');
                    window.location.href = window.location.href;
                }
            });
        }
    }
    function deleteOrg(but)
    {
        if (!confirm('您真的要删除该机构及其下级机构和人员吗?'))
        {
            return;
        }
        $(but).prop(""disabled"", true);
        $.ajax({
            url: ""Delete");
            EndContext();
            BeginContext(6281, 33, false);
#nullable restore
#line 112 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
                Write(Html.Raw(JsString(ViewData["queryString"])));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(6315, 439, true);
            // Success is judged by the response text containing "成功" (success). Any other reply
            // re-enables the button and leaves the page as it is.
            WriteLiteral(@""", data: { ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val()}, type: ""post"", success: function (text)
            {
                if (RoadUI.Core.checkLogin(text, false))
                {
                    alert(text);
                }
                $(but).prop(""disabled"", false);
                if (text.indexOf(""成功"") >= 0)
                {
                    parent.frames[0].reLoad('");
            EndContext();
            BeginContext(6755, 21, false);
#nullable restore
#line 123 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
                                                                 Write(ViewData["refreshId"]);

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(6776, 337, true);
            // After a successful delete, the script reloads the tree node and navigates this frame
            // to the relative URL Empty. deptmove3 then begins by rejecting a blank target.
            WriteLiteral(@"');
                    window.location = ""Empty"";
                }
            }
        });
    }
    function deptmove3(but)
    {
        var toOrgId = $.trim($(""#deptmove"").val());
        if (toOrgId == """")
        {
            alert(""请选择要移动到的机构!"");
            return false;
        }
        else if (toOrgId == '");
            EndContext();
            BeginContext(7114, 8, false);
#nullable restore
#line 139 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
                       // The current Id is embedded here so the script can refuse moving a node
                       // onto itself before posting.
                       Write(Model.Id);

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(7122, 172, true);
            WriteLiteral(@"')
        {
            alert(""不能将机构移动到自己!"");
            return false;
        }
        $(but).prop(""disabled"", true);
        $.ajax({
            url: ""DeptMove");
            EndContext();
            BeginContext(7296, 33, false);
#nullable restore
#line 146 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
              Write(Html.Raw(JsString(ViewData["queryString"])));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(7330, 391, true);
            // Posts the chosen toOrgId with the token. Unlike delete, the success callback reloads
            // the tree whatever text comes back.
            WriteLiteral(@""", data: { ""toOrgId"": toOrgId, ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val() }, type: ""post"", success: function (text)
            {
                if (RoadUI.Core.checkLogin(text, false))
                {
                    alert(text);
                }
                $(but).prop(""disabled"", false);
                parent.frames[0].reLoad('");
            EndContext();
            BeginContext(7722, 21, false);
#nullable restore
#line 154 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
                                                             Write(ViewData["refreshId"]);

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(7743, 230, true);
            // Refreshes both the old location (refreshId) and the destination node. deptmove2 only
            // shows or hides the move row, and sort1 navigates to Sort with the query string.
            WriteLiteral(@"');
                parent.frames[0].reLoad(toOrgId);
            }
        });
    }
    function deptmove2()
    {
        $('#deptmove_tr').toggle();
    }

    function sort1()
    {
        window.location = 'Sort");
            EndContext();
            BeginContext(7975, 33, false);
#nullable restore
#line 169 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
                      Write(Html.Raw(JsString(ViewData["queryString"])));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(8009, 70, true);
            WriteLiteral("\';\r\n    }\r\n\r\n    function setMenu()\r\n    {\r\n        var url = \"SetMenu");
            EndContext();
            BeginContext(8081, 33, false);
#nullable restore
#line 175 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
                       // setMenu builds SetMenu plus the query string plus a prevurl parameter,
                       // then navigates and returns false.
                       Write(Html.Raw(JsString(ViewData["queryString"])));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(8115, 9, true);
            WriteLiteral("&prevurl=");
            EndContext();
            BeginContext(8125, 54, false);
#nullable restore
#line 175 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Body.cshtml"
                                                                               // Unlike the other embeddings, the return URL goes
                                                                               // through the UrlEncode string extension rather than
                                                                               // JsString, and Html.Raw keeps it from being
                                                                               // HTML-encoded.
                                                                               Write(Html.Raw(ViewData["returnUrl"].ToString().UrlEncode()));

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(8179, 75, true);
            WriteLiteral("\";\r\n        window.location = url;\r\n        return false;\r\n    }\r\n</script>");
            EndContext();
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Assigned by the page activator before ExecuteAsync; default! only silences the nullable
        /// warning until then. This is the helper behind AntiForgeryToken and Raw above.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<LorbeRia.Model.Organize> Html { get; private set; } = default!;
        private static string JsString(object value)
        {
            return JavaScriptEncoder.Default.Encode(value?.ToString() ?? string.Empty);
        }
    }
}
#nullable restore
