/*
 * Lets the user type or pick a name under which to save the current extraction conditions. On
 * load, the combo box is filled with the names from db.GetConditionsTable. On OK, the typed name
 * is trimmed and looked up in that same table to find an existing id, and an overwrite is
 * confirmed. The id and name are then left in the public fields for the caller to read once
 * DialogResult is OK.
 */
using System;
using System.Data;
using System.Windows.Forms;

using AtesakiDb;

namespace alleTia
{
    /// <summary>
    /// 抽出条件を保存する名前を指定する
    /// </summary>
    public partial class SaveConditionForm : Form
    {
        /// <summary>
        /// 上書きする保存済み抽出条件のID（新しく保存する場合は 0）
        /// </summary>
        public int id_condition = 0;

        /// <summary>
        /// 保存する抽出条件の名前
        /// </summary>
        public string name_condition = "";

        private Db db { get; set; }

        public SaveConditionForm(Db db)
        {
            InitializeComponent();

            this.db = db;
        }

        private void SaveConditionForm_Load(object sender, EventArgs e)
        {
            // 保存済みの名前を候補にする（選ぶと上書き）
            DataTable table = this.db.GetConditionsTable();
            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    this.cmbName.Items.Add(row["name_condition"].ToString());
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string name = this.cmbName.Text.Trim();
            if (name == "")
            {
                MessageBox.Show(this, "抽出条件の名前を入力してください。", "操作の確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Names are compared with ==, so a match must be exact apart from the trimmed input,
            // and a saved "a" does not match a typed "A". Without a match, id stays 0.
            int id = 0;
            DataTable table = this.db.GetConditionsTable();
            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    if (row["name_condition"].ToString() == name)
                    {
                        id = int.Parse(row["id_condition"].ToString());
                        break;
                    }
                }
            }

            // 同じ名前があれば上書きの確認
            if (0 < id && MessageBox.Show(this, string.Format("{0}は既にあります。上書きしてもよろしいですか？", name),
                "操作の確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                // Declining the overwrite returns without setting DialogResult, so the dialog
                // stays open and the name can be changed.
                return;
            }

            this.id_condition = id;
            this.name_condition = name;
            // The fields are set before DialogResult because setting it closes the modal dialog,
            // and the caller reads them afterwards.
            this.DialogResult = DialogResult.OK;
        }
    }
}
