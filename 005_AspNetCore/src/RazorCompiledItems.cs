// Registers the precompiled view classes that are built (RazorViewAttribute in References.cs is not read by this runtime).
[assembly: Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Home_Login), "mvc.1.0.view", "/Views/Home/Login.cshtml")]
[assembly: Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Areas_LorbeRiaCore_Views__ViewStart), "mvc.1.0.view", "/Areas/LorbeRiaCore/Views/_ViewStart.cshtml")]
[assembly: Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Areas_LorbeRiaCore_Views_Log_Index), "mvc.1.0.view", "/Areas/LorbeRiaCore/Views/Log/Index.cshtml")]
[assembly: Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Areas_LorbeRiaCore_Views_Log_Detail), "mvc.1.0.view", "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml")]
[assembly: Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Areas_LorbeRiaCore_Views_OnlineUser_Index), "mvc.1.0.view", "/Areas/LorbeRiaCore/Views/OnlineUser/Index.cshtml")]
[assembly: Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Home_Home), "mvc.1.0.view", "/Views/Home/Home.cshtml")]
