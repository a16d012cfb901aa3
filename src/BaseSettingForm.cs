/*
 * Settings dialog for registering worker, reagent and chip entries, for the popup-message option,
 * and for finding Bluetooth serial ports and the pipette IDs behind them. The caller must hand in
 * the three registration lists, a closed serial port and the Bluetooth ID list through the Set
 * methods before showing the form, because Load already reads the Bluetooth list.
 * MakePipettyProList queries WMI for PnP devices, keeps COM ports whose name mentions Bluetooth,
 * derives each MAC address from the registry or the device ID, and fills three index-aligned combo
 * boxes. The search button opens each port in turn, asks the device for its ID, stores IDs that
 * differ keyed by MAC, then rebuilds the combos and the list box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using System.Management;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using SuperMultiMode.Properties;

namespace SuperMultiMode
{
	public class BaseSettingForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblWorker;
		private System.Windows.Forms.Label lblReagent;
		private System.Windows.Forms.Label lblChip;
		private System.Windows.Forms.TextBox textWorker;
		private System.Windows.Forms.TextBox textReagent;
		private System.Windows.Forms.TextBox textChip;
		private System.Windows.Forms.Button btnWorkerRegist;
		private System.Windows.Forms.Button btnWorkerList;
		private System.Windows.Forms.Button btnReagentList;
		private System.Windows.Forms.Button btnReagentRegist;
		private System.Windows.Forms.Button btnChipList;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button btnChipRegist;
		private System.Windows.Forms.Button btnBaseClose;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Supplied by SetDataList; the register buttons add to and save these, and the list
		/// buttons pass them to RegistListForm, so all three must be set before any of those
		/// buttons is used.
		/// </summary>
		private REGIST_LIST m_WorkerList;
		private REGIST_LIST m_ReagentList;
		private REGIST_LIST m_ChipList;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.ComboBox cmbPopupMessageSet;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnSerachPipetty;
		private System.Windows.Forms.GroupBox groupBox5;
		/// <summary>
		/// cmbSerialPort, cmbSetMacAddress1 and cmbSetPipettyId1 are always filled together, so
		/// index i in each describes the same port; AllSerialPortCheck and MakePipettyProIdList
		/// index all three by the count of this one.
		/// </summary>
		private System.Windows.Forms.ComboBox cmbSetPipettyId1;
		private System.Windows.Forms.ComboBox cmbSetMacAddress1;
		private System.Windows.Forms.ComboBox cmbSerialPort;

		private System.Windows.Forms.ListBox listBoxPipetty;

		/// <summary>
		/// Shared with the caller; AllSerialPortCheck points it at each discovered port in turn and
		/// restores the original PortName afterwards.
		/// </summary>
		private SerialPort m_SerialPort;
		/// <summary>
		/// Pairs of MAC address (column 0) and pipette ID (column 1), as used by Search(0, ...) and
		/// GetData(1, ...).
		/// </summary>
		private REGIST_LIST_2 m_PipettyBTList;


		public BaseSettingForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		#region Windows フォーム デザイナで生成されたコード 

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseSettingForm));
			this.lblWorker = new System.Windows.Forms.Label();
			this.lblReagent = new System.Windows.Forms.Label();
			this.lblChip = new System.Windows.Forms.Label();
			this.textWorker = new System.Windows.Forms.TextBox();
			this.textReagent = new System.Windows.Forms.TextBox();
			this.textChip = new System.Windows.Forms.TextBox();
			this.btnWorkerRegist = new System.Windows.Forms.Button();
			this.btnWorkerList = new System.Windows.Forms.Button();
			this.btnReagentList = new System.Windows.Forms.Button();
			this.btnReagentRegist = new System.Windows.Forms.Button();
			this.btnChipList = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btnChipRegist = new System.Windows.Forms.Button();
			this.btnBaseClose = new System.Windows.Forms.Button();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.cmbPopupMessageSet = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnSerachPipetty = new System.Windows.Forms.Button();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.listBoxPipetty = new System.Windows.Forms.ListBox();
			this.cmbSetPipettyId1 = new System.Windows.Forms.ComboBox();
			this.cmbSetMacAddress1 = new System.Windows.Forms.ComboBox();
			this.cmbSerialPort = new System.Windows.Forms.ComboBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblWorker
			// 
			resources.ApplyResources(this.lblWorker, "lblWorker");
			this.lblWorker.Name = "lblWorker";
			// 
			// lblReagent
			// 
			resources.ApplyResources(this.lblReagent, "lblReagent");
			this.lblReagent.Name = "lblReagent";
			// 
			// lblChip
			// 
			resources.ApplyResources(this.lblChip, "lblChip");
			this.lblChip.Name = "lblChip";
			// 
			// textWorker
			// 
			resources.ApplyResources(this.textWorker, "textWorker");
			this.textWorker.Name = "textWorker";
			// 
			// textReagent
			// 
			resources.ApplyResources(this.textReagent, "textReagent");
			this.textReagent.Name = "textReagent";
			// 
			// textChip
			// 
			resources.ApplyResources(this.textChip, "textChip");
			this.textChip.Name = "textChip";
			// 
			// btnWorkerRegist
			// 
			resources.ApplyResources(this.btnWorkerRegist, "btnWorkerRegist");
			this.btnWorkerRegist.Name = "btnWorkerRegist";
			this.btnWorkerRegist.UseVisualStyleBackColor = true;
			this.btnWorkerRegist.Click += new System.EventHandler(this.btnWorkerRegist_Click);
			// 
			// btnWorkerList
			// 
			resources.ApplyResources(this.btnWorkerList, "btnWorkerList");
			this.btnWorkerList.Name = "btnWorkerList";
			this.btnWorkerList.UseVisualStyleBackColor = true;
			this.btnWorkerList.Click += new System.EventHandler(this.btnWorkerList_Click);
			// 
			// btnReagentList
			// 
			resources.ApplyResources(this.btnReagentList, "btnReagentList");
			this.btnReagentList.Name = "btnReagentList";
			this.btnReagentList.UseVisualStyleBackColor = true;
			this.btnReagentList.Click += new System.EventHandler(this.btnReagentList_Click);
			// 
			// btnReagentRegist
			// 
			resources.ApplyResources(this.btnReagentRegist, "btnReagentRegist");
			this.btnReagentRegist.Name = "btnReagentRegist";
			this.btnReagentRegist.UseVisualStyleBackColor = true;
			this.btnReagentRegist.Click += new System.EventHandler(this.btnReagentRegist_Click);
			// 
			// btnChipList
			// 
			resources.ApplyResources(this.btnChipList, "btnChipList");
			this.btnChipList.Name = "btnChipList";
			this.btnChipList.UseVisualStyleBackColor = true;
			this.btnChipList.Click += new System.EventHandler(this.btnChipList_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnWorkerList);
			this.groupBox1.Controls.Add(this.btnWorkerRegist);
			this.groupBox1.Controls.Add(this.textWorker);
			this.groupBox1.Controls.Add(this.lblWorker);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.btnReagentList);
			this.groupBox2.Controls.Add(this.btnReagentRegist);
			this.groupBox2.Controls.Add(this.textReagent);
			this.groupBox2.Controls.Add(this.lblReagent);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Controls.Add(this.btnChipList);
			this.groupBox3.Controls.Add(this.btnChipRegist);
			this.groupBox3.Controls.Add(this.textChip);
			this.groupBox3.Controls.Add(this.lblChip);
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// btnChipRegist
			// 
			resources.ApplyResources(this.btnChipRegist, "btnChipRegist");
			this.btnChipRegist.Name = "btnChipRegist";
			this.btnChipRegist.UseVisualStyleBackColor = true;
			this.btnChipRegist.Click += new System.EventHandler(this.btnChipRegist_Click);
			// 
			// btnBaseClose
			// 
			resources.ApplyResources(this.btnBaseClose, "btnBaseClose");
			this.btnBaseClose.Name = "btnBaseClose";
			this.btnBaseClose.UseVisualStyleBackColor = true;
			this.btnBaseClose.Click += new System.EventHandler(this.btnBaseClose_Click_1);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.cmbPopupMessageSet);
			this.groupBox4.Controls.Add(this.label3);
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
			// 
			// cmbPopupMessageSet
			// 
			this.cmbPopupMessageSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPopupMessageSet.FormattingEnabled = true;
			this.cmbPopupMessageSet.Items.AddRange(new object[] {
            resources.GetString("cmbPopupMessageSet.Items"),
            resources.GetString("cmbPopupMessageSet.Items1")});
			resources.ApplyResources(this.cmbPopupMessageSet, "cmbPopupMessageSet");
			this.cmbPopupMessageSet.Name = "cmbPopupMessageSet";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// btnSerachPipetty
			// 
			resources.ApplyResources(this.btnSerachPipetty, "btnSerachPipetty");
			this.btnSerachPipetty.Name = "btnSerachPipetty";
			this.btnSerachPipetty.UseVisualStyleBackColor = true;
			this.btnSerachPipetty.Click += new System.EventHandler(this.btnSerachPipetty_Click);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.listBoxPipetty);
			this.groupBox5.Controls.Add(this.btnSerachPipetty);
			resources.ApplyResources(this.groupBox5, "groupBox5");
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.TabStop = false;
			// 
			// listBoxPipetty
			// 
			resources.ApplyResources(this.listBoxPipetty, "listBoxPipetty");
			this.listBoxPipetty.FormattingEnabled = true;
			this.listBoxPipetty.Name = "listBoxPipetty";
			// 
			// cmbSetPipettyId1
			// 
			this.cmbSetPipettyId1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cmbSetPipettyId1, "cmbSetPipettyId1");
			this.cmbSetPipettyId1.FormattingEnabled = true;
			this.cmbSetPipettyId1.Name = "cmbSetPipettyId1";
			// 
			// cmbSetMacAddress1
			// 
			this.cmbSetMacAddress1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cmbSetMacAddress1, "cmbSetMacAddress1");
			this.cmbSetMacAddress1.FormattingEnabled = true;
			this.cmbSetMacAddress1.Name = "cmbSetMacAddress1";
			// 
			// cmbSerialPort
			// 
			this.cmbSerialPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cmbSerialPort, "cmbSerialPort");
			this.cmbSerialPort.FormattingEnabled = true;
			this.cmbSerialPort.Name = "cmbSerialPort";
			// 
			// BaseSettingForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cmbSetPipettyId1);
			this.Controls.Add(this.cmbSetMacAddress1);
			this.Controls.Add(this.cmbSerialPort);
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.btnBaseClose);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "BaseSettingForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BaseSettingForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BaseSettingForm_FormClosed);
			this.Load += new System.EventHandler(this.BaseSettingForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		//---------------------------------------------------------------------
		// 
		//---------------------------------------------------------------------
		public void SetDataList(ref REGIST_LIST WorkerList, ref REGIST_LIST ReagentList, ref REGIST_LIST ChipList)
		{
			m_WorkerList = WorkerList;
			m_ReagentList = ReagentList;
			m_ChipList = ChipList;
		}

		//---------------------------------------------------------------------
		// 
		//---------------------------------------------------------------------
		public bool SetSerialPort(ref SerialPort SerialPort)
		{
			// Uart判定.
			if ( SerialPort.IsOpen == true ) {						// シリアルポートOPEN中.
				// An open port is refused because the scan must change PortName, which SerialPort
				// does not allow while open; m_SerialPort is then left unchanged.
				return false;
			}

			m_SerialPort = SerialPort;

			return true;
		}


		//---------------------------------------------------------------------
		// 
		//---------------------------------------------------------------------
		public void SetPipettyBTList(ref REGIST_LIST_2 PipettyBTList)
		{
			m_PipettyBTList = PipettyBTList;
		}

		//-----------------------------------------------------------------------
		// 初期化処理
		//-----------------------------------------------------------------------
		private void BaseSettingForm_Load(object sender, EventArgs e)
		{
			textWorker.Text = "";
			textReagent.Text = "";
			textChip.Text = "";

			// Index 0 means popups on and index 1 off; FormClosed applies the same mapping in
			// reverse.
			if (Settings.Default.m_bPopupMessage == true) {
				cmbPopupMessageSet.SelectedIndex = 0;
			}
			else {
				cmbPopupMessageSet.SelectedIndex = 1;
			}

			// MakePipettyProList must run first, since MakePipettyProIdList only reads the combo
			// boxes it fills.
			MakePipettyProList();
			MakePipettyProIdList();

			// デスクトップサイズ以下に合わせる
			// 画面サイズを超えない様にサイズを補正する
			int		h, w;
			Size	cs, s;
			int		Margin;
			Rectangle		r;

			r = Screen.GetBounds(this);
			h = r.Height;
			w = Screen.GetBounds(this).Width;

			cs = this.ClientSize;
			s = this.Size;

			// Shrinks the form when it is larger than the screen. Example: screen 1024x768, Size
			// 1100x700, ClientSize 1084x661 gives width Margin 16, so cs.Width = 1008; the height
			// fits, so cs.Height = 700, and the form is placed at 0,0 as 1008x700.
			if (s.Width > w || s.Height > h) {				// フォームが画面サイズを超えてたらサイズ補正
				Margin = s.Width - cs.Width;
				if (s.Width > w) {
					cs.Width = w - Margin;
				}
				else {
					cs.Width = s.Width;
				}
				Margin = s.Height - cs.Height;
				if (s.Height > h) {
					cs.Height = h - Margin;
				}
				else {
					cs.Height = s.Height;
				}
				SetDesktopBounds(0, 0, cs.Width, cs.Height);			
			}

		}


		//-----------------------------------------------------------------------
		// クローズ処理
		//-----------------------------------------------------------------------
		private void BaseSettingForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			textWorker.Text = "";
			textReagent.Text = "";
			textChip.Text = "";

			// Saved on every close, so the choice persists even if nothing else changed.
			if ( cmbPopupMessageSet.SelectedIndex == 0 ) {
				Settings.Default.m_bPopupMessage = true;
			}
			else {
				Settings.Default.m_bPopupMessage = false;
			}
			Settings.Default.Save();
		}

		//-----------------------------------------------------------------------
		// ハンドラ
		//-----------------------------------------------------------------------
		private void BaseSettingForm_FormClosing(object sender, FormClosingEventArgs e)
		{
		}

		private void btnWorkerRegist_Click(object sender, System.EventArgs e)
		{
			// An empty name is rejected before AddRegist; if AddRegist returns false, an error is
			// shown and nothing is saved.
			if (string.IsNullOrEmpty(textWorker.Text)) {
				MessageBox.Show(Resources.ids_Invalidate, Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (m_WorkerList.AddRegist(textWorker.Text) == false) {
				MessageBox.Show(Resources.ids_RegistError, Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			m_WorkerList.SaveData();
		}


		//-----------------------------------------------------------------------
		// ハンドラ
		//-----------------------------------------------------------------------
		private void btnWorkerList_Click(object sender, System.EventArgs e)
		{
			RegistListForm Form = new RegistListForm();
			// The second argument tells RegistListForm which list it receives: 0 here, 1 for
			// reagents, 2 for chips.
			Form.SetData(ref m_WorkerList, 0);
			Form.ShowDialog();
		}

		//-----------------------------------------------------------------------
		// ハンドラ
		//-----------------------------------------------------------------------
		private void btnReagentRegist_Click(object sender, System.EventArgs e)
		{
			if (string.IsNullOrEmpty(textReagent.Text)) {
				MessageBox.Show(Resources.ids_Invalidate, Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (m_ReagentList.AddRegist(textReagent.Text) == false) {
				MessageBox.Show(Resources.ids_RegistError, Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			m_ReagentList.SaveData();
		}

		//-----------------------------------------------------------------------
		// ハンドラ
		//-----------------------------------------------------------------------
		private void btnReagentList_Click(object sender, System.EventArgs e)
		{
			RegistListForm Form = new RegistListForm();
			Form.SetData(ref m_ReagentList, 1);
			Form.ShowDialog();
		}

		//-----------------------------------------------------------------------
		// ハンドラ
		//-----------------------------------------------------------------------
		private void btnChipRegist_Click(object sender, System.EventArgs e)
		{
			if (string.IsNullOrEmpty(textChip.Text)) {
				MessageBox.Show(Resources.ids_Invalidate, Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (m_ChipList.AddRegist(textChip.Text) == false) {
				MessageBox.Show(Resources.ids_RegistError, Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			m_ChipList.SaveData();
		}

		//-----------------------------------------------------------------------
		// ハンドラ
		//-----------------------------------------------------------------------
		private void btnChipList_Click(object sender, System.EventArgs e)
		{
			RegistListForm Form = new RegistListForm();
			Form.SetData(ref m_ChipList, 2);
			Form.ShowDialog();
		}

		private void btnBaseClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnBaseClose_Click_1(object sender, EventArgs e)
		{
			Close();
		}

		private void btnSerachPipetty_Click(object sender, EventArgs e)
		{
			// The scan runs on the UI thread and can block for about a second per responding port,
			// so the button stays disabled until the lists are rebuilt.
			btnSerachPipetty.Enabled = false;
			AllSerialPortCheck();
			MakePipettyProList();
			MakePipettyProIdList();
			btnSerachPipetty.Enabled = true;
		}

		//-----------------------------------------------------------------------
		// ポートを全部チェックしてピペッティIDを取得する
		//-----------------------------------------------------------------------
		private void AllSerialPortCheck()
		{
			string		s, strSPId, strMac, strGetSPId;
			// Remembered so the caller's port name is restored after all candidates have been
			// tried.
			string		strCurPort = m_SerialPort.PortName;

			int Count = cmbSetPipettyId1.Items.Count;

			for ( int i = 0; i < Count; i++ ) {
				// Macアドレス,ピペットID取得
				s = cmbSerialPort.Items[i].ToString();
				strSPId = cmbSetPipettyId1.Items[i].ToString();
				strMac = cmbSetMacAddress1.Items[i].ToString();

				// COMポート設定
				m_SerialPort.PortName = s;

				// COMポートオープン
				try {
					// Ports that cannot be opened, for example because they are in use, are
					// skipped without a message.
					m_SerialPort.Open();
				}
				catch ( Exception ) {
					// オープンできなければ次のポートへ
					continue;
				}

				// ポートオープンなら次の処理.
				if ( m_SerialPort.IsOpen == true ) {
					strGetSPId = GetPipettyNo();					// COMの先のピペッティIDを取得
					// An ID is stored only when the device answered and the answer differs from
					// the ID shown for that port, which is either a stored ID or one derived from
					// the MAC. It is saved only when AddRegist succeeds.
					if ( strGetSPId != "" && strGetSPId != strSPId ) {	// 登録ピペットIDと読込IDの差異判定
						if ( m_PipettyBTList.AddRegist(strMac, strGetSPId) ) {
							m_PipettyBTList.SaveData();					// ファイル保存
						}
					}
					// ポートを閉じる
					m_SerialPort.Close();
				}
			}

			// COMポートを戻す
			m_SerialPort.PortName = strCurPort;
		}

		//-----------------------------------------------------------------------
		// 接続されたピペットのリストを作成する
		//-----------------------------------------------------------------------
		private void MakePipettyProList()
		{
			cmbSerialPort.Items.Clear();
			cmbSetPipettyId1.Items.Clear();
			cmbSetMacAddress1.Items.Clear();

			String			strSource;
			// Enumerates every Plug and Play device through WMI; a serial port's Name carries its
			// COM number, for example "Standard Serial over Bluetooth link (COM5)".
			ManagementClass mngclss = new ManagementClass("Win32_PnPEntity");

			ManagementObjectCollection moc = mngclss.GetInstances();

			// Matches COM1 to COM999; only the first match in the name is used as the port name.
			Regex regComNo = new Regex("(COM[1-9][0-9]?[0-9]?)");
			Regex regBlue1 = new Regex("Bluetooth Serial Port");
			Regex regBlue2 = new Regex("Bluetooth");

			foreach ( ManagementObject mo in moc ) {
				object namevalue = mo.GetPropertyValue("Name");
				if ( namevalue == null ) {							// nullは取得失敗で不正
					continue;
				}
				strSource = namevalue.ToString();
				if ( regComNo.IsMatch(strSource) ) {				// COM1～をチェック
					Match	m = regComNo.Match(strSource);
					String	strComNo = m.ToString();
					// Any name containing "Bluetooth" is accepted, and DeviceID decides which MAC
					// parser applies.
					if ( regBlue2.IsMatch(strSource) ) {			// Bluetooth検索
						object cap = mo.GetPropertyValue("Caption");

						object did = mo.GetPropertyValue("DeviceID");
						// Stays "****" when DeviceID is missing or has neither known prefix; such
						// ports are still listed.
						String	sMac = "****";
						String	sSource;
						if ( did != null ) {
							sSource = did.ToString();
							if ( sSource.StartsWith("BTMUSB") ) {
								sMac = GetMacAddressBTMUSB(sSource);
							}
							else if ( sSource.StartsWith("BTHENUM") ) {
								sMac = GetMacAddressBTHENUM(sSource);
							}

						}
						// Devices reporting an all-zero address are left out, so all three combos
						// stay aligned.
						if ( sMac.StartsWith("00 00 00 00 00 00") == false ) {
							cmbSerialPort.Items.Add(strComNo);
							cmbSetMacAddress1.Items.Add(sMac);

							// Macアドレスからピペット IDを検索
							int nPipety = m_PipettyBTList.Search(0, sMac);
							// Without a stored ID, the last three octets become the ID: "F4 30 B9
							// 71 3A 9E " gives Substring(9,2) "71", (12,2) "3A" and (15,2) "9E",
							// so "713A9E". A shorter value such as "****" is used as is.
							if ( nPipety >= 0 ) {
								sSource = m_PipettyBTList.GetData(1, nPipety);
							}
							else if ( sMac.Length >= 17 ) {
								sSource = sMac.Substring(9, 2);
								sSource += sMac.Substring(12, 2);
								sSource += sMac.Substring(15, 2);
							}
							else {
								sSource = sMac;
							}
							cmbSetPipettyId1.Items.Add(sSource);
						}
					}

				}
			}
		}

		//-----------------------------------------------------------------------
		// ピペッティリストを作成する
		//-----------------------------------------------------------------------
		private void MakePipettyProIdList()
		{
			// Each entry reads "ID : MAC", built from the aligned combo boxes.
			listBoxPipetty.Items.Clear();
			int Count = cmbSetPipettyId1.Items.Count;
			for ( int i = 0; i < Count; i++) {
				string	s = cmbSetPipettyId1.Items[i].ToString();
				s += " : ";
				s += cmbSetMacAddress1.Items[i].ToString();
				listBoxPipetty.Items.Add(s);
			}
		}


		//---------------------------------------------------------------------
		// MacアドレスをLocalMachineから取得する
		//---------------------------------------------------------------------
		private string GetMacAddressBTMUSB(string strSource)
		{
			string strMac = "****";
			RegistryKey rg;

			// BDAddress under the device's Device Parameters key holds the address as raw bytes.
			string strSub = @"SYSTEM\CurrentControlSet\Enum\";
			strSub += strSource;
			strSub += @"\Device Parameters";

			rg = Registry.LocalMachine.OpenSubKey(strSub);
			Byte[] ret = null;
			if ( rg != null ) {
				ret = rg.GetValue("BDAddress") as byte[];
				rg.Close();
			}

			string res = ( ret != null ) ? BitConverter.ToString(ret) : "";

			// BitConverter gives "9E-3A-71-B9-30-F4" for six bytes; stepping j from 15 down by 3
			// reads the bytes in reverse, giving "F4 30 B9 71 3A 9E ", with a trailing space. A
			// missing key or value leaves "****".
			if ( res.Length >= 16 ) {
				int j = 15;
				strMac = "";
				for ( int i = 0; i < 6; i++ ) {
					strMac += res.Substring(j, 2);
					strMac += " ";
					j -= 3;
				}
				// 例)F4 30 B9 71 3A 9E
			}
			return strMac;
		}

		//---------------------------------------------------------------------
		// MacアドレスをLocalMachineから取得する
		//---------------------------------------------------------------------
		private string GetMacAddressBTHENUM(string strSource)
		{
			int Sp, nLen;
			int Find;

			Sp = 0;
			nLen = strSource.Length;
			Find = 9999;
			// Finds the last '&'. The search starts at Sp + 1, so with no '&' Sp stays 0 and the
			// address is taken from index 1.
			while ( Find >= 0 ) {
				Find = strSource.IndexOf('&', Sp + 1);
				if ( Find >= 0 ) {
					Sp = Find;
				}
			}

			// 最後の'&'の次から12文字がMacアドレス
			string strID;
			string strMac;
			// At least 12 characters must follow the last '&'. For "...&F430B9713A9E_..." the
			// result is "F4 30 B9 71 3A 9E ", matching the spacing of the registry parser, so the
			// offsets in MakePipettyProList work for both.
			if ( Sp + 12 < nLen ) {
				strID = strSource.Substring(Sp + 1, 12);
				strMac = "";
				Sp = 0;
				for ( int i = 0; i < 6; i++ ) {
					strMac += strID.Substring(Sp, 2);
					strMac += " ";
					Sp += 2;
				}
			}
			else {
				strMac = "****";
			}
			return strMac;
		}


		//-----------------------------------------------------------------------
		// ピペットのIDをコマンド取得する
		//-----------------------------------------------------------------------
		String GetPipettyNo()
		{
			int i, nBytesRead;
			Byte[] buff = new Byte[64];							//64Byte
			Byte[] buff2 = new Byte[64];						//64Byte
			string szBuff = "";

			// 交信
			i = 0;
			// Five-byte request frame; its length is carried in i, which is then passed to Write.
			buff2[i++] = 0x02;			// Top
			buff2[i++] = 0x02;
			buff2[i++] = 0x00;
			buff2[i++] = 0x4e;			//' "N"
			buff2[i++] = 0x03;			//End
			try {
				// Stale bytes are discarded so that the bytes read afterwards belong to this
				// request.
				m_SerialPort.DiscardOutBuffer();
				m_SerialPort.DiscardInBuffer();
				m_SerialPort.Write(buff2, 0, i);
				i = 0;
				nBytesRead = 0;
				// Polls every 100 ms and gives up after 11 polls; Read is still called, and with
				// fewer than 34 bytes buff[33] stays 0 in the fresh buffer, so the frame check
				// fails.
				while ( nBytesRead < 34 ) {						//34バイト応答
					nBytesRead = m_SerialPort.BytesToRead;
					System.Threading.Thread.Sleep(100);
					i++;
					if ( i > 10 ) {								//約1秒で見切り
						break;
					}
				}
				m_SerialPort.Read(buff, 0, 34);					//34バイト取得
				// Bytes 3 to 32 carry the ID, read as single-byte characters up to the first zero,
				// so at most 30 characters.
				if ( buff[0] == 0x02 && buff[33] == 0x03 ) {		// STX,ETXチェック
					for ( i = 3; i < 33; i++ ) {
						if ( buff[i] == 0 ) break;				//NULL EndMark
						szBuff += (char)buff[i];
					}
				}
			}
			catch ( TimeoutException ) {
				szBuff = "";
			}
			catch ( System.IO.IOException ) {
				szBuff = "";
			}
			return szBuff;
		}

	}
}
