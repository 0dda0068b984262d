using System.Windows;

namespace 경쟁사분석기.WindoView
{
    /// <summary>
    /// 예/아니오를 묻는 창입니다. 고른 답은 Module_Main.IsYesNo에 남습니다.
    /// </summary>
    public partial class Win_MessageBoxYesNo : Window
    {
        public Win_MessageBoxYesNo()
        {
            InitializeComponent();
        }

        private void Yes_Click(object sender, RoutedEventArgs e)
        {
            // The answer is stored before closing, so code that runs once the window has closed
            // already sees it.
            Module_Main.YesNo("Yes");
            Close();
        }

        private void No_Click(object sender, RoutedEventArgs e)
        {
            Module_Main.YesNo("No");
            Close();
        }
    }
}
