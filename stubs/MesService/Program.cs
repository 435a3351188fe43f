// Stand-in for the real MES web service (interService, SOAP namespace http://webs/), which cannot
// be had here. It answers the SOAP 1.1 document/literal calls of the client proxy
// PDA_Bind.interPort.interService over HTTP, keeps the bindings in memory while it runs and reads
// its master data from MesService.data beside the exe (see Mes.cs).
//
// Usage: mono MesService.exe [address] [port]   (defaults 127.0.0.1 8090)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace MesService
{
    static class Program
    {
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        const string WebsNs = "http://webs/";

        static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "127.0.0.1";
            string port = args.Length > 1 ? args[1] : "8090";

            Mes mes = new Mes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MesService.data"));

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://" + address + ":" + port + "/");
            listener.Start();
            Console.WriteLine("MesService listening on http://" + address + ":" + port + "/interService");
            Console.Out.Flush();

            // One request at a time, so the in-memory state needs no locking. Runs until killed.
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    Handle(mes, ctx);
                }
                catch (Exception)
                {
                    ctx.Response.Abort();
                }
            }
        }

        /// <summary>
        /// Reads the request envelope, calls the operation named by the body element and writes
        /// {op}Response with one unqualified return (none when the operation answers null).
        /// </summary>
        static void Handle(Mes mes, HttpListenerContext ctx)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ctx.Request.InputStream);
            XmlElement call = null;
            foreach (XmlNode n in doc.DocumentElement.GetElementsByTagName("Body", SoapNs)[0].ChildNodes)
            {
                if (n is XmlElement) { call = (XmlElement)n; break; }
            }
            string op = call.LocalName;

            object result;
            try
            {
                result = mes.Invoke(op, new Args(call));
            }
            catch (Exception e)
            {
                // A failure inside an operation answers that operation's -1 value; an unknown
                // operation, or a bean answer that has no -1, gets a SOAP fault.
                result = e is NotSupportedException ? null : Mes.FailValue(op);
                if (result == null)
                {
                    Reply(ctx, 500, Fault(e.Message));
                    return;
                }
            }
            Reply(ctx, 200, Answer(op, result));
        }

        static byte[] Answer(string op, object result)
        {
            MemoryStream ms = new MemoryStream();
            XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) });
            w.WriteStartDocument();
            w.WriteStartElement("soap", "Envelope", SoapNs);
            w.WriteStartElement("soap", "Body", SoapNs);
            w.WriteStartElement(op + "Response", WebsNs);
            if (result is int)
            {
                w.WriteElementString("return", "", XmlConvert.ToString((int)result));
            }
            else if (result is bool)
            {
                w.WriteElementString("return", "", XmlConvert.ToString((bool)result));
            }
            else if (result is string)
            {
                w.WriteElementString("return", "", (string)result);
            }
            else if (result != null)
            {
                XmlSerializerNamespaces none = new XmlSerializerNamespaces();
                none.Add("", "");
                Serializer(result.GetType(), "return").Serialize(w, result, none);
            }
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteEndElement();
            w.Flush();
            return ms.ToArray();
        }

        static byte[] Fault(string message)
        {
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Body>"
                + "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>" + System.Security.SecurityElement.Escape(message ?? "")
                + "</faultstring></soap:Fault></soap:Body></soap:Envelope>";
            return new UTF8Encoding(false).GetBytes(xml);
        }

        static void Reply(HttpListenerContext ctx, int status, byte[] body)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }

        static readonly Dictionary<string, XmlSerializer> serializers = new Dictionary<string, XmlSerializer>();

        /// <summary>
        /// A serializer for a bean class under an unqualified root element (return or argN), so the
        /// element names are exactly those the proxy's own XmlSerializer writes and reads.
        /// Cached, because every XmlRootAttribute override builds a new serializer assembly.
        /// </summary>
        public static XmlSerializer Serializer(Type type, string root)
        {
            string key = type.FullName + "|" + root;
            XmlSerializer s;
            if (!serializers.TryGetValue(key, out s))
            {
                s = new XmlSerializer(type, new XmlRootAttribute(root) { Namespace = "" });
                serializers[key] = s;
            }
            return s;
        }
    }

    /// <summary>
    /// The unqualified argN children of the request's operation element.
    /// </summary>
    class Args
    {
        readonly XmlElement call;

        public Args(XmlElement call)
        {
            this.call = call;
        }

        List<XmlElement> All(int i)
        {
            List<XmlElement> list = new List<XmlElement>();
            foreach (XmlNode n in call.ChildNodes)
            {
                if (n is XmlElement && n.LocalName == "arg" + i) list.Add((XmlElement)n);
            }
            return list;
        }

        /// <summary>A string argument; null when it was not sent (the proxy leaves out null strings).</summary>
        public string S(int i)
        {
            List<XmlElement> list = All(i);
            return list.Count == 0 ? null : list[0].InnerText;
        }

        public int I(int i)
        {
            return XmlConvert.ToInt32(S(i).Trim());
        }

        /// <summary>An array argument: one argN element per bean.</summary>
        public T[] Beans<T>(int i)
        {
            List<T> beans = new List<T>();
            XmlSerializer s = Program.Serializer(typeof(T), "arg" + i);
            foreach (XmlElement e in All(i))
            {
                beans.Add((T)s.Deserialize(new XmlNodeReader(e)));
            }
            return beans.ToArray();
        }
    }
}
