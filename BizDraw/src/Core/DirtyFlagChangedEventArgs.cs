using System;

namespace BizDraw.Core
{
	/// <summary>
	/// ダーティフラグを格納します
	/// </summary>
    public class DirtyFlagChangedEventArgs : EventArgs
    {
		/// <summary>
		/// ダーティフラグ
		/// </summary>
        public bool DirtyFlag;

        /// <summary>
        /// DirtyFlagChanged event data
        /// </summary>
        /// <param name="flag">flag</param>
        public DirtyFlagChangedEventArgs(bool flag)
        {
            // Holds the value passed to SetDirtyFlag; the event fires even when it matches the
            // previous state.
            DirtyFlag = flag;
        }
    }
}
