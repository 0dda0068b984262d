/*
 * Starts the WPF application. It stops at once if another copy is running, and otherwise applies
 * API endpoint overrides from App.config. It then shows the main window and links it with the tray
 * icon's view model in both directions. The tray icon is kept in a field so OnExit can dispose it.
 */
using System.Configuration;
using System.Windows;
using System.Windows.Controls;
using 경쟁사분석기;
using 경쟁사분석기.Helper;
using 경쟁사분석기.ViewModels;
using 경쟁사분석기.Windows;

namespace 경쟁사분석기
{
    /// <summary>
    /// App.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Tray icon taken from the application resources in OnStartup; it stays null if startup
        /// stopped at the duplicate-instance check.
        /// </summary>
        private H.NotifyIcon.TaskbarIcon notifyIcon;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);


            if (Module_Main.GetOverlapStatus()) //중복 프로그램 실행 체크!
            {
                Module_Main.ShowMessageBox(Module_Main.ProductName, "이전 프로그램이 실행 중입니다. 현재 프로그램을 종료하겠습니다.");
                App.Current.Shutdown();
                return;
            }

            // 회원 서버 주소 설정(App.config)이 있으면 그것을 씁니다.
            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["ApiMethod"])) ApiHelper.Method = ConfigurationManager.AppSettings["ApiMethod"];
            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["ApiHost"])) ApiHelper.Host = ConfigurationManager.AppSettings["ApiHost"];

            var loginWindow = new MainWindow();
            {
                // Registered before Show so that Module_Main's message boxes can use this window
                // as their owner.
                Module_Main._MainWindow = loginWindow;
                var viewModel = new MainWindowViewModel();
                loginWindow.DataContext = viewModel;
                loginWindow.Show();
            
                notifyIcon = (H.NotifyIcon.TaskbarIcon)FindResource("NotifyIcon");
                notifyIcon.ForceCreate(false);
                var notifyIconViewModel = notifyIcon.DataContext as NotifyIconViewModel;
                notifyIconViewModel.mainWindowModel = viewModel;
                viewModel.notifyIcon = notifyIcon; 
            }
        }

        protected override void OnExit(System.Windows.ExitEventArgs e)
        {
            // Null when startup ended early, so there is then nothing to dispose.
            if (notifyIcon != null)
                notifyIcon.Dispose();
            base.OnExit(e);
        }
    }
}
