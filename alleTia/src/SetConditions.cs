/*
 * Builds a list of up to five row filters, each made of a column, a comparison method and a value,
 * chained top to bottom by AND/OR conjunctions, and manages named filter sets kept through the Db
 * object. The caller sets Columns and _conditions and then shows the form. Load fills the
 * saved-set combo and attaches the cascade handlers, and Shown copies _conditions into the
 * controls once. Any change to a column, method or conjunction combo re-runs SetCondition for the
 * rows below it, which keeps every row's enabled state tied to the row above. OK copies the
 * controls back into _conditions, while save, apply and delete go through db and set DialogResult
 * to None so the dialog stays open.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

using AtesakiDb;

namespace alleTia
{
    /// <summary>
    /// SetConditions の概略の説明です。
    /// </summary>
    public class SetConditions : System.Windows.Forms.Form
    {

        /// <summary>
        /// This must be set before the form is shown. Its items replace the designer placeholders
        /// in every column combo, and index 0 is treated as "no column" throughout.
        /// </summary>
        public ArrayList Columns;
        /// <summary>
        /// InitializeComponent never assigns this, so the null check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The row controls follow one pattern for N from 1 to 5: cmbColumnN, the "が" label,
        /// tbValueN and cmbConditionN. Rows 1 to 4 also have cmbAndOrN, which joins row N to row
        /// N+1.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbColumn1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbValue1;
        private System.Windows.Forms.ComboBox cmbCondition1;
        private System.Windows.Forms.ComboBox cmbAndOr1;
        private System.Windows.Forms.ComboBox cmbAndOr2;
        private System.Windows.Forms.ComboBox cmbCondition2;
        private System.Windows.Forms.TextBox tbValue2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbColumn2;
        private System.Windows.Forms.ComboBox cmbAndOr3;
        private System.Windows.Forms.ComboBox cmbCondition3;
        private System.Windows.Forms.TextBox tbValue3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbColumn3;
        private System.Windows.Forms.ComboBox cmbAndOr4;
        private System.Windows.Forms.ComboBox cmbCondition4;
        private System.Windows.Forms.TextBox tbValue4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbColumn4;
        private System.Windows.Forms.ComboBox cmbCondition5;
        private System.Windows.Forms.TextBox tbValue5;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbColumn5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label12;
        /// <summary>
        /// This combo is either bound to the table from db.GetConditionsTable or holds the single
        /// placeholder string. The apply and delete handlers rely on telling these two states apart
        /// through DataSource.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbSavedCondition;
        private System.Windows.Forms.Button btnSaveCondition;
        private System.Windows.Forms.Button btnApplyCondition;
        private System.Windows.Forms.Button btnDeleteCondition;

        /// <summary>
        /// One entry per row, top to bottom, holding combo indices plus the value text. AndOr
        /// follows the cmbAndOr items: 0 is blank, 1 is かつ (AND) and 2 is または (OR). Row 5 has no
        /// conjunction. Callers read this after OK.
        /// </summary>
        public ConditionStruct[] _conditions = new ConditionStruct[5];


        /// <summary>
        /// The constructor sets this once. Load, apply, save and delete all read it.
        /// </summary>
        private Db db { get; set; }

        /// <summary>
        /// The form only keeps the Db here and reads nothing from it until Load runs.
        /// </summary>
        public SetConditions(Db db)
        {
            //
            // デザイナ サポートに必要です。
            //
            InitializeComponent();

            this.db = db;
        }



        /// <summary>
        /// The handlers are attached here, after InitializeComponent and before Shown, so that
        /// setting the indices in Shown fires them and the enabled states match the loaded values.
        /// </summary>
        private void SetConditions_Load(object sender, System.EventArgs e)
        {
            // コンボボックスの初期化
            this.ResetConditionCombobox();

            // イベントハンドラ
            this.cmbColumn1.SelectedIndexChanged += new EventHandler(cmbColumn_SelectedIndexChanged);
            this.cmbColumn2.SelectedIndexChanged += new EventHandler(cmbColumn_SelectedIndexChanged);
            this.cmbColumn3.SelectedIndexChanged += new EventHandler(cmbColumn_SelectedIndexChanged);
            this.cmbColumn4.SelectedIndexChanged += new EventHandler(cmbColumn_SelectedIndexChanged);
            this.cmbColumn5.SelectedIndexChanged += new EventHandler(cmbColumn_SelectedIndexChanged);

            // cmbCondition5 gets no handler. The method handler only gates a row's conjunction and
            // the row after it, and row 5 has neither.
            this.cmbCondition1.SelectedIndexChanged += new EventHandler(cmbCondition_SelectedIndexChanged);
            this.cmbCondition2.SelectedIndexChanged += new EventHandler(cmbCondition_SelectedIndexChanged);
            this.cmbCondition3.SelectedIndexChanged += new EventHandler(cmbCondition_SelectedIndexChanged);
            this.cmbCondition4.SelectedIndexChanged += new EventHandler(cmbCondition_SelectedIndexChanged);

            // A conjunction change leaves its own row as it is and recomputes only the rows below.
            this.cmbAndOr1.SelectedIndexChanged += new EventHandler(cmbAndOr_SelectedIndexChanged);
            this.cmbAndOr2.SelectedIndexChanged += new EventHandler(cmbAndOr_SelectedIndexChanged);
            this.cmbAndOr3.SelectedIndexChanged += new EventHandler(cmbAndOr_SelectedIndexChanged);
            this.cmbAndOr4.SelectedIndexChanged += new EventHandler(cmbAndOr_SelectedIndexChanged);

            // Shown is attached here instead of in the designer code because the handler detaches
            // itself after its first run.
            this.Shown += new EventHandler(SetConditions_Shown);
        }

        /// <summary>
        /// 保存済み抽出条件をコンボボックスにセットする
        /// </summary>
        private void ResetConditionCombobox()
        {
            // When the setting is off, the saved-list combo is disabled but still filled.
            this.cmbSavedCondition.Enabled = Properties.Settings.Default.CanUseExclusiveList;
            // The handler cmbSavedCondition_SelectedIndexChanged derives the apply and delete
            // button states from whether DataSource is null.
            this.cmbSavedCondition.DataSource = db.GetConditionsTable();
            // A null result and an empty table both take the placeholder branch. The cast assumes
            // that any non-null result is a DataTable.
            if( this.cmbSavedCondition.DataSource == null || ((System.Data.DataTable)this.cmbSavedCondition.DataSource).Rows.Count == 0 )
            {
                // The DataSource must be cleared before Items can be edited. The placeholder
                // string then sits alone at index 0, which keeps apply and delete disabled.
                this.cmbSavedCondition.DataSource = null;
                this.cmbSavedCondition.Items.Clear();
                this.cmbSavedCondition.Items.Add( "保存済みの抽出条件はありません" );
                this.cmbSavedCondition.SelectedIndex = 0;
            }
            else{
                // The bound table must supply these two columns. Apply and delete parse
                // id_condition as an int.
                this.cmbSavedCondition.DisplayMember = "name_condition";
                // Once ValueMember is set, SelectedValue yields the id_condition of the selected
                // row, and apply and delete parse that value.
                this.cmbSavedCondition.ValueMember = "id_condition";
            }
        }



        private void SetConditions_Shown(object sender, System.EventArgs e)
        {
            // The handler detaches itself, so _conditions is copied into the controls at most once
            // per form instance.
            this.Shown -= new EventHandler(SetConditions_Shown);

            // Every stored index must fall inside the new item lists, or the SelectedIndex setter
            // throws. Within each row the column is set before the method and conjunction, because
            // the column's handler recomputes the row's enabled states.
            this.cmbColumn1.Items.Clear();
            this.cmbColumn1.Items.AddRange( this.Columns.ToArray() );
            this.cmbColumn1.SelectedIndex = this._conditions[0].Column;
            // The text is set whether or not the box ends up enabled, so a disabled row still
            // shows its stored value.
            this.tbValue1.Text = this._conditions[0].Value;
            this.cmbCondition1.SelectedIndex = this._conditions[0].Condition;
            // This assignment fires the conjunction handler, which evaluates row 2 before row 2's
            // column is loaded. Loading cmbColumn2 on the next lines evaluates row 2 again with
            // its real values.
            this.cmbAndOr1.SelectedIndex = this._conditions[0].AndOr;

            this.cmbColumn2.Items.Clear();
            this.cmbColumn2.Items.AddRange( this.Columns.ToArray() );
            this.cmbColumn2.SelectedIndex = this._conditions[1].Column;
            this.tbValue2.Text = this._conditions[1].Value;
            this.cmbCondition2.SelectedIndex = this._conditions[1].Condition;
            this.cmbAndOr2.SelectedIndex = this._conditions[1].AndOr;
            
            this.cmbColumn3.Items.Clear();
            this.cmbColumn3.Items.AddRange( this.Columns.ToArray() );
            this.cmbColumn3.SelectedIndex = this._conditions[2].Column;
            this.tbValue3.Text = this._conditions[2].Value;
            this.cmbCondition3.SelectedIndex = this._conditions[2].Condition;
            this.cmbAndOr3.SelectedIndex = this._conditions[2].AndOr;

            this.cmbColumn4.Items.Clear();
            this.cmbColumn4.Items.AddRange( this.Columns.ToArray() );
            this.cmbColumn4.SelectedIndex = this._conditions[3].Column;
            this.tbValue4.Text = this._conditions[3].Value;
            this.cmbCondition4.SelectedIndex = this._conditions[3].Condition;
            this.cmbAndOr4.SelectedIndex = this._conditions[3].AndOr;

            this.cmbColumn5.Items.Clear();
            this.cmbColumn5.Items.AddRange( this.Columns.ToArray() );
            this.cmbColumn5.SelectedIndex = this._conditions[4].Column;
            this.tbValue5.Text = this._conditions[4].Value;
            // Row 5 stores no conjunction. Its last enabled-state pass comes from the cmbColumn5
            // handler fired above.
            this.cmbCondition5.SelectedIndex = this._conditions[4].Condition;
        }


        // 操作の可否を判定する用
        #region 選択変更
        /// <summary>
        /// いずれかの「調べたい列」コンボボックスの選択が変更された時
        /// </summary>
        private void cmbColumn_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only an exact ComboBox passes. Dispatch is by control Name, so renaming a control
            // silently drops it from the chain.
            if( sender.GetType() != typeof(ComboBox) )
            {
                return;
            }

            // The sender's Name picks the row. Each column combo starts the cascade at its own
            // row.
            switch (((ComboBox)sender).Name)
            {
                case "cmbColumn1":
                    // SetCondition1 evaluates row 1 and then chains through rows 2 to 5.
                    this.SetCondition1();
                    // Saving is offered only when row 1 has a real column and the setting allows
                    // saved lists.
                    this.btnSaveCondition.Enabled = 0 < this.cmbColumn1.SelectedIndex && Properties.Settings.Default.CanUseExclusiveList;
                    break;

                case "cmbColumn2":
                    this.SetCondition2();
                    break;

                case "cmbColumn3":
                    this.SetCondition3();
                    break;

                case "cmbColumn4":
                    this.SetCondition4();
                    break;

                case "cmbColumn5":
                    this.SetCondition5();
                    break;

                default:
                    break;
            }

        }

        /// <summary>
        /// Each SetConditionN calls the next one, so one change re-evaluates every row below it
        /// down to row 5.
        /// </summary>
        private void SetCondition1()
        {
            // Row 1 has no previous row, so both previous-control arguments are null and
            // SetCondition treats row 1 as always reachable.
            this.SetCondition( null, null,
                this.cmbColumn1, this.tbValue1, this.cmbCondition1, this.cmbAndOr1 );
            this.SetCondition2();
        }
        private void SetCondition2()
        {
            this.SetCondition( this.cmbColumn1, this.cmbAndOr1,
                this.cmbColumn2, this.tbValue2, this.cmbCondition2, this.cmbAndOr2 );
            this.SetCondition3();
        }
        private void SetCondition3()
        {
            this.SetCondition( this.cmbColumn2, this.cmbAndOr2,
                this.cmbColumn3, this.tbValue3, this.cmbCondition3, this.cmbAndOr3 );
            this.SetCondition4();
        }
        private void SetCondition4()
        {
            this.SetCondition( this.cmbColumn3, this.cmbAndOr3,
                this.cmbColumn4, this.tbValue4, this.cmbCondition4, this.cmbAndOr4 );
            this.SetCondition5();
        }
        private void SetCondition5()
        {
            // Row 5 passes null for its conjunction, and SetCondition then skips that assignment.
            this.SetCondition( this.cmbColumn4, this.cmbAndOr4,
                this.cmbColumn5, this.tbValue5, this.cmbCondition5, null );
        }
        /// <summary>
        /// Each row is enabled only when the row above has a column, an enabled conjunction and a
        /// non-blank conjunction (index above 0). The value, method and conjunction also need this
        /// row's column index above 0. The first row passes null for the previous controls, so it
        /// always qualifies.
        /// </summary>
        private void SetCondition( ComboBox cmbPrevColumn, ComboBox cmbPrevAndOr,
            ComboBox cmbColumn, TextBox tbValue, ComboBox cmbCondition, ComboBox cmbAndOr )
        {
            // 前の列・接続の条件を満たしているとき
            cmbColumn.Enabled = cmbPrevAndOr == null ||
                ( -1 < cmbPrevColumn.SelectedIndex && cmbPrevAndOr.Enabled && 0 < cmbPrevAndOr.SelectedIndex );

            // 前の列が選択された状態でこの列が選択されているとき
            tbValue.Enabled = ( cmbPrevColumn == null || ( -1 < cmbPrevColumn.SelectedIndex && cmbPrevAndOr.Enabled && 0 < cmbPrevAndOr.SelectedIndex ) )
                && 0 < cmbColumn.SelectedIndex;

            // 前の列が選択された状態で
            cmbCondition.Enabled = ( cmbPrevColumn == null || ( -1 < cmbPrevColumn.SelectedIndex && cmbPrevAndOr.Enabled && 0 < cmbPrevAndOr.SelectedIndex ) )
                && 0 < cmbColumn.SelectedIndex;

            // Only row 5 reaches this check with null.
            if( cmbAndOr != null ) {
                // Worked case: row 1 has a real column, cmbAndOr1 is enabled and set to かつ (index
                // 1), and row 2's column is at index 2. Then every control in row 2 is enabled. If
                // cmbAndOr1 goes back to index 0, all of row 2 is disabled. Disabling leaves each
                // control's selection and text in place, and SetConditionStruct still reads them.
                cmbAndOr.Enabled = ( cmbPrevColumn == null || ( -1 < cmbPrevColumn.SelectedIndex && cmbPrevAndOr.Enabled && 0 < cmbPrevAndOr.SelectedIndex ) )
                    && 0 < cmbColumn.SelectedIndex;
            }

        }


        #region 条件以外変更
        /// <summary>
        /// いずれかの「方法」コンボボックスの選択が変更された時
        /// </summary>
        private void cmbCondition_SelectedIndexChanged(object sender, EventArgs e)
        {

            if( sender.GetType() != typeof(ComboBox) )
            {
                return;
            }

            switch (((ComboBox)sender).Name)
            {
                // In the previous-row test, the column only has to have some selection, and index
                // 0 passes. The real-column rule reaches the next row only through
                // cmbPrevAndOr.Enabled. SetCondition ties that flag to the column index, and the
                // method handler below can reset it.
                case "cmbCondition1":
                    // This overrides the conjunction state that SetCondition just gave this row.
                    // The rows below are then recomputed from it.
                    this.cmbAndOr1.Enabled = -1 < ((ComboBox)sender).SelectedIndex;
                    this.SetCondition2();
                    break;

                case "cmbCondition2":
                    this.cmbAndOr2.Enabled = -1 < ((ComboBox)sender).SelectedIndex;
                    this.SetCondition3();
                    break;

                case "cmbCondition3":
                    this.cmbAndOr3.Enabled = -1 < ((ComboBox)sender).SelectedIndex;
                    this.SetCondition4();
                    break;

                case "cmbCondition4":
                    this.cmbAndOr4.Enabled = -1 < ((ComboBox)sender).SelectedIndex;
                    this.SetCondition5();
                    break;

                default:
                    break;
            }

        }

        /// <summary>
        /// いずれかの「かつ・または」コンボボックスの選択が変更された時
        /// </summary>
        private void cmbAndOr_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The same exact-type and Name dispatch as the column handler is used here.
            if( sender.GetType() != typeof(ComboBox) )
            {
                return;
            }

            switch (((ComboBox)sender).Name)
            {
                // Row N's conjunction affects only row N+1, so the cascade starts at the next row.
                case "cmbAndOr1":
                    this.SetCondition2();
                    break;

                case "cmbAndOr2":
                    this.SetCondition3();
                    break;

                case "cmbAndOr3":
                    this.SetCondition4();
                    break;

                case "cmbAndOr4":
                    this.SetCondition5();
                    break;

                default:
                    break;
            }

        }
        #endregion

        #endregion

        /// <summary>
        /// OKボタンが押されたときの処理
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // _conditions is filled before DialogResult is set, so the caller sees the new values
            // once ShowDialog returns OK.
            this.SetConditionStruct( ref this._conditions );
            this.DialogResult = DialogResult.OK;
            // Hide keeps the instance alive, so the caller can still read _conditions and reuse
            // the form.
            this.Hide();
        }
        /// <summary>
        /// Every row is read, enabled or not, into the first five elements, so the array must hold
        /// at least five.
        /// </summary>
        private void SetConditionStruct( ref ConditionStruct[] conditions ) {
            conditions[0].Column = this.cmbColumn1.SelectedIndex;
            conditions[0].Value = this.tbValue1.Text;
            conditions[0].Condition = this.cmbCondition1.SelectedIndex;
            // A conjunction is stored only when the next row has a column. For example, row 1 set
            // to かつ with row 2's column at index 0 stores 0.
            conditions[0].AndOr = 0 < this.cmbColumn2.SelectedIndex ? this.cmbAndOr1.SelectedIndex : 0;

            conditions[1].Column = this.cmbColumn2.SelectedIndex;
            conditions[1].Value = this.tbValue2.Text;
            conditions[1].Condition = this.cmbCondition2.SelectedIndex;
            // Worked case: if row 3's column is at index 0, row 2's conjunction is stored as 0 no
            // matter what cmbAndOr2 shows.
            conditions[1].AndOr = 0 < this.cmbColumn3.SelectedIndex ? this.cmbAndOr2.SelectedIndex : 0;

            conditions[2].Column = this.cmbColumn3.SelectedIndex;
            conditions[2].Value = this.tbValue3.Text;
            conditions[2].Condition = this.cmbCondition3.SelectedIndex;
            conditions[2].AndOr = 0 < this.cmbColumn4.SelectedIndex ? this.cmbAndOr3.SelectedIndex : 0;

            conditions[3].Column = this.cmbColumn4.SelectedIndex;
            conditions[3].Value = this.tbValue4.Text;
            conditions[3].Condition = this.cmbCondition4.SelectedIndex;
            conditions[3].AndOr = 0 < this.cmbColumn5.SelectedIndex ? this.cmbAndOr4.SelectedIndex : 0;

            // Row 5's AndOr is never written, so it keeps whatever value the array already held.
            conditions[4].Column = this.cmbColumn5.SelectedIndex;
            conditions[4].Value = this.tbValue5.Text;
            conditions[4].Condition = this.cmbCondition5.SelectedIndex;

        }
        
        /// <summary>
        /// キャンセルボタンが押されたときの処理
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Nothing is copied back. _conditions keeps its earlier values while the controls keep
            // the user's edits.
            this.DialogResult = DialogResult.Cancel;
            this.Hide();
        }

        private void btnApplyCondition_Click(object sender, EventArgs e)
        {
            // The button is enabled only while the combo is bound, so SelectedValue is the bound
            // id_condition.
            int id = int.Parse( this.cmbSavedCondition.SelectedValue.ToString() );
            // The table is requested again from db instead of being read from the combo's
            // DataSource.
            System.Data.DataTable dtConditions = this.db.GetConditionsTable();
            // Only the first matching row is used. If there is no match, the controls stay as they
            // are.
            System.Data.DataRow[] rows = dtConditions.Select( string.Format( "id_condition={0}", id) );

            if( 0 < rows.Length )
            {
                // Each assignment fires the cascade handlers. If a column is missing or an
                // assignment throws, the rows already applied keep their new values and the rest
                // stay unchanged.
                try
                {
                    // The stored cells hold combo indices as text, which SetSelectedIndex parses
                    // and clamps. As in Shown, each column is set before its method and
                    // conjunction so that the cascade runs on the row's new column.
                    this.SetSelectedIndex( this.cmbColumn1, rows[0]["column1"].ToString() );
                    // A DBNull cell gives an empty string through ToString, which clears the value
                    // box.
                    this.tbValue1.Text = rows[0]["data1"].ToString();
                    this.SetSelectedIndex( this.cmbCondition1, rows[0]["condition1"].ToString() );
                    this.SetSelectedIndex( this.cmbAndOr1, rows[0]["conjunction1"].ToString() );

                    this.SetSelectedIndex( this.cmbColumn2, rows[0]["column2"].ToString() );
                    this.tbValue2.Text = rows[0]["data2"].ToString();
                    this.SetSelectedIndex( this.cmbCondition2, rows[0]["condition2"].ToString() );
                    this.SetSelectedIndex( this.cmbAndOr2, rows[0]["conjunction2"].ToString() );

                    this.SetSelectedIndex( this.cmbColumn3, rows[0]["column3"].ToString() );
                    this.tbValue3.Text = rows[0]["data3"].ToString();
                    this.SetSelectedIndex( this.cmbCondition3, rows[0]["condition3"].ToString() );
                    this.SetSelectedIndex( this.cmbAndOr3, rows[0]["conjunction3"].ToString() );

                    this.SetSelectedIndex( this.cmbColumn4, rows[0]["column4"].ToString() );
                    this.tbValue4.Text = rows[0]["data4"].ToString();
                    this.SetSelectedIndex( this.cmbCondition4, rows[0]["condition4"].ToString() );
                    this.SetSelectedIndex( this.cmbAndOr4, rows[0]["conjunction4"].ToString() );

                    this.SetSelectedIndex( this.cmbColumn5, rows[0]["column5"].ToString() );
                    this.tbValue5.Text = rows[0]["data5"].ToString();
                    this.SetSelectedIndex( this.cmbCondition5, rows[0]["condition5"].ToString() );
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Text that does not parse leaves the combo untouched. An index out of range falls back to
        /// 0; for example, "7" on a three-item conjunction combo selects the blank entry.
        /// </summary>
        private void SetSelectedIndex( ComboBox combo, string value ) {
            int idx;
            // An empty cell turns into "" through ToString and fails to parse, so that combo keeps
            // its current selection.
            if( int.TryParse(value, out idx) ) {
                // Worked case: "-1" on a column combo selects index 0, the entry that counts as no
                // column.
                combo.SelectedIndex = idx < 0 || combo.Items.Count - 1 < idx ? 0 : idx;
            }
        }

        private void btnSaveCondition_Click(object sender, EventArgs e)
        {
            // SaveConditionForm supplies the id_condition and name_condition that are passed to
            // db.SaveConditions after the user confirms.
            SaveConditionForm dialog = new SaveConditionForm( this.db );
            if( dialog.ShowDialog() == DialogResult.OK )
            {
                // A separate array is used, so saving never changes _conditions. Only OK does
                // that.
                ConditionStruct[] conditions = new ConditionStruct[5];
                // This uses the same copy rules as OK, so a conjunction with no column after it is
                // saved as 0.
                this.SetConditionStruct( ref conditions );

                this.db.SaveConditions( dialog.id_condition, dialog.name_condition, conditions );
                // The list is rebuilt so the new or updated entry appears.
                this.ResetConditionCombobox();
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // on both the OK and the cancel path.
            dialog.Dispose();
            // The button has no DialogResult of its own (under Mono one closes the modal dialog
            // before this handler runs), so with None the dialog stays open after a save.
            this.DialogResult = DialogResult.None;
        }

        private void cmbSavedCondition_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both buttons need a saved condition (not the placeholder string, which is there only
            // while the list is unbound) and the setting that allows saved lists.
            this.btnApplyCondition.Enabled = this.cmbSavedCondition.DataSource != null && -1 < this.cmbSavedCondition.SelectedIndex &&
                Properties.Settings.Default.CanUseExclusiveList;
            // The delete button uses the same condition as apply.
            this.btnDeleteCondition.Enabled = this.cmbSavedCondition.DataSource != null && -1 < this.cmbSavedCondition.SelectedIndex &&
                Properties.Settings.Default.CanUseExclusiveList;
        }

        private void btnDeleteCondition_Click(object sender, EventArgs e)
        {
            // This cast needs the combo bound to the table. While the placeholder string is the
            // only item, the index is 0 and this button stays disabled.
            string name_condition = ((System.Data.DataRowView)this.cmbSavedCondition.SelectedItem).Row["name_condition"].ToString();
            // Only OK on the confirmation deletes. Any other answer leaves the list and db as they
            // are.
            if( MessageBox.Show( this, string.Format( "{0}を削除してもよろしいですか？", name_condition),
                "操作の確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK )
            {
                int id = int.Parse( this.cmbSavedCondition.SelectedValue.ToString() );
                this.db.DeleteConditions( id );
                // If the last saved set was deleted, the rebuild takes the empty branch and shows
                // the placeholder again.
                this.ResetConditionCombobox();
            }
            // As with save, this keeps the dialog open.
            this.DialogResult = DialogResult.None;
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The components container is disposed only on an explicit dispose, and only when it
            // exists.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// The designer's column items "", "A", "B" and "C" are replaced in Shown. The 14 method
        /// items and the three conjunction items are fixed, so their indices are what _conditions
        /// and the saved sets store. The help labels state that かつ binds tighter than または. Apply
        /// and delete start disabled, Enter triggers OK, and Escape triggers Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetConditions));
            this.cmbColumn1 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbValue1 = new System.Windows.Forms.TextBox();
            this.cmbCondition1 = new System.Windows.Forms.ComboBox();
            this.cmbAndOr1 = new System.Windows.Forms.ComboBox();
            this.cmbAndOr2 = new System.Windows.Forms.ComboBox();
            this.cmbCondition2 = new System.Windows.Forms.ComboBox();
            this.tbValue2 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbColumn2 = new System.Windows.Forms.ComboBox();
            this.cmbAndOr3 = new System.Windows.Forms.ComboBox();
            this.cmbCondition3 = new System.Windows.Forms.ComboBox();
            this.tbValue3 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbColumn3 = new System.Windows.Forms.ComboBox();
            this.cmbAndOr4 = new System.Windows.Forms.ComboBox();
            this.cmbCondition4 = new System.Windows.Forms.ComboBox();
            this.tbValue4 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbColumn4 = new System.Windows.Forms.ComboBox();
            this.cmbCondition5 = new System.Windows.Forms.ComboBox();
            this.tbValue5 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbColumn5 = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.cmbSavedCondition = new System.Windows.Forms.ComboBox();
            this.btnSaveCondition = new System.Windows.Forms.Button();
            this.btnApplyCondition = new System.Windows.Forms.Button();
            this.btnDeleteCondition = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cmbColumn1
            // 
            this.cmbColumn1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColumn1.FormattingEnabled = true;
            this.cmbColumn1.Items.AddRange(new object[] { "", "A", "B", "C" });
            this.cmbColumn1.Location = new System.Drawing.Point(12, 48);
            this.cmbColumn1.Name = "cmbColumn1";
            this.cmbColumn1.Size = new System.Drawing.Size(82, 20);
            this.cmbColumn1.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(100, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(15, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "が";
            // 
            // tbValue1
            // 
            this.tbValue1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbValue1.Location = new System.Drawing.Point(121, 48);
            this.tbValue1.Name = "tbValue1";
            this.tbValue1.Size = new System.Drawing.Size(148, 19);
            this.tbValue1.TabIndex = 5;
            // 
            // cmbCondition1
            // 
            this.cmbCondition1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cmbCondition1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCondition1.FormattingEnabled = true;
            this.cmbCondition1.Items.AddRange(new object[] { "空白", "空白以外", "を含む", "を含まない", "と一致する", "と一致しない", "で始まる", "で始まらない", "で終わる", "で終わらない", "以上", "以下", "より大きい", "より小さい" });
            this.cmbCondition1.Location = new System.Drawing.Point(275, 48);
            this.cmbCondition1.Name = "cmbCondition1";
            this.cmbCondition1.Size = new System.Drawing.Size(86, 20);
            this.cmbCondition1.TabIndex = 6;
            // 
            // cmbAndOr1
            // 
            this.cmbAndOr1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cmbAndOr1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAndOr1.FormattingEnabled = true;
            this.cmbAndOr1.Items.AddRange(new object[] { "", "かつ", "または" });
            this.cmbAndOr1.Location = new System.Drawing.Point(376, 48);
            this.cmbAndOr1.Name = "cmbAndOr1";
            this.cmbAndOr1.Size = new System.Drawing.Size(72, 20);
            this.cmbAndOr1.TabIndex = 7;
            // 
            // cmbAndOr2
            // 
            this.cmbAndOr2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cmbAndOr2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAndOr2.FormattingEnabled = true;
            this.cmbAndOr2.Items.AddRange(new object[] { "", "かつ", "または" });
            this.cmbAndOr2.Location = new System.Drawing.Point(376, 74);
            this.cmbAndOr2.Name = "cmbAndOr2";
            this.cmbAndOr2.Size = new System.Drawing.Size(72, 20);
            this.cmbAndOr2.TabIndex = 12;
            // 
            // cmbCondition2
            // 
            this.cmbCondition2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cmbCondition2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCondition2.FormattingEnabled = true;
            this.cmbCondition2.Items.AddRange(new object[] { "空白", "空白以外", "を含む", "を含まない", "と一致する", "と一致しない", "で始まる", "で始まらない", "で終わる", "で終わらない", "以上", "以下", "より大きい", "より小さい" });
            this.cmbCondition2.Location = new System.Drawing.Point(275, 74);
            this.cmbCondition2.Name = "cmbCondition2";
            this.cmbCondition2.Size = new System.Drawing.Size(86, 20);
            this.cmbCondition2.TabIndex = 11;
            // 
            // tbValue2
            // 
            this.tbValue2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbValue2.Location = new System.Drawing.Point(121, 74);
            this.tbValue2.Name = "tbValue2";
            this.tbValue2.Size = new System.Drawing.Size(148, 19);
            this.tbValue2.TabIndex = 10;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(100, 77);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(15, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "が";
            // 
            // cmbColumn2
            // 
            this.cmbColumn2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColumn2.FormattingEnabled = true;
            this.cmbColumn2.Items.AddRange(new object[] { "", "A", "B", "C" });
            this.cmbColumn2.Location = new System.Drawing.Point(12, 74);
            this.cmbColumn2.Name = "cmbColumn2";
            this.cmbColumn2.Size = new System.Drawing.Size(82, 20);
            this.cmbColumn2.TabIndex = 8;
            // 
            // cmbAndOr3
            // 
            this.cmbAndOr3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cmbAndOr3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAndOr3.FormattingEnabled = true;
            this.cmbAndOr3.Items.AddRange(new object[] { "", "かつ", "または" });
            this.cmbAndOr3.Location = new System.Drawing.Point(376, 100);
            this.cmbAndOr3.Name = "cmbAndOr3";
            this.cmbAndOr3.Size = new System.Drawing.Size(72, 20);
            this.cmbAndOr3.TabIndex = 17;
            // 
            // cmbCondition3
            // 
            this.cmbCondition3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cmbCondition3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCondition3.FormattingEnabled = true;
            this.cmbCondition3.Items.AddRange(new object[] { "空白", "空白以外", "を含む", "を含まない", "と一致する", "と一致しない", "で始まる", "で始まらない", "で終わる", "で終わらない", "以上", "以下", "より大きい", "より小さい" });
            this.cmbCondition3.Location = new System.Drawing.Point(275, 100);
            this.cmbCondition3.Name = "cmbCondition3";
            this.cmbCondition3.Size = new System.Drawing.Size(86, 20);
            this.cmbCondition3.TabIndex = 16;
            // 
            // tbValue3
            // 
            this.tbValue3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbValue3.Location = new System.Drawing.Point(121, 100);
            this.tbValue3.Name = "tbValue3";
            this.tbValue3.Size = new System.Drawing.Size(148, 19);
            this.tbValue3.TabIndex = 15;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(100, 103);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(15, 12);
            this.label3.TabIndex = 14;
            this.label3.Text = "が";
            // 
            // cmbColumn3
            // 
            this.cmbColumn3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColumn3.FormattingEnabled = true;
            this.cmbColumn3.Items.AddRange(new object[] { "", "A", "B", "C" });
            this.cmbColumn3.Location = new System.Drawing.Point(12, 100);
            this.cmbColumn3.Name = "cmbColumn3";
            this.cmbColumn3.Size = new System.Drawing.Size(82, 20);
            this.cmbColumn3.TabIndex = 13;
            // 
            // cmbAndOr4
            // 
            this.cmbAndOr4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cmbAndOr4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAndOr4.FormattingEnabled = true;
            this.cmbAndOr4.Items.AddRange(new object[] { "", "かつ", "または" });
            this.cmbAndOr4.Location = new System.Drawing.Point(376, 126);
            this.cmbAndOr4.Name = "cmbAndOr4";
            this.cmbAndOr4.Size = new System.Drawing.Size(72, 20);
            this.cmbAndOr4.TabIndex = 22;
            // 
            // cmbCondition4
            // 
            this.cmbCondition4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cmbCondition4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCondition4.FormattingEnabled = true;
            this.cmbCondition4.Items.AddRange(new object[] { "空白", "空白以外", "を含む", "を含まない", "と一致する", "と一致しない", "で始まる", "で始まらない", "で終わる", "で終わらない", "以上", "以下", "より大きい", "より小さい" });
            this.cmbCondition4.Location = new System.Drawing.Point(275, 126);
            this.cmbCondition4.Name = "cmbCondition4";
            this.cmbCondition4.Size = new System.Drawing.Size(86, 20);
            this.cmbCondition4.TabIndex = 21;
            // 
            // tbValue4
            // 
            this.tbValue4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbValue4.Location = new System.Drawing.Point(121, 126);
            this.tbValue4.Name = "tbValue4";
            this.tbValue4.Size = new System.Drawing.Size(148, 19);
            this.tbValue4.TabIndex = 20;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(100, 129);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(15, 12);
            this.label4.TabIndex = 19;
            this.label4.Text = "が";
            // 
            // cmbColumn4
            // 
            this.cmbColumn4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColumn4.FormattingEnabled = true;
            this.cmbColumn4.Items.AddRange(new object[] { "", "A", "B", "C" });
            this.cmbColumn4.Location = new System.Drawing.Point(12, 126);
            this.cmbColumn4.Name = "cmbColumn4";
            this.cmbColumn4.Size = new System.Drawing.Size(82, 20);
            this.cmbColumn4.TabIndex = 18;
            // 
            // cmbCondition5
            // 
            this.cmbCondition5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cmbCondition5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCondition5.FormattingEnabled = true;
            this.cmbCondition5.Items.AddRange(new object[] { "空白", "空白以外", "を含む", "を含まない", "と一致する", "と一致しない", "で始まる", "で始まらない", "で終わる", "で終わらない", "以上", "以下", "より大きい", "より小さい" });
            this.cmbCondition5.Location = new System.Drawing.Point(275, 152);
            this.cmbCondition5.Name = "cmbCondition5";
            this.cmbCondition5.Size = new System.Drawing.Size(86, 20);
            this.cmbCondition5.TabIndex = 26;
            // 
            // tbValue5
            // 
            this.tbValue5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbValue5.Location = new System.Drawing.Point(121, 152);
            this.tbValue5.Name = "tbValue5";
            this.tbValue5.Size = new System.Drawing.Size(148, 19);
            this.tbValue5.TabIndex = 25;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(100, 155);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(15, 12);
            this.label5.TabIndex = 24;
            this.label5.Text = "が";
            // 
            // cmbColumn5
            // 
            this.cmbColumn5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColumn5.FormattingEnabled = true;
            this.cmbColumn5.Items.AddRange(new object[] { "", "A", "B", "C" });
            this.cmbColumn5.Location = new System.Drawing.Point(12, 152);
            this.cmbColumn5.Name = "cmbColumn5";
            this.cmbColumn5.Size = new System.Drawing.Size(82, 20);
            this.cmbColumn5.TabIndex = 23;
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 227);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(296, 12);
            this.label6.TabIndex = 31;
            this.label6.Text = "※また（OR）よりも、かつ（AND）の方が優先して判定されます。";
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(45, 244);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(142, 12);
            this.label7.TabIndex = 33;
            this.label7.Text = "列A が ○ と一致する または";
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(45, 259);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(133, 12);
            this.label8.TabIndex = 34;
            this.label8.Text = "列A が △ と一致する かつ";
            // 
            // label9
            // 
            this.label9.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(45, 274);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(91, 12);
            this.label9.TabIndex = 35;
            this.label9.Text = "列C が 空白以外";
            // 
            // label10
            // 
            this.label10.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(24, 244);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(23, 12);
            this.label10.TabIndex = 32;
            this.label10.Text = "例：";
            // 
            // label11
            // 
            this.label11.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(24, 292);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(312, 12);
            this.label11.TabIndex = 36;
            this.label11.Text = "→ 列A＝○ OR （列A＝△ AND 列Cが空白以外） となります。";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(275, 190);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(86, 23);
            this.btnOK.TabIndex = 29;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(367, 190);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(81, 23);
            this.btnCancel.TabIndex = 30;
            this.btnCancel.Text = "キャンセル(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 17);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(95, 12);
            this.label12.TabIndex = 0;
            this.label12.Text = "登録した抽出条件";
            // 
            // cmbSavedCondition
            // 
            this.cmbSavedCondition.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cmbSavedCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSavedCondition.FormattingEnabled = true;
            this.cmbSavedCondition.Location = new System.Drawing.Point(121, 14);
            this.cmbSavedCondition.Name = "cmbSavedCondition";
            this.cmbSavedCondition.Size = new System.Drawing.Size(240, 20);
            this.cmbSavedCondition.TabIndex = 1;
            this.cmbSavedCondition.SelectedIndexChanged += new System.EventHandler(this.cmbSavedCondition_SelectedIndexChanged);
            // 
            // btnSaveCondition
            // 
            this.btnSaveCondition.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnSaveCondition.Location = new System.Drawing.Point(12, 190);
            this.btnSaveCondition.Name = "btnSaveCondition";
            this.btnSaveCondition.Size = new System.Drawing.Size(151, 23);
            this.btnSaveCondition.TabIndex = 27;
            this.btnSaveCondition.Text = "この条件を登録する(&R)";
            this.btnSaveCondition.UseVisualStyleBackColor = true;
            this.btnSaveCondition.Click += new System.EventHandler(this.btnSaveCondition_Click);
            // 
            // btnApplyCondition
            // 
            this.btnApplyCondition.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnApplyCondition.Enabled = false;
            this.btnApplyCondition.Location = new System.Drawing.Point(376, 12);
            this.btnApplyCondition.Name = "btnApplyCondition";
            this.btnApplyCondition.Size = new System.Drawing.Size(72, 23);
            this.btnApplyCondition.TabIndex = 2;
            this.btnApplyCondition.Text = "適用(&A)";
            this.btnApplyCondition.UseVisualStyleBackColor = true;
            this.btnApplyCondition.Click += new System.EventHandler(this.btnApplyCondition_Click);
            // 
            // btnDeleteCondition
            // 
            this.btnDeleteCondition.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnDeleteCondition.Enabled = false;
            this.btnDeleteCondition.Location = new System.Drawing.Point(169, 190);
            this.btnDeleteCondition.Name = "btnDeleteCondition";
            this.btnDeleteCondition.Size = new System.Drawing.Size(81, 23);
            this.btnDeleteCondition.TabIndex = 28;
            this.btnDeleteCondition.Text = "削除する(&D)";
            this.btnDeleteCondition.UseVisualStyleBackColor = true;
            this.btnDeleteCondition.Click += new System.EventHandler(this.btnDeleteCondition_Click);
            // 
            // SetConditions
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(463, 313);
            this.Controls.Add(this.btnDeleteCondition);
            this.Controls.Add(this.btnSaveCondition);
            this.Controls.Add(this.btnApplyCondition);
            this.Controls.Add(this.cmbSavedCondition);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cmbCondition5);
            this.Controls.Add(this.tbValue5);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cmbColumn5);
            this.Controls.Add(this.cmbAndOr4);
            this.Controls.Add(this.cmbCondition4);
            this.Controls.Add(this.tbValue4);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmbColumn4);
            this.Controls.Add(this.cmbAndOr3);
            this.Controls.Add(this.cmbCondition3);
            this.Controls.Add(this.tbValue3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbColumn3);
            this.Controls.Add(this.cmbAndOr2);
            this.Controls.Add(this.cmbCondition2);
            this.Controls.Add(this.tbValue2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbColumn2);
            this.Controls.Add(this.cmbAndOr1);
            this.Controls.Add(this.cmbCondition1);
            this.Controls.Add(this.tbValue1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbColumn1);
            this.Controls.Add(this.label12);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetConditions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "追加の抽出条件";
            this.Load += new System.EventHandler(this.SetConditions_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
