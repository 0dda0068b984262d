/*
 * Runs a one-shot HttpListener on a free loopback port that answers with the four request headers
 * it received. WebController.GET's return value therefore shows which headers went out. Once the
 * listener is closed, the same URL is fetched again to check that a failed request gives an empty
 * string.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xunit;
using 경쟁사분석기.Helper;

namespace 경쟁사분석기.Tests
{
    public class WebControllerTests
    {
        /// <summary>
        /// SearchStart가 포털 검색 페이지를 받을 때처럼 헤더를 주고 GET 합니다.
        /// </summary>
        [Fact]
        public async Task Get_SendsGivenHeaders_AndGivesEmptyTextWhenNothingAnswers()
        {
            string url = "http://127.0.0.1:" + ApiHelperTests.FreePort() + "/search/all?query=%EC%9D%B8%EA%B0%95";

            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(url.Substring(0, url.IndexOf("/search")) + "/");
                listener.Start();
                // The task serves exactly one request and then ends, so the later GET finds no
                // handler.
                Task server = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    NameValueCollection headers = context.Request.Headers;
                    byte[] body = Encoding.UTF8.GetBytes("검색:" + headers["User-Agent"] + "|" + headers["Accept"] + "|" + headers["urlPrefix"] + "|" + headers["logic"]);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });

                Dictionary<string, string> header = new Dictionary<string, string>
                {
                    { "Accept", "application/json, text/plain, *" },
                    { "urlPrefix", "v1" },
                    { "logic", "PART" },
                    { "User-Agent", "Mobile Agent" }
                };
                Assert.Equal("검색:Mobile Agent|application/json, text/plain, *|v1|PART", WebController.GET(url, Encoding.UTF8, null, header));
                // Awaiting the task rethrows any exception raised while the listener handled the
                // request.
                await server;
            }

            Assert.Equal(string.Empty, WebController.GET(url, Encoding.UTF8));
        }
    }
}
