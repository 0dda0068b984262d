using System;

namespace 경쟁사분석기.Utils
{
    public static class StringExtension
    {
        /// <summary>
        /// 구분 문자열 전체를 기준으로 나눕니다.
        /// </summary>
        public static string[] strSplit(this string value, string separator)
        {
            return value.Split(new string[] { separator }, StringSplitOptions.None);
        }
    }
}
