// 대체 구현(stand-in): 판매사 회원 서버 대신 ShopServer를 띄웁니다.
// 사용법: ShopService.exe [포트, 기본 8080] [데이터 파일, 기본 실행 폴더의 shopdata.json]
using System;
using System.IO;

namespace ShopService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "shopdata.json");
            using (ShopServer server = new ShopServer(dataFile, port))
            {
                server.Start();
                Console.WriteLine("대체 회원 서버: http://127.0.0.1:" + port + "/ (Enter로 종료)");
                Console.ReadLine();
            }
        }
    }
}
