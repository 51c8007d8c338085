// WMI (System.Management) の ManagementObjectCollection の代わり。検索で見つかったオブジェクトの並び。
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
    internal class ManagementObjectCollection : IEnumerable, IDisposable
    {
        List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public int Count
        {
            get { return objects.Count; }
        }

        /// <summary>
        /// Returns a plain IEnumerator, where System.Management returns a
        /// ManagementObjectEnumerator.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        // 検索結果は一覧を持つだけで、放す資源はない
        public void Dispose()
        {
        }
    }
}
