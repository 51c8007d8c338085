namespace alleTia {
	/// <summary>
	/// ワークブック(Excelファイル)内のシート単位の情報
	/// </summary>
	public class Sheet
	{
		System.Collections.Generic.List<string> _headers;
		string _name;
		System.Data.DataTable _sample;
		/// <summary>
		/// This is the number of leading rows the grid ignores; it defaults to 0.
		/// </summary>
		int _skip_lines;
		int _row_count;

		/// <summary>
		/// シートのコンストラクタ
		/// </summary>
		/// <param name="SheetName">シートの名前</param>
		/// <param name="Headers">シートの列見出しの配列</param>
		public Sheet(	string SheetName,
						System.Collections.Generic.List<string> Headers	) {
				Initialize( SheetName, Headers, null, 0, 0 );
		}

		/// <summary>
		/// シートのコンストラクタ
		/// </summary>
		/// <param name="SheetName">シートの名前</param>
		/// <param name="Headers">シートの列見出しの配列</param>
		/// <param name="Sample">シート単位のサンプルデータのテーブル</param>
		public Sheet(	string SheetName,
						System.Collections.Generic.List<string> Headers,
						System.Data.DataTable Sample,
						int RowCount ) {
				Initialize( SheetName, Headers, Sample, RowCount, 0 );
		}

		/// <summary>
		/// シートのコンストラクタ
		/// </summary>
		/// <param name="SheetName">シートの名前</param>
		/// <param name="Headers">シートの列見出しの配列</param>
		/// <param name="Sample">シート単位のサンプルデータのテーブル</param>
		/// <param name="Skips">グリッドで無視する行数</param>
		public Sheet(	string SheetName,
						System.Collections.Generic.List<string> Headers,
						System.Data.DataTable Sample,
						int RowCount,
						int Skips ) {
				Initialize( SheetName, Headers, Sample, RowCount, Skips );
		}

		/// <summary>
		/// シートの初期化
		/// </summary>
		/// <param name="SheetName">シートの名前</param>
		/// <param name="Headers">シートの列見出しの配列</param>
		/// <param name="Sample">シート単位のサンプルデータのテーブル</param>
		/// <param name="Skips">グリッドで無視する行数</param>
		private void Initialize(	string SheetName,
									System.Collections.Generic.List<string> Headers,
									System.Data.DataTable Sample,	int RowCount,
									int Skips )
		{
			this._name = SheetName;
			this._headers = Headers;
			this._sample = Sample;
			this._row_count = RowCount;
			this._skip_lines = Skips;
			//シートのサンプルデータ
			if ( Sample != null ) {
				// Sample must have at least as many columns as Headers, or Columns[i] throws.
				for ( int i = 0; i <= _headers.Count - 1; i++ ) {
					this._sample.Columns[i].Caption = _headers[i];
				}
			}
		}
		/// <summary>
		/// シートの名前
		/// </summary>
		public string Name
		{
			get { return _name; }
		}

		/// <summary>
		/// シートの列見出しの配列
		/// </summary>
		public System.Collections.Generic.List<string> Headers
		{
			get { return _headers; }
		}

		/// <summary>
		/// シート単位のサンプルデータのテーブル
		/// </summary>
		public System.Data.DataTable Sample
		{
			get { return _sample; }
		}

		/// <summary>
		/// This is the number of rows to skip that was given at construction.
		/// </summary>
		public int Skips
		{
			get { return _skip_lines; }
		}

		/// <summary>
		/// 出力予定の行数
		/// </summary>
		public int RowCount
		{
			get { return _row_count; }
		}
	}
}
