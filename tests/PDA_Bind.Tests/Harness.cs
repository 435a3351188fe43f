using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using PDA_Bind.interPort;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PDA_Bind.Tests
{
    /// <summary>
    /// Starts the stand-in service (stubs/MesService) on a free loopback port and points the
    /// program's service list at it; each test gets a fresh one, so bindings start empty.
    /// </summary>
    public sealed class Service : IDisposable
    {
        private readonly Process process;
        public readonly string Url;

        public Service()
        {
            int port = FreePort();
            string config = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent.Name;
            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "../../../../../stubs/MesService/bin", config, "net48/MesService.exe"));
            process = Process.Start(new ProcessStartInfo(exe, "127.0.0.1 " + port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            string line = process.StandardOutput.ReadLine();
            Assert.Contains("listening", line);
            Url = "http://127.0.0.1:" + port + "/interService";
            Use(Url);
            XLFunctions.LoginName = "admin";
            XLFunctions.LoginAreaCode = "2100";
        }

        /// <summary>A loopback port that nothing listens on now.</summary>
        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>Points the program's fail-over list at these addresses, in order.</summary>
        public static void Use(params string[] urls)
        {
            Public_Fuc.servicesURL = new List<string>(urls);
            Public_Fuc.availibleService.Clear();
        }

        public interService Proxy
        {
            get { return new interService { Url = Url }; }
        }

        /// <summary>What the service holds for a code: type 1 material, 2 box, 3 tray.</summary>
        public allCollectionBean Query(string code, int type)
        {
            return Proxy.IQueryCollection(code, type, "2100");
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }

    /// <summary>Points the program at itself and passes its calls on to the stand-in, but drops
    /// the connection of each call of the operation named in Fail, as a network fault does.</summary>
    public sealed class Relay : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly string Url;
        public string Fail;

        public Relay(Service service)
        {
            string prefix = "http://127.0.0.1:" + Service.FreePort() + "/";
            listener.Prefixes.Add(prefix);
            listener.Start();
            Url = prefix + "interService";
            new System.Threading.Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext c = listener.GetContext();
                        MemoryStream body = new MemoryStream();
                        c.Request.InputStream.CopyTo(body);
                        if (Fail != null && Encoding.UTF8.GetString(body.ToArray()).Contains(Fail))
                        {
                            c.Response.Abort();
                            continue;
                        }
                        WebClient web = new WebClient();
                        web.Headers["Content-Type"] = c.Request.ContentType;
                        web.Headers["SOAPAction"] = c.Request.Headers["SOAPAction"];
                        byte[] answer = web.UploadData(service.Url, body.ToArray());
                        c.Response.ContentType = web.ResponseHeaders["Content-Type"];
                        c.Response.OutputStream.Write(answer, 0, answer.Length);
                        c.Response.Close();
                    }
                }
                catch (Exception)
                {
                    // Dispose closed the listener.
                }
            }) { IsBackground = true }.Start();
            Service.Use(Url);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    /// <summary>
    /// Drives the program's forms as a user does: each step acts on the form on top (types into a
    /// box, ends a scan with Enter, presses a key), and every message box is read and answered.
    /// Steps run one at a time from the message loop; a step that opens a modal form lets the next
    /// steps act on that form. When the steps are done, the open forms are closed from the top.
    /// </summary>
    public class Driver
    {
        public readonly List<string> Messages = new List<string>();
        /// <summary>The button a message box is answered with, from its text.</summary>
        public Func<string, DialogResult> Answer = text => DialogResult.Yes;
        private readonly List<Action<Form>> steps = new List<Action<Form>>();
        private readonly Stack<Form> running = new Stack<Form>();
        private int next;
        private bool posted;
        private Exception failure;

        public static Form Top
        {
            get
            {
                Form top = null;
                foreach (Form f in Application.OpenForms)
                {
                    if (!IsMessageBox(f) && f.Visible)
                    {
                        top = f;
                    }
                }
                return top;
            }
        }

        private static bool IsMessageBox(Form f)
        {
            return f.GetType().Name == "MessageBoxForm";
        }

        public static T Get<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        private static void Raise(Control c, string method, EventArgs e)
        {
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e });
        }

        public Driver Do(Action<Form> step)
        {
            steps.Add(step);
            return this;
        }

        /// <summary>Types text into a text box of the top form.</summary>
        public Driver Type(string box, string text)
        {
            return Do(f => Get<TextBox>(f, box).Text = text);
        }

        /// <summary>Types a code into the scan box and ends it with Enter, as the scanner does.</summary>
        public Driver Scan(string code, string box = "txt_scan")
        {
            return Do(f =>
            {
                TextBox t = Get<TextBox>(f, box);
                t.Text = code;
                Raise(t, "OnKeyPress", new KeyPressEventArgs('\r'));
            });
        }

        /// <summary>Presses a key on the top form (the forms read keys with KeyPreview).</summary>
        public Driver Key(Keys key)
        {
            return Do(f => Raise(f, "OnKeyUp", new KeyEventArgs(key)));
        }

        /// <summary>Activates the top form again, as closing a message box does on a desktop with a
        /// window manager (under bare Xvfb nothing does).</summary>
        public Driver Activate()
        {
            return Do(f => Raise(f, "OnActivated", EventArgs.Empty));
        }

        /// <summary>Shows the first form modally and runs the steps; returns the messages seen.</summary>
        public List<string> Run(Form start)
        {
            Timer answer = new Timer { Interval = 40 };
            answer.Tick += delegate
            {
                foreach (Form f in new ArrayList(Application.OpenForms))
                {
                    if (IsMessageBox(f) && f.Visible)
                    {
                        string text = (string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                        Messages.Add(text);
                        MessageBoxButtons buttons = (MessageBoxButtons)f.GetType().GetField("msgbox_buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                        DialogResult result = Answer(text);
                        if (buttons == MessageBoxButtons.OK || buttons == MessageBoxButtons.OKCancel && result == DialogResult.Yes)
                        {
                            result = DialogResult.OK;
                        }
                        f.DialogResult = result;
                    }
                }
            };
            Timer step = new Timer { Interval = 60 };
            step.Tick += delegate
            {
                Form top = Top;
                foreach (Form f in Application.OpenForms)
                {
                    if (IsMessageBox(f) && f.Visible)
                    {
                        return;
                    }
                }
                // A step still running on the top form has not finished; one waiting in a form
                // that it opened has.
                if (top == null || posted || running.Count > 0 && running.Peek() == top)
                {
                    return;
                }
                if (next < steps.Count)
                {
                    Action<Form> action = steps[next++];
                    posted = true;
                    top.BeginInvoke((MethodInvoker)delegate
                    {
                        posted = false;
                        running.Push(top);
                        try
                        {
                            action(top);
                        }
                        catch (Exception e)
                        {
                            failure = failure ?? e;
                        }
                        finally
                        {
                            running.Pop();
                        }
                    });
                }
                else
                {
                    top.Close();
                }
            };
            start.Shown += delegate
            {
                answer.Start();
                step.Start();
            };
            start.ShowDialog();
            answer.Stop();
            step.Stop();
            if (failure != null)
            {
                throw new Exception("step failed", failure is TargetInvocationException ? failure.InnerException : failure);
            }
            Assert.Equal(steps.Count, next);
            return Messages;
        }
    }
}
