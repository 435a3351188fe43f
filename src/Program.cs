/*
 * Runs the login form only when the first argument is "start". With no arguments it starts
 * startapp.exe from the application folder, passing PDA_Bind.exe, and exits. Any other first
 * argument exits silently.
 */
using System;
using System.Windows.Forms;
using Garvedor;

namespace PDA_Bind
{
    /// <summary>
    /// Program 的摘要说明。
    /// </summary>
    static class Program
    {
        [MTAThread]
        static void Main(string[] args)
        {
            try
            {
                if (args.Length == 0)
                {
                    string path = XLFunctions.GetAppPath();
                    System.Diagnostics.Process.Start(path + "startapp.exe", "PDA_Bind.exe");
                    return;
                }
                else
                {
                    if (!args[0].Equals("start"))
                    {
                        return;
                    }
                }
            }
            catch (Exception)
            {
                // A failure while getting the path or starting the launcher ends the program with
                // this message instead of the login form.
                MessageBox.Show("自动更新出错,自动退出");
                return;
            }


            Form_Login login = new Form_Login();
            Application.Run(login);
        }
    }
}
