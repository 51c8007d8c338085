// WMI (System.Management) の ManagementPath の代わり。既定の名前空間を指すだけ。
namespace System.Management
{
    internal class ManagementPath
    {
        string path;

        ManagementPath(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Has no setter, unlike System.Management.
        /// </summary>
        public static ManagementPath DefaultPath
        {
            get { return new ManagementPath(@"\\.\root\cimv2"); }
        }

        public override string ToString()
        {
            return path;
        }
    }
}
