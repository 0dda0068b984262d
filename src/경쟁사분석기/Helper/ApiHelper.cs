/*
 * Wraps each account, payment and content call to the remote service as a static method. Each one
 * fills a string dictionary of form fields, posts it through WebController.POST to Method + Host
 * plus a path, and parses the JSON reply with Newtonsoft. Most methods test whether the reply's
 * "result" is "Y", and many show the server's "message" in a message box, usually marshalled onto
 * the main window's dispatcher. Outcomes come back as bools, strings, null, or a RepData whose
 * IsExcept and Abort flags mark failure. Several calls also write shared state on Module_Main
 * (IsPay, IsFirst, dates, Pay_key, Product_Price) or on UpdatePath. UserLogin calls GetPayInfo
 * after a good login, and PayCheck loops on its own, re-checking payment status every thirty
 * minutes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Web;

using Newtonsoft.Json.Linq;

using 경쟁사분석기.Model;

namespace 경쟁사분석기.Helper
{
    public class ApiHelper
    {
        /// <summary>
        /// Scheme prefix joined with Host and a path to form every request URL here; both are
        /// mutable statics, so reassigning either one redirects all later calls, and Host is also
        /// sent as the siteUrl field.
        /// </summary>
        public static string Method = "https://";
        public static string Host = "api.shop-service.example";
        /// <summary>
        /// Endpoint for most calls; the ID and email duplicate checks post to a separate confirm
        /// path under the same host instead.
        /// </summary>
        public static readonly string ControllerPath = "/lib/control.siso/";
        /// <summary>
        /// Sent as the CLASS field by the requests that include it, and also as _PCODE in BankPay
        /// and CheckUpdate.
        /// </summary>
        public static string ClassName = "NCompetitorAna";
        /// <summary>
        /// Filled by CheckUpdate from the reply's updateFile field and stays empty until a version
        /// reply carrying that field has been parsed.
        /// </summary>
        public static string UpdatePath = "";
        //무통장 결제 요청
        public static bool BankPay()
        {
            // Returns true for any non-empty reply that parses and has a message key, without
            // looking at a result field; an empty reply, a parse error or a missing key gives
            // false. MyInfo is read here, before the try, so if it is null the
            // NullReferenceException goes to the caller instead of becoming false.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("dbControl", "setPurchageBankSMSSendPC");
            dic.Add("_PCODE", ClassName);
            dic.Add("siteUrl", Host);
            dic.Add("CONNECTCODE", "PC");
            dic.Add("CLASS", ClassName);
            dic.Add("_LITEIS", "Y");
            dic.Add("MEMCODE", Module_Main.MyInfo.MEMCODE);
            dic.Add("HARDWARE_NO", Module_Main.hdd());
            string reData = WebController.POST(dic, Method + Host + ControllerPath);
            try
            {
                if (!string.IsNullOrEmpty(reData))
                {
                    JObject jobj = JObject.Parse(reData);
                    // ShowMessageBox is called directly here, not through the dispatcher, so it
                    // runs on whatever thread called BankPay.
                    Module_Main.ShowMessageBox(string.Empty, jobj["message"].ToString());
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }
        //버전체크
        public static bool CheckUpdate(string Ver)
        {
            // Compares the server's version with the given one as plain strings: a Ver of
            // "Ver.1.2" becomes "1.2" and matches only a ver_lite of exactly "1.2". True means the
            // two strings are equal; an empty reply or any exception gives false.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("dbControl", "getStartNewCheck");
            dic.Add("_PCODE", ClassName);
            dic.Add("siteUrl", Host);
            dic.Add("CONNECTCODE", "PC");
            dic.Add("CLASS", ClassName);
            string reData = WebController.POST(dic, Method + Host + ControllerPath);
            try
            {
                if (!string.IsNullOrEmpty(reData))
                {
                    JObject jobj = JObject.Parse(reData);
                    string ver_lite = jobj["ver_lite"].ToString();
                    // Set before the comparison, so UpdatePath holds the server's file path
                    // whether or not the versions match.
                    UpdatePath = jobj["updateFile"].ToString();
                    // Replace removes every "Ver." occurrence, not only a leading one; a null Ver
                    // throws here and is caught, returning false.
                    return ver_lite == Ver.Replace("Ver.", string.Empty);
                }
            }
            catch
            {
                return false;
            }
            return false;
        }
        //용어정리
        public static JObject GETTerm()
        {
            // Returns the whole parsed reply as a JObject, or null on an empty reply or any
            // exception; the flags set on rp stay inside this method, so callers see failure only
            // as null.
            RepData rp = new RepData()
            {
                resultData = false
            };

            try
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("dbControl", "getTerm");
                dic.Add("CLASS", ClassName);

                string reData = WebController.POST(dic, Method + Host + ControllerPath);
                if (string.IsNullOrEmpty(reData))
                {
                    rp.IsExcept = true;
                    return null;
                }

                JObject jobj = JObject.Parse(reData);

                return jobj;
            }
            catch (ThreadAbortException)
            {
                rp.Abort = true;
                return null;
            }
            catch (Exception)
            {
                rp.IsExcept = true;
                return null;
            }
        }
        //아이디 중복체크
        public static RepData CheckedID(string UserID)
        {
            // Posts to the confirm path rather than ControllerPath. A result of "Y" gives
            // resultData true. Any other result, an empty reply or an exception sets IsExcept and
            // leaves resultData false. For both "Y" and non-"Y" replies the server's message is
            // shown, so the user learns why.
            RepData rp = new RepData()
            {
                resultData = false
            };

            try
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("dbControl", "duplicationMemberIDCK");
                dic.Add("m_id", HttpUtility.UrlEncode(UserID));
                dic.Add("CLASS", ClassName);

                string reData = WebController.POST(dic, Method + Host + "/lib/db.confirm.siso/");
                if (string.IsNullOrEmpty(reData))
                {
                    rp.IsExcept = true;
                    return rp;
                }

                JObject JOBJ_RET = JObject.Parse(reData);
                if (JOBJ_RET["result"].ToString().Equals("Y"))
                {
                    // Dispatcher.Invoke is synchronous, so this thread waits until the delegate
                    // has finished on the UI thread before setting the result and returning.
                    Module_Main._MainWindow.Dispatcher.Invoke(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());
                    });
                    rp.resultData = true;
                    return rp;
                }
                else
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());
                    });
                    rp.IsExcept = true;
                    return rp;
                }
            }
            catch (ThreadAbortException)
            {
                rp.Abort = true;
                return rp;
            }
            catch (Exception)
            {
                rp.IsExcept = true;
                return rp;
            }
        }
        //이메일 중복체크
        public static RepData CheckedEmail(string UserEmail)
        {
            // Same flow as CheckedID against the same confirm path, keyed by m_email: "Y" gives
            // resultData true, everything else sets IsExcept.
            RepData rp = new RepData()
            {
                resultData = false
            };

            try
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("dbControl", "memberEMAILConfirm");
                dic.Add("m_email", HttpUtility.UrlEncode(UserEmail));
                dic.Add("CLASS", ClassName);
                string reData = WebController.POST(dic, Method + Host + "/lib/db.confirm.siso/");
                if (string.IsNullOrEmpty(reData))
                {
                    rp.IsExcept = true;
                    return rp;
                }

                JObject JOBJ_RET = JObject.Parse(reData);
                if (JOBJ_RET["result"].ToString().Equals("Y"))
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());
                    });

                    rp.resultData = true;
                    return rp;
                }
                else
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());
                    });
                    rp.IsExcept = true;
                    return rp;
                }
            }
            catch (ThreadAbortException)
            {
                rp.Abort = true;
                return rp;
            }
            catch (Exception)
            {
                rp.IsExcept = true;
                return rp;
            }
        }
        //인증코드 발급
        public static string CertPhone(string Num)
        {
            // Requests a one-time code for the given number. Returns the reply's NUM field on
            // success, or null when the reply is empty, its result is not "Y", or anything throws.
            RepData rp = new RepData()
            {
                resultData = false
            };

            try
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("dbControl", "setCustomerMemberOTPPC");
                dic.Add("FROMTEL", HttpUtility.UrlEncode(Num));
                dic.Add("CLASS", ClassName);
                string reData = WebController.POST(dic, Method + Host + ControllerPath);
                if (string.IsNullOrEmpty(reData))
                {
                    rp.IsExcept = true;
                    return null;
                }

                JObject JOBJ_RET = JObject.Parse(reData);
                if (JOBJ_RET["result"].ToString().Equals("Y"))
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());
                    });
                    rp.resultData = true;
                    // A missing NUM key throws here and is caught below, so the method returns
                    // null even though the success message was already shown.
                    return JOBJ_RET["NUM"].ToString();
                }
                else
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());
                    });
                    rp.IsExcept = true;
                    return null;
                }
            }
            catch (ThreadAbortException)
            {
                rp.Abort = true;
                return null;
            }
            catch (Exception)
            {
                rp.IsExcept = true;
                return null;
            }
        }

        //아이디 찾기
        public static bool FindID(string userName, string userEmail)
        {
            // On result "Y", shows a message built from the reply's userid and returns true. On
            // any other result, shows the server's message and returns false. Empty replies and
            // exceptions also return false, with no message.
            RepData rp = new RepData()
            {
                resultData = false
            };

            try
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("dbControl", "getMemberIDFind");
                dic.Add("m_hp", HttpUtility.UrlEncode(userEmail));
                dic.Add("m_name", HttpUtility.UrlEncode(userName));
                dic.Add("CLASS", ClassName);
                string reData = WebController.POST(dic, Method + Host + ControllerPath);
                if (string.IsNullOrEmpty(reData))
                {
                    rp.IsExcept = true;
                    return false;
                }

                JObject JOBJ_RET = JObject.Parse(reData);
                if (JOBJ_RET["result"].ToString().Equals("Y"))
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(() =>
                    {
                        // The found ID is placed inside a fixed Korean sentence rather than using
                        // the server's message field.
                        Module_Main.ShowMessageBox(string.Empty, "고객님의 아이디는  " + JOBJ_RET["userid"].ToString() + " 입니다.");
                    });
                    rp.resultData = true;
                    return true;
                }
                else
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());
                    });
                    rp.IsExcept = true;
                    return false;
                }
            }
            catch (ThreadAbortException)
            {
                rp.Abort = true;
                return false;
            }
            catch (Exception)
            {
                rp.IsExcept = true;
                return false;
            }
        }
        //비밀번호 찾기
        public static bool FindPW(string userName, string userEmail, string userHP)
        {
            // Sends name, email and phone URL-encoded. Result "Y" shows the server message and
            // returns true; any other result shows it and returns false, and empty replies or
            // exceptions return false silently.
            RepData rp = new RepData()
            {
                resultData = false
            };

            try
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("dbControl", "getFindMemberPW");
                dic.Add("m_hp", HttpUtility.UrlEncode(userHP));
                dic.Add("m_name", HttpUtility.UrlEncode(userName));
                dic.Add("m_email", HttpUtility.UrlEncode(userEmail));
                dic.Add("CLASS", ClassName);
                string reData = WebController.POST(dic, Method + Host + ControllerPath);
                if (string.IsNullOrEmpty(reData))
                {
                    rp.IsExcept = true;
                    return false;
                }

                JObject JOBJ_RET = JObject.Parse(reData);
                if (JOBJ_RET["result"].ToString().Equals("Y"))
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());
                    });
                    rp.resultData = true;
                    return true;
                }
                else
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());
                    });
                    rp.IsExcept = true;
                    return false;
                }
            }
            catch (ThreadAbortException)
            {
                rp.Abort = true;
                return false;
            }
            catch (Exception)
            {
                rp.IsExcept = true;
                return false;
            }
        }

        //회원가입
        public static bool ConfirmJoin(string ID, string PW, string CHKPWD, string Name, string PhoneNum, string Email)
        {
            RepData rp = new RepData()
            {
                resultData = false
            };

            try
            {
                // Splits PhoneNum into a 3-digit prefix and the rest, sent as m_hp1 and m_hp2; a
                // null PhoneNum throws and the catch returns false.
                string phone = string.Empty;
                string num = string.Empty;
                string vNum = string.Empty;
                // An 11-digit number such as 01012345678 splits into "010" and "12345678", and a
                // 10-digit one into the first 3 digits and the remaining 7. Any other length
                // leaves both parts empty, and they are still sent.
                if (PhoneNum.Length == 11)
                {
                    phone = PhoneNum.Substring(0, 3);
                    num = PhoneNum.Substring(3, 8);
                }

                if (PhoneNum.Length == 10)
                {
                    phone = PhoneNum.Substring(0, 3);
                    num = PhoneNum.Substring(3, 7);
                }

                // User fields go out URL-encoded together with fixed partner, lite-flag and
                // connection values and the hardware number from Module_Main.hdd().
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("dbControl", "setMemberUserRegi");
                dic.Add("m_id", HttpUtility.UrlEncode(ID));
                dic.Add("m_pass", HttpUtility.UrlEncode(PW));
                dic.Add("m_pass_confirm", HttpUtility.UrlEncode(CHKPWD));
                dic.Add("m_name", HttpUtility.UrlEncode(Name));
                dic.Add("m_hp1", HttpUtility.UrlEncode(phone));
                dic.Add("m_hp2", HttpUtility.UrlEncode(num));
                dic.Add("m_email", HttpUtility.UrlEncode(Email));
                dic.Add("partnerIDX", "2");
                dic.Add("partnerID", "telritra");
                dic.Add("m_lite_is", "Y");
                dic.Add("m_hardware_no", Module_Main.hdd());
                dic.Add("CONNECTCODE", "PC");
                dic.Add("CLASS", ClassName);

                string reData = WebController.POST(dic, Method + Host + ControllerPath);
                if (string.IsNullOrEmpty(reData))
                {
                    rp.IsExcept = true;
                    return false;
                }

                JObject JOBJ_RET = JObject.Parse(reData);
                // "Y" shows the server message and returns true; a non-"Y" result shows the
                // message and returns false, as do an empty reply and exceptions, without a
                // message.
                if (JOBJ_RET["result"].ToString().Equals("Y"))
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());
                    });
                    rp.resultData = true;
                    return true;
                }
                else
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());
                    });

                    rp.IsExcept = true;
                    return false;
                }
            }
            catch (ThreadAbortException)
            {
                rp.Abort = true;
                return false;
            }
            catch (Exception)
            {
                rp.IsExcept = true;
                return false;
            }
        }
        //로그인
        public static bool UserLogin(string userId, string userPwd)
        {
            // Returns true whenever the login result is "Y", whether or not the follow-up
            // GetPayInfo call succeeds. The changes it makes to Module_Main's IsFirst, date and
            // IsPay fields are the rest of its output.
            RepData rp = new RepData()
            {
                resultData = false
            };

            try
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("m_id", HttpUtility.UrlEncode(userId));
                dic.Add("m_pass", HttpUtility.UrlEncode(userPwd));
                dic.Add("dbControl", "setMemberPCUserLoginCk");
                dic.Add("HARDWARE_NO", Module_Main.hdd());
                dic.Add("m_lite_is", "N");
                dic.Add("CONNECTCODE", "PC");
                dic.Add("CLASS", ClassName);
                string reData = WebController.POST(dic, Method + Host + ControllerPath);
                if (string.IsNullOrEmpty(reData))
                {
                    rp.IsExcept = true;
                    return false;
                }

                JObject JOBJ_RET = JObject.Parse(reData);
                if (JOBJ_RET["result"].ToString().Equals("Y"))
                {
                    // If start_datetime is absent, IsFirst, the dates and IsPay keep their earlier
                    // values and GetPayInfo is not called.
                    if (JOBJ_RET["start_datetime"] != null)
                    {
                        if (!string.IsNullOrEmpty(JOBJ_RET["start_datetime"].ToString().Trim()))
                        {
                            Module_Main.IsFirst = false;
                            Module_Main.StartDateTime = JOBJ_RET["start_datetime"].ToString().Trim();
                            Module_Main.EndDateTime = JOBJ_RET["expire_datetime"].ToString().Trim();
                            // The user counts as paid while the current time is at or before the
                            // expiry. DateTime.Parse uses the current culture. A missing or
                            // unparsable expire_datetime throws into the general catch, so the
                            // method returns false after IsFirst and StartDateTime were already
                            // changed.
                            if (DateTime.Compare(DateTime.Now, DateTime.Parse(Module_Main.EndDateTime)) <= 0)
                            {
                                Module_Main.IsPay = true;
                            }
                            else
                                Module_Main.IsPay = false;
                            // The bool from GetPayInfo is ignored here; on failure GetPayInfo
                            // shows its own error box.
                            GetPayInfo("Month", userId, userPwd);
                        }
                        else
                        {
                            // A present but blank start_datetime marks a first-time user, and pay
                            // info is fetched with Type "First".
                            Module_Main.IsFirst = true;
                            GetPayInfo("First", userId, userPwd);
                        }
                    }
                    rp.resultData = true;
                    return true;
                }
                else
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());
                    });
                    rp.IsExcept = true;
                    return false;
                }
            }
            catch (ThreadAbortException)
            {
                rp.Abort = true;
                return false;
            }
            catch (Exception)
            {
                rp.IsExcept = true;
                return false;
            }
        }
        //로그인
        public static RepData LoginCHK(string userId, string userPwd)
        {
            // Unlike UserLogin, this returns the account fields as a MyInfo in resultData and
            // writes no shared state. On an empty reply, a non-"Y" result or any exception it
            // returns null, not the flagged RepData, so callers must test for null.
            RepData rp = new RepData()
            {
                resultData = new MyInfo()
            };
            try
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("m_id", HttpUtility.UrlEncode(userId));
                dic.Add("m_pass", HttpUtility.UrlEncode(userPwd));
                dic.Add("dbControl", "setMemberUserLoginCk");
                dic.Add("HARDWARE_NO", Module_Main.hdd());
                dic.Add("m_lite_is", "N");
                dic.Add("CLASS", ClassName);
                dic.Add("CONNECTCODE", "PC");
                string reData = WebController.POST(dic, Method + Host + ControllerPath);
                if (string.IsNullOrEmpty(reData))
                {
                    rp.IsExcept = true;
                    return null;
                }

                JObject JOBJ_RET = JObject.Parse(reData);
                if (JOBJ_RET["result"].ToString().Equals("Y"))
                {
                    // All five keys must be present; a missing one makes ToString throw on null,
                    // and the catch turns that into a null return.
                    MyInfo mi = new MyInfo()
                    {
                        expire_datetime = JOBJ_RET["expire_datetime"].ToString(),
                        start_datetime = JOBJ_RET["start_datetime"].ToString(),
                        MEMCODE = JOBJ_RET["MEMCODE"].ToString(),
                        UNIQCODE = JOBJ_RET["UNIQCODE"].ToString(),
                        period = JOBJ_RET["period"].ToString()
                    };
                    rp.resultData = mi;
                    return rp;
                }
                else
                {
                    Module_Main._MainWindow.Dispatcher.Invoke(() =>
                    {
                        Module_Main.ShowMessageBox(string.Empty, JOBJ_RET["message"].ToString());
                    });
                    rp.IsExcept = true;
                    return null;
                }
            }
            catch (ThreadAbortException)
            {
                rp.Abort = true;
                return null;
            }
            catch (Exception)
            {
                rp.IsExcept = true;
                return null;
            }
        }

        //결제내역
        public static bool GetPayInfo(string Type, string Id, string PW)
        {
            try
            {
                // Type selects the server action: "First", "Month" and "MacPay" map to three
                // setting calls. Any other value leaves site empty, and the request is still
                // posted with an empty dbControl.
                string site = string.Empty;
                string pay = string.Empty;
                if (Type == "First")
                    site = "getSettingInfo";
                if (Type == "Month")
                    site = "getSettingInfo2";
                if (Type == "MacPay")
                    site = "getSettingInfo3";

                string url = Method + Host + ControllerPath;
                Dictionary<string, string> dic1 = new Dictionary<string, string>()
                {
                    { "dbControl", site },
                    { "m_lite_is", "N" },
                    { "CLASS", ClassName },
                    { "CONNECTCODE", "PC" },
                    { "siteUrl", Host },
                    { "HARDWARE_NO", Module_Main.hdd()},
                    { "m_id", HttpUtility.UrlEncode(Id) },
                    { "m_pass", HttpUtility.UrlEncode(PW) }
                };

                string result = WebController.POST(dic1, url);

                // There is no empty-reply check; an empty or malformed reply makes Parse throw,
                // which ends in the catch's error box and false.
                JObject jobj = JObject.Parse(result);
                // Casting a missing result token to string gives null, and calling Equals on it
                // throws, which also lands in the catch.
                if (((string)jobj["result"]).Equals("Y"))
                {
                    // On success the key and price are stored as shared state on Module_Main; a
                    // missing data object or key throws and gives the error box and false.
                    Module_Main.Pay_key = jobj["data"]["key"].ToString();
                    Module_Main.Product_Price = jobj["data"]["s_price"].ToString();

                    return true;
                }
                else
                {
                    // This box and the one in the catch are shown directly, not through the
                    // dispatcher.
                    Module_Main.ShowMessageBox(string.Empty, "정보 불러오기에 실패하였습니다. 프로그램 종료 후 재실행부탁드립니다.");
                    return false;
                }
            }
            catch
            {
                Module_Main.ShowMessageBox(string.Empty, "정보 불러오기에 실패하였습니다. 프로그램 종료 후 재실행부탁드립니다.");
                return false;
            }
        }
        //공지사항 데이터 가져오기
        public static RepData GetBoardItemDataList()
        {
            // resultData starts as an empty collection, so callers receive a collection even on
            // failure. A non-"Y" result returns it empty with no flag set.
            RepData rp = new RepData()
            {
                resultData = new ObservableCollection<BoardItemData>()
            };

            try
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("dbControl", "getNotice5");
                string result = WebController.POST(dic, Method + Host + ControllerPath);
                JObject jobj = JObject.Parse(result);
                if (jobj["result"].ToString().Equals("Y"))
                {
                    // Items are added in reply order. The first item that fails to convert stops
                    // the loop and returns the items added so far, with IsExcept set and the
                    // exception text in Msg.
                    foreach (JToken jt in jobj["data"])
                    {
                        try
                        {
                            // b_regdate is parsed and reformatted as yyyy-MM-dd, and newlines in
                            // titles become spaces, so each title fits one line.
                            BoardItemData item = new BoardItemData()
                            {
                                b_idx = jt["b_idx"].ToString(),
                                b_title = jt["b_title"].ToString().Replace("\n", " "),
                                b_regdate = DateTime.Parse(jt["b_regdate"].ToString()).ToString("yyyy-MM-dd"),
                                b_hits = jt["b_hits"].ToString(),
                                href = jt["href"].ToString()
                            };
                            (rp.resultData as ObservableCollection<BoardItemData>).Add(item);
                        }
                        catch (ThreadAbortException)
                        {
                            rp.Abort = true;
                            return rp;
                        }
                        catch (Exception ex)
                        {
                            rp.Msg = ex.ToString();
                            rp.IsExcept = true;
                            return rp;
                        }
                    }
                }
                return rp;
            }
            catch (ThreadAbortException)
            {
                rp.Abort = true;
                return rp;
            }
            catch (Exception e)
            {
                // Only this outer catch logs through SaveExceptionMessage; per-item failures above
                // only fill Msg.
                Module_Main.SaveExceptionMessage(e.ToString());
                rp.IsExcept = true;
                return rp;
            }
        }
        //결제체크
        public static void PayCheck()
        {
            // Runs until an exception ends it. Each pass posts the member's MEMCODE to
            // memberPayCk, then sleeps 1,800,000 ms (30 minutes), so it blocks its thread and must
            // run off the UI thread. Any failure, including an empty or malformed reply or a null
            // MyInfo, exits the loop silently.
            try
            {
                while (true)
                {
                    string url = Method + Host + ControllerPath;
                    Dictionary<string, string> dic1 = new Dictionary<string, string>()
                    {
                        { "dbControl", "memberPayCk" },
                        { "_APP_MEM_IDX", Module_Main.MyInfo.MEMCODE },
                        { "CLASS", ClassName },
                        { "CONNECTCODE", "PC" },
                        { "siteUrl", Host },
                        { "m_lite_is", "Y"}
                    };

                    string result = WebController.POST(dic1, url);
                    JObject jobj = JObject.Parse(result);
                    // "Y" leaves IsPay unchanged. "MONTHUSEPAY" and "PAY" both clear it, the first
                    // through the dispatcher and the second directly from this thread. Any other
                    // result changes nothing.
                    if (((string)jobj["result"]).Equals("Y"))
                    {
                    }
                    else if (((string)jobj["result"]).Equals("MONTHUSEPAY"))
                    {
                        Module_Main._MainWindow.Dispatcher.Invoke(() =>
                        {
                            Module_Main.IsPay = false;
                        });
                    }
                    else if (((string)jobj["result"]).Equals("PAY"))
                    {
                        Module_Main.IsPay = false;
                    }
                    Thread.Sleep(1800000);
                }
            }
            catch (ThreadAbortException)
            {
                return;
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Fetches the bank-transfer account details into a BankInformation held in resultData. A
        /// non-"Y" result returns the default empty object with no flag set. A failure while
        /// building the object sets IsExcept and puts the exception text in Msg.
        /// </summary>
        public static RepData GetBankInfo()
        {
            RepData rp = new RepData()
            {
                resultData = new BankInformation()
            };
            try
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("dbControl", "getBankInfo");

                string result = WebController.POST(dic, Method + Host + ControllerPath);

                JObject jobj = JObject.Parse(result);
                if (jobj["result"].ToString().Equals("Y"))
                {
                    try
                    {
                        BankInformation binfo = new BankInformation()
                        {
                            account_holder = jobj["data"]["account_holder"].ToString(),
                            account_number = jobj["data"]["account_number"].ToString(),
                            bank_name = jobj["data"]["bank_name"].ToString(),
                            qr = Method + Host + jobj["data"]["qr"].ToString()
                        };
                        rp.resultData = binfo;
                    }
                    catch (Exception er)
                    {
                        rp.Msg = er.ToString();
                        rp.IsExcept = true;
                        return rp;
                    }
                }
                return rp;
            }
            catch (ThreadAbortException)
            {
                rp.Abort = true;
                return rp;
            }
            catch (Exception)
            {
                rp.IsExcept = true;
                return rp;
            }
        }
    }
}
