[assembly: Microsoft.AspNetCore.Mvc.Razor.Compilation.RazorViewAttribute(@"/Areas/LorbeRiaCore/Views/Applibrary/Index.cshtml", typeof(AspNetCore.Areas_LorbeRiaCore_Views_Applibrary_Index))]
[assembly: Microsoft.AspNetCore.Mvc.Razor.Compilation.RazorViewAttribute(@"/Areas/LorbeRiaCore/Views/Applibrary/List.cshtml", typeof(AspNetCore.Areas_LorbeRiaCore_Views_Applibrary_List))]
[assembly: Microsoft.AspNetCore.Mvc.Razor.Compilation.RazorViewAttribute(@"/Areas/LorbeRiaCore/Views/Applibrary/Tree.cshtml", typeof(AspNetCore.Areas_LorbeRiaCore_Views_Applibrary_Tree))]
