// Stand-in for the updater startapp.exe, another program that PDA_Bind hands over to when it is
// started with no argument. It updates nothing: it starts the program named by its argument from
// its own folder with "start", as the updater does once the program is current.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace startapp
{
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                return;
            }
            string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            Process.Start(Path.Combine(dir, args[0]), "start");
        }
    }
}
