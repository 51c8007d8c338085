/*
 * Carries event data for a row change: its kind (insert, update or delete) and the number of rows
 * affected.
 */
using System;

namespace AtesakiDb {
    /// <summary>
    /// 新規作成
    /// 編集
    /// 削除
    /// の場合に発行
    /// </summary>
    public class RowDataChangedEventArgs :System.EventArgs {
        public EventType Type;
        /// <summary>
        /// Stored as given, because the constructor does no range check.
        /// </summary>
        public int AffectedRows;
        
        //コンストラクタ
        public RowDataChangedEventArgs(EventType type, int affected) {
            Type = type;
            AffectedRows = affected;
        }

        public enum EventType {
            Insert, Update, Delete
        }
    }//クラス
}//名前空間
