/*
 * Holds data objects with get/set properties and no logic of their own, each field starting as
 * empty text or false. RepData carries a message, three status flags and an untyped result, and
 * ConnectionResult and DeviceLimitResult add connection flags or a device limit on top of it.
 * MyInfo, BoardItemData and BankInformation are standalone text holders. No state is shared
 * between instances and no call order is needed.
 */
namespace 경쟁사분석기.Model
{
    /// <summary>
    /// A new RepData reports Msg as empty and IsLogout, IsExcept and Abort as false until a caller
    /// sets them, and the flags are independent of each other.
    /// </summary>
    public class RepData
    {
        private string _msg = string.Empty;
        private bool _isLogout = false;
        private bool _isExcept = false;
        private bool _abort = false;
        /// <summary>
        /// Until something is assigned, resultData returns a boxed false rather than null, so a
        /// reader that casts it to another type or tests it for null sees that bool.
        /// </summary>
        private object _resultData = false;

        public string Msg
        {
            get { return _msg; }
            set { _msg = value; }
        }

        public bool IsLogout
        {
            get { return _isLogout; }
            set { _isLogout = value; }
        }

        public bool IsExcept
        {
            get { return _isExcept; }
            set { _isExcept = value; }
        }

        public bool Abort
        {
            get { return _abort; }
            set { _abort = value; }
        }

        public object resultData
        {
            get { return _resultData; }
            set { _resultData = value; }
        }
    }

    /// <summary>
    /// The expiry, start and period values are stored as text exactly as given, with no parsing or
    /// check that start comes before expiry.
    /// </summary>
    public sealed class MyInfo
    {
        private string _MEMCODE = string.Empty;
        private string _UNIQCODE = string.Empty;
        private string _expire_datetime = string.Empty;
        private string _start_datetime = string.Empty;
        private string _period = string.Empty;

        public string MEMCODE
        {
            get { return _MEMCODE; }
            set { _MEMCODE = value; }
        }

        public string UNIQCODE
        {
            get { return _UNIQCODE; }
            set { _UNIQCODE = value; }
        }

        public string expire_datetime
        {
            get { return _expire_datetime; }
            set { _expire_datetime = value; }
        }

        public string start_datetime
        {
            get { return _start_datetime; }
            set { _start_datetime = value; }
        }

        public string period
        {
            get { return _period; }
            set { _period = value; }
        }
    } // End of MyInfo

    // 네이버공지사항 응답 Json 파싱
    public sealed class BoardItemData
    {
        /// <summary>
        /// All fields are kept as text, b_hits and b_regdate included, so any number or date
        /// conversion is left to the code that reads them.
        /// </summary>
        private string _Subject = string.Empty;
        private string _HitCount = string.Empty;
        private string _RegDate = string.Empty;
        private string _Link = string.Empty;
        private string _idx = string.Empty;

        public string b_idx
        {
            get { return _idx; }
            set { _idx = value; }
        }

        /// <summary>
        /// The public property names such as b_title and b_hits, not the backing field names, are
        /// what a name-based JSON mapper matches.
        /// </summary>
        public string b_title
        {
            get { return _Subject; }
            set { _Subject = value; }
        }

        public string b_hits
        {
            get { return _HitCount; }
            set { _HitCount = value; }
        }

        public string b_regdate
        {
            get { return _RegDate; }
            set { _RegDate = value; }
        }

        public string href
        {
            get { return _Link; }
            set { _Link = value; }
        }
    } // BoardItemData End

    public sealed class BankInformation
    {
        private string _account_holder = string.Empty;
        private string _account_number = string.Empty;
        private string _bank_name = string.Empty;
        private string _qrCode = string.Empty;

        public string account_holder
        {
            get { return _account_holder; }
            set { _account_holder = value; }
        }

        public string account_number
        {
            get { return _account_number; }
            set { _account_number = value; }
        }

        public string bank_name
        {
            get { return _bank_name; }
            set { _bank_name = value; }
        }

        public string qr
        {
            get { return _qrCode; }
            set { _qrCode = value; }
        }
    } // End of BankInformation

    /// <summary>
    /// The inherited flags and these three connection flags all start false, and nothing keeps them
    /// consistent, so IsConnect and IsTimeout can both be true at once.
    /// </summary>
    public sealed class ConnectionResult : RepData
    {
        private bool _isConnectExcept = false;
        private bool _isTimeout = false;
        private bool _isConnect = false;

        public bool IsConnectExcept
        {
            get { return _isConnectExcept; }
            set { _isConnectExcept = value; }
        }

        public bool IsTimeout
        {
            get { return _isTimeout; }
            set { _isTimeout = value; }
        }

        public bool IsConnect
        {
            get { return _isConnect; }
            set { _isConnect = value; }
        }
    } // End of ConnectionResult

    public sealed class DeviceLimitResult : RepData
    {
        /// <summary>
        /// The limit is text that starts empty, so a reader that needs a number must convert it,
        /// and the empty default does not parse as an integer.
        /// </summary>
        private string _maxDeviceCount = "";

        public string MaxDeviceCount
        {
            get { return _maxDeviceCount; }
            set { _maxDeviceCount = value; }
        }
    } // End of DeviceLimitResult
} // End of Namespace
