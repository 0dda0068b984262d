/*
 * Sends HTTP requests whose headers carry a timestamp, an API key, a customer id and an
 * HMAC-SHA256 signature over the timestamp, method and request path. SendRequest reads the clock
 * once, signs through CreateSignature, then dispatches to HttpRequests according to the method.
 * The HMAC is keyed with the UTF-8 bytes of the secret key and kept for reuse across calls.
 */
using Hardcodet.Wpf.TaskbarNotification;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Windows.Media.Effects;

namespace App
{
    public sealed class SignedApiClient
    {
        private readonly string APIKey;
        private readonly string _Secretkey;
        private readonly string _Customerid;
        private HMACSHA256 _hmac;

        public string baseUrl = ResourceStrings.Get(26695);

        public SignedApiClient(string apiKey, string secretKey, string customerId)
        {
            this.APIKey = apiKey;
            this._Secretkey = secretKey;
            this._Customerid = customerId;
            this._hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secretKey));
        }

        public string CreateSignature(string timestamp, string method, string uri)
        {
            // Rebuilds the keyed HMAC from the stored secret whenever the field is null.
            if (this._hmac == null)
                this.InitializeHmac();
            // The array size and the slot positions come from AppConfig. The timestamp, method and
            // uri fill their slots, with the same resource string placed after the timestamp and
            // after the method. Any unset slot stays null, which string.Join treats as empty.
            string[] strArray = StringArrayFactory.CreateStringArray(AppConfig.GetInt(6604));
            strArray[AppConfig.GetInt(6608)] = timestamp;
            strArray[AppConfig.GetInt(6612)] = ResourceStrings.Get(6370);
            strArray[AppConfig.GetInt(6616)] = method;
            strArray[AppConfig.GetInt(6620)] = ResourceStrings.Get(6370);
            strArray[AppConfig.GetInt(6624)] = uri;
            // The parts are joined without separators, encoded as UTF-8, hashed, and returned as
            // Base64.
            return Convert.ToBase64String(this._hmac.ComputeHash(Encoding.UTF8.GetBytes(string.Join(string.Empty, strArray))));
        }

        public void InitializeHmac()
        {
            this._hmac = new HMACSHA256(Encoding.UTF8.GetBytes(this._Secretkey));
        }

        public string SendRequest(string method, string url, string body = "")
        {
            // Milliseconds since the Unix epoch; one value feeds both the timestamp header and the
            // signature, so the two match.
            long num = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            string requestUriString = url;
            // When the url contains a configured character, Substring cuts the signed path from a
            // configured start, using the index of a configured character as the length. The
            // request itself still goes to baseUrl plus the full url.
            if (requestUriString.Contains((char)AppConfig.GetInt(6628)))
                requestUriString = requestUriString.Substring(AppConfig.GetInt(6632), requestUriString.IndexOf((char)AppConfig.GetInt(6636)));
            Debug.WriteLine("메소드 타입 = " + requestUriString);
            Debug.WriteLine("요청 URL 정보 = " + url);
            // A new cookie container is made on each call, so no cookies carry over between
            // requests.
            CookieContainer cookieContainer = new CookieContainer();
            Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
            requestHeaders.Add(ResourceStrings.Get(26586), num.ToString());
            requestHeaders.Add(ResourceStrings.Get(26609), this.APIKey);
            requestHeaders.Add(ResourceStrings.Get(26628), this._Customerid);
            requestHeaders.Add(ResourceStrings.Get(26649), this.CreateSignature(num.ToString(), method, requestUriString));
            // The GET path ignores body. A method matching none of the three resource strings
            // sends nothing and returns an empty string.
            if (method == ResourceStrings.Get(26672))
                return HttpRequests.Get(this.baseUrl + url, cookieContainer, Encoding.UTF8, null, requestHeaders, null, ValidationOptions.Default);
            if (method == ResourceStrings.Get(26679))
                return HttpRequests.Post(body, this.baseUrl + url, null, cookieContainer, Encoding.UTF8, requestHeaders, ValidationOptions.Default);
            if (method == ResourceStrings.Get(26686))
                return HttpRequests.Put(body, this.baseUrl + url, null, cookieContainer, Encoding.UTF8, requestHeaders, ValidationOptions.Default);
            return string.Empty;
        }
    }
}
