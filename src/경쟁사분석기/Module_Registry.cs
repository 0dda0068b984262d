/*
 * Static helpers over the Windows registry: values are read, written and deleted under
 * HKEY_CURRENT_USER, and one method registers a URL protocol handler under HKEY_CLASSES_ROOT.
 * Failures become a return value or are swallowed rather than thrown.
 */
using Microsoft.Win32;
using System;

namespace 경쟁사분석기
{
    /// <summary>
    /// 이 모듈은 레지스트리 값을 읽고, 쓰고, 삭제하는 기능을 제공합니다.
    /// </summary>
    static class Module_Registry
    {
        #region 레지스트리(.Net에서 제공 하는 기능)
        /// <summary>
        /// Creates a protocol key with an empty "URL Protocol" value, plus a shell\open\command
        /// that starts this executable with the launched URL as its quoted first argument (%1). Any
        /// failure, such as lacking rights to write HKEY_CLASSES_ROOT, is swallowed.
        /// </summary>
        public static void ClassesWriteRegKey()
        {
            try
            {
                RegistryKey regClass = Registry.ClassesRoot.CreateSubKey("Naver AD Click");

                regClass.SetValue("URL Protocol", "");

                RegistryKey reg2 = Registry.ClassesRoot.CreateSubKey(@"Naver AD Click\shell");

                RegistryKey reg3 = Registry.ClassesRoot.CreateSubKey(@"Naver AD Click\shell\open");

                RegistryKey reg4 = Registry.ClassesRoot.CreateSubKey(@"Naver AD Click\shell\open\command");


                string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
                
                reg4.SetValue("", "\"" + path + "\" \"%1\"");

                regClass.Close();
                reg2.Close();
                reg3.Close();
                reg4.Close();
                Registry.ClassesRoot.Close();
            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// 현재 사용자의 레지스트리의 KEY에 있는 값을 가지고 옵니다.(key 값이 없을시 약속된 Default값 리턴 )
        /// </summary>
        /// <param name="KeyString"></param>
        /// <param name="KeyName"></param>
        /// <returns></returns>
        public static object ReadRegKey(string KeyString, string KeyName, object DefaultValue)
        {
            // Opens or creates the key, so reading also persists defaults: a missing value is
            // written with DefaultValue, and that same object is returned. On an exception the
            // text is shown in a message box and DefaultValue is returned.
            object result = null;

            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyString))
                {
                    result = key.GetValue(KeyName);

                    if (result == null)
                    {
                        key.SetValue(KeyName, DefaultValue);
                        result = DefaultValue;
                    }
                }

                Registry.CurrentUser.Close();
            }
            catch (Exception e)
            {

                System.Windows.MessageBox.Show(e.ToString());
                return DefaultValue;
            }
            return result;
        }

        /// <summary>
        /// 레지스트리에 값을 등록 합니다.
        /// </summary>
        /// <param name="KeyString"></param>
        /// <param name="KeyName"></param>
        /// <param name="KeyValue"></param>
        /// <returns></returns>
        public static bool WriteRegKey(string KeyString, string KeyName, object KeyValue)
        {
            try
            {
                // Creates the key if needed; returns false instead of throwing on any failure.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyString)) key.SetValue(KeyName, KeyValue);
                Registry.CurrentUser.Close();
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// 레지스트리에 값을 삭제 합니다.
        /// </summary>
        /// <param name="KeyString"></param>
        /// <param name="KeyName"></param>
        /// <returns></returns>
        public static bool DeleteRegKey(string KeyString, string KeyName)
        {
            try
            {
                // OpenSubKey returns null for a missing key and DeleteValue throws for a missing
                // value; both end in the catch, so either case yields false.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyString, true)) key.DeleteValue(KeyName);
                Registry.CurrentUser.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
