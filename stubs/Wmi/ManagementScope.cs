// WMI (System.Management) の ManagementScope の代わり。オブジェクトは WmiStore のファイルにあるので、つなぐ先はない。
namespace System.Management
{
    internal class ManagementScope
    {
        ManagementPath path;

        public ManagementScope(ManagementPath path)
        {
            this.path = path;
        }

        public void Connect()
        {
        }
    }
}
