/*
 * Drives ApiHelper against a local ShopServer built from per-test JSON data. StartServer writes
 * that data to a temp file, starts the server on a free loopback port and points ApiHelper's
 * static Method and Host at it. Each test disposes the server at the end of its using block.
 * Together the tests fix how ApiHelper reads replies: version matching, notice cleanup, QR path
 * prefixing, and null when nothing listens.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json.Linq;
using ShopService;
using Xunit;
using 경쟁사분석기.Helper;
using 경쟁사분석기.Model;

namespace 경쟁사분석기.Tests
{
    /// <summary>
    /// ApiHelper의 호출을 WebController를 거쳐 대체 회원 서버(ShopServer)에 보냅니다.
    /// ApiHelper의 주소가 정적 필드이므로 테스트는 차례로 돕니다.
    /// </summary>
    [Collection("ApiHelper")]
    public class ApiHelperTests
    {
        /// <summary>
        /// Calling the empty Register forces WpfTypes' static constructor to run, so its
        /// AssemblyResolve handler is hooked before any test here runs.
        /// </summary>
        static ApiHelperTests()
        {
            WpfTypes.Register();
        }

        /// <summary>
        /// Binding to port 0 lets the system pick an unused loopback port, which is read from the
        /// bound endpoint and then released for the caller.
        /// </summary>
        internal static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// 주어진 데이터로 대체 서버를 띄우고 ApiHelper를 그 주소로 돌립니다.
        /// </summary>
        static ShopServer StartServer(JObject data)
        {
            string dataFile = Path.GetTempFileName();
            File.WriteAllText(dataFile, data.ToString(), Encoding.UTF8);
            int port = FreePort();
            ShopServer server = new ShopServer(dataFile, port);
            server.Start();
            // These static fields stay set after the test, so later ApiHelper calls keep going to
            // this port until they are reassigned.
            ApiHelper.Method = "http://";
            ApiHelper.Host = "127.0.0.1:" + port;
            return server;
        }

        [Fact]
        public void CheckUpdate_ComparesServedVersionWithoutPrefix_AndStoresUpdatePath()
        {
            using (StartServer(new JObject { ["ver_lite"] = "1.2.3", ["updateFile"] = "/download/new.exe" }))
            {
                // UpdatePath is cleared first so the next assert proves CheckUpdate stored the
                // served updateFile. A served "1.2.3" against "Ver.1.2.3" must give true, and
                // against "Ver.1.2.2" false.
                ApiHelper.UpdatePath = "";
                Assert.True(ApiHelper.CheckUpdate("Ver.1.2.3"));
                Assert.Equal("/download/new.exe", ApiHelper.UpdatePath);
                Assert.False(ApiHelper.CheckUpdate("Ver.1.2.2"));
            }
        }

        [Fact]
        public void GetBoardItemDataList_CleansNotices_AndStopsAtMalformedOne()
        {
            // The second notice has no b_regdate; the third is well-formed but comes after it.
            JArray notices = new JArray
            {
                new JObject { ["b_idx"] = "7", ["b_title"] = "첫줄\n둘째줄", ["b_regdate"] = "2026-11-30 18:45:00", ["b_hits"] = "12", ["href"] = "/notice/7" },
                new JObject { ["b_idx"] = "8", ["b_title"] = "날짜 없음", ["b_hits"] = "1", ["href"] = "/notice/8" },
                new JObject { ["b_idx"] = "9", ["b_title"] = "읽히지 않음", ["b_regdate"] = "2026-12-01", ["b_hits"] = "0", ["href"] = "/notice/9" }
            };
            using (StartServer(new JObject { ["notices"] = notices }))
            {
                RepData rp = ApiHelper.GetBoardItemDataList();
                ObservableCollection<BoardItemData> items = (ObservableCollection<BoardItemData>)rp.resultData;

                // The missing date sets IsExcept and ends reading, so only notice 7 remains. Its
                // newline becomes a space, and "2026-11-30 18:45:00" is cut to "2026-11-30".
                Assert.True(rp.IsExcept);
                BoardItemData item = Assert.Single(items);
                Assert.Equal("7", item.b_idx);
                Assert.Equal("첫줄 둘째줄", item.b_title);
                Assert.Equal("2026-11-30", item.b_regdate);
                Assert.Equal("12", item.b_hits);
                Assert.Equal("/notice/7", item.href);
            }
        }

        [Fact]
        public void GetBankInfo_PrefixesQrPathWithServerAddress()
        {
            JObject bank = new JObject { ["account_holder"] = "홍길동", ["account_number"] = "123-45-6789", ["bank_name"] = "한국은행", ["qr"] = "/images/qr.png" };
            using (StartServer(new JObject { ["bank"] = bank }))
            {
                RepData rp = ApiHelper.GetBankInfo();
                BankInformation info = (BankInformation)rp.resultData;

                Assert.False(rp.IsExcept);
                Assert.Equal("홍길동", info.account_holder);
                Assert.Equal("123-45-6789", info.account_number);
                Assert.Equal("한국은행", info.bank_name);
                Assert.Equal("http://" + ApiHelper.Host + "/images/qr.png", info.qr);
            }
        }

        [Fact]
        public void GETTerm_ReturnsServedTerms_AndNullWithoutServer()
        {
            using (StartServer(new JObject { ["term"] = "제1조 목적" }))
            {
                JObject term = ApiHelper.GETTerm();
                Assert.Equal("제1조 목적", term["data"].ToString());
            }

            // The server is disposed and this fresh port has no listener, so GETTerm is expected
            // to give null instead of throwing.
            ApiHelper.Host = "127.0.0.1:" + FreePort();
            Assert.Null(ApiHelper.GETTerm());
        }
    }
}
