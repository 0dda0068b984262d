using System.Windows.Controls;

namespace 경쟁사분석기.Windows
{
    /// <summary>
    /// 분석 페이지(OnlineDataAnaViewModel)의 화면입니다.
    /// </summary>
    public partial class OnlineDataAnaView : UserControl
    {
        public OnlineDataAnaView()
        {
            InitializeComponent();
        }
    }
}
