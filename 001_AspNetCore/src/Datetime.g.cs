namespace AspNetCore
{
    #pragma warning disable 1591

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c9adf995c713622c64e32061c4f65042f861a352", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Datetime.cshtml")]
    public partial class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Datetime : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998



        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"100%\" class=\"formtable\">\r\n    <tr>\r\n        <th style=\"width:80px;\">绑定字段：</th>\r\n        <td><select class=\"myselect2\" id=\"bindfiled\" style=\"width:270px\"></select></td>\r\n    </tr>\r\n    <tr>\r\n        <th>默认值：</th>\r\n        <td>\r\n            <div style=\"margin-bottom: 6px;\"><select class=\"myselect\" id=\"defaultvalueselect\" onchange=\"parent.insertElementText(document.getElementById(\'defaultvalue\'), this.value);\" style=\"width:290px\"></select></div>\r\n            <div><textarea class=\"mytextarea\" id=\"defaultvalue\" style=\"width:98%; height:50px; margin-right:6px;\"></textarea></div>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <th>宽度：</th>\r\n        <td><input type=\"text\" id=\"width\" class=\"mytext\" style=\"width:270px\" /></td>\r\n    </tr>\r\n    <tr>\r\n        <th>选择范围：</th>\r\n        <td>\r\n            <span>\r\n                <input type=\"text\" id=\"min\" class=\"mycalendar\" style=\"width:100px;\" />\r\n                &nbsp;至&nbsp;<input type=\"text\" id=\"max\" class=\"mycalendar\"");
            WriteLiteral(" style=\"width:100px;\" />\r\n            </span>\r\n            <span>\r\n                <input type=\"checkbox\" id=\"daybefor\" value=\"1\" style=\"vertical-align:middle;\" /><label for=\"daybefor\" style=\"vertical-align:middle;\">今天以前</label>\r\n            </span>\r\n            <span>\r\n                <input type=\"checkbox\" id=\"dayafter\" value=\"1\" style=\"vertical-align:middle;\" /><label for=\"dayafter\" style=\"vertical-align:middle;\">今天以后</label>\r\n            </span>\r\n            <span>\r\n                <input type=\"checkbox\" id=\"currentmonth\" value=\"1\" style=\"vertical-align:middle;\" /><label for=\"currentmonth\" style=\"vertical-align:middle;\">当前月</label>\r\n            </span>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <th>时间：</th>\r\n        <td>\r\n            <input type=\"checkbox\" id=\"istime\" value=\"1\" style=\"vertical-align:middle;\" /><label for=\"istime\" style=\"vertical-align:middle;\">允许选择时间</label>\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <th>格式：</th>\r\n        <td>\r\n            <input type=\"text\" id=\"format\" class=\"mytext\"");
            WriteLiteral(" style=\"width:150px\" />  例：yyyy-MM-dd HH:mm\r\n        </td>\r\n    </tr>\r\n</table>\r\n<script type=\"text/javascript\">\r\n    function initSelect2() {\r\n        new RoadUI.Select().init2($(\"#bindfiled\"));\r\n    }\r\n</script>");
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
