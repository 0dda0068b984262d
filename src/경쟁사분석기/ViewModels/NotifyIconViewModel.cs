using System.Windows;
using System.Windows.Input;
using 경쟁사분석기.Utils;

namespace 경쟁사분석기.ViewModels
{
    /// <summary>
    /// 트레이 아이콘의 뷰모델입니다. 아이콘을 누르면 숨긴 메인 창을 다시 보이고, 메뉴로 프로그램을 끝냅니다.
    /// </summary>
    public class NotifyIconViewModel : ObservableObject
    {
        public MainWindowViewModel mainWindowModel;

        ICommand _ShowWindowCommand;
        public ICommand ShowWindowCommand
        {
            get
            {
                // The command is created on first read and cached, so every binding shares one
                // instance.
                if (_ShowWindowCommand == null) _ShowWindowCommand = new RelayCommand(p =>
                {
                    Module_Main._MainWindow.Show();
                    // Show alone does not restore a minimized window, so the state is reset before
                    // Activate brings the window forward.
                    if (Module_Main._MainWindow.WindowState == WindowState.Minimized) Module_Main._MainWindow.WindowState = WindowState.Normal;
                    Module_Main._MainWindow.Activate();
                });
                return _ShowWindowCommand;
            }
        }

        ICommand _ExitApplicationCommand;
        public ICommand ExitApplicationCommand
        {
            // Application.Shutdown ends the application even while windows are still open.
            get { if (_ExitApplicationCommand == null) _ExitApplicationCommand = new RelayCommand(p => Application.Current.Shutdown()); return _ExitApplicationCommand; }
        }
    }
}
