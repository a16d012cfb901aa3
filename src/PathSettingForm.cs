/*
 * Lets the user edit two folder paths, rows 0 and 1, held in a REGIST_LIST, and writes them back
 * through that list. The caller passes the list with SetPathList before showing the form. Load
 * copies entries 0 and 1 into the text boxes, and the browse buttons replace a box's text with a
 * chosen folder. OK checks both boxes, stores the trimmed values in the list, calls SaveData and
 * sets m_bChanged before closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SuperMultiMode {
    /// <summary>
    /// 保存パス設定ダイアログ（0:パターンフォルダ、1:ログフォルダ）
    /// </summary>
    public class PathSettingForm : Form {
        /// <summary>
        /// SetPathList resets this, and only OK sets it, after both paths are stored and SaveData
        /// has run; the OK button sets no DialogResult, so the caller reads this flag to learn
        /// whether anything was saved.
        /// </summary>
        public bool m_bChanged;                 //!< パスを変更して保存した

        /// <summary>データ：保存パスリスト</summary>
        private REGIST_LIST m_DataPathList;
        private TextBox[] m_textPath = new TextBox[2];
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PathSettingForm() {
            string[] strTitle = { Properties.Resources.ids_TitlePathForm_Pattern, Properties.Resources.ids_TitlePathForm_Log };
            // Each row sits 56 pixels below the one before: row 1 puts its label at y 68, its box
            // at y 90 and its button at y 89.
            for (int i = 0; i < 2; i++) {
                Label label = new Label();
                label.Text = strTitle[i];
                label.SetBounds(12, 12 + i * 56, 400, 20);
                m_textPath[i] = new TextBox();
                m_textPath[i].SetBounds(12, 34 + i * 56, 400, 22);
                Button btnBrowse = new Button();
                btnBrowse.Text = "...";
                // The row index rides on the button so the one shared click handler knows which
                // box to fill.
                btnBrowse.Tag = i;
                btnBrowse.SetBounds(418, 33 + i * 56, 40, 24);
                btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
                this.Controls.AddRange(new Control[] { label, m_textPath[i], btnBrowse });
            }
            this.btnOK = new Button();
            this.btnOK.Text = "OK";
            this.btnOK.SetBounds(276, 128, 88, 28);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel = new Button();
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.SetBounds(370, 128, 88, 28);
            this.Controls.AddRange(new Control[] { this.btnOK, this.btnCancel });
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(470, 168);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Properties.Resources.ids_AplTitle;
            this.Load += new EventHandler(this.PathSettingForm_Load);
        }

        public void SetPathList(ref REGIST_LIST DataPathList) {
            m_DataPathList = DataPathList;
            m_bChanged = false;
        }

        /// <summary>
        /// SetPathList must have run first, since this reads entries 0 and 1 from m_DataPathList.
        /// </summary>
        private void PathSettingForm_Load(object sender, EventArgs e) {
            for (int i = 0; i < 2; i++) {
                m_textPath[i].Text = m_DataPathList.GetData(i);
            }
        }

        /// <summary>
        /// 参照ボタンクリック時処理
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e) {
            int nIndex = (int)((Button)sender).Tag;
            using (FolderBrowserDialog dlg = new FolderBrowserDialog()) {
                // The folder browser starts at the box's current text, and cancelling it leaves
                // the box unchanged.
                dlg.SelectedPath = m_textPath[nIndex].Text;
                if (dlg.ShowDialog(this) == DialogResult.OK) {
                    m_textPath[nIndex].Text = dlg.SelectedPath;
                }
            }
        }

        /// <summary>
        /// OKボタンクリック時処理（リストに設定してファイル保存）
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e) {
            // Both boxes are checked before anything is stored, so one blank or whitespace-only
            // path leaves the list and SaveData untouched.
            for (int i = 0; i < 2; i++) {
                if (m_textPath[i].Text.Trim() == "") {
                    MessageBox.Show(Properties.Resources.ids_Invalidate, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            for (int i = 0; i < 2; i++) {
                // An index the list does not yet hold goes through AddRegist2 instead of SetData;
                // for a list with one entry, path 0 is set in place and path 1 goes to AddRegist2.
                if (m_DataPathList.GetRegistNum() > i) {
                    m_DataPathList.SetData(m_textPath[i].Text.Trim(), i);
                } else {
                    m_DataPathList.AddRegist2(m_textPath[i].Text.Trim());
                }
            }
            m_DataPathList.SaveData();
            m_bChanged = true;
            this.Close();
        }
    }
}
