using H.NotifyIcon;
using System.Threading;
using System.Windows.Input;
using 경쟁사분석기.Helper;
using 경쟁사분석기.Utils;

namespace 경쟁사분석기.ViewModels
{
    /// <summary>
    /// 메인 창의 뷰모델입니다. 로그인 화면과 검색, 분석 페이지를 바꾸어 보이고 창 버튼을 맡습니다.
    /// </summary>
    public class MainWindowViewModel : ObservableObject
    {
        public TaskbarIcon notifyIcon;

        public OnlineMainViewModel OnlineMainViewModel { get; }
        public OnlineDataAnaViewModel OnlineDataAnaViewModel { get; }

        /// <summary>
        /// The child view models take this instance, so they are built first. ReadEnvironmentInfo
        /// must run before the saved flags are read.
        /// </summary>
        public MainWindowViewModel()
        {
            OnlineMainViewModel = new OnlineMainViewModel(this);
            OnlineDataAnaViewModel = new OnlineDataAnaViewModel(this);
            _CurrentPageViewModel = OnlineMainViewModel;

            Module_Main.ReadEnvironmentInfo();
            _LoginIDSaveFlag = Module_Main.EnvironmentInfo.LoginIDSaveFlag;
            _AutoLogin = Module_Main.EnvironmentInfo.AutoLogin;
            if (LoginIDSaveFlag) _LoginID = Module_Main.EnvironmentInfo.LoginID;

            // Auto login happens only when a saved password decrypted to non-empty text. It starts
            // a background thread from the constructor.
            if (AutoLogin && !string.IsNullOrEmpty(Module_Main.EnvironmentInfo.LoginPassword))
                Login(Module_Main.EnvironmentInfo.LoginPassword);
        }

        #region 로그인
        private string _LoginID = string.Empty;
        public string LoginID
        {
            get { return _LoginID; }
            set { _LoginID = value; OnPropertyChanged("LoginID"); }
        }

        private bool _LoginIDSaveFlag;
        public bool LoginIDSaveFlag
        {
            get { return _LoginIDSaveFlag; }
            set { _LoginIDSaveFlag = value; OnPropertyChanged("LoginIDSaveFlag"); }
        }

        private bool _AutoLogin;
        public bool AutoLogin
        {
            get { return _AutoLogin; }
            set { _AutoLogin = value; OnPropertyChanged("AutoLogin"); }
        }

        /// <summary>
        /// 로그인 전에는 로그인 화면이, 로그인 후에는 페이지가 보입니다.
        /// </summary>
        private bool _IsLogin = false;
        /// <summary>
        /// LoginVisible and PageVisible derive from this, so the setter raises change events for
        /// them too.
        /// </summary>
        public bool IsLogin
        {
            get { return _IsLogin; }
            set
            {
                _IsLogin = value;
                OnPropertyChanged("IsLogin");
                OnPropertyChanged("LoginVisible");
                OnPropertyChanged("PageVisible");
            }
        }

        public string LoginVisible { get { return IsLogin ? "Collapsed" : "Visible"; } }
        public string PageVisible { get { return IsLogin ? "Visible" : "Collapsed"; } }

        ICommand _LoginCommand;
        public ICommand LoginCommand
        {
            // The parameter must be the PasswordBox itself, since its Password cannot be bound.
            // Any other parameter fails the cast.
            get { if (_LoginCommand == null) _LoginCommand = new RelayCommand(p => Login(((System.Windows.Controls.PasswordBox)p).Password)); return _LoginCommand; }
        }

        ICommand _LogoutCommand;
        public ICommand LogoutCommand
        {
            get { if (_LogoutCommand == null) _LogoutCommand = new RelayCommand(p => Logout()); return _LogoutCommand; }
        }

        /// <summary>
        /// 회원 서버에 로그인합니다. 성공하면 설정을 레지스트리에 저장하고 페이지를 보입니다.
        /// 실패하면 ApiHelper가 서버의 사유를 보이고 로그인 화면에 남습니다.
        /// </summary>
        void Login(string password)
        {
            // Clicks during a running login are ignored.
            if (Module_Main.LoginThread != null && Module_Main.LoginThread.IsAlive) return;

            // The id is trimmed; the password is used as typed.
            string id = LoginID.Trim();
            Module_Main.LoginThread = new Thread(() =>
            {
                // On failure nothing is saved and the login screen stays.
                if (!ApiHelper.UserLogin(id, password)) return;

                Module_Main.IsLogin = true;
                // Settings are stored before IsLogin below, so the page appears only after they
                // are written.
                Module_Registry.WriteRegKey(Module_Main.REGPATH, "LoginIDSaveFlag", LoginIDSaveFlag);
                Module_Registry.WriteRegKey(Module_Main.REGPATH, "AutoLogin", AutoLogin);
                if (LoginIDSaveFlag) Module_Registry.WriteRegKey(Module_Main.REGPATH, "LoginID", id);
                // The password is saved encrypted, and only when AutoLogin is on.
                if (AutoLogin) Module_Registry.WriteRegKey(Module_Main.REGPATH, "LoginPassword", Module_Main.EncryptData(password));
                IsLogin = true;
            });
            Module_Main.LoginThread.IsBackground = true;
            Module_Main.LoginThread.Start();
        }

        void Logout()
        {
            // The static flag is cleared first so IsWorking blocks new work immediately.
            Module_Main.IsLogin = false;
            OnlineMainViewModel.LogOut();
            IsLogin = false;
        }
        #endregion

        #region 페이지
        private IPageViewModel _CurrentPageViewModel;
        public IPageViewModel CurrentPageViewModel
        {
            get { return _CurrentPageViewModel; }
            set { _CurrentPageViewModel = value; OnPropertyChanged("CurrentPageViewModel"); }
        }

        ICommand _SearchPageCommand;
        public ICommand SearchPageCommand
        {
            // Commands are created on first access and reused afterwards.
            get { if (_SearchPageCommand == null) _SearchPageCommand = new RelayCommand(p => CurrentPageViewModel = OnlineMainViewModel); return _SearchPageCommand; }
        }

        ICommand _AnalysisPageCommand;
        public ICommand AnalysisPageCommand
        {
            get { if (_AnalysisPageCommand == null) _AnalysisPageCommand = new RelayCommand(p => CurrentPageViewModel = OnlineDataAnaViewModel); return _AnalysisPageCommand; }
        }
        #endregion

        #region 창 버튼
        ICommand _CloseCommand;
        public ICommand CloseCommand
        {
            // WindowClose only hides the main window, so this does not end the program.
            get { if (_CloseCommand == null) _CloseCommand = new RelayCommand(p => Module_Main.WindowClose(Module_Main._MainWindow)); return _CloseCommand; }
        }

        ICommand _MinimizeCommand;
        public ICommand MinimizeCommand
        {
            get { if (_MinimizeCommand == null) _MinimizeCommand = new RelayCommand(p => Module_Main.WindowMiniMize(Module_Main._MainWindow)); return _MinimizeCommand; }
        }

        ICommand _MaximizeCommand;
        public ICommand MaximizeCommand
        {
            get { if (_MaximizeCommand == null) _MaximizeCommand = new RelayCommand(p => Module_Main.WindowResotre(Module_Main._MainWindow)); return _MaximizeCommand; }
        }
        #endregion
    }
}
