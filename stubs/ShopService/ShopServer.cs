// 대체 구현(stand-in): 판매사 회원 서버의 자리에 두는 작은 서버입니다.
// ApiHelper가 보내는 폼(dbControl)에 ApiHelper가 읽는 모양으로 답합니다. 버전, 약관, 공지, 계좌는
// 시작할 때 받은 JSON 데이터 파일에서 읽고, 두 로그인은 언제나 거절합니다(라이선스 서버 대신이므로).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace ShopService
{
    public class ShopServer : IDisposable
    {
        private readonly JObject data;
        private readonly HttpListener listener = new HttpListener();

        public ShopServer(string dataFile, int port)
        {
            data = JObject.Parse(File.ReadAllText(dataFile, Encoding.UTF8));
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // 멈춤
                }

                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                byte[] reply = Encoding.UTF8.GetBytes(Answer(ReadForm(body)).ToString());
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        }

        private static Dictionary<string, string> ReadForm(string body)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in body.Split('&'))
            {
                int equal = pair.IndexOf('=');
                if (equal > 0) form[pair.Substring(0, equal)] = WebUtility.UrlDecode(pair.Substring(equal + 1));
            }
            return form;
        }

        private JObject Answer(Dictionary<string, string> form)
        {
            string dbControl;
            form.TryGetValue("dbControl", out dbControl);
            switch (dbControl)
            {
                case "getStartNewCheck":
                    return new JObject { ["result"] = "Y", ["ver_lite"] = data["ver_lite"], ["updateFile"] = data["updateFile"] };
                case "getTerm":
                    return new JObject { ["result"] = "Y", ["data"] = data["term"] };
                case "getNotice5":
                    return new JObject { ["result"] = "Y", ["data"] = data["notices"] };
                case "getBankInfo":
                    return new JObject { ["result"] = "Y", ["data"] = data["bank"] };
                case "setMemberPCUserLoginCk":
                case "setMemberUserLoginCk":
                    return new JObject { ["result"] = "N", ["message"] = "대체 서버는 로그인을 허용하지 않습니다." };
                default:
                    return new JObject { ["result"] = "N", ["message"] = "대체 서버가 지원하지 않는 요청입니다." };
            }
        }
    }
}
