/*
 * Converts an office document to PDF by running LibreOffice's soffice command in headless mode and
 * then checking whether the expected PDF appeared.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace LorbeRia.Utility
{
    /// <summary>
    /// 文档扩展
    /// </summary>
    public static class DocExtensions
    {
        /// <summary>
        /// Office文档转换为PDF（LibreOffice无界面模式），不能转换时返回空字符串
        /// </summary>
        /// <param name="file">文档的完整路径</param>
        /// <param name="outDir">PDF保存目录</param>
        /// <returns>PDF文件的完整路径</returns>
        public static string ToPdf(this string file, string outDir)
        {
            try
            {
                // Does nothing if the folder already exists.
                Directory.CreateDirectory(outDir);
                // Passing arguments as a list keeps paths with spaces intact; if soffice cannot be
                // started, Process.Start throws and the catch returns an empty string.
                var startInfo = new ProcessStartInfo("soffice", new[] { "--headless", "--convert-to", "pdf", "--outdir", outDir, file })
                {
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };
                using (var process = Process.Start(startInfo))
                {
                    // Waits up to 120000 ms (two minutes), then kills the process and its child
                    // processes.
                    if (!process.WaitForExit(120000))
                    {
                        process.Kill(true);
                    }
                }
                // The PDF takes the input's name with a .pdf extension, so report.docx gives
                // report.pdf in outDir.
                var pdf = Path.Combine(outDir, Path.GetFileNameWithoutExtension(file) + ".pdf");
                return File.Exists(pdf) ? pdf : string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
