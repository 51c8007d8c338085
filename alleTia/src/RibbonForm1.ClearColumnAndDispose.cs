/*
 * Clears every import column assignment after the user confirms, then re-enables manual row entry
 * and hides the clear button; also releases the form's components on disposal.
 */
using System;
using System.Windows.Forms;

namespace alleTia
{
	public partial class RibbonForm1 : C1.Win.C1Ribbon.C1RibbonForm
	{
		private void btnClearColumn_Click(object sender, EventArgs e) {
			// The count excludes the trailing new-row placeholder, so 5 rows including the
			// placeholder are reported as 4 columns.
			if (MessageBox.Show(this, string.Format("割り当て対象の{0}列を全て解除します。", dgvImportColums.RowCount - (dgvImportColums.Rows[dgvImportColums.RowCount - 1].IsNewRow ? 1 : 0)), TITLE, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK) {
				ClearImportColumnsRow();
				SetConditionAndFlashPanel();
			}
		}
		
		private void ClearImportColumnsRow() {
			this.dgvImportColums.Rows.Clear();
			// Row entry is turned back on so the now-empty grid can take new assignments.
			SetAllowUserToAddRows(dgvImportColums, true);
			this.btnClearColumn.Visible = false;
		}
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// Base disposal runs last, after the owned components are released.
			base.Dispose(disposing);
		}
	}
}
