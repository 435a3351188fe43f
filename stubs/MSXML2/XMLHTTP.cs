// Stand-in for the Windows COM library MSXML2 (Microsoft XML, XMLHTTP), which no package
// registry serves. It holds only the members that PDA_Bind's AjaxClient calls and makes the
// HTTP request for real through HttpWebRequest; send is synchronous, so readyState is 4 after it.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace MSXML2
{
    public interface XMLHTTP
    {
        void open(string bstrMethod, string bstrUrl, object varAsync, object bstrUser, object bstrPassword);
        void setRequestHeader(string bstrHeader, string bstrValue);
        void send(object varBody);
        string getResponseHeader(string bstrHeader);
        int readyState { get; }
        int status { get; }
        object responseBody { get; }
        object responseXML { get; }
    }

    public class XMLHTTPClass : XMLHTTP
    {
        private HttpWebRequest request;
        private WebHeaderCollection responseHeaders = new WebHeaderCollection();
        private byte[] body = new byte[0];
        private int state = 0;
        private int httpStatus = 0;

        public void open(string bstrMethod, string bstrUrl, object varAsync, object bstrUser, object bstrPassword)
        {
            request = (HttpWebRequest)WebRequest.Create(bstrUrl);
            request.Method = bstrMethod;
            string user = bstrUser as string;
            if (!string.IsNullOrEmpty(user))
            {
                request.Credentials = new NetworkCredential(user, bstrPassword as string);
            }
            state = 1;
        }

        public void setRequestHeader(string bstrHeader, string bstrValue)
        {
            if (string.Equals(bstrHeader, "Content-Type", StringComparison.OrdinalIgnoreCase))
            {
                request.ContentType = bstrValue;
            }
            else
            {
                request.Headers[bstrHeader] = bstrValue;
            }
        }

        public void send(object varBody)
        {
            string text = varBody as string;
            if (text != null)
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                request.ContentLength = data.Length;
                using (Stream s = request.GetRequestStream())
                {
                    s.Write(data, 0, data.Length);
                }
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                response = ex.Response as HttpWebResponse;
                if (response == null)
                {
                    throw;
                }
            }
            using (response)
            using (MemoryStream ms = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(ms);
                body = ms.ToArray();
                httpStatus = (int)response.StatusCode;
                responseHeaders = response.Headers;
            }
            state = 4;
        }

        public string getResponseHeader(string bstrHeader)
        {
            return responseHeaders[bstrHeader] ?? "";
        }

        public int readyState
        {
            get { return state; }
        }

        public int status
        {
            get { return httpStatus; }
        }

        public object responseBody
        {
            get { return body; }
        }

        public object responseXML
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.Load(new MemoryStream(body));
                }
                catch (XmlException)
                {
                }
                return doc;
            }
        }
    }
}
