/*
 * Holds the program-wide static state and helpers shared by the windows: the tracked main, sub and
 * extended windows, worker threads, login and payment flags, and settings loaded from the
 * registry. ReadEnvironmentInfo fills EnvironmentInfo through Module_Registry and sets the shared
 * DES key and IV that DecryptData relies on, so it has to run before stored values are decrypted.
 * Most errors become a message box through ShowMessageBox or a timestamped file through
 * SaveExceptionMessage rather than being thrown. IsWorking gates new actions on the login flag and
 * on whether the tracked threads are still alive.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using 경쟁사분석기.Model;
using 경쟁사분석기.Windows;
using 경쟁사분석기.WindoView;
using Application = System.Windows.Forms.Application;


namespace 경쟁사분석기
{
    /// <summary>
    /// 이 모듈은 프로그램 전역으로 사용하는 정보를 담고 있는 모듈 입니다.
    /// </summary>
    public class Module_Main
    {
        #region 전역 Window 변수
        public static Window _MainWindow { get; set; } = null;
        /// <summary>
        /// _SubWindow and _ExtendWindow are cleared by WindowClose when the matching window is
        /// closed.
        /// </summary>
        public static Window _SubWindow { get; set; } = null;
        public static Queue<string> Proxy_List = new Queue<string>();
        public static Window _ExtendWindow { get; set; } = null;
        #endregion

        #region 고정 전역 변수
        public static readonly string ProductName = "N사스토어경쟁사분석기";
        public static String Hello_Id = string.Empty;
        public static readonly string REGPATH = @"Software\Ralletra\N사스토어경쟁사분석기";
        #endregion



        #region 동적 전역 변수
        public static string StartupPath { get; set; } = Application.StartupPath;
        /// <summary>
        /// These threads are only inspected by IsWorking here; a null or finished thread counts as
        /// idle.
        /// </summary>
        public static Thread Tab1_thr = null;
        public static Thread Tab2_thr = null;
        public static Thread thr_Excel = null;
        public static Thread thr_Work = null;
        #endregion

        public static EnvironmentInfoType EnvironmentInfo = new EnvironmentInfoType();
        /// <summary>
        /// Eight ASCII bytes, the DES key size; used as both key and IV by EncryptData and, after
        /// ReadEnvironmentInfo, by DecryptData.
        /// </summary>
        public static byte[] DESKey = Encoding.ASCII.GetBytes("ABCDEFGH");
        public static BankInformation bankInformation = new BankInformation();

        #region 추출전역변수
        public static MyInfo MyInfo = new MyInfo();
        public static string StartPage = string.Empty;
        public static string EndPage = string.Empty;
        #endregion


        #region 로그인
        public static bool IsLogin = false;
        #endregion

        #region 결제 변수
        public static bool IsFirst = true;
        public static string StartDateTime = "";
        public static string EndDateTime = "";
        public static string Pay_key = "";
        public static string Product_Price = "";
        public static bool IsPay = false;
        public static bool IsYesNo = false;
        #endregion

        public static Thread LoginThread;






        #region 기능함수 ====================================================
        /// <summary>
        /// 이전에 실행된적이 있는지 체크한 함수입니다.(중복실행이 되면 종료)
        /// </summary>
        public static bool GetOverlapStatus()
        {
            try
            {
                // Counts running processes whose name matches the product name; more than one
                // means another copy besides this one is running. Any failure is logged and
                // reported as a duplicate, so startup then shuts down.
                var pname = Process.GetProcessesByName(Application.ProductName);
                if (pname.GetLength(0) > 1)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                SaveExceptionMessage(ex.ToString());
                return true;
            }
        }
      
        /// <summary>
        /// Shared instance used by DecryptData; its Key and IV are only assigned in
        /// ReadEnvironmentInfo.
        /// </summary>
        public static DESCryptoServiceProvider DES = new DESCryptoServiceProvider();


        /// <summary>
        /// Closes the sub or extended window through its own dispatcher, so the close runs on that
        /// window's thread, and then clears the matching reference. The main window is only hidden,
        /// so the application keeps running. A window that is none of the three tracked ones is
        /// left untouched.
        /// </summary>
        public static void WindowClose(Window window)
        {

            if (window != null && window != _MainWindow)
            {
                if (window == _SubWindow)
                    _SubWindow.Dispatcher.Invoke(new Action(() => { window.Close(); }));
                if (window == _ExtendWindow)
                    _ExtendWindow.Dispatcher.Invoke(new Action(() => { window.Close(); }));
            }

            if (window == _MainWindow)
            {
                _MainWindow.Hide();
                Debug.WriteLine($"WindowClose_MainWindow.WindowState::{_MainWindow.WindowState}");
            }
            if (window == _SubWindow)
            {
                _SubWindow = null;
            }
            if (window == _ExtendWindow)
            {
                _ExtendWindow = null;
            }
        }

        /// <summary>
        /// Returns the saved API credentials, or an empty object when SaveAPIKeys.json is missing
        /// or cannot be read or parsed.
        /// </summary>
        public static JObject LoadAPIKey()
        {
            try
            {
                if (File.Exists(Application.StartupPath + @"\SaveAPIKeys.json"))
                    return JObject.Parse(File.ReadAllText(Application.StartupPath + @"\SaveAPIKeys.json"));
                else
                    return new JObject();
            }
            catch
            {
                return new JObject();
            }
        }

        /// <summary>
        /// Overwrites SaveAPIKeys.json in the startup folder with properties CustomerID,
        /// AccessLicense and SecretKey; a write failure is shown to the user instead of thrown.
        /// </summary>
        public static void SaveAPIKey(string CustomerID, string AccessLicense, string SecretKey)
        {
            try
            {
                JObject JObject = new JObject(
                   new JProperty("CustomerID", CustomerID),
                   new JProperty("AccessLicense", AccessLicense),
                   new JProperty("SecretKey", SecretKey));

                File.WriteAllText(Application.StartupPath + @"\SaveAPIKeys.json", JObject.ToString());
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.ToString());
                ShowMessageBox(null, "API자동저장중 문제가 발생하였습니다. 백신이 켜져있는지 확인후 재시도 해주세요.");
            }
        }


        /// <summary>
        /// Only the exact strings "Yes" and "No" change IsYesNo; any other value leaves it as it
        /// was.
        /// </summary>
        public static void YesNo(string Type)
        {

            if (Type == "No")
                IsYesNo = false;

            if (Type == "Yes")
                IsYesNo = true;





        }

        #region 데이터변환
        /// <summary>
        /// Encrypts UTF-8 text with a fresh DES provider whose key and IV are both DESKey, and
        /// returns Base64. For example, an 11-byte string pads to 16 bytes, giving 24 Base64
        /// characters. Empty input returns an empty string, null throws before the try, and a
        /// failure shows a message, logs the exception and returns an empty string.
        /// </summary>
        public static string EncryptData(string Data)
        {
            if (Data.Length == 0)
                return "";
            else
            {
                try
                {
                    DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
                    MemoryStream MStream = new MemoryStream();
                    CryptoStream CStream = new CryptoStream(MStream, DES.CreateEncryptor(DESKey, DESKey), CryptoStreamMode.Write);

                    byte[] bt = Encoding.UTF8.GetBytes(Data);
                    CStream.Write(bt, 0, bt.Length);
                    CStream.FlushFinalBlock();
                    CStream.Dispose();

                    return Convert.ToBase64String(MStream.ToArray());
                }
                catch (Exception e)
                {
                    ShowMessageBox("NRelationKeyword", "데이터 암호화중 문제가 발생하였습니다. 잠시후 다시 시도해주세요.", e.ToString());
                    return "";
                }
            }
        }

        /// <summary>
        /// Reads the volume serial number of drive C: through WMI; unlike GetHdd, any error
        /// propagates to the caller.
        /// </summary>
        public static string hdd()
        {
            var disk = new ManagementObject(@"win32_logicaldisk.deviceid=""C:""");
            disk.Get();
            return disk["VolumeSerialNumber"].ToString();
        }



        /// <summary>
        /// 하드 SN 코드 가지고 오기
        /// </summary>
        /// <returns></returns>
        public static string GetHdd()
        {
            // Same WMI query as hdd, but a failure is logged and yields an empty string.
            try
            {
                var disk = new ManagementObject(@"win32_logicaldisk.deviceid=""C:""");
                disk.Get();
                return disk["VolumeSerialNumber"].ToString();
            }
            catch (Exception e)
            {
                SaveExceptionMessage(e.ToString());
                return string.Empty;
            }
        }
        #endregion


        #region Window Function
        public static void WindowMiniMize(Window window)
        {
            window.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Toggles _MainWindow whatever window is passed: Normal becomes Maximized, and any other
        /// state, including Minimized, becomes Normal.
        /// </summary>
        public static void WindowResotre(Window window)
        {
            if (_MainWindow.WindowState == WindowState.Normal)
            {
                _MainWindow.WindowState = WindowState.Maximized;
            }
            else
            {
                _MainWindow.WindowState = WindowState.Normal;
            }
        }
        #endregion

        /// <summary>
        /// Returns true, after telling the user why, when a new action must wait. The checks run in
        /// order, so a running Tab1 extraction is reported first and also widens the main window to
        /// 1100. The login check applies only when n is 1: with n = 0, a logged-out user and no
        /// live threads, the result is false.
        /// </summary>
        public static bool IsWorking(int n = 1)
        {
            if (Tab1_thr != null && Tab1_thr.IsAlive)
            {
                ShowMessageBox(null, "포털 추출을 진행중입니다.");
                _MainWindow.Width = 1100;
                return true;
            }
            else if (IsLogin == false && n == 1)
            {
                ShowMessageBox("", "로그인 후 이용해주세요.");
                return true;
            }
            else if (thr_Work != null && thr_Work.IsAlive)
            {
                ShowMessageBox("", "작업 중입니다.");
                return true;
            }
            else if (thr_Excel != null && thr_Excel.IsAlive)
            {
                ShowMessageBox("", "작업 중입니다.");
                return true;
            }
            else
                return false;
        }

        #region SaveExceptionMessage
        /// <summary>
        /// Writes text to Exception\yyyyMMddHHmmss.txt under StartupPath; two messages in the same
        /// second share a name, and the later one replaces the earlier. Any failure, including a
        /// missing Exception folder, is swallowed so logging never throws to its caller.
        /// </summary>
        public static void SaveExceptionMessage(string text)
        {
            try
            {
                Debug.WriteLine("SaveExceptionMessage::" + text);
                File.WriteAllBytes(StartupPath + @"\Exception\" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt", Encoding.UTF8.GetBytes(text));
            }
            catch
            { }
        }

        /// <summary>
        /// Loads settings from REGPATH. ReadRegKey stores each default the first time, so a GUID is
        /// generated on every call but only kept when none exists yet. Booleans go through ToString
        /// and Boolean.Parse because a default written by SetValue comes back as a string such as
        /// "True" on the next run. The DES key and IV are set before the password is decrypted,
        /// which DecryptData depends on. Any exception silently skips the remaining steps.
        /// </summary>
        public static void ReadEnvironmentInfo()
        {
            try
            {
                EnvironmentInfo.LoginIDSaveFlag = Boolean.Parse(Module_Registry.ReadRegKey(Module_Main.REGPATH, "LoginIDSaveFlag", true).ToString());
                EnvironmentInfo.AutoLogin = Boolean.Parse(Module_Registry.ReadRegKey(Module_Main.REGPATH, "AutoLogin", false).ToString());
                EnvironmentInfo.Auto3DayAlarm = Boolean.Parse(Module_Registry.ReadRegKey(Module_Main.REGPATH, "Auto3DayAlarm", true).ToString());
                EnvironmentInfo.Guid = (System.String)Module_Registry.ReadRegKey(Module_Main.REGPATH, "GUID", Guid.NewGuid().ToString());
                EnvironmentInfo.ReadAlarmDate = Module_Registry.ReadRegKey(Module_Main.REGPATH, "ReadAlarmDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")).ToString();
                EnvironmentInfo.LoginIDSaveFlag = Boolean.Parse(Module_Registry.ReadRegKey(Module_Main.REGPATH, "LoginIDSaveFlag", true).ToString());
                DES.Key = Module_Main.DESKey;
                DES.IV = Module_Main.DESKey;
                EnvironmentInfo.LoginID = (System.String)Module_Registry.ReadRegKey(Module_Main.REGPATH, "LoginID", "");
                EnvironmentInfo.LoginPassword = DecryptData((System.String)Module_Registry.ReadRegKey(Module_Main.REGPATH, "LoginPassword", ""));
                Directory.CreateDirectory(EnvironmentInfo.FileReceivePath);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 데이터 복호화
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public static string DecryptData(string Data)
        {
            // Reverses EncryptData using the shared DES. GetBuffer returns the whole internal
            // buffer, which can be longer than the written bytes, so zero characters are stripped
            // from the decoded text. Empty input returns an empty string; bad Base64 or a wrong
            // key shows a message, logs the error and returns an empty string.
            if (Data.Length == 0)
                return "";
            else
            {
                try
                {
                    MemoryStream MStream = new MemoryStream();
                    CryptoStream CStream = new CryptoStream(MStream, DES.CreateDecryptor(), CryptoStreamMode.Write);
                    byte[] bt = Convert.FromBase64String(Data);

                    CStream.Write(bt, 0, bt.Length);
                    CStream.FlushFinalBlock();
                    CStream.Dispose();

                    return Encoding.UTF8.GetString(MStream.GetBuffer()).Replace("\0", "");
                }
                catch (Exception e)
                {
                    ShowMessageBox("", "데이터 복호화중 문제가 발생하였습니다. 잠시후 다시 시도해주세요.", e.ToString());
                    return "";
                }
            }
        }

        #endregion

        /// <summary>
        /// Shows a modal, topmost Win_MessageBox after logging Data, if any, as an exception file.
        /// The owner is OwnerWindow, else _MainWindow, else the dialog centres on screen; the title
        /// falls back to ProductName. If building or showing the dialog throws, a plain Windows
        /// Forms box is shown through the main window's dispatcher instead.
        /// </summary>
        public static void ShowMessageBox(string Title, string Prompt, string Data = null, Window OwnerWindow = null, int n = 0)
        {
            if (!String.IsNullOrEmpty(Data)) SaveExceptionMessage(Data);
            try
            {
                WindoView.Win_MessageBox dialog = new WindoView.Win_MessageBox();
                {
                    if (OwnerWindow != null) dialog.Owner = OwnerWindow;
                    else if (_MainWindow != null) dialog.Owner = _MainWindow;
                    else dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;

                    if (!String.IsNullOrEmpty(Title)) dialog.Title = Title;
                    else dialog.Title = ProductName;

                    if (!String.IsNullOrEmpty(Title)) dialog.Label_Title.Content = Title;
                    if (String.IsNullOrEmpty(dialog.Label_Title.Content.ToString())) dialog.Label_Title.Content = "N사스토어 경쟁사분석기";

                    // Both branches leave the whole prompt in Description_Label1, since a
                    // one-element split is the prompt itself.
                    string[] lst = Prompt.Split('\n');
                    if (lst.Length == 1)
                    {
                        dialog.Description_Label1.Text = lst[0];

                    }
                    else
                    {
                        dialog.Description_Label1.Text = Prompt;
                    }

                    dialog.Topmost = true;
                    dialog.ShowDialog();
                };


            }
            catch (Exception)
            {
                _MainWindow.Dispatcher.Invoke(new Action(() =>
                {
                    System.Windows.Forms.MessageBox.Show(Prompt);
                }));
            }
        }

        /// <summary>
        /// Same flow as ShowMessageBox but with the Yes/No dialog; this method does not return the
        /// user's choice.
        /// </summary>
        public static void ShowMessageBoxYesNo(string Title, string Prompt, string Data = null, Window OwnerWindow = null)
        {
            if (!String.IsNullOrEmpty(Data)) SaveExceptionMessage(Data);
            try
            {
                Win_MessageBoxYesNo dialog = new Win_MessageBoxYesNo();
                {
                    if (OwnerWindow != null) dialog.Owner = OwnerWindow;
                    else if (_MainWindow != null) dialog.Owner = _MainWindow;
                    else dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;

                    if (!String.IsNullOrEmpty(Title)) dialog.Title = Title;
                    else dialog.Title = ProductName;

                    if (!String.IsNullOrEmpty(Title)) dialog.Label_Title.Content = Title;
                    if (String.IsNullOrEmpty(dialog.Label_Title.Content.ToString())) dialog.Label_Title.Content = "N사스토어 경쟁사분석기";

                    string[] lst = Prompt.Split('\n');
                    if (lst.Length == 1)
                    {
                        dialog.Description_Label1.Text = lst[0];

                    }
                    else
                    {
                        dialog.Description_Label1.Text = Prompt;
                    }

                    dialog.Topmost = true;
                    dialog.ShowDialog();
                };


            }
            catch (Exception)
            {
                _MainWindow.Dispatcher.Invoke(new Action(() =>
                {
                    System.Windows.Forms.MessageBox.Show(Prompt);
                }));
            }
        }
        #endregion

    }
}
