using BizDraw.Core;

namespace BizDraw.Objects.Editors
{
	/// <summary>
	/// 描画オブジェクトの編集ウィンドウ（Form が実装する）
	/// </summary>
	public interface IDrawObjectEditor
	{
		/// <summary>編集する描画オブジェクト</summary>
		DrawObject DrawSource { get; set; }

		/// <summary>ドキュメント</summary>
		Document Document { get; set; }
	}
}
