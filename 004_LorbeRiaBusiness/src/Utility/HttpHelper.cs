/*
 * Fetches a URL's response body as text by blocking on one HttpClient that every call shares for
 * the life of the process.
 */
using System.Net.Http;

namespace LorbeRia.Utility
{
    /// <summary>
    /// HTTP请求
    /// </summary>
    public static class HttpHelper
    {
        private static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// GET请求，返回响应文本
        /// </summary>
        public static string HttpGet(string url)
        {
            return httpClient.GetStringAsync(url).GetAwaiter().GetResult();
        }
    }
}
