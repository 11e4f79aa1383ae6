#pragma warning disable 1591

namespace AspNetCore
{
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b2c27fd59655e5078fb649d6863c840f73382482", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Lrselect.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Lrselect : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // ismore, isroot and isparent are independent checkboxes, each with value 1, covering
            // multiple choice, choosing the root node and choosing parent nodes. ds_dict_value
            // carries class mydict with the attributes opener parent and more 0, and
            // ds_dict_allchild sits beside it. The default value select again calls
            // insertElementText on the parent window. The markup stops inside the opener input tag
            // so the style attribute can be written next.
            WriteLiteral(@"<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""95%"" class=""formtable"">
    <tr>
        <th style=""width:90px;"">绑定字段：</th>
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
        <td><input type=""text"" id=""width"" class=""mytext"" style=""width:150px"" /></td>
    </tr>
    <tr>
        <th>选择框标题：</th>
        <td><input type=""text"" class=""mytext"" id=""dialogtitle"" style=""width:270px;"" /></td>
    </tr>
    <tr>
        <th>选择控制：</th>
        <td>
            <span style=""margin-left:0px;"">
                <input type=""checkbox"" id=""ismore"" value=""1"" style=""vertical-align:middle;"" /><label for=""ismore"" style=""vertical-align:middle;"">是否允许多选</label>
            </span>
            <span style=""margin-left:3px;"">
                <input type=""checkbox"" id=""isroot"" value=""1"" style=""vertical-align:middle;"" /><label for=""isroot"" style=""vertical-align:middle;"">是否允许选择根节点</label>
            </span>
            <span style=""margin-left:3px;"">
                <input type=""checkbox"" id=""isparent"" value=""1"" style=""vertical-align:middle;"" /><label for=""isparent"" style=""vertical-align:middle;"">是否允许选择父节点</label>
            </span>
        </td>
    </tr>
    <tr>
        <th>字典根：</th>
        <td>
            <input type=""text"" id=""ds_dict_value"" class=""mydict"" opener=""parent"" more=""0"" style=""width:160px;"" />
            <input type=""checkbox"" id=""ds_dict_allchild"" value=""1"" style=""vertical-align:middle;"" /><label for=""ds_dict_allchild"" style=""vertical-align:middle;"">是否加载所有下级节点</label>
        </td>
    </tr>
    <tr>
        <th>父窗口：</th>
        <td><input type=""text"" id=""opener"" class=""mytext""");
            // With a value count of zero the helper writes the prefix at once, and
            // EndWriteAttribute writes the closing quote, so the opener input gets style set to an
            // empty string. The two numbers give the positions of the prefix and suffix in the
            // template.
            BeginWriteAttribute("style", " style=\"", 2155, "\"", 2163, 0);
            EndWriteAttribute();
            // Closes the opener input, adds a grey hint that names window, parent and top as
            // example openers, and defines initSelect2, which passes the bindfiled select to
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
