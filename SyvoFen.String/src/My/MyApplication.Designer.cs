#pragma warning disable 1591

using System;

namespace SyvoFen.String.My
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "8.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal class MyApplication : global::Microsoft.VisualBasic.ApplicationServices.ApplicationBase
    {
        public MyApplication() : base()
        {
        }
    }
}

#pragma warning restore 1591
