/*
 * Renders a fixed two-row form for editing one event script, and the inline script keeps that
 * script in sync with an array of event records held on the parent window. ExecuteAsync writes the
 * markup and script in a single literal. In the browser, loadEvent runs when the event dropdown is
 * clicked and fills the textarea from parent.formEventsJSON. setEvent runs when the textarea loses
 * focus and writes the text back into that array. Both functions build the same record key, so an
 * entry is only found again if the table and bound field give the same key.
 */
namespace AspNetCore
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    
    /// <summary>
    /// Records the SHA1 of the template at the given path, so this class can be checked against
    /// that file's current content.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"7983942bb46d78fbe8d9bf6b2f4e44cdaa25e52c", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Events.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Events : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<object>
    {
        #line hidden
        /// <summary>
        /// Properties marked RazorInject are set from the request's services before ExecuteAsync
        /// runs. Their setters are private, so nothing else on the page can replace them.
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
            // Marks the span of the template this literal came from: offset 0, 4284 characters.
            // EndContext closes the span.
            BeginContext(0, 4284, true);
            // Both functions build the key as TABLE-FIELD in upper case. The table comes from
            // #event_table, and the field comes from #bindfiled in the attribute iframe, found by
            // the pluginName query value. For example, table "orders" and field "amount" give
            // "ORDERS-AMOUNT". If the field is empty, the key equals "ORDERS-" and #elementid is
            // used instead, without upper-casing. A key without '-' is rejected with an alert.
            // When setEvent gets a blank script for an existing entry, it calls remove(i) on the
            // parent array. Otherwise it updates that entry or pushes a new one with a
            // "fun_event_" function name. The final assignment back to parent.formEventsJSON is
            // needed when the parent held no array before.
            WriteLiteral(@"<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" class=""formtable"">
    <tr>
        <th style=""width:60px;"">事件：</th>
        <td>
            <input type=""hidden"" id=""event_table"" value="""" />
            <select class=""myselect"" id='event_name' onclick=""loadEvent(this.value);""></select>
        </td>
    </tr>
    <tr>
        <th>脚本：</th>
        <td>
            <div style=""font-family:Verdana; margin-bottom:5px;"">function methodName(srcElement){</div>
            <textarea class=""mytextarea"" onblur=""setEvent(this.value);"" style=""font-family:Verdana;width:99%;height:250px;"" id='event_script'></textarea>
            <div style=""font-family:Verdana;"">}</div>
        </td>
    </tr>
</table>
<script type=""text/javascript"">
    $(function () 
    {
    });
    function loadEvent(value)
    {
        var pluginName = RoadUI.Core.queryString(""pluginName"");
        var event_table = $(""#event_table"").val() || """";
        if (!event_table || $.trim(event_table).length == 0)
        {
            alert('未设置表!');
            return;
        }
        var $iframe = $(""div[name='"" + pluginName + ""_attr'] iframe"", parent.document);
        var event_id = ((event_table || '') + ""-"" + ($(""#bindfiled"", $iframe.get(0).contentWindow.document).val() || '')).toUpperCase();
        if (event_id == (event_table || '').toUpperCase() + ""-"")
        {
            event_id = $(""#elementid"", $iframe.get(0).contentWindow.document).val() || '';
        }
        if (!event_id || $.trim(event_id).length == 0 || event_id.indexOf('-') < 0)
        {
            alert('控件未绑定字段!');
            return;
        }
        var formEventsJSON = parent.formEventsJSON;
        if ($.isArray(formEventsJSON))
        {
            for (var i = 0; i < formEventsJSON.length; i++)
            {
                if (event_id == formEventsJSON[i].id && value == formEventsJSON[i].event)
                {
                    $(""#event_script"").val(formEventsJSON[i].scripts);
                    return;
                }
            }
        }
        $(""#event_script"").val("""");
    }
    function setEvent(value)
    {
        var pluginName = RoadUI.Core.queryString(""pluginName"");
        var event_table = $(""#event_table"").val() || """";
        if (!event_table || $.trim(event_table).length == 0)
        {
            alert('未设置表!');
            return;
        }
        var $iframe = $(""div[name='"" + pluginName + ""_attr'] iframe"", parent.document);
        var event_id = ((event_table || '') + ""-"" + ($(""#bindfiled"", $iframe.get(0).contentWindow.document).val() || '')).toUpperCase();
        if (event_id == (event_table || '').toUpperCase() + ""-"")
        {
            event_id = $(""#elementid"", $iframe.get(0).contentWindow.document).val() || '';
        }
        if (!event_id || $.trim(event_id).length == 0 || event_id.indexOf('-') < 0)
        {
            alert('控件未绑定字段!');
            return;
        }

        var event_name = $(""#event_name"").val();
        var isIn = false;
        var formEventsJSON = parent.formEventsJSON;
        if ($.isArray(formEventsJSON))
        {
            for (var i = 0; i < formEventsJSON.length; i++)
            {
                if (event_id == formEventsJSON[i].id && $.trim(event_name).length > 0 && $.trim(event_name) == formEventsJSON[i].event)
                {
                    isIn = true;
                    if ($.trim(value).length > 0)
                    {
                        formEventsJSON[i].scripts = value;
                    } else
                    {
                        parent.formEventsJSON.remove(i);
                    }
                    break;
                }
            }
        }
        else
        {
            formEventsJSON = new Array();
        }
        if (!isIn && $.trim(value).length > 0 && $.trim(event_name).length > 0)
        {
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
            // Closes the span opened by BeginContext. No Model or ViewData value is written
            // anywhere on this page.
            EndContext();
        }
        #pragma warning restore 1998
    }
}
