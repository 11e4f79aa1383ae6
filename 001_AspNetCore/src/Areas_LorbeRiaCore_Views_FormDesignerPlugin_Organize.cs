#pragma warning disable 1591

namespace AspNetCore
{
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8ffdcb46c40752273d24e4da21db8d2dea29d930", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Organize.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Organize : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The org_rang radios share one name, so one range at a time can be checked: 0 is the
            // initiator's department, 1 the handler's department, and 2 is custom, with the
            // org_rang_2_value member box beside it. The org_type checkboxes for unit, department,
            // post, role group and person each have their own name and value 1, so any mix can be
            // ticked. The more checkbox stands apart from them and marks multiple choice.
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
                <input type=""radio"" value=""0"" name=""org_rang"" id=""org_rang_0"" /><label for=""org_rang_0"" >发起者部门</label>
                <input type=""radio"" value=""1"" name=""org_rang"" id=""org_rang_1"" /><label for=""org_rang_1"" >处理者部门</label>
            </div>
            <div style=""padding-top:5px;""><input type=""radio"" name=""org_rang"" value=""2"" id=""org_rang_2"" /><label for=""org_rang_2"" >自定义</label>：<input type=""text"" id=""org_rang_2_value"" class=""mymember"" opener=""parent"" style=""width:150px;"" /></div>
        </td>
    </tr>
    <tr>
        <th>选择类型：</th>
        <td>
            <input type=""checkbox"" value=""1"" id=""org_type_unit"" name=""org_type_unit"" /><label for=""org_type_unit"">单位</label>
            <input type=""checkbox"" value=""1"" id=""org_type_dept"" name=""org_type_dept"" /><label for=""org_type_dept"">部门</label>
            <input type=""checkbox"" value=""1"" id=""org_type_station"" name=""org_type_station"" /><label for=""org_type_station"">岗位</label>
            <input type=""checkbox"" value=""1"" id=""org_type_wrokgroup"" name=""org_type_wrokgroup""  /><label for=""org_type_wrokgroup"">角色组</label>
            <input type=""checkbox"" value=""1"" id=""org_type_user"" name=""org_type_user""  /><label  for=""org_type_user"">人员</label>
            <span style=""margin-left:10px;""><input type=""checkbox"" value=""1"" id=""more"" /><label for=""more"">是否可以多选</label></span>
        </td>
    </tr>
    <tr>
        <th>父窗口：</th>
        <td><input type=""text"" id=""opener"" class=""mytext""");
            // With zero attribute values the prefix is written at once and EndWriteAttribute adds
            // the closing quote, leaving the opener input with an empty style attribute. The two
            // numbers give where the prefix and suffix sit in the template.
            BeginWriteAttribute("style", " style=\"", 2345, "\"", 2353, 0);
            EndWriteAttribute();
            // Closes the opener input and adds a grey hint naming window, parent and top as
            // example openers. It then defines initSelect2, which passes the bindfiled select to
            // RoadUI.Select().init2.
            WriteLiteral(" /> <span style=\"color:#666;\">打开弹窗的父窗口如：window,parent,top</span></td>\r\n    </tr>\r\n</table>\r\n<script type=\"text/javascript\">\r\n    function initSelect2() {\r\n        new RoadUI.Select().init2($(\"#bindfiled\"));\r\n    }\r\n</script>");
        }
        #pragma warning restore 1998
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
