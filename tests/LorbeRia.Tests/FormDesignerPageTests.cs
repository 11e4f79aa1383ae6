/*
 * Drives the form designer pages over HTTP with logged-in clients from the shared AppFactory
 * fixture and checks the rendered HTML for script variables, inputs and markup. The first two
 * tests create their forms first, through FormTests.Save or the Publish API, so each page request
 * refers to a form stored moments before. The third test instead reads fixed ids that no test here
 * creates, so the database must already hold them. The last test opens a dialog with no form at
 * all.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LorbeRia.Tests
{
    /// <summary>
    /// The form designer canvas (FormDesigner/Index1) and the preview of a published form.
    /// </summary>
    [Collection("app")]
    public class FormDesignerPageTests
    {
        /// <summary>
        /// Fixture shared by the "app" collection; LoggedIn gives an HttpClient with a session for
        /// the named account, as its use with GetStringAsync and FormTests.Save shows.
        /// </summary>
        private readonly AppFactory app;

        public FormDesignerPageTests(AppFactory app)
        {
            this.app = app;
        }

        [Fact]
        public void DesignerOpensAFormOrANewOne()
        {
            var admin = app.LoggedIn("admin");
            // The Guid suffix keeps the name unique, so this form cannot collide with forms from
            // other runs.
            var id = FormTests.Save(admin, "设计" + Guid.NewGuid().ToString("N")).Value<string>("id");
            var page = admin.GetStringAsync("/LorbeRiaCore/FormDesigner/Index1?formid=" + id + "&typeid=" + FormTests.FormType).Result;
            Assert.Contains("var formId = '" + id + "';", page);
            // The page renders the new-form flag as a JavaScript comparison; with a formid and no
            // isnewform the right side is '0', so the flag evaluates to false.
            Assert.Contains("var isNewForm = '1' == '0';", page);
            Assert.Contains("/LorbeRiaResources/scripts/formDesigner/index1.js", page);
            var newPage = admin.GetStringAsync("/LorbeRiaCore/FormDesigner/Index1?isnewform=1&typeid=" + FormTests.FormType).Result;
            // With isnewform=1 the same expression becomes '1' == '1', which is true, and typeid
            // is echoed into the script.
            Assert.Contains("var isNewForm = '1' == '1';", newPage);
            Assert.Contains("var typeId = '" + FormTests.FormType + "';", newPage);
            // A non-admin account gets a JSON reply carrying code 403 instead of the page.
            Assert.Equal(403, AppFactory.Get(app.LoggedIn("user"), "/LorbeRiaCore/FormDesigner/Index1?formid=" + id).Value<int>("code"));
        }

        [Fact]
        public void PublishedRunHtmlShowsInThePreview()
        {
            var admin = app.LoggedIn("admin");
            var name = "预览" + Guid.NewGuid().ToString("N");
            // An empty id together with isnew=1 makes Publish create a new form and return its id.
            var att = new JObject { { "id", "" }, { "name", name }, { "formType", FormTests.FormType }, { "dbConn", "F0000000-0000-4000-8000-000000000001" }, { "dbTable", "RF_Test" }, { "dbTablePrimaryKey", "Id" } };
            // The design HTML keeps rf_attr with its HTML-escaped bindfiled JSON, while the run
            // HTML drops it and adds a script, so a page shows which of the two it serves.
            var design = "<p><input id=\"RF_Test-f1\" name=\"RF_Test-f1\" rf_plugin=\"rf_text\" rf_attr=\"{&quot;bindfiled&quot;:&quot;f1&quot;}\" type=\"text\" /></p>";
            var run = "<p><input id=\"RF_Test-f1\" name=\"RF_Test-f1\" rf_plugin=\"rf_text\" type=\"text\" /></p><script type=\"text/javascript\">(function formRun(){})([],[],\"\");</script>";
            var id = AppFactory.Post(admin, "/LorbeRiaApi/Form/Publish", new Dictionary<string, string>
            {
                { "attJSON", att.ToString() }, { "eventJSON", "[]" }, { "subtableJSON", "[]" }, { "html", design }, { "runHtml", run }, { "isnew", "1" }
            }).Value<string>("id");
            // GetDesignHtml must return the design HTML exactly as sent, not the run HTML.
            Assert.Equal(design, AppFactory.Get(admin, "/LorbeRiaApi/Form/GetDesignHtml?formid=" + id).Value<string>("html"));
            var preview = admin.GetStringAsync("/LorbeRiaCore/FormDesignerPlugin/PreView1?formurl=/Areas/LorbeRiaCore/Views/FlowRun/Form.cshtml&formid=" + id).Result;
            // The preview embeds the run HTML and adds hidden fields taken from the attributes,
            // such as form_dbtable.
            Assert.Contains(run, preview);
            Assert.Contains("name=\"form_dbtable\" value=\"RF_Test\"", preview);
            // Without formid the preview still renders, with an empty form_id hidden field.
            Assert.Contains("name=\"form_id\" value=\"\"", admin.GetStringAsync("/LorbeRiaCore/FormDesignerPlugin/PreView1?formurl=/Areas/LorbeRiaCore/Views/FlowRun/Form.cshtml").Result);
        }

        [Fact]
        public void SeededFormIsListedUnderItsCategoryAndRunsInThePreviewTheSampleFlowAndTheProgram()
        {
            var admin = app.LoggedIn("admin");
            // rows=1000 asks for one large page, so the form is found even when many share the
            // searched name.
            var list = admin.PostAsync("/LorbeRiaCore/FormDesigner/QueryList?typeid=" + FormTests.FormType, new FormUrlEncodedContent(new Dictionary<string, string> { { "form_name", "测试表单" }, { "rows", "1000" } })).Result.Content.ReadAsStringAsync().Result;
            // The list row links to the form through openform with its id and name.
            Assert.Contains("openform('12000000-0000-4000-8004-000000000001','测试表单')", list);
            // Each of these three routes renders the form, so each page must contain the same
            // select control.
            foreach (var page in new[] { "FormDesignerPlugin/PreView1?formurl=/Areas/LorbeRiaCore/Views/FlowRun/Form.cshtml&formid=12000000-0000-4000-8004-000000000001",
                "FlowRun/Index?flowid=f9000000-0000-4000-8000-000000000001", "ProgramDesigner/Run_Form?programid=12000000-0000-4000-8001-000000000001&instanceid=" })
            {
                Assert.Contains("<select class=\"myselect\" id=\"RF_Test-f11\" name=\"RF_Test-f11\"", admin.GetStringAsync("/LorbeRiaCore/" + page).Result);
            }
        }

        [Fact]
        public void SubTableColumnDialogInsertsDefaultValuesThroughItsOwnEditorCall()
        {
            var admin = app.LoggedIn("admin");
            var set = admin.GetStringAsync("/LorbeRiaCore/FormDesignerPlugin/SubtableSet?eid=set_f1&dbconn=F0000000-0000-4000-8000-000000000001&secondtable=RF_Test").Result;
            // The column dialog calls insertElementText in its own window, not through the parent
            // window.
            Assert.Contains("onchange=\"insertElementText(document.getElementById('text_defaultvalue'), this.value);\"", set);
            Assert.DoesNotContain("parent.insertElementText", set);
        }
    }
}
