using System;
using System.Net;

namespace App
{
    /// <summary>
    /// Replacement for Global Variables
    /// </summary>
    public sealed class UserSession
    {
        /// <summary>
        /// Every text field starts empty rather than null, which matches what Reset
        /// writes back when the session is reset.
        /// </summary>
        private string _md_idx = String.Empty;
        private string _m_idx = String.Empty;
        private string _m_regi = String.Empty;
        private string _m_uniq = String.Empty;
        private string _m_login_time = String.Empty;
        private string _m_hp = String.Empty;
        private string _m_email = String.Empty;
        private string _m_name = String.Empty;
        private string _maccode = String.Empty;
        /// <summary>
        /// Read and written through CurrentSessionKey, and emptied together with the other fields.
        /// </summary>
        protected string SessionKey = String.Empty;

        /// <summary>
        /// A plain field rather than a property. Reset sets it back to false.
        /// </summary>
        public bool IsVerified = false;

        /// <summary>
        /// Created up front so Cookies is not null until a caller assigns null. Requests that share
        /// this container share its cookies.
        /// </summary>
        private CookieContainer _cookie = new CookieContainer();
        private string _localMuchine_name = string.Empty;
        private string _pc_name = string.Empty;
        private string _remaningDt = string.Empty;


        public string md_idx
        {
            get { return _md_idx; }
            set { _md_idx = value; }
        }
        public string m_idx
        {
            get { return _m_idx; }
            set { _m_idx = value; }
        }
        public string m_regi
        {
            get { return _m_regi; }
            set { _m_regi = value; }
        }
        public string m_uniq
        {
            get { return _m_uniq; }
            set { _m_uniq = value; }
        }
        public string m_login_time
        {
            get { return _m_login_time; }
            set { _m_login_time = value; }
        }
        public string PhoneNumber
        {
            get { return _m_hp; }
            set { _m_hp = value; }
        }
        public string m_email
        {
            get { return _m_email; }
            set { _m_email = value; }
        }
        public string m_name
        {
            get { return _m_name; }
            set { _m_name = value; }
        }
        public string Maccode
        {
            get { return _maccode; }
            set { _maccode = value; }
        }
        public CookieContainer Cookies
        {
            get { return _cookie; }
            set { _cookie = value; }
        }
        public string LocalMuchineName
        {
            get { return _localMuchine_name; }
            set { _localMuchine_name = value; }
        }
        public string CurrentSessionKey
        {
            get { return SessionKey; }
            set { SessionKey = value; }
        }
        public string pc_name
        {
            get { return _pc_name; }
            set { _pc_name = value; }
        }
        public string RemaningDT
        {
            get { return _remaningDt; }
            set { _remaningDt = value; }
        }

        /// <summary>
        /// Resets the session. It empties every text field through its
        /// property and marks the session unverified. Cookies and pc_name are left as they are, so
        /// the same cookie container and PC name carry over to whatever runs next.
        /// </summary>
        public void Reset()
        {
            this.md_idx = String.Empty;
            this.m_idx = String.Empty;
            this.m_regi = String.Empty;
            this.m_uniq = String.Empty;
            this.m_login_time = String.Empty;
            this.PhoneNumber = String.Empty;
            this.m_email = String.Empty;
            this.m_name = String.Empty;
            this.Maccode = String.Empty;
            this.LocalMuchineName = String.Empty;
            this.CurrentSessionKey = String.Empty;
            this.RemaningDT = String.Empty;

            this.IsVerified = false;
        }
    } // End of UserSession
} // End of Namespace
