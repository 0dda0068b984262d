using System.Collections.Generic;
using System.Linq;
using 경쟁사분석기.Utils;

namespace 경쟁사분석기.Model
{
    /// <summary>
    /// 정렬 선택입니다. SearchStart가 이 글자들을 비교합니다.
    /// </summary>
    public class SearchFilterOption : ObservableObject
    {
        /// <summary>
        /// These entries are compared as exact text, so renaming one changes what the sort
        /// comparison matches.
        /// </summary>
        public List<string> FilterOption { get; } = new List<string> { "N사랭킹순", "낮은가격순", "높은가격순", "등록일순", "리뷰많은순" };

        /// <summary>
        /// The default must equal one list entry exactly, or the bound selector starts with nothing
        /// selected.
        /// </summary>
        private string _SelectedFilterOption = "N사랭킹순";
        public string SelectedFilterOption
        {
            get { return _SelectedFilterOption; }
            set { _SelectedFilterOption = value; OnPropertyChanged("SelectedFilterOption"); }
        }
    }

    /// <summary>
    /// Like SearchFilterOption, the default below must equal an entry of MultiOptionData.
    /// </summary>
    public class MultiOption : ObservableObject
    {
        public List<string> MultiOptionData { get; } = new List<string> { "인기순", "최저가순" };

        private string _SelectedMultiOption = "인기순";
        public string SelectedMultiOption
        {
            get { return _SelectedMultiOption; }
            set { _SelectedMultiOption = value; OnPropertyChanged("SelectedMultiOption"); }
        }
    }

    /// <summary>
    /// 시작, 끝 페이지 선택입니다. 페이지 번호를 글자로 가집니다.
    /// </summary>
    public class SearchPageOption : ObservableObject
    {
        /// <summary>
        /// Enumerable.Range(1, 10) yields "1" through "10". The two lists are separate instances,
        /// so each selector has its own items.
        /// </summary>
        public List<string> StartPageOption { get; } = Enumerable.Range(1, 10).Select(n => n.ToString()).ToList();
        public List<string> EndPageOption { get; } = Enumerable.Range(1, 10).Select(n => n.ToString()).ToList();

        /// <summary>
        /// Both selections start at "1". Nothing in this class keeps the start page at or below the
        /// end page.
        /// </summary>
        private string _SelectedStartPageOption = "1";
        public string SelectedStartPageOption
        {
            get { return _SelectedStartPageOption; }
            set { _SelectedStartPageOption = value; OnPropertyChanged("SelectedStartPageOption"); }
        }

        private string _SelectedEndPageOption = "1";
        public string SelectedEndPageOption
        {
            get { return _SelectedEndPageOption; }
            set { _SelectedEndPageOption = value; OnPropertyChanged("SelectedEndPageOption"); }
        }
    }
}
