/*
 * Runs OnlineMainViewModel.Excel for one StoreData row and reads the written CSV back with a
 * quote-aware parser to see which column each value lands in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.VisualBasic.FileIO;
using Xunit;
using 경쟁사분석기.Model;
using 경쟁사분석기.ViewModels;

namespace 경쟁사분석기.Tests
{
    public class OnlineMainViewModelTests
    {
        static OnlineMainViewModelTests()
        {
            WpfTypes.Register();
        }

        /// <summary>
        /// 검색 페이지의 CSV 저장입니다. 천 단위 쉼표가 든 구매건수도 한 칸으로 읽혀 뒤 칸이 밀리지 않습니다.
        /// </summary>
        [Fact]
        public void Excel_KeepsThousandsSeparatorInOneColumn()
        {
            string desktop = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(desktop);
            // On Mono the desktop folder follows XDG_DESKTOP_DIR, so Excel writes into this fresh
            // temp folder instead of the real desktop.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "추출목록.csv");
            StoreData row = new StoreData { KeyWord = "인강", Rank = "1", CompanyName = "가게", SaleCount = "1,234", ReviewCount = "56", URL = "https://example.com/1" };
            try
            {
                // Under this 16-column header, fields 4, 5 and 15 are purchase count, review count
                // and URL. If "1,234" were split, "56" and the URL would each shift one column
                // right.
                new OnlineMainViewModel(null).Excel(new List<StoreData> { row }, "추출목록", "키워드,순위,상호,비고,구매건수,리뷰수,평균매출,평균판매량,일방문자,예상방문,1일,2일,3일,4일,등록일,URL\n");

                using (TextFieldParser csv = new TextFieldParser(path, Encoding.Default))
                {
                    csv.SetDelimiters(",");
                    csv.HasFieldsEnclosedInQuotes = true;
                    csv.ReadFields();
                    string[] fields = csv.ReadFields();
                    Assert.Equal("1,234", fields[4]);
                    Assert.Equal("56", fields[5]);
                    Assert.Equal("https://example.com/1", fields[15]);
                }
            }
            finally
            {
                // Doing this in finally keeps the desktop override from reaching other tests, even
                // when an assert fails.
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", null);
                Directory.Delete(desktop, true);
            }
        }
    }
}
