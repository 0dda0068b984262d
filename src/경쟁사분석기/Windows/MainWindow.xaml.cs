using System.Windows;
using System.Windows.Input;

namespace 경쟁사분석기.Windows
{
    /// <summary>
    /// 메인 창입니다. 창의 테두리를 그리지 않으므로 제목줄을 끌어 창을 옮깁니다.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
