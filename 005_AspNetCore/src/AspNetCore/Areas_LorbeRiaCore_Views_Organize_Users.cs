/*
 * Renders the user edit form as HTML. It fills hidden fields, text inputs and radio buttons from a
 * LorbeRia.Model.User. It pastes organization and workgroup markup supplied through ViewData. It
 * also emits inline scripts that post the form and its actions by AJAX to sibling endpoints, each
 * URL suffixed with ViewData["queryString"]. ViewData["isAddUser"] chooses between two button
 * sets: add mode shows a Save and Back pair, and edit mode adds the menu, move, sort, password and
 * delete actions. The Html and other helper properties are injected before ExecuteAsync runs, and
 * the page depends on them.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    /// <summary>
    /// Records a SHA1 checksum tied to the view source path, so the runtime can match this class to
    /// its .cshtml file.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a9bca0c895fb4c16bf9897309f4807615c780b47", @"/Areas/LorbeRiaCore/Views/Organize/Users.cshtml")]
    public class Areas_LorbeRiaCore_Views_Organize_Users : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.User>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page in order, in one pass. Each literal block and each expression is
        /// wrapped in a BeginContext(position, length, isLiteral)/EndContext pair that maps the
        /// output back to a span of the .cshtml. Nothing is awaited, which is why warning 1998 is
        /// silenced around the method.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // The leading script creates the RoadUI window and validator objects. The later
            // saveUser script calls validate.validateForm, so this block must be written before
            // those functions run.
            BeginContext(28, 160, true);
            WriteLiteral(@"<script type=""text/javascript"">
    var win = new RoadUI.Window();
    var validate = new RoadUI.Validate();
</script>
<form id=""form1"" method=""post"">
    ");
            EndContext();
            BeginContext(189, 23, false);
#line 6 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
// Emits the hidden __RequestVerificationToken input. The deleteUser, initPassword and stationMove1
// scripts read this input by name and post its value, so removing it leaves those posts without a
// token.
Write(Html.AntiForgeryToken());

#line default
#line hidden
            EndContext();
            BeginContext(212, 48, true);
            WriteLiteral("\r\n    <br />\r\n    <input type=\"hidden\" name=\"id\"");
            EndContext();
            // BeginWriteAttribute(name, prefix, prefixOffset, suffix, suffixOffset, count) opens
            // value="…" with one value part. Here the parts are offsets 260 to 277 of the source,
            // and the single part is Model.Id.
            BeginWriteAttribute("value", " value=\"", 260, "\"", 277, 1);
#line 7 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
WriteAttributeValue("", 268, Model.Id, 268, 9, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(278, 45, true);
            WriteLiteral(" />\r\n    <input type=\"hidden\" name=\"password\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 323, "\"", 346, 1);
#line 8 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
// The password hidden field is always written with an empty value, so the page never carries the
// stored password back to the browser.
WriteAttributeValue("", 331, string.Empty, 331, 15, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(347, 44, true);
            WriteLiteral(" />\r\n    <input type=\"hidden\" name=\"headImg\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 391, "\"", 413, 1);
#line 9 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
WriteAttributeValue("", 399, Model.HeadImg, 399, 14, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(414, 243, true);
            WriteLiteral(@" />
    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""95%"" class=""formtable"">
        <tr>
            <th style=""width:120px;"">姓名：</th>
            <td><input type=""text"" name=""Name"" class=""mytext"" onchange=""getPy(this.value);""");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 657, "\"", 676, 1);
#line 13 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
// The onchange on this Name input calls getPy. getPy fills Account from the server only while
// Account is still blank.
WriteAttributeValue("", 665, Model.Name, 665, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(677, 197, true);
            WriteLiteral(@" validate=""empty,min,max"" max=""50"" style=""width:260px;"" /></td>
        </tr>
        <tr>
            <th>帐号：</th>
            <td><input type=""text"" id=""Account"" name=""Account"" class=""mytext""");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 874, "\"", 896, 1);
#line 16 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
WriteAttributeValue("", 882, Model.Account, 882, 14, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(897, 26, true);
            WriteLiteral(" validate=\"empty,max,ajax\"");
            EndContext();
            // Two value parts make up validate_url: the literal "CheckAccount?id=" followed by
            // Model.Id. With an Id of 42, for example, the attribute becomes
            // validate_url="CheckAccount?id=42", which the "ajax" rule in the validate attribute
            // uses.
            BeginWriteAttribute("validate_url", " validate_url=\"", 923, "\"", 963, 2);
            WriteAttributeValue("", 938, "CheckAccount?id=", 938, 16, true);
#line 16 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
WriteAttributeValue("", 954, Model.Id, 954, 9, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(964, 166, true);
            WriteLiteral(@" max=""20"" style=""width:260px;"" /></td>
        </tr>
        <tr>
            <th>性别：</th>
            <td>
                <input type=""radio"" validate=""radio"" ");
            EndContext();
            BeginContext(1132, 41, false);
#line 19 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
// Exactly one Sex radio is marked checked by comparing Model.Sex with 0 here and with 1 below. If
// Sex is 1, only the second radio gets checked='checked'. Any other value leaves both unchecked,
// and the "radio" validator then has nothing selected.
Write(Model.Sex == 0 ? "checked='checked'" : "");

#line default
#line hidden
            EndContext();
            BeginContext(1174, 180, true);
            WriteLiteral(@" value=""0"" name=""Sex"" id=""Sex_0"" style=""vertical-align:middle;"" /><label for=""Sex_0"" style=""vertical-align:middle;"">男</label>
                <input type=""radio"" validate=""radio"" ");
            EndContext();
            BeginContext(1356, 41, false);
#line 20 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
Write(Model.Sex == 1 ? "checked='checked'" : "");

#line default
#line hidden
            EndContext();
            BeginContext(1398, 320, true);
            WriteLiteral(@" value=""1"" name=""Sex"" id=""Sex_1"" style=""vertical-align:middle;"" /><label for=""Sex_1"" style=""vertical-align:middle;"">女</label>
                <span class=""validate""></span>
            </td>
        </tr>
        <tr>
            <th>状态：</th>
            <td>
                <input type=""radio"" validate=""radio"" ");
            EndContext();
            BeginContext(1720, 44, false);
#line 26 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
// Status follows the same pattern as Sex. A value of 0 checks the first radio and 1 checks the
// second; any other value checks neither.
Write(Model.Status == 0 ? "checked='checked'" : "");

#line default
#line hidden
            EndContext();
            BeginContext(1765, 190, true);
            WriteLiteral(@" value=""0"" name=""Status"" id=""Status_0"" style=""vertical-align:middle;"" /><label for=""Status_0"" style=""vertical-align:middle;"">正常</label>
                <input type=""radio"" validate=""radio"" ");
            EndContext();
            BeginContext(1957, 44, false);
#line 27 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
Write(Model.Status == 1 ? "checked='checked'" : "");

#line default
#line hidden
            EndContext();
            BeginContext(2002, 277, true);
            WriteLiteral(@" value=""1"" name=""Status"" id=""Status_1"" style=""vertical-align:middle;"" /><label for=""Status_1"" style=""vertical-align:middle;"">冻结</label>
                <span class=""validate""></span>
            </td>
        </tr>
        <tr>
            <th>所在组织：</th>
            <td>");
            EndContext();
            BeginContext(2280, 31, false);
#line 33 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
// Html.Raw writes ViewData["organizes"] without HTML encoding, so the controller must place
// finished markup in this entry. A null entry writes nothing into the cell.
Write(Html.Raw(ViewData["organizes"]));

#line default
#line hidden
            EndContext();
            BeginContext(2311, 81, true);
            WriteLiteral("</td>\r\n        </tr>\r\n        <tr>\r\n            <th>所在工作组：</th>\r\n            <td>");
            EndContext();
            BeginContext(2393, 32, false);
#line 36 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
// Same as the organizations cell: ViewData["workgroups"] is written as raw markup.
Write(Html.Raw(ViewData["workgroups"]));

#line default
#line hidden
            EndContext();
            BeginContext(2425, 1319, true);
            // This static block includes the hidden StationMove_tr row. The stationMove script
            // toggles that row, and stationMove1 reads movetostation and movetostationjz from it.
            WriteLiteral(@"</td>
        </tr>
        <tr id=""StationMove_tr"" style=""display:none;"">
            <th style=""width:80px;"">调往组织：</th>
            <td>
                <table cellpadding=""0"" cellspacing=""1"" border=""0"">
                    <tr>
                        <td>
                            <input type=""text"" style=""width:180px;"" title=""选择要调往的组织："" class=""mymember"" id=""movetostation"" name=""movetostation"" more=""false"" user=""false"" station=""true"" dept=""true"" unit=""true"" />
                            <input type=""checkbox"" name=""movetostationjz"" id=""movetostationjz"" style=""vertical-align:middle;"" value=""1"" /><label for=""movetostationjz"" style=""vertical-align:middle;"">兼任</label>
                        </td>
                        <td><input type=""button"" class=""mybutton"" name=""Move1"" onclick=""return stationMove1(this);"" value=""确定调动"" /></td>
                    </tr>
                </table>
            </td>
        </tr>
    </table>
    <div style=""width:95%; margin:8px auto; text-align:center;"">
        联系信息<span style=""color:#666"">（如果要使用企业微信，手机号和邮箱不能同时为空）</span>：
    </div>
    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""95%"" class=""formtable"">
        <tr>
            <th style=""width:120px;"">手机：</th>
            <td><input type=""text"" name=""Mobile"" class=""mytext""");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 3744, "\"", 3765, 1);
#line 54 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
WriteAttributeValue("", 3752, Model.Mobile, 3752, 13, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(3766, 138, true);
            WriteLiteral(" style=\"width:70%;\" /></td>\r\n            <th style=\"width:120px;\">办公电话：</th>\r\n            <td><input type=\"text\" name=\"Tel\" class=\"mytext\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 3904, "\"", 3922, 1);
#line 55 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
WriteAttributeValue("", 3912, Model.Tel, 3912, 10, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(3923, 148, true);
            WriteLiteral(" style=\"width:70%;\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <th>微信号：</th>\r\n            <td><input type=\"text\" name=\"WeiXin\" class=\"mytext\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 4071, "\"", 4092, 1);
#line 57 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
WriteAttributeValue("", 4079, Model.WeiXin, 4079, 13, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(4093, 117, true);
            WriteLiteral(" style=\"width:70%;\" /></td>\r\n            <th>邮箱：</th>\r\n            <td><input type=\"text\" name=\"Email\" class=\"mytext\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 4210, "\"", 4230, 1);
#line 58 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
WriteAttributeValue("", 4218, Model.Email, 4218, 12, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(4231, 170, true);
            // The email rule here is "canempty,email", so a blank email passes validation, while a
            // non-blank one must match the email format.
            WriteLiteral(" validate=\"canempty,email\" style=\"width:70%;\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <th>传真：</th>\r\n            <td><input type=\"text\" name=\"Fax\" class=\"mytext\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 4401, "\"", 4419, 1);
#line 61 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
WriteAttributeValue("", 4409, Model.Fax, 4409, 10, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(4420, 114, true);
            WriteLiteral(" style=\"width:70%;\" /></td>\r\n            <th>QQ：</th>\r\n            <td><input type=\"text\" name=\"QQ\" class=\"mytext\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 4534, "\"", 4551, 1);
#line 62 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
WriteAttributeValue("", 4542, Model.QQ, 4542, 9, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(4552, 150, true);
            WriteLiteral(" style=\"width:70%;\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <th>其它联系方式：</th>\r\n            <td colspan=\"3\"><input type=\"text\" name=\"OtherTel\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 4702, "\"", 4725, 1);
#line 65 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
WriteAttributeValue("", 4710, Model.OtherTel, 4710, 15, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(4726, 217, true);
            WriteLiteral(" class=\"mytext\" style=\"width:98%;\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width:120px;\">备注：</th>\r\n            <td colspan=\"3\"><textarea name=\"Note\" class=\"mytext\" style=\"width:98%; height:50px;\">");
            EndContext();
            BeginContext(4944, 10, false);
#line 68 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
// Model.Note goes through Write, which HTML-encodes it, so characters such as < inside the note
// appear as text in the textarea rather than closing it.
Write(Model.Note);

#line default
#line hidden
            EndContext();
            BeginContext(4954, 124, true);
            WriteLiteral("</textarea></td>\r\n        </tr>\r\n    </table>\r\n    <div style=\"width:95%; margin:10px auto 10px auto; text-align:center;\">\r\n");
            EndContext();
#line 71 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
         // string.Equals(object) returns true only for a string "1". A null entry, or a non-string
         // value such as the integer 1, counts as edit mode, and the menu, move, sort and password
         // buttons are shown.
         if (!"1".Equals(ViewData["isAddUser"]))
        {

#line default
#line hidden
            BeginContext(5139, 378, true);
            WriteLiteral(@"            <input type=""button"" class=""mybutton"" value=""设置菜单"" onclick=""setMenu();"" />
            <input type=""button"" class=""mybutton"" value=""查看已分配菜单"" onclick=""showMenu();"" />
            <input type=""button"" value=""&nbsp;调&nbsp;&nbsp;动&nbsp;"" class=""mybutton"" onclick=""stationMove();"" />
            <input type=""button"" class=""mybutton"" value=""&nbsp;排&nbsp;&nbsp;序&nbsp;""");
            EndContext();
            // The onclick is built from three parts: "sort1('", ViewData["parentId"] and "');".
            // The sort1 function defined below takes no parameter and navigates to UserSort plus
            // the query string.
            BeginWriteAttribute("onclick", " onclick=\"", 5517, "\"", 5558, 3);
            WriteAttributeValue("", 5527, "sort1(\'", 5527, 7, true);
#line 74 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
WriteAttributeValue("", 5534, ViewData["parentId"], 5534, 21, false);

#line default
#line hidden
            WriteAttributeValue("", 5555, "\');", 5555, 3, true);
            EndWriteAttribute();
            BeginContext(5559, 101, true);
            WriteLiteral(@" />
            <input type=""button"" class=""mybutton"" onclick=""initPassword(this)"" value=""初始密码"" />
");
            EndContext();
#line 76 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
        }

#line default
#line hidden
            BeginContext(5671, 111, true);
            WriteLiteral("        <input type=\"button\" class=\"mybutton\" onclick=\"saveUser(this);\" value=\"&nbsp;保&nbsp;&nbsp;存&nbsp;\" />\r\n");
            EndContext();
#line 78 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
         // This uses the same test without the negation, so exactly one of the two branches around
         // the Save button is written for any isAddUser value.
         if ("1".Equals(ViewData["isAddUser"]))
        {

#line default
#line hidden
            BeginContext(5842, 49, true);
            WriteLiteral("            <input type=\"button\" class=\"mybutton\"");
            EndContext();
            BeginWriteAttribute("onclick", " onclick=\"", 5891, "\"", 5952, 3);
            WriteAttributeValue("", 5901, "window.location=\'", 5901, 17, true);
#line 80 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
// The Back button's target comes from ViewData["returnUrl"], written raw between single quotes
// inside window.location='…'.
WriteAttributeValue("", 5918, Html.Raw(ViewData["returnUrl"]), 5918, 32, false);

#line default
#line hidden
            WriteAttributeValue("", 5950, "\';", 5950, 2, true);
            EndWriteAttribute();
            BeginContext(5953, 52, true);
            WriteLiteral(" name=\"Save\" value=\"&nbsp;返&nbsp;&nbsp;回&nbsp;\" />\r\n");
            EndContext();
#line 81 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
        }

#line default
#line hidden
            BeginContext(6016, 8, true);
            WriteLiteral("        ");
            EndContext();
#line 82 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
         // The Delete button is written under the same edit-mode condition as the first button
         // group, so it is absent in add mode.
         if (!"1".Equals(ViewData["isAddUser"]))
        {

#line default
#line hidden
            BeginContext(6077, 117, true);
            WriteLiteral("            <input type=\"button\" class=\"mybutton\" onclick=\"deleteUser(this);\" value=\"&nbsp;删&nbsp;&nbsp;除&nbsp;\" />\r\n");
            EndContext();
#line 84 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
        }

#line default
#line hidden
            BeginContext(6205, 218, true);
            // getPy returns early when Account already holds non-blank text, so a typed or loaded
            // account is never overwritten. Otherwise it posts the name and puts the plain-text
            // reply into Account.
            WriteLiteral(@"    </div>
</form>
<script type=""text/javascript"">
    function getPy(v) {
        if ($.trim($('#Account').val()).length > 0) {
            return;
        }
        $.ajax({
            url: 'GetAccountByName");
            EndContext();
            BeginContext(6425, 33, false);
#line 93 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
// ViewData["queryString"] is appended raw to every endpoint name in the scripts, such as
// GetAccountByName, SaveUser, DeleteUser, InitUserPassword, MoveUser, UserSort, SetMenu and
// ShowUserMenu. Each request therefore carries the same query part.
Write(Html.Raw(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(6459, 495, true);
            // saveUser posts only after validateForm passes. It disables the button during the
            // request and re-enables it when a reply arrives.
            WriteLiteral(@"',
            data: { 'name': v },
            dataType: 'text',
            type: 'post',
            cache: false,
            success: function (txt) {
                $('#Account').val(txt);
            }
        });
    }
    function saveUser(but) {
        var f = document.forms[0];
        if (validate.validateForm(f)) {
            $(but).prop(""disabled"", true);
            var o = RoadUI.Core.serializeForm($(f));
            $.ajax({
                url: ""SaveUser");
            EndContext();
            BeginContext(6956, 33, false);
#line 109 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
                      Write(Html.Raw(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(6990, 335, true);
            // The reply text is shown only when RoadUI.Core.checkLogin accepts it. The tree in
            // parent frame 0 is reloaded, followed by this page, only when the reply contains the
            // success text the page looks for.
            WriteLiteral(@""", data: o, type: ""post"", success: function (text) {
                    if (RoadUI.Core.checkLogin(text, false)) {
                        alert(text);
                    }
                    $(but).prop(""disabled"", false);
                    if (text.indexOf(""保存成功"") >= 0) {
                        parent.frames[0].reLoad('");
            EndContext();
            BeginContext(7326, 21, false);
#line 115 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
                                            // ViewData["refreshId"] is written encoded inside
                                            // single quotes, and it names the node that frame 0
                                            // reloads after a save, delete or move.
                                            Write(ViewData["refreshId"]);

#line default
#line hidden
            EndContext();
            BeginContext(7347, 332, true);
            WriteLiteral(@"');
                        window.location = window.location;
                    }
                }
            });
        }
    }
    function deleteUser(but) {
        if (!confirm('您真的要删除该人员吗?')) {
            return;
        }
        $(but).prop(""disabled"", true);
        $.ajax({
            url: ""DeleteUser");
            EndContext();
            BeginContext(7681, 33, false);
#line 130 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
                          Write(Html.Raw(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(7715, 341, true);
            // deleteUser sends only the antiforgery token; the user to delete is identified by the
            // query string. After any reply it reloads the refreshId node and sends this frame to
            // Empty.
            WriteLiteral(@""", data: { ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val() }, type: ""post"", success: function (text) {
                if (RoadUI.Core.checkLogin(text, false)) {
                    alert(text);
                }
                $(but).prop(""disabled"", false);
                parent.frames[0].reLoad('");
            EndContext();
            BeginContext(8057, 21, false);
#line 135 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
                                    Write(ViewData["refreshId"]);

#line default
#line hidden
            EndContext();
            BeginContext(8078, 281, true);
            WriteLiteral(@"');
                window.location = ""Empty""
            }
        });
    }
    function initPassword(but) {
        if (!confirm('您真的要初始化密码吗?')) {
            return;
        }
        $(but).prop(""disabled"", true);
        $.ajax({
            url: ""InitUserPassword");
            EndContext();
            BeginContext(8361, 33, false);
#line 150 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
                               Write(Html.Raw(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(8395, 767, true);
            // initPassword asks for confirmation and posts the token. It only re-enables the
            // button and shows the reply, leaving the page and the tree as they are.
            WriteLiteral(@""", data: { ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val() }, type: ""post"", success: function (text) {
                $(but).prop(""disabled"", false);
                if (RoadUI.Core.checkLogin(text, false)) {
                    alert(text);
                }
            }
        });
    }
    function stationMove() {
        $('#StationMove_tr').toggle();
    }
    function stationMove1(but) {
        var toOrgId = $.trim($(""#movetostation"").val());
        if (toOrgId.length == 0) {
            alert(""请选择要调往的组织!"");
            return false;
        }
        var isjz = $(""#movetostationjz"").prop(""checked"") ? ""1"" : ""0"";
        $(but).prop(""disabled"", true);
        $.ajax({
            url: ""MoveUser");
            EndContext();
            BeginContext(9164, 33, false);
#line 172 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
                          Write(Html.Raw(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(9198, 426, true);
            // The success handler reloads two tree nodes in frame 0: the target organization
            // first, then ViewData["refreshId"]. Both the destination and the original location
            // are refreshed this way.
            WriteLiteral(@""", data: { ""toOrgId"": toOrgId, ""isjz"": isjz, ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val() }, type: ""post"", success: function (text) {
                if (RoadUI.Core.checkLogin(text, false)) {
                    alert(text);
                }
                $(but).prop(""disabled"", false);
                parent.frames[0].reLoad(toOrgId);
                parent.frames[0].reLoad('");
            EndContext();
            BeginContext(9625, 21, false);
#line 177 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
                                    Write(ViewData["refreshId"]);

#line default
#line hidden
            EndContext();
            BeginContext(9646, 101, true);
            WriteLiteral("\');\r\n            }\r\n        });\r\n    }\r\n\r\n    function sort1() {\r\n        window.location = \'UserSort");
            EndContext();
            BeginContext(9749, 33, false);
#line 183 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
                          Write(Html.Raw(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(9783, 65, true);
            WriteLiteral("\';\r\n    }\r\n\r\n    function setMenu() {\r\n        var url = \"SetMenu");
            EndContext();
            BeginContext(9850, 33, false);
#line 188 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
                    // setMenu and showMenu build their URL as endpoint + queryString + "&prevurl="
                    // + ViewData["prevUrl"]. The prevurl pair is joined with "&" directly after
                    // the query string.
                    Write(Html.Raw(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(9884, 9, true);
            WriteLiteral("&prevurl=");
            EndContext();
            BeginContext(9894, 29, false);
#line 188 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
                                                        Write(Html.Raw(ViewData["prevUrl"]));

#line default
#line hidden
            EndContext();
            BeginContext(9923, 126, true);
            WriteLiteral("\";\r\n        window.location = url;\r\n        return false;\r\n    }\r\n\r\n    function showMenu() {\r\n        var url = \"ShowUserMenu");
            EndContext();
            BeginContext(10051, 33, false);
#line 193 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
                          Write(Html.Raw(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(10085, 9, true);
            WriteLiteral("&prevurl=");
            EndContext();
            BeginContext(10096, 29, false);
#line 193 "..\..\Areas\LorbeRiaCore\Views\Organize\Users.cshtml"
                                                                 Write(Html.Raw(ViewData["prevUrl"]));

#line default
#line hidden
            EndContext();
            BeginContext(10126, 75, true);
            WriteLiteral("\";\r\n        window.location = url;\r\n        return false;\r\n    }\r\n</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are assigned by the view activator before ExecuteAsync
        /// runs. Their private setters keep them from being replaced inside the page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html supplies AntiForgeryToken and Raw throughout the page, so it must be set before
        /// rendering.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<LorbeRia.Model.User> Html { get; private set; }
    }
}
#pragma warning restore 1591
