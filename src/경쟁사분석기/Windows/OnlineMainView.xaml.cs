using System.Windows.Controls;

namespace 경쟁사분석기.Windows
{
    /// <summary>
    /// 검색 페이지(OnlineMainViewModel)의 화면입니다.
    /// </summary>
    public partial class OnlineMainView : UserControl
    {
        public OnlineMainView()
        {
            InitializeComponent();
        }
    }
}
