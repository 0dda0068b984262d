using 경쟁사분석기.Utils;

namespace 경쟁사분석기.Model
{
    /// <summary>
    /// 페이지 이동 버튼 하나입니다. 번호 버튼은 IDX 글자를, 화살표 버튼은 Path 이미지를 보입니다.
    /// </summary>
    public class Page : ObservableObject
    {
        /// <summary>
        /// Text shown on a number button. It stays empty on arrow buttons, which show the Path
        /// image instead.
        /// </summary>
        private string _IDX = string.Empty;
        public string IDX
        {
            get { return _IDX; }
            set { _IDX = value; OnPropertyChanged("IDX"); }
        }

        /// <summary>
        /// Every string property here holds a WPF value name or literal, such as "Transparent",
        /// "Visible", "Auto" or "0". The XAML converts the text, so a value it cannot parse breaks
        /// that binding.
        /// </summary>
        private string _BackColor = "Transparent";
        public string BackColor
        {
            get { return _BackColor; }
            set { _BackColor = value; OnPropertyChanged("BackColor"); }
        }

        /// <summary>
        /// Visible1 and Visible2 are a pair. By default the first part shows and the second is
        /// collapsed, so a new Page starts as one kind of button until both are swapped.
        /// </summary>
        private string _Visible1 = "Visible";
        public string Visible1
        {
            get { return _Visible1; }
            set { _Visible1 = value; OnPropertyChanged("Visible1"); }
        }

        private string _Visible2 = "Collapsed";
        public string Visible2
        {
            get { return _Visible2; }
            set { _Visible2 = value; OnPropertyChanged("Visible2"); }
        }

        private string _Width = "Auto";
        public string Width
        {
            get { return _Width; }
            set { _Width = value; OnPropertyChanged("Width"); }
        }

        /// <summary>
        /// Width1 and Height1 start at "0", so that part takes no space until a size is set.
        /// </summary>
        private string _Width1 = "0";
        public string Width1
        {
            get { return _Width1; }
            set { _Width1 = value; OnPropertyChanged("Width1"); }
        }

        private string _Height1 = "0";
        public string Height1
        {
            get { return _Height1; }
            set { _Height1 = value; OnPropertyChanged("Height1"); }
        }

        private string _Path;
        public string Path
        {
            get { return _Path; }
            set { _Path = value; OnPropertyChanged("Path"); }
        }

        /// <summary>
        /// Thickness in left,top,right,bottom order. The default leaves the right edge open, so
        /// neighbouring buttons share one border line.
        /// </summary>
        private string _border = "1,1,0,1";
        public string border
        {
            get { return _border; }
            set { _border = value; OnPropertyChanged("border"); }
        }
    }
}
