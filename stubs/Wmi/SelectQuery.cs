// WMI (System.Management) の SelectQuery の代わり。WQL の文字列を持つだけ。
namespace System.Management
{
    internal class SelectQuery
    {
        public string QueryString { get; set; }
    }
}
