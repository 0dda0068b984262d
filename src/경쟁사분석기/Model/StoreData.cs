namespace 경쟁사분석기.Model
{
    /// <summary>
    /// 검색 결과 한 줄(스토어 하나)입니다.
    /// </summary>
    public class StoreData
    {
        /// <summary>
        /// 그래프 구간별 색입니다. 구간은 최대 여섯 개입니다.
        /// </summary>
        public static string[] ColorList = { "#5B8FF9", "#5AD8A6", "#F6BD16", "#E8684A", "#6DC8EC", "#9270CA" };

        /// <summary>
        /// Every column is text and defaults to empty, so a grid bound to these shows blanks rather
        /// than null. Numeric values must be parsed before they are compared or summed.
        /// </summary>
        public string KeyWord { get; set; } = string.Empty;
        public string Rank { get; set; } = string.Empty;
        public string CompanyName { get; set; } = string.Empty;
        public string Other { get; set; } = string.Empty;
        public string SaleCount { get; set; } = string.Empty;
        public string ReviewCount { get; set; } = string.Empty;
        public string AvgSales { get; set; } = string.Empty;
        public string AvgPepoleCount { get; set; } = string.Empty;
        public string DayJoinCount { get; set; } = string.Empty;
        public string ExpectedJoinCount { get; set; } = string.Empty;
        /// <summary>
        /// Four fixed day columns, so adding a day means adding a property and its grid column.
        /// </summary>
        public string OneDay { get; set; } = string.Empty;
        public string TwoDay { get; set; } = string.Empty;
        public string ThreeDay { get; set; } = string.Empty;
        public string FourDay { get; set; } = string.Empty;
        public string RegData { get; set; } = string.Empty;
        public string URL { get; set; } = string.Empty;
    }
}
