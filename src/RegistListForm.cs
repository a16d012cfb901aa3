/*
 * Shows the entries of a REGIST_LIST in a list box and lets the user delete the selected entry,
 * writing the list back through SaveData when the close button is pressed. SetData must be called
 * before the form loads, because the Load handler reads both the list and the kind number to build
 * the title and fill the box. If the window is larger than its screen when loaded, it is shrunk
 * and moved to the screen origin.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SuperMultiMode {
    public class RegistListForm : Form {
        /// <summary>
        /// One of these three values is passed as nRegistNo to SetData and chooses the title suffix
        /// in the Load handler.
        /// </summary>
        public const int REG_WORKER = 0;
        public const int REG_REAGENT = 1;
        public const int REG_CHIP = 2;

        /// <summary>データ：登録リスト</summary>
        private REGIST_LIST m_RegistList;
        private int m_nRegistNo;

        private IContainer components = null;
        private Label lblRegistName;
        private ListBox listRegistMember;
        private Button btnDeleteMember;
        private Button btnListClose;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RegistListForm() {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the list and kind number for the Load handler, so it has to run before the form
        /// is shown.
        /// </summary>
        public void SetData(ref REGIST_LIST RegistList, int nRegistNo) {
            m_RegistList = RegistList;
            m_nRegistNo = nRegistNo;
        }

        private void RegistListForm_Load(object sender, EventArgs e) {
            String strBuf = Properties.Resources.ids_TitleRegistForm;
            lblRegistName.Text = strBuf + " - ";
            // Any value other than the three constants leaves the label ending in " - " with no
            // suffix.
            switch (m_nRegistNo) {
            case REG_WORKER:
                lblRegistName.Text += Properties.Resources.ids_TitleRegistForm_Operator;
                break;
            case REG_REAGENT:
                lblRegistName.Text += Properties.Resources.ids_TitleRegistForm_Reagent;
                break;
            case REG_CHIP:
                lblRegistName.Text += Properties.Resources.ids_TitleRegistForm_Tip;
                break;
            }

            listRegistMember.Items.Clear();
            int i, nNum = m_RegistList.GetRegistNum();
            // Items are added in index order, so list box positions match the list's indexes,
            // which the delete handler relies on.
            if (nNum > 0) {
                for (i = 0; i < nNum; i++) {
                    listRegistMember.Items.Add(m_RegistList.GetData(i));
                }
            }

            // 画面の解像度が処理に入ってきた時よりも小さい場合にフォームの再設定を行う
            int nH, nW;
            nH = Screen.GetBounds(this).Height;
            nW = Screen.GetBounds(this).Width;
            Size sizeClient = this.ClientSize;
            Size sizeWindow = this.Size;
            // For example, with a 1024x768 screen, a 1100x600 window and a 1084x570 client area,
            // the border is 16 and the width becomes 1008. The height fits, so it stays at 600,
            // and the window is placed at 0,0 with size 1008x600.
            if (sizeWindow.Width > nW || sizeWindow.Height > nH) {
                int nBorder = sizeWindow.Width - sizeClient.Width;
                if (sizeWindow.Width > nW) {
                    sizeClient.Width = nW - nBorder;
                } else {
                    sizeClient.Width = sizeWindow.Width;
                }
                nBorder = sizeWindow.Height - sizeClient.Height;
                if (sizeWindow.Height > nH) {
                    sizeClient.Height = nH - nBorder;
                } else {
                    sizeClient.Height = sizeWindow.Height;
                }
                this.SetDesktopBounds(0, 0, sizeClient.Width, sizeClient.Height);
            }
        }

        private void RegistListForm_FormClosing(object sender, FormClosingEventArgs e) {

        }

        /// <summary>
        /// フォームクローズ時イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RegistListForm_FormClosed(object sender, FormClosedEventArgs e) {

        }

        /// <summary>
        /// メンバー削除ボタンクリック時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteMember_Click(object sender, EventArgs e) {
            int nIndex = listRegistMember.SelectedIndex;
            // SelectedIndex is -1 when nothing is selected, so the click does nothing then.
            // Removing the same index from both the list and the box keeps them aligned.
            if (nIndex != -1) {
                m_RegistList.RemoveAt(nIndex);
                listRegistMember.Items.RemoveAt(nIndex);
            }
        }

        /// <summary>
        /// 閉じるボタンクリック時処理 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e) {
            // Deletions are written back only here. The closing handlers are empty, so closing the
            // form any other way does not call SaveData.
            m_RegistList.SaveData();
            this.Close();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The positions, sizes and texts of the controls come from the form's resources through
        /// ApplyResources, not from this code.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RegistListForm));
            this.lblRegistName = new Label();
            this.listRegistMember = new ListBox();
            this.btnDeleteMember = new Button();
            this.btnListClose = new Button();
            this.SuspendLayout();
            //
            // lblRegistName
            //
            resources.ApplyResources(this.lblRegistName, "lblRegistName");
            this.lblRegistName.Name = "lblRegistName";
            //
            // listRegistMember
            //
            this.listRegistMember.FormattingEnabled = true;
            resources.ApplyResources(this.listRegistMember, "listRegistMember");
            this.listRegistMember.Name = "listRegistMember";
            //
            // btnDeleteMember
            //
            resources.ApplyResources(this.btnDeleteMember, "btnDeleteMember");
            this.btnDeleteMember.Name = "btnDeleteMember";
            this.btnDeleteMember.UseVisualStyleBackColor = true;
            this.btnDeleteMember.Click += new EventHandler(this.btnDeleteMember_Click);
            //
            // btnListClose
            //
            resources.ApplyResources(this.btnListClose, "btnListClose");
            this.btnListClose.Name = "btnListClose";
            this.btnListClose.UseVisualStyleBackColor = true;
            this.btnListClose.Click += new EventHandler(this.btnClose_Click);
            //
            // RegistListForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnListClose);
            this.Controls.Add(this.btnDeleteMember);
            this.Controls.Add(this.listRegistMember);
            this.Controls.Add(this.lblRegistName);
            this.Name = "RegistListForm";
            this.FormClosing += new FormClosingEventHandler(this.RegistListForm_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.RegistListForm_FormClosed);
            this.Load += new EventHandler(this.RegistListForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
