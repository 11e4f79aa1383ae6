/*
 * Renders the settings panel for an organization-picker form field as one fixed HTML table, with
 * no model data and no server-side logic. The panel holds a bound-field dropdown, a default value
 * that can be typed or picked from a list, a width, a selection range, the organization kinds that
 * may be chosen, a multi-select switch and the parent-window name for the popup. Both dropdowns
 * are written with no options, so script in the hosting page must fill them by id. The
 * default-value list also relies on that host through parent.insertElementText.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    #line 1 "Areas/LorbeRiaCore/Views/FormDesignerPlugin/Organize.cshtml"
    using LorbeRia.Mvc;

    #line default
    #line hidden
    /// <summary>
    /// Records the SHA1 checksum and path of the view source this class renders, so the Razor
    /// runtime can tell whether that source has changed since this class was produced.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c23034263c6ff3b06b38e56d3f3f8668f2ae573e", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Organize.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Organize : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// CS1998 is silenced because ExecuteAsync never awaits: it writes all the markup
        /// synchronously and returns an already finished task.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Opens a literal block at offset 0 with a length of 3019 characters, and EndContext
            // below closes it, so the two calls must stay paired if literals are added or removed.
            BeginContext(0, 3019, true);
            // The markup is split across consecutive WriteLiteral calls that break mid-attribute,
            // as in the style value ending here. Only their joined text, in order, is valid HTML.
            // Picking a default-value entry calls insertElementText on the parent window with the
            // textarea and the chosen value, so the page works only inside a frame whose parent
            // defines that function.
            WriteLiteral(@"<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""95%"" class=""formtable"">
    <tr>
        <th style=""width:80px;"">绑定字段：</th>
        <td><select class=""myselect2"" id=""bindfiled"" style=""width:270px""></select></td>
    </tr>
    <tr>
        <th>默认值：</th>
        <td>
            <div style=""margin-bottom: 6px;""><select class=""myselect"" id=""defaultvalueselect"" onchange=""parent.insertElementText(document.getElementById('defaultvalue'), this.value);"" style=""width:290px""></select></div>
            <div><textarea class=""mytextarea"" id=""defaultvalue"" style=""width:98%; height:50px; margin-right:6px;""></textarea></div>
        </td>
    </tr>
    <tr>
        <th>宽度：</th>
        <td><input type=""text"" id=""width"" class=""mytext"" style=""width:270px"" /></td>
    </tr>
    <tr>
        <th>选择范围：</th>
        <td>
            <div>
                <input type=""radio"" value=""0"" name=""org_rang"" id=""org_rang_0"" style=""vertical-align: middle;"" /><label for=""org_rang_0"" style=""vertical-align: middle");
            // The three org_rang radios share one name, so at most one of 0 (initiator's
            // department), 1 (handler's department) or 2 (custom) is checked, and none is checked
            // at first. Value 2 pairs with org_rang_2_value, whose mymember class and opener
            // attribute aim a member picker at the parent window.
            WriteLiteral(@";"">发起者部门</label>
                <input type=""radio"" value=""1"" name=""org_rang"" id=""org_rang_1"" style=""vertical-align: middle;"" /><label for=""org_rang_1"" style=""vertical-align: middle;"">处理者部门</label>
            </div>
            <div style=""padding-top:5px;""><input type=""radio"" name=""org_rang"" value=""2"" id=""org_rang_2"" style=""vertical-align:middle;"" /><label for=""org_rang_2"" style=""vertical-align:middle;"">自定义</label>：<input type=""text"" id=""org_rang_2_value"" class=""mymember"" opener=""parent"" style=""width:150px;"" /></div>
        </td>
    </tr>
    <tr>
        <th>选择类型：</th>
        <td>
            <input type=""checkbox"" value=""1"" id=""org_type_unit"" name=""org_type_unit"" style=""vertical-align: middle;"" /><label style=""vertical-align: middle;"" for=""org_type_unit"">单位</label>
            <input type=""checkbox"" value=""1"" id=""org_type_dept"" name=""org_type_dept"" style=""vertical-align: middle;"" /><label style=""vertical-align: middle;"" for=""org_type_dept"">部门</label>
            <input type=""checkbox"" value");
            // Each organization-kind box and the multi-select box carries value 1, which a form
            // submits only when the box is ticked. Ids such as org_type_wrokgroup are the only
            // handles to these inputs, so any script that locates them must change with them.
            WriteLiteral(@"=""1"" id=""org_type_station"" name=""org_type_station"" style=""vertical-align: middle;"" /><label style=""vertical-align: middle;"" for=""org_type_station"">岗位</label>
            <input type=""checkbox"" value=""1"" id=""org_type_wrokgroup"" name=""org_type_wrokgroup"" style=""vertical-align: middle;"" /><label style=""vertical-align: middle;"" for=""org_type_wrokgroup"">角色组</label>
            <input type=""checkbox"" value=""1"" id=""org_type_user"" name=""org_type_user"" style=""vertical-align: middle;"" /><label style=""vertical-align: middle;"" for=""org_type_user"">人员</label>
        </td>
    </tr>
    <tr>
        <th>多选：</th>
        <td><input type=""checkbox"" value=""1"" id=""more"" style=""vertical-align:middle;"" /><label for=""more"" style=""vertical-align:middle;"">是否可以多选</label></td>
    </tr>
    <tr>
        <th>父窗口：</th>
        <td><input type=""text"" id=""opener"" class=""mytext"" style="""" /> <span style=""color:#666;"">打开弹窗的父窗口如:window,parent,top</span></td>
    </tr>
</table>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// RazorInject makes the view activator set each of these properties from the request's
        /// services before the page executes, and the private setter leaves that assignment to the
        /// activator.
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
