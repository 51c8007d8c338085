using System;
using System.Reflection;
using System.Windows.Forms;

namespace alleTia
{
    /// <summary>
    /// バージョン情報
    /// </summary>
    public partial class VersionForm : Form
    {
        public VersionForm()
        {
            InitializeComponent();
        }

        private void VersionForm_Load(object sender, EventArgs e)
        {
            this.lbTitle.Text = RibbonForm1.TITLE;
            this.lbVersion.Text = string.Format("バージョン {0}", Assembly.GetExecutingAssembly().GetName().Version);
        }
    }
}
