namespace 경쟁사분석기.Model
{
    /// <summary>
    /// 레지스트리에 저장된 사용자 설정입니다. Module_Main.ReadEnvironmentInfo가 채웁니다.
    /// </summary>
    public class EnvironmentInfoType
    {
        public bool LoginIDSaveFlag { get; set; }
        public bool AutoLogin { get; set; }
        public bool Auto3DayAlarm { get; set; }
        public string Guid { get; set; }
        public string ReadAlarmDate { get; set; }
        public string LoginID { get; set; } = string.Empty;
        public string LoginPassword { get; set; } = string.Empty;
        public string FileReceivePath { get; set; }
    }
}
