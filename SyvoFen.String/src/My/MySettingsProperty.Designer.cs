#pragma warning disable 1591

namespace SyvoFen.String.My
{
    [global::Microsoft.VisualBasic.HideModuleNameAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class MySettingsProperty
    {

        [global::System.ComponentModel.Design.HelpKeyword("My.Settings")]
        internal static MySettings Settings
        {
            get
            {
                return global::SyvoFen.String.My.MySettings.Default;
            }
        }
    }
}

#pragma warning restore 1591
