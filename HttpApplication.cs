/*
 * Sends a JSON string as the UTF-8 body of an HTTP/1.1 POST and returns the response body decoded
 * as UTF-8, or an empty string when a step inside the try fails and the exception goes to
 * Pub.ShowErrorMsg.
 */
using System.Net;
using System.Text;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System;

namespace Gartavo
{
    public class HttpApplication
    {
        Base Pub = new Base();

        public string Post(string url, string json)
        {
            // Stays empty unless the whole reply is read, so a caught failure yields "".
            string result = "";
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);

            try
            {   

                #region 添加Post 参数
                req.ProtocolVersion = HttpVersion.Version11;
                req.CookieContainer = new CookieContainer();
                req.Method = "POST";
                req.ContentType = "application/json;charset=UTF-8";
                req.AllowAutoRedirect = true;
                byte[] data = Encoding.UTF8.GetBytes(json);
                // ContentLength must count encoded bytes, not characters: "é" is one char but two
                // UTF-8 bytes.
                req.ContentLength = data.Length;
                HttpWebResponse resp;
                Stream stream;
                using (Stream reqStream = req.GetRequestStream())
                {
                    reqStream.Write(data, 0, data.Length);
                    reqStream.Close();
                }
                resp = (HttpWebResponse)req.GetResponse();
                stream = resp.GetResponseStream();
                using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                {
                    result = reader.ReadToEnd();
                }
                #endregion
            }
            catch (Exception ex)
            {
                Pub.ShowErrorMsg(ex);
            }

            return result;
        }
    }
}
