namespace alleTia
{
	using SyvoFen.String;
	using System;
	using System.IO;
	using System.Linq;
	using System.Collections.Specialized;
	using System.Windows.Forms;
	using C1.Win.C1Ribbon;
	using C1.Win.C1TrueDBGrid;
	using C1.Win.C1FlexGrid;
	using BizDraw.Core;
	using AtesakiDb;

	/// <summary>
	/// メインウィンドウ
	/// </summary>
	public partial class RibbonForm1 : C1.Win.C1Ribbon.C1RibbonForm
	{
		/// <summary>
		/// 最近使用したドキュメントリストクラス
		/// </summary>
		class RecentDocumentList
		{
			/// <summary>
			/// 最大ドキュメント項目数
			/// </summary>
			const int MAX_DOCUMENT_ITEMS = 10;

			/// <summary>
			/// 右ペインの項目コレクション
			/// </summary>
			readonly RibbonItemCollection rightPaneItems;

			/// <summary>
			/// ドキュメント項目リストへの参照
			/// </summary>
			public readonly StringCollection files;

			/// <summary>
			/// ドキュメント読み込みデリゲート
			/// </summary>
			readonly LoadDocumentDelegate loadDocument;

			/// <summary>
			/// 右ペインの項目コレクションにおけるリスト項目の先頭位置
			/// </summary>
			readonly int listTopIndex;

			/// <summary>
			/// 最近使用したドキュメントリストを以下の引数で初期化します。
			/// </summary>
			/// <param name="rightPaneItems">右ペインの項目コレクション</param>
			/// <param name="files">ドキュメント項目リスト格納場所への参照</param>
			/// <param name="loadDocument">ドキュメント読み込みデリゲート</param>
			public RecentDocumentList(RibbonItemCollection rightPaneItems, StringCollection files, LoadDocumentDelegate loadDocument)
			{
				// メンバーを初期化
				this.rightPaneItems = rightPaneItems;
				// The same StringCollection is kept in step with the pane items, so index i here
				// always matches listTopIndex + i in rightPaneItems.
				this.files = files;
				this.loadDocument = loadDocument;

				// 右ペインにメニューを構築

				RibbonListItem ribbonList = new RibbonListItem(new RibbonLabel("最近使用したドキュメント"));
				// The heading and separator come before listTopIndex is taken, so they are never
				// counted or removed as documents.
				ribbonList.AllowSelection = false;// ラベル項目なので選択を許可しない
				rightPaneItems.Add(ribbonList);

				// Items added after this separator are document entries; anything inserted above
				// it would shift listTopIndex out of step.
				rightPaneItems.Add(new RibbonListItem(new RibbonSeparator()));

				// リスト項目の先頭位置を記録
				listTopIndex = rightPaneItems.Count;

				// ファイルリストを基にリスト項目を作成
				foreach (string item in this.files)
					rightPaneItems.Add(new RecentDocumentItem(item, false, loadDocument));
			}



			/// <summary>
			/// 更新後にリストを作成し直します。
			/// </summary>
			/// <param name="filename">ファイル名</param>
			public void Update(string filename)
			{
				// 既に登録済みのエントリーならファイルリストからいったん削除
				if (Delete(filename))
				{
					// フルパスを作成
					string fullpath = new FileInfo(filename).FullName;

					// リスト項目の最初に挿入
					Insert(0, new RecentDocumentItem(fullpath, false, loadDocument));
				}
			}

			/// <summary>
			/// リストからファイルを削除します。
			/// </summary>
			/// <param name="filename">削除するファイル名</param>
			public bool Delete(string filename)
			{
				// フルパスを作成
				string fullpath = new FileInfo(filename).FullName;

				// 既に登録済みのエントリーならファイルリストからいったん削除
				int n = IndexOf(fullpath);
				// A file that is not listed yet also returns true, so Update adds it as a new
				// entry at the top.
				if (0 <= n)
				{
					// ピン付けされている項目なら削除しない
					if (this[n].Pinned) return false;
					// A pinned entry returns false, so Update leaves it where it is and does not
					// insert it again.
					RemoveAt(n);
				}
				// True means the caller may insert at the top; it does not mean that something was
				// removed.
				return true;
			}

			/// <summary>
			/// リスト項目数を返します。
			/// </summary>
			int Count { get { return rightPaneItems.Count - listTopIndex; } }

			/// <summary>
			/// 添え字付きアクセサー
			/// </summary>
			RecentDocumentItem this[int i] { get { return (RecentDocumentItem)rightPaneItems[listTopIndex + i]; } }

			/// <summary>
			/// フルパスで引数を指定し、リスト内での添え字を返します。
			/// </summary>
			/// <param name="fullFileName">フルパスのファイル名</param>
			/// <returns>リスト内での添え字</returns>
			int IndexOf(string fullFileName)
			{
				// Count is taken from the pane items, not from files, so both lists must stay the
				// same length.
				for (int i = 0; i < Count; i++)
					if (this[i].FullFileName == fullFileName) return i;

				return -1;
			}

			/// <summary>
			/// 指定した添え字の右ペインの項目コレクションにおけるリスト項目を削除し、参照場所のStringCollectionから要素を削除します。
			/// </summary>
			/// <param name="i">右ペインの項目コレクションにおけるリスト項目</param>
			void RemoveAt(int i)
			{
				// The pane item and the string at the same index are removed together to keep the
				// two lists in step.
				rightPaneItems.RemoveAt(listTopIndex + i);
				files.RemoveAt(i);
			}

			/// <summary>
			/// 指定した添え字に右ペインの項目コレクションにおけるリスト項目を挿入し、参照場所のStringCollectionに要素を挿入します。
			/// </summary>
			void Insert(int i, RecentDocumentItem item)
			{
				// The insert always happens at the top; only the oldest entries are dropped once
				// files holds more than MAX_DOCUMENT_ITEMS (10). Pinned entries are not exempt
				// from this trimming.
				rightPaneItems.Insert(listTopIndex + i, item);
				files.Insert(i, item.FullFileName);

				// 項目数を最大限度以内に抑える
				while (MAX_DOCUMENT_ITEMS < files.Count)
					RemoveAt(files.Count - 1);
			}

			/// <summary>
			/// ドキュメント項目リストクラス
			/// </summary>
			private class RecentDocumentItem : RibbonListItem
			{
				/// <summary>
				/// ラベル
				/// </summary>
				readonly RibbonLabel label;

				/// <summary>
				/// ピン付けするかどうかのチェックボックス
				/// </summary>
				readonly RibbonToggleButton pin;

				/// <summary>
				/// ファイルフルネーム
				/// </summary>
				readonly string fullFileName;

				/// <summary>
				/// ドキュメント項目を以下の引数で初期化します。
				/// </summary>
				/// <param name="fullFileName">ドキュメントのフルファイル名</param>
				/// <param name="pinned">ピン付けされていればtrue、ピン付けされていなければfalse</param>
				/// <param name="loadDocument">ドキュメント読み込みデリゲートへの参照</param>
				public RecentDocumentItem(string fullFileName, bool pinned, LoadDocumentDelegate loadDocument)
				{
					// メンバーを初期化
					this.fullFileName = fullFileName;

					// ファイル名を取り出して表示直前のドキュメント名を作成
					string docTitle = new FileInfo(fullFileName).Name;

					// The extension only picks the label prefix. Any extension not listed here,
					// including none, is shown as a recipient file.
					switch (Path.GetExtension(docTitle).ToLower())
					{
						case ".tif":
						case ".tiff":
							docTitle = "（ファックス画像）" + docTitle;
							break;

						case ".fmf2":
						case ".fmf":
						case ".fmt":
							docTitle = "（差し込み枠ファイル）" + docTitle;
							break;

						case ".bfs":
							docTitle = "（宛先データベース）" + docTitle;
							break;

						default:
							docTitle = "（宛先ファイル）" + docTitle;
							break;
					}

					// 項目を構成するラベルを作成
					label = new RibbonLabel(docTitle);

					// 項目を構成するチェックボックスを作成
					pin = new RibbonToggleButton();
					pin.AllowSelection = true;
					pin.Pressed = pinned;
					// The toggle's pressed state is the only record of the pin; Pinned reads it
					// back from here.
					pin.PressedChanged += (sender, e) =>
					{
						SetPinImage();
					};
					// This call sets the first image, because the PressedChanged handler only runs
					// on later changes.
					SetPinImage();

					// リスト項目に追加
					Items.Add(label);
					Items.Add(pin);

					// ツールチップにフルパス名を表示
					ToolTip = fullFileName;

					// クリックハンドラーを登録
					Click += (sender, e) => loadDocument(FullFileName);
				}

				/// <summary>
				/// チェックボックスの画像の更新
				/// </summary>
				private void SetPinImage()
				{
					pin.SmallImage = pin.Pressed ? Properties.Resources.Pinned : Properties.Resources.Unpinned;
				}


				/// <summary>
				/// フルファイル名を返します。
				/// </summary>
				public string FullFileName { get { return fullFileName; } }

				/// <summary>
				/// ピン付けされていればtrue、ピン付けされていなければfalseを返します。
				/// </summary>
				public bool Pinned { get { return pin.Pressed; } }
			}

			/// <summary>
			/// ドキュメント読み込みデリゲートクラス
			/// </summary>
			public delegate void LoadDocumentDelegate(string filename);
		}

		/// <summary>
		/// 差し込み列の設定
		/// </summary>
		class Sashikomi
		{
			public int[] Columns;
			public bool InsertSpace;

			public void SetData(int col1, int col2, int col3, bool addSpace)
			{
				// The arguments are 1-based column numbers and are stored 0-based; for example,
				// 1,2,3 becomes {0,1,2}.
				Columns = new int[] { col1 - 1, col2 - 1, col3 - 1 };
				InsertSpace = addSpace;
			}
			public string preInsertString = "";
			public string postInsertString = "";
		}

		/// <summary>
		/// These delegate types match single-method signatures, which suits Invoke calls from other
		/// threads.
		/// </summary>
		private delegate void SetButtonEnableDelegate(int row);

		/// <summary>
		/// 対象の選択モード
		/// </summary>
		public enum TargetSelectionMode
		{
			/// <summary>
			/// メール送信
			/// </summary>
			SendMail = 0,

			/// <summary>
			/// ファイル保存
			/// </summary>
			SaveFile
		}

		/// <summary>
		/// 送信モード
		/// </summary>
		public enum SendingMode
		{
			/// <summary>
			/// キャンセル
			/// </summary>
			キャンセル = 0,

			/// <summary>
			/// 差し込みなし
			/// </summary>
			差し込みなし,

			/// <summary>
			/// 宛名のみ
			/// </summary>
			宛名のみ,

			/// <summary>
			/// オーバーレイ
			/// </summary>
			オーバーレイ,
		}

		/// <summary>
		/// リスト種別
		/// </summary>
		public enum ListMode
		{
			/// <summary>
			/// 送信
			/// </summary>
			送信 = 0,

			/// <summary>
			/// 保存
			/// </summary>
			保存
		}

		/// <summary>
		/// 送信時刻のチェック結果
		/// </summary>
		private enum CheckSendTimeResult
		{
			/// <summary>
			/// 文字列なし
			/// </summary>
			NoString = 0,

			/// <summary>
			/// 送信可能
			/// </summary>
			Ok,

			/// <summary>
			/// 1時間以内
			/// </summary>
			WithIn1hour,

			/// <summary>
			/// 96時間より後
			/// </summary>
			After96hours,

			/// <summary>
			/// 送信日、時間が不正なため日付と時間の算出が出来ない
			/// </summary>
			InvalidDateHour,

			/// <summary>
			/// 送信日、時間が数字でない
			/// </summary>
			NotNumeric,
		}

		private delegate void UpdateBackGroundDelegate();
		private delegate void SetRecordTextDelegate();
		private delegate void SetRibbonCheckBoxUseSashikomiEnableDelegate(bool flag);
	}
}
