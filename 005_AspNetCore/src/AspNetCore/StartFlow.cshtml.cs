/*
 * Renders the mobile page for starting a workflow inside the mobile layout: a loading indicator,
 * an empty container and script that posts to the QueryStatrFlow API and builds a grid of links
 * grouped by flow type. ExecuteAsync first sets the title and layout, then writes the whole body
 * as literal text.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"fd663558c03cca8d29aca3e3cd0d95917bafa5e5", @"/Areas/LorbeRiaCore/Views/Mobile/StartFlow.cshtml")]
    public class Areas_LorbeRiaCore_Views_Mobile_StartFlow : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(0, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 3 "E:\Shared\LorbeRia\Mvc\Areas\LorbeRiaCore\Views\Mobile\StartFlow.cshtml"
  
    // ViewData["Title"] is set here so the layout, which renders after this body, can read it.
    ViewData["Title"] = "发起流程";
    Layout = "~/Views/Shared/_LayoutMobile.cshtml";

#line default
#line hidden
            BeginContext(95, 1787, true);
            // The API is expected to return an array of {type, flows:[{id, ico, bgcolor, name}]}.
            // The type and name values are escaped by passing them through jQuery's text() and
            // then html(). Each link opens FlowRun with the flow id and ismobile=1. The request
            // always sends an empty UserId.
            WriteLiteral(@"<div class=""weui-loadmore"">
    <i class=""weui-loading""></i>
    <span class=""weui-loadmore__tips"">正在加载</span>
</div>
<div id=""flowsdiv""></div>
<script type=""text/javascript"">
    $(function () {
        loadFlow();
    });
    function loadFlow() {
        $("".weui-loadmore"").show();
        $.ajax({
            url: ""../Api/Mobile/QueryStatrFlow"", async: true, type:""post"", data: { ""UserId"": """" }, dataType: ""json"", success: function (json) {
                html = '';
                for (i = 0; i < json.length; i++) {
                    html += '<div class=""startflow_type"">' + $(""<div>"").text(json[i].type).html() + '</div>';
                    html += '<div class=""weui-grids"" style=""margin-top:5px;"">';
                    for (j = 0; j < json[i].flows.length; j++) {
                        flow = json[i].flows[j];
                        html += '<a href=""/LorbeRiaCore/FlowRun/Index?flowid=' + flow.id + '&ismobile=1"" class=""weui-grid js_grid"">';
                        html += '<div class=""weui-grid__icon"">';
                       ");
            // An ico value starting with "fa" is treated as a font icon class: for example
            // "fa-user" gives <i class="fa fa-user"> coloured by bgcolor, or '#fff' when bgcolor
            // is missing. Any other ico value becomes an image URL. There is no error callback, so
            // on failure the loading indicator stays visible.
            WriteLiteral(@" if (flow.ico.indexOf(""fa"") == 0) {
                            html += '<i class=""fa ' + flow.ico + '"" style=""color:' + (flow.bgcolor || '#fff') + ';""></i>';
                        }
                        else {
                            html += '<img src=""' + flow.ico + '"" alt="""">';
                        }
                        html += '</div>';
                        html += '<p class=""weui-grid__label"">';
                        html += $(""<div>"").text(flow.name).html();
                        html += '</p></a>';
                    }
                    html += '</div>';
                }
                $(""#flowsdiv"").html(html);
                $("".weui-loadmore"").hide();
            }
        });
    }
</script>

");
            EndContext();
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
