/*
 * Renders an edit form for a LorbeRia.Model.DbConnection. Id and Sort go into hidden inputs, and
 * Name, ConnString and Note go into visible fields, so the posted form carries all five back. The
 * connection-type options arrive as finished markup in ViewData["connTypeOptions"], and the query
 * text for the save call comes from ViewData["queryString"]. The emitted script checks the form
 * with RoadUI.Validate and serializes it, including the anti-forgery token written first. It then
 * posts the result to SaveEdit by AJAX and, on success, reloads the opener window and closes the
 * dialog.
 */
namespace AspNetCore
{
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"888ffe0d5721aed99e17f288ec462681b15baab5", @"/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml")]
    public class Areas_LorbeRiaCore_Views_DbConnection_Edit : Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.DbConnection>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page in document order as one sequence of literal and value writes; nothing
        /// is awaited, so the method completes synchronously, which is why warning 1998 is
        /// suppressed around it.
        /// </summary>
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<form method=\"post\">\r\n    ");
            // The token is written inside the form, so RoadUI.Core.serializeForm picks it up with
            // the other fields and the SaveEdit post carries it.
            Write(Html.AntiForgeryToken());
            WriteLiteral(@"
    <br />
    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""99%"" class=""formtable"">
        <tr>
            <th style=""width: 80px;"">连接名称：</th>
            <td>
                <input type=""hidden"" name=""Id""");
            // Begin/WriteAttributeValue/EndWriteAttribute together produce value="…" from the
            // model; the numeric arguments only locate the text in Edit.cshtml and do not affect
            // the output.
            BeginWriteAttribute("value", " value=\"", 313, "\"", 330, 1);
#line 8 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
// The false argument marks the value as non-literal, so Model.Id is HTML-encoded before it is
// written into the attribute.
WriteAttributeValue("", 321, Model.Id, 321, 9, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" />\r\n                <input type=\"hidden\" name=\"Sort\"");
            // Sort travels as a hidden field, so the saved record keeps its ordering value without
            // the user seeing or editing it.
            BeginWriteAttribute("value", " value=\"", 384, "\"", 403, 1);
#line 9 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
WriteAttributeValue("", 392, Model.Sort, 392, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" />\r\n                <input type=\"text\" name=\"Name\" id=\"Name\" class=\"mytext\"");
            BeginWriteAttribute("value", " value=\"", 480, "\"", 499, 1);
#line 10 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
WriteAttributeValue("", 488, Model.Name, 488, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(@" validate=""empty"" style=""width: 75%"" />
            </td>
        </tr>
        <tr>
            <th>连接类型：</th>
            <td>
                <select id=""connType"" class=""myselect"" name=""connType"" validate=""empty"">
                    <option value=""""></option>
                    ");
            // Html.Raw writes the options unencoded, so ViewData["connTypeOptions"] must already
            // hold valid option elements; anything else breaks the select markup.
            Write(Html.Raw(ViewData["connTypeOptions"]));
            WriteLiteral(@"
                </select>
            </td>
        </tr>
        <tr>
            <th>连接字符串：</th>
            <td>
                <textarea class=""mytext"" name=""ConnString"" cols=""1"" rows=""1"" validate=""empty"" style=""width: 75%; height: 100px;"">");
#line 25 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
                                                                                                                                       // Write HTML-encodes ConnString as element text, so
                                                                                                                                       // characters such as < or & show literally inside
                                                                                                                                       // the textarea.
                                                                                                                                       Write(Model.ConnString);

#line default
#line hidden
            WriteLiteral(@"</textarea>
            </td>
        </tr>
        <tr>
            <th>备注：</th>
            <td>
                <textarea class=""mytext"" name=""Note"" cols=""1"" rows=""1"" style=""width: 95%; height: 50px;"">");
#line 30 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
                                                                                            Write(Model.Note);

#line default
#line hidden
            WriteLiteral(@"</textarea>
            </td>
        </tr>
    </table>
    <div class=""buttondiv"">
        <input type=""button"" value=""确定保存"" class=""mybutton"" onclick=""checkform(this);"" />
        <input type=""button"" class=""mybutton"" value=""取消关闭"" style=""margin-left: 5px;"" onclick=""closewin();"" />
    </div>
    <script type=""text/javascript"">
        var win = new RoadUI.Window();
        $(window).load(function ()
        {
        });
        function closewin()
        {
            win.close();
            return false;
        }
        function checkform(but)
        {
            var f = document.forms[0];
            if (new RoadUI.Validate().validateForm(f))
            {
                var o = RoadUI.Core.serializeForm($(f));
                $(but).prop(""disabled"", true);
                $.ajax({
                    url: ""SaveEdit");
            // The query value is turned into a string, JavaScript-encoded and placed right after
            // "SaveEdit" inside a double-quoted literal; Html.Raw stops a second HTML encoding,
            // and a null entry becomes an empty string, leaving the URL as just "SaveEdit".
            Write(Html.Raw(System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(System.Convert.ToString(ViewData["queryString"]))));
            // On success the reply is alerted only if RoadUI.Core.checkLogin accepts it; the
            // button is then re-enabled, the opener reloaded and the window closed whatever the
            // reply said.
            WriteLiteral(@""", data: o, type: ""post"", success: function (text)
                    {
                        if (RoadUI.Core.checkLogin(text, false))
                        {
                            alert(text);
                        }
                        $(but).prop(""disabled"", false);
                        win.reloadOpener();
                        win.close();
                    }
                });
            }
        }
    </script>
</form>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are set by the view engine before ExecuteAsync runs; of
        /// these, the page itself uses only Html.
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
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<LorbeRia.Model.DbConnection> Html { get; private set; }
    }
}
#pragma warning restore 1591
