using System;
using System.Configuration;
using System.Threading;
using System.Windows.Forms;
using alleTia;

namespace Tests
{
    // What the window tests share: the program's settings and a message pump.
    static class WindowTest
    {
        internal static readonly Type SettingsType = typeof(RibbonForm1).Assembly.GetType("alleTia.Properties.Settings");
        internal static readonly ApplicationSettingsBase Settings = (ApplicationSettingsBase)SettingsType.GetProperty("Default").GetValue(null);

        // runs the message loop until the condition holds or the time is up
        internal static void Pump(Func<bool> until, double seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
