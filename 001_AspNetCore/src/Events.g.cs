namespace AspNetCore
{
    #pragma warning disable 1591

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"e48ca2cab10090d6f41bb5b27cdf94a5743b90bd", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Events.cshtml")]
    public partial class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Events : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998



        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"100%\" class=\"formtable\">\r\n    <tr>\r\n        <th style=\"width:60px;\">事件：</th>\r\n        <td>\r\n            <input type=\"hidden\" id=\"event_table\"");
            BeginWriteAttribute("value", " value=\"", 198, "\"", 206, 0);
            EndWriteAttribute();
            WriteLiteral(" />\r\n            <select class=\"myselect\" id=\'event_name\' onclick=\"loadEvent(this.value);\"></select>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <th>脚本：</th>\r\n        <td>\r\n            <div style=\"font-family:Verdana; margin-bottom:5px;\">function methodName(srcElement){</div>\r\n            <textarea class=\"mytextarea\" onblur=\"setEvent(this.value);\" style=\"font-family:Verdana;width:99%;height:240px;\" id=\'event_script\'></textarea>\r\n            <div style=\"font-family:Verdana;\">}</div>\r\n        </td>\r\n    </tr>\r\n</table>\r\n<script type=\"text/javascript\">\r\n    $(function () {\r\n    });\r\n    function loadEvent(value) {\r\n        var pluginName = RoadUI.Core.queryString(\"pluginName\");\r\n        var event_table = $(\"#event_table\").val() || \"\";\r\n        if (!event_table || $.trim(event_table).length == 0) {\r\n            alert(\'未设置表!\');\r\n            return;\r\n        }\r\n        var $iframe = $(\"div[name=\'\" + pluginName + \"_attr\'] iframe\", parent.document);\r\n        var event_id = ((event_table || \'\') + \"-\" + ($(\"#bindfiled");
            WriteLiteral(@""", $iframe.get(0).contentWindow.document).val() || '')).toUpperCase();
        if (event_id == (event_table || '').toUpperCase() + ""-"") {
            event_id = $(""#elementid"", $iframe.get(0).contentWindow.document).val() || '';
        }
        if (!event_id || $.trim(event_id).length == 0 || event_id.indexOf('-') < 0) {
            alert('控件未绑定字段!');
            return;
        }
        var formEventsJSON = parent.formEventsJSON;
        if ($.isArray(formEventsJSON)) {
            for (var i = 0; i < formEventsJSON.length; i++) {
                if (event_id == formEventsJSON[i].id && value == formEventsJSON[i].event) {
                    $(""#event_script"").val(formEventsJSON[i].scripts);
                    return;
                }
            }
        }
        $(""#event_script"").val("""");
    }
    function setEvent(value) {
        var pluginName = RoadUI.Core.queryString(""pluginName"");
        var event_table = $(""#event_table"").val() || """";
        if (!event_table || $.trim");
            WriteLiteral(@"(event_table).length == 0) {
            alert('未设置表!');
            return;
        }
        var $iframe = $(""div[name='"" + pluginName + ""_attr'] iframe"", parent.document);
        var event_id = ((event_table || '') + ""-"" + ($(""#bindfiled"", $iframe.get(0).contentWindow.document).val() || '')).toUpperCase();
        if (event_id == (event_table || '').toUpperCase() + ""-"") {
            event_id = $(""#elementid"", $iframe.get(0).contentWindow.document).val() || '';
        }
        if (!event_id || $.trim(event_id).length == 0 || event_id.indexOf('-') < 0) {
            alert('控件未绑定字段!');
            return;
        }

        var event_name = $(""#event_name"").val();
        var isIn = false;
        var formEventsJSON = parent.formEventsJSON;
        if ($.isArray(formEventsJSON)) {
            for (var i = 0; i < formEventsJSON.length; i++) {
                if (event_id == formEventsJSON[i].id && $.trim(event_name).length > 0 && $.trim(event_name) == formEventsJSON[i].event) {
        ");
            WriteLiteral(@"            isIn = true;
                    if ($.trim(value).length > 0) {
                        formEventsJSON[i].scripts = value;
                    } else {
                        parent.formEventsJSON.remove(i);
                    }
                    break;
                }
            }
        }
        else {
            formEventsJSON = new Array();
        }
        if (!isIn && $.trim(value).length > 0 && $.trim(event_name).length > 0) {
            formEventsJSON.push({
                ""id"": event_id,
                ""event"": event_name,
                ""scripts"": value,
                ""functionName"": ""fun_event_"" + RoadUI.Core.newid(false).toUpperCase()
            });
        }
        parent.formEventsJSON = formEventsJSON;
    }
</script>");
        }
        #pragma warning restore 1998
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
    }
}
#pragma warning restore 1591
