/*
 * Writes and reads a Document with BinaryFormatter; loading copies only the non-background items
 * of the file into an existing document.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using BizDraw.Core;
using BizDraw.Objects;

namespace BizDraw.IO
{
	/// <summary>
	/// 差し込み枠ファイル(.fmf2)の保存と読み込み
	/// </summary>
	public static class DocumentManager
	{
		/// <summary>
		/// ドキュメント（差し込み枠の一覧）をファイルに保存します。例外はそのまま呼び出し元へ
		/// </summary>
		public static void Save(Document document, string filename)
		{
			// FileMode.Create overwrites any existing file of that name.
			using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(fs, document);
			}
		}

		/// <summary>
		/// ファイルの差し込み枠を oldDoc に読み込みます。
		/// oldDoc の背景・画像・宛先データ・イベントはそのまま残し、差し込み枠だけを入れ替えます。
		/// 読み込めなかった場合は filename を "" にします。
		/// </summary>
		public static Document Load(Document oldDoc, ref string filename)
		{
			Document loaded;
			try
			{
				using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
				{
					BinaryFormatter formatter = new BinaryFormatter();
					loaded = (Document)formatter.Deserialize(fs);
				}
			}
			catch
			{
				// Any failure, such as a missing file or a stream that is not a Document, returns
				// oldDoc untouched.
				filename = "";
				return oldDoc;
			}

			oldDoc.DeleteAllItems();
			// 後ろから最前面に追加していくので、ファイル上の重なり順のままになる
			for (int i = loaded.Items.Count - 1; i >= 0; i--)
			{
				// Example: loaded [A, B, background] skips the background, adds B, then adds A at
				// the front, so A stays in front of B.
				DrawObject o = loaded.Items[i];
				if (o.GetType() != typeof(DrawBackground))
				{
					oldDoc.Items.Add(o);
				}
			}
			return oldDoc;
		}
	}
}
