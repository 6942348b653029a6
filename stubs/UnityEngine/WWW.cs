// Stand-in for Unity's WWW and WWWForm (not Unity): the request is made at once. The setting CODE2LEARN_SERVER
// (such as http://127.0.0.1:8080) replaces the scheme and host of every http and https URL; jar:file://PATH!/assets/FILE
// (StreamingAssets inside the APK) reads PATH/StreamingAssets/FILE.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly NameValueCollection fields = new NameValueCollection();

        public void AddField(string fieldName, string value)
        {
            fields.Add(fieldName, value);
        }

        public void AddField(string fieldName, int i)
        {
            fields.Add(fieldName, i.ToString());
        }
    }

    public class WWW
    {
        public byte[] bytes = new byte[0];
        public string error;
        /// <summary>
        /// This stub always reports true because the constructor blocks until the request ends,
        /// unlike Unity, where isDone stays false until the download finishes.
        /// </summary>
        public bool isDone { get { return true; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            var server = Environment.GetEnvironmentVariable("CODE2LEARN_SERVER");
            try
            {
                if (url.StartsWith("jar:file://"))
                {
                    var apk = url.Substring("jar:file://".Length).Split('!');
                    bytes = File.ReadAllBytes(apk[0] + "/StreamingAssets" + apk[1].Substring("/assets".Length));
                    return;
                }
                if (!string.IsNullOrEmpty(server))
                {
                    url = Regex.Replace(url, "^https?://[^/]*", server.TrimEnd('/'));
                }
                using (var client = new WebClient())
                {
                    bytes = form == null ? client.DownloadData(url) : client.UploadValues(url, form.fields);
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public static string EscapeURL(string s)
        {
            // Spaces become %20 in this stub, unlike Unity's EscapeURL, which turns them into plus
            // signs.
            return Uri.EscapeDataString(s);
        }
    }
}
