/*
 * Sends synchronous form-encoded HTTP requests through the MSXML2 XMLHTTP COM object and holds
 * static helpers for a handheld barcode client. AjaxClient.load opens and sends the request,
 * status waits for completion and stores either the raw body or the XML of a 200 reply, and load
 * then records the charset from the Content-Type header; callers read the body with
 * getResponseText and decode it with convertResponseText using getCharset. XLFunctions keeps
 * static settings, delimiter characters and barcode prefix groups. It also builds the service URL
 * and turns CHAR7-delimited server reply records into a typed dictionary or an error dialog. Its
 * static constructor fills a prefix-to-length table that SatisfyIdentifierLength checks scanned
 * codes against.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using PDA_Bind;
using System.Runtime.InteropServices;
using System.Reflection;
using Garvedor;
using System.IO.Ports;
using System.IO;

namespace PDA_Bind
{
    class AjaxClient
    {
        /// <summary>
        /// Holds responseBody, which convertResponseText casts to byte[], after a 200 reply loaded
        /// with returnType "text"; it is not cleared, so it keeps the last successful body until
        /// overwritten.
        /// </summary>
        private object responseText = null;
        private object responseXML = null;
        /// <summary>
        /// Set only by a successful load, from the Content-Type header or defaulted to UTF-8.
        /// </summary>
        private string charset = null;

        /// <summary>
        /// Timing marks: m_startTime is set when load begins, m_statusStartTime when polling
        /// starts, and m_statusEndTime only when a 200 reply arrives.
        /// </summary>
        public DateTime m_startTime, m_statusStartTime, m_statusEndTime;

        public bool loadGet(string url)
        {
            return load(url, "GET", "", "text", "", "");
        }

        public bool loadPost(string url, string data)
        {
            return load(url, "POST", data, "text", "", "");
        }

        /// <summary>
        /// Returns true only for a 200 reply; returnType "text" stores the body bytes, any other
        /// value stores responseXML, and user and password go straight to open.
        /// </summary>
        public bool load(string url, string method, string data, string returnType, string user, string password)
        {
            try
            {
                m_startTime = DateTime.Now;
                MSXML2.XMLHTTP http = new MSXML2.XMLHTTPClass();
                string tmpURL = url;
                // The comparison is case-sensitive, so any method other than exactly "GET" sends
                // data as the request body.
                if (method.Equals("GET"))
                {
                    if (data.Length > 0)
                        tmpURL = url + "?" + data;
                    // The false argument makes open synchronous, so send blocks until the reply is
                    // in.
                    http.open(method, tmpURL, false, user, password);
                    http.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
                    http.send(null);
                }
                else
                {
                    http.open(method, url, false, user, password);
                    http.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
                    http.send(data);
                }
                if (status(http, returnType))
                {
                    string strContentType = http.getResponseHeader("Content-Type");
                    // IndexOf is case-sensitive and a match at index 0 is ignored; adding 8 skips
                    // "charset=", so "text/html; charset=GBK" yields "GBK".
                    int posCharset = strContentType.IndexOf("charset");
                    if (posCharset > 0)
                        charset = strContentType.Substring(posCharset + 8);
                    else
                        charset = "UTF-8";

                    http = null;
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                // Any exception, such as a network or COM error, is reported as false and leaves
                // stored responses unchanged.
                return false;
            }
        }

        public string getCharset()
        {
            // An empty charset is replaced with UTF-8 before returning.
            if (0 == charset.Length)
                charset = "UTF-8";
            return charset;
        }

        public object getResponseText()
        {
            return responseText;
        }

        public object getResponseXML()
        {
            return responseXML;
        }

        /// <summary>
        /// Pumps the Windows Forms message queue with DoEvents while readyState is 3 or below, then
        /// accepts only readyState 4 with HTTP status 200.
        /// </summary>
        private bool status(MSXML2.XMLHTTP http, string returnType)
        {
            m_statusStartTime = DateTime.Now;
            while (http.readyState <= 3)
            {
                Application.DoEvents();
            }
            if (http.readyState == 4)
            {
                if (http.status == 200)
                {
                    m_statusEndTime = DateTime.Now;
                    if (returnType.Equals("text"))
                        responseText = http.responseBody;
                    else
                        responseXML = http.responseXML;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Expects the byte array from getResponseText after a "text" load; the charset name goes
        /// to Encoding.GetEncoding, which throws for a name it does not know.
        /// </summary>
        public string convertResponseText(object fileContent, string charset)
        {
            string strResult;
            byte[] buffer = (byte[])fileContent;
            Encoding m_Encoding = Encoding.GetEncoding(charset);
            strResult = m_Encoding.GetString(buffer, 0, buffer.Length);
            return strResult;
        }
    }

    public class XLFunctions
    {
        #region 声明局部变量
        /// <summary>
        /// Maps a barcode's first character to its required total length; SatisfyIdentifierLength
        /// reads it.
        /// </summary>
        private static Dictionary<string, int> identifierLenTable;
        #endregion


        #region PDA设备相关常量定义
        #region 
        /// <summary>
        /// Entries of OfficeInfoList; QueryLoginAreaCode matches on shortName and returns
        /// officeCode.
        /// </summary>
        public struct struct_officeInfo
        {
            public string officeCode;
            public string officeName;
            public string shortName;
        }
        #endregion
        /// <summary>
        /// Starts empty, so QueryLoginAreaCode returns an empty string until entries are added.
        /// </summary>
        public static List<struct_officeInfo> OfficeInfoList = new List<struct_officeInfo>();

        #region 对条码扫描枪输入进行案例转换
        const int ERROR_NOT_SUPPORTED = 50;
        const int ERROR_INSUFFICIENT_BUFFER = 122;
        [DllImport("coredll.dll", SetLastError = true)]
        static extern bool KernelIoControl(int dwIoControlCode, IntPtr lpInBuf, int nInBufSize, Byte[] lpOutBuf, int nOutBufSize, ref int lpBytesReturned);
        static int METHOD_BUFFERED = 0;
        static int FILE_ANY_ACCESS = 0;
        static int FILE_DEVICE_HAL = 0x101;
        static int IOCTL_HAL_GET_DEVICEID = (((FILE_DEVICE_HAL) << 16) | ((FILE_ANY_ACCESS) << 14) | ((21) << 2) | (METHOD_BUFFERED));
        #endregion
        #region 局部变量

        #region 用户信息相关
        public static string LoginName = "testname";
        public static string LoginPwd = "testpassword";
        public static string LoginArea = "testarea";
        public static string LoginAreaCode = "21";
        public static string LoginShortArea = "";
        #endregion

        public static string VERSION_SITE_ADDRESS = "";
        /// <summary>
        /// Fallback service address that GetUrl returns when url.ini is absent.
        /// </summary>
        public static string SITE_ADDRESS = "http://203.0.113.10:7000/xpas/filter.do?";
        public static string ID_COMM_PORT = "COM9";
        public static string RFID_COMM_PORT = "COM5";
        public static string PDA_NO = "";

        #region 通讯相关字符
        /// <summary>
        /// Single control characters used as delimiters in server replies; getResult and errEnd
        /// split each record on CHAR7.
        /// </summary>
        public static char[] SEPARATOR_OF_SEGMENT = { (char)0x01 };
        public static char[] SEPARATOR_OF_RECORD = { (char)0x02 };
        public static char[] SEPARATOR_OF_FIELD = { (char)0x03 };
        public static char[] CHAR6 = { (char)0x06 };
        public static char[] CHAR7 = { (char)0x07 };
        public static string RETURN_OK = "ok";
        #endregion
        #endregion

        #region 随车卡表编码规则
        public static string[] tray_flag = { "T" };
        #endregion
        #region 盒子表编码规则
        public static string[] box_flag = { "B", "Z" };
        #endregion
        #region  物料编码规则
        /// <summary>
        /// Prefixes are the first character of a scanned code; material_flag_auto and
        /// material_flag_manual together hold the same seven letters as this list, and every prefix
        /// in the tray, box and material lists has a length entry in identifierLenTable.
        /// </summary>
        public static string[] material_flag_all = { "J", "P", "E", "C", "D", "F", "K" };
        #endregion
        #region 自动解析赋码的规则物料
        public static string[] material_flag_auto = { "J", "E" };
        #endregion

        #region 需要手动解析的物料
        public static string[] material_flag_manual = { "P", "C", "D", "F", "K" };
        #endregion

        #region 涉及到扫描随车卡的物料
        public static string[] material_verify_flag = { "J", "E" };
        #endregion

        #region 后台操作需过滤掉的权限
        public static string[] permission = new string[0];
        #endregion

        #endregion

        /// <summary>
        /// Runs once before the first use of XLFunctions, so the length table is ready before
        /// SatisfyIdentifierLength reads it.
        /// </summary>
        static XLFunctions()
        {
            if (identifierLenTable == null)
            {
                identifierLenTable = new Dictionary<string, int>();
                // SatisfyIdentifierLength handles "J" separately and also accepts length 22, so
                // this entry is never read.
                identifierLenTable.Add("J", 20);
                identifierLenTable.Add("K", 20);
                identifierLenTable.Add("E", 19);
                identifierLenTable.Add("P", 19);
                identifierLenTable.Add("D", 7);
                identifierLenTable.Add("F", 7);
                identifierLenTable.Add("C", 7);
                identifierLenTable.Add("B", 13);
                identifierLenTable.Add("Z", 13);
                identifierLenTable.Add("T", 10);
            }
        }

        #region 获取并返回service端url
        /// <summary>
        /// 获取并返回url
        /// </summary>
        /// <returns></returns>
        public static string GetUrl()
        {
            string site_address = "";
            string strPath = System.IO.Path.GetDirectoryName(
                  System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName) + "\\";
            if (System.IO.File.Exists(strPath + "url.ini")) {
                System.IO.StreamReader reader = new System.IO.StreamReader(strPath + "url.ini");
                string urlip = reader.ReadLine();
                site_address = "http://" + urlip + "/xpas/filter.do?";
                reader.Close();
            }
            else
            {
                site_address = SITE_ADDRESS;
            }
            return site_address;
        }
        #endregion

        #region 获取应用程序执行路径
        /// <summary>
        /// 获取应用程序执行路径
        /// </summary>
        /// <returns></returns>
        public static string GetAppPath()
        {
            string path = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            return path.Substring(0, path.Length - Assembly.GetExecutingAssembly().GetModules()[0].Name.Length);
        }
        #endregion

        #region 整理结果对象
        /// <summary>
        /// 整理结果对象
        /// </summary>
        /// <param name="returnText"></param>
        /// <returns></returns>
        public static Dictionary<string, object> getResult(string[] returnText)
        {
            string[] temp = null;
            Dictionary<string, object> key_value = new Dictionary<string, object>();
            for (int i = 1; i < returnText.Length; i++)
            {
                temp = returnText[i].Split(new char[] { CHAR7[0] });
                if (temp[0].Equals("text"))
                {
                    // Dictionary.Add throws on a duplicate key, so each key may appear only once
                    // per reply.
                    key_value.Add(temp[1], temp[2]);
                }
                else if (temp[0].Equals("int"))
                {
                    // Convert.ToInt32 throws if the value text is not a valid integer.
                    key_value.Add(temp[1], Convert.ToInt32(temp[2]));
                }
                else if (temp[0].Equals("DataTable"))
                {
                    XDataTable data = new XDataTable();
                    // DataTable records carry two payload parts, temp[2] and temp[3], which are
                    // handed to XDataTable.InitDataTable.
                    data.InitDataTable(temp[2], temp[3]);
                    key_value.Add(temp[1], data);
                }
                else
                {
                    // Records of an unknown type are shown in a dialog and left out of the result.
                    MessageBox.Show("unknown return data type: " + temp[0]);
                }
            }
            return key_value;
        }
        #endregion

        #region 弹出框函数
        #region 显示信息的弹出函数
        /// <summary>
        /// 显示信息的弹出函数
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static DialogResult ShowMessage(string message)
        {

            return MessageBox.Show(message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }
        #endregion
        #region 通知的弹出函数
        ///<summary >
        ///通知的弹出函数
        ///</summary >
        ///<param name="message"></param>
        ///<returns> </returns>
        public static DialogResult Alert(string message)
        {
            // Same dialog as ShowMessage apart from the exclamation icon.
            return MessageBox.Show(message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }
        #endregion

        #endregion
        #region 根据机构名查询机构代码
        ///<summary >
        ///根据机构名查询机构代码
        ///</summary >
        ///<param name="str"></param>
        ///<returns> </returns>
        public static string QueryLoginAreaCode(string str)
        {

            string officecode = "";
            foreach (struct_officeInfo office in OfficeInfoList)
            {

                if (office.shortName == str)
                {
                    officecode = office.officeCode;
                    break;
                }
            }
            return officecode;
        }
        #endregion

        #region 异常处理
        ///<summary>                    
        ///异常处理 
        ///</summary>                         
        ///<param  name="arrReturn"></param>
        public static void errEnd(string[] arrReturn)
        {
            string[] temp = null;
            if (arrReturn.Length == 1)
            {
                if (arrReturn[0].Equals("notLogin"))
                {
                    MessageBox.Show("未登录或会话超时，请重新登录。");
                }
                else
                {
                    MessageBox.Show(arrReturn[0]);
                }
            }
            else
            {
                string message = "";
                // Walks from the last record down to index 1, skipping element 0, so records
                // appear in reverse order; ["x", "A"+CHAR7+"B", "C"+CHAR7] gives "C\n\nA\nB\n"
                // once the leading newline is removed.
                for (int i = arrReturn.Length - 1; i > 0; i--)
                {
                    temp = arrReturn[i].Split(new char[] { CHAR7[0] });
                    message += "\n" + temp[0];
                    // The second part is added on its own line only when it is non-empty.
                    if (temp[1] != "")
                        message += "\n" + temp[1];
                    message += "\n";
                }
                if (message.Length > 0)
                    message = message.Substring(1);
                MessageBox.Show(message);
            }
        }
        #endregion

        #region 管码规则
        public struct struct_material_tray
        {
            public string material;
            public string traycode;
            public int num;
            public int is_mix;
            public string material_sap;
        }
        public struct struct_box_tray
        {
            public string boxcode;
            public string traycode;
            public int num;
            public int is_mix;
            public string material_sap;
        }
        public struct struct_material_box
        {
            public string boxcode;
            public string material;
            public string material_sap;
            public int num;
        }
        #endregion


        #region 涉及win32底层操作的方法
        /// <summary>
        /// Windows CE coredll exports for the input method context and the soft input panel; window
        /// and context handles are passed as int.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern int ImmGetContext(int hWnd);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern int ImmReleaseContext(int hWnd, int hIMC);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern int ImmSetOpenStatus(int hIMC, int fOpen);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern int ImmAssociateContext(int hWnd, int hIMC);

        [DllImport("coredll")]
        public static extern bool SipShowIM(long flags);
        #endregion

        #region 检核条码长度是否合法
        ///<summary>
        ///检核条码长度是否合法
        ///</summary>
        ///<param name="code"> </param>
        ///<returns> </returns>
        public static bool SatisfyIdentifierLength(string code)
        {
            string prefix = code.Substring(0, 1);
            int length = code.Length;
            if (prefix == "J")
            {
                if (length == 20 || length == 22)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (identifierLenTable.ContainsKey(prefix))
                {
                    if (length == identifierLenTable[prefix])
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion
    }
}
