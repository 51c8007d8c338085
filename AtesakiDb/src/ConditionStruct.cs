namespace AtesakiDb {
    /// <summary>
    /// 条件構造体
    /// ColumnListのインデックス、演算子のインデックス、値、AND演算子のインデックスを持つ
    /// </summary>
    public struct ConditionStruct {
        /// <summary>選択している列のインデックス</summary>
        public int Column;
        /// <summary>入力された検索する値</summary>
        public string Value;
        /// <summary>選択している演算子のインデックス</summary>
        public int Condition;
        /// <summary>選択しているAND、又はOR演算子のインデックス</summary>
        public int AndOr;
    }
}
