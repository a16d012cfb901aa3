namespace SuperMultiMode
{
    partial class SuperMultiStartForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SuperMultiStartForm));
            this.btnInspection = new System.Windows.Forms.Button();
            this.btnEnd = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbSerialPortAll = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbSetPipettyId1 = new System.Windows.Forms.ComboBox();
            this.lblValUnit = new System.Windows.Forms.Label();
            this.lblPipettyVolume = new System.Windows.Forms.Label();
            this.btnPipettyVolume = new System.Windows.Forms.Button();
            this.lblPipettyNo = new System.Windows.Forms.Label();
            this.lblPipettyNoTitle = new System.Windows.Forms.Label();
            this.btnSetPipettyNo = new System.Windows.Forms.Button();
            this.btnVersion = new System.Windows.Forms.Button();
            this.lblPipetty = new System.Windows.Forms.Label();
            this.lblPipettyTitle = new System.Windows.Forms.Label();
            this.btnReSearch = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbSetMacAddress1 = new System.Windows.Forms.ComboBox();
            this.cmbSerialPort = new System.Windows.Forms.ComboBox();
            this.m_serialPort = new System.IO.Ports.SerialPort(this.components);
            this.m_TimerCtrl = new System.Windows.Forms.Timer(this.components);
            this.btnSFInspection = new System.Windows.Forms.Button();
            this.btnBaseSetting = new System.Windows.Forms.Button();
            this.btnPathSetting = new System.Windows.Forms.Button();
            this.groupRegistration = new System.Windows.Forms.GroupBox();
            this.btnPatRegiSMMode = new System.Windows.Forms.Button();
            this.btnPatRegiSFMode = new System.Windows.Forms.Button();
            this.groupInspection = new System.Windows.Forms.GroupBox();
            this.btnLoggingSFMode = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupLogMode = new System.Windows.Forms.GroupBox();
            this.btnLoggingSMMode = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbPalYNum = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbPalXNum = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbPalette = new System.Windows.Forms.ComboBox();
            this.btnWebGARMETRO = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupRegistration.SuspendLayout();
            this.groupInspection.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupLogMode.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnInspection
            // 
            resources.ApplyResources(this.btnInspection, "btnInspection");
            this.btnInspection.Name = "btnInspection";
            this.btnInspection.UseVisualStyleBackColor = true;
            this.btnInspection.Click += new System.EventHandler(this.btnInspection_Click);
            // 
            // btnEnd
            // 
            resources.ApplyResources(this.btnEnd, "btnEnd");
            this.btnEnd.Name = "btnEnd";
            this.btnEnd.UseVisualStyleBackColor = true;
            this.btnEnd.Click += new System.EventHandler(this.btnEnd_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.cmbSerialPortAll);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.cmbSetPipettyId1);
            this.groupBox1.Controls.Add(this.lblValUnit);
            this.groupBox1.Controls.Add(this.lblPipettyVolume);
            this.groupBox1.Controls.Add(this.btnPipettyVolume);
            this.groupBox1.Controls.Add(this.lblPipettyNo);
            this.groupBox1.Controls.Add(this.lblPipettyNoTitle);
            this.groupBox1.Controls.Add(this.btnSetPipettyNo);
            this.groupBox1.Controls.Add(this.btnVersion);
            this.groupBox1.Controls.Add(this.lblPipetty);
            this.groupBox1.Controls.Add(this.lblPipettyTitle);
            this.groupBox1.Controls.Add(this.btnReSearch);
            this.groupBox1.Controls.Add(this.btnClose);
            this.groupBox1.Controls.Add(this.btnOpen);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cmbSetMacAddress1);
            this.groupBox1.Controls.Add(this.cmbSerialPort);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cmbSerialPortAll
            // 
            resources.ApplyResources(this.cmbSerialPortAll, "cmbSerialPortAll");
            this.cmbSerialPortAll.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSerialPortAll.FormattingEnabled = true;
            this.cmbSerialPortAll.Name = "cmbSerialPortAll";
            this.cmbSerialPortAll.SelectedIndexChanged += new System.EventHandler(this.cmbSerialPortAll_SelectedIndexChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // cmbSetPipettyId1
            // 
            resources.ApplyResources(this.cmbSetPipettyId1, "cmbSetPipettyId1");
            this.cmbSetPipettyId1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSetPipettyId1.FormattingEnabled = true;
            this.cmbSetPipettyId1.Name = "cmbSetPipettyId1";
            this.cmbSetPipettyId1.SelectedIndexChanged += new System.EventHandler(this.cmbSetPipettyId1_SelectedIndexChanged);
            // 
            // lblValUnit
            // 
            resources.ApplyResources(this.lblValUnit, "lblValUnit");
            this.lblValUnit.Name = "lblValUnit";
            // 
            // lblPipettyVolume
            // 
            resources.ApplyResources(this.lblPipettyVolume, "lblPipettyVolume");
            this.lblPipettyVolume.BackColor = System.Drawing.SystemColors.Window;
            this.lblPipettyVolume.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPipettyVolume.Name = "lblPipettyVolume";
            // 
            // btnPipettyVolume
            // 
            resources.ApplyResources(this.btnPipettyVolume, "btnPipettyVolume");
            this.btnPipettyVolume.Name = "btnPipettyVolume";
            this.btnPipettyVolume.UseVisualStyleBackColor = true;
            this.btnPipettyVolume.Click += new System.EventHandler(this.btnPipettyValue_Click);
            // 
            // lblPipettyNo
            // 
            resources.ApplyResources(this.lblPipettyNo, "lblPipettyNo");
            this.lblPipettyNo.BackColor = System.Drawing.SystemColors.Window;
            this.lblPipettyNo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPipettyNo.Name = "lblPipettyNo";
            // 
            // lblPipettyNoTitle
            // 
            resources.ApplyResources(this.lblPipettyNoTitle, "lblPipettyNoTitle");
            this.lblPipettyNoTitle.Name = "lblPipettyNoTitle";
            // 
            // btnSetPipettyNo
            // 
            resources.ApplyResources(this.btnSetPipettyNo, "btnSetPipettyNo");
            this.btnSetPipettyNo.Name = "btnSetPipettyNo";
            this.btnSetPipettyNo.UseVisualStyleBackColor = true;
            this.btnSetPipettyNo.Click += new System.EventHandler(this.btnSetPipettyNo_Click);
            // 
            // btnVersion
            // 
            resources.ApplyResources(this.btnVersion, "btnVersion");
            this.btnVersion.Name = "btnVersion";
            this.btnVersion.UseVisualStyleBackColor = true;
            this.btnVersion.Click += new System.EventHandler(this.btnVersion_Click);
            // 
            // lblPipetty
            // 
            resources.ApplyResources(this.lblPipetty, "lblPipetty");
            this.lblPipetty.BackColor = System.Drawing.SystemColors.Window;
            this.lblPipetty.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPipetty.Name = "lblPipetty";
            // 
            // lblPipettyTitle
            // 
            resources.ApplyResources(this.lblPipettyTitle, "lblPipettyTitle");
            this.lblPipettyTitle.Name = "lblPipettyTitle";
            // 
            // btnReSearch
            // 
            resources.ApplyResources(this.btnReSearch, "btnReSearch");
            this.btnReSearch.Name = "btnReSearch";
            this.btnReSearch.UseVisualStyleBackColor = true;
            this.btnReSearch.Click += new System.EventHandler(this.btnReSearch_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnOpen
            // 
            resources.ApplyResources(this.btnOpen, "btnOpen");
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cmbSetMacAddress1
            // 
            resources.ApplyResources(this.cmbSetMacAddress1, "cmbSetMacAddress1");
            this.cmbSetMacAddress1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSetMacAddress1.FormattingEnabled = true;
            this.cmbSetMacAddress1.Name = "cmbSetMacAddress1";
            this.cmbSetMacAddress1.SelectedIndexChanged += new System.EventHandler(this.cmbSetMacAddress1_SelectedIndexChanged);
            // 
            // cmbSerialPort
            // 
            resources.ApplyResources(this.cmbSerialPort, "cmbSerialPort");
            this.cmbSerialPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSerialPort.FormattingEnabled = true;
            this.cmbSerialPort.Name = "cmbSerialPort";
            this.cmbSerialPort.SelectedIndexChanged += new System.EventHandler(this.cmbSerialPort_SelectedIndexChanged);
            // 
            // m_serialPort
            // 
            this.m_serialPort.ReadTimeout = 1000;
            this.m_serialPort.WriteTimeout = 100;
            // 
            // m_TimerCtrl
            // 
            this.m_TimerCtrl.Interval = 500;
            // 
            // btnSFInspection
            // 
            resources.ApplyResources(this.btnSFInspection, "btnSFInspection");
            this.btnSFInspection.Name = "btnSFInspection";
            this.btnSFInspection.UseVisualStyleBackColor = true;
            this.btnSFInspection.Click += new System.EventHandler(this.btnSFInspection_Click);
            // 
            // btnBaseSetting
            // 
            resources.ApplyResources(this.btnBaseSetting, "btnBaseSetting");
            this.btnBaseSetting.Name = "btnBaseSetting";
            this.btnBaseSetting.UseVisualStyleBackColor = true;
            this.btnBaseSetting.Click += new System.EventHandler(this.btnBaseSetting_Click);
            // 
            // btnPathSetting
            // 
            resources.ApplyResources(this.btnPathSetting, "btnPathSetting");
            this.btnPathSetting.Name = "btnPathSetting";
            this.btnPathSetting.UseVisualStyleBackColor = true;
            this.btnPathSetting.Click += new System.EventHandler(this.btnPathSetting_Click);
            // 
            // groupRegistration
            // 
            resources.ApplyResources(this.groupRegistration, "groupRegistration");
            this.groupRegistration.Controls.Add(this.btnPatRegiSMMode);
            this.groupRegistration.Controls.Add(this.btnPatRegiSFMode);
            this.groupRegistration.Name = "groupRegistration";
            this.groupRegistration.TabStop = false;
            // 
            // btnPatRegiSMMode
            // 
            resources.ApplyResources(this.btnPatRegiSMMode, "btnPatRegiSMMode");
            this.btnPatRegiSMMode.Name = "btnPatRegiSMMode";
            this.btnPatRegiSMMode.UseVisualStyleBackColor = true;
            this.btnPatRegiSMMode.Click += new System.EventHandler(this.btnPatRegiSMMode_Click);
            // 
            // btnPatRegiSFMode
            // 
            resources.ApplyResources(this.btnPatRegiSFMode, "btnPatRegiSFMode");
            this.btnPatRegiSFMode.Name = "btnPatRegiSFMode";
            this.btnPatRegiSFMode.UseVisualStyleBackColor = true;
            this.btnPatRegiSFMode.Click += new System.EventHandler(this.btnPatRegiSFMode_Click);
            // 
            // groupInspection
            // 
            resources.ApplyResources(this.groupInspection, "groupInspection");
            this.groupInspection.Controls.Add(this.btnSFInspection);
            this.groupInspection.Controls.Add(this.btnInspection);
            this.groupInspection.Name = "groupInspection";
            this.groupInspection.TabStop = false;
            // 
            // btnLoggingSFMode
            // 
            resources.ApplyResources(this.btnLoggingSFMode, "btnLoggingSFMode");
            this.btnLoggingSFMode.Name = "btnLoggingSFMode";
            this.btnLoggingSFMode.UseVisualStyleBackColor = true;
            this.btnLoggingSFMode.Click += new System.EventHandler(this.btnLoggingMode_Click);
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Controls.Add(this.btnPathSetting);
            this.groupBox4.Controls.Add(this.btnBaseSetting);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // groupLogMode
            // 
            resources.ApplyResources(this.groupLogMode, "groupLogMode");
            this.groupLogMode.Controls.Add(this.btnLoggingSMMode);
            this.groupLogMode.Controls.Add(this.btnLoggingSFMode);
            this.groupLogMode.Controls.Add(this.label2);
            this.groupLogMode.Name = "groupLogMode";
            this.groupLogMode.TabStop = false;
            // 
            // btnLoggingSMMode
            // 
            resources.ApplyResources(this.btnLoggingSMMode, "btnLoggingSMMode");
            this.btnLoggingSMMode.Name = "btnLoggingSMMode";
            this.btnLoggingSMMode.UseVisualStyleBackColor = true;
            this.btnLoggingSMMode.Click += new System.EventHandler(this.btnLoggingSMMode_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.cmbPalYNum);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.cmbPalXNum);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.cmbPalette);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // cmbPalYNum
            // 
            resources.ApplyResources(this.cmbPalYNum, "cmbPalYNum");
            this.cmbPalYNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPalYNum.FormattingEnabled = true;
            this.cmbPalYNum.Items.AddRange(new object[] {
            resources.GetString("cmbPalYNum.Items"),
            resources.GetString("cmbPalYNum.Items1"),
            resources.GetString("cmbPalYNum.Items2"),
            resources.GetString("cmbPalYNum.Items3"),
            resources.GetString("cmbPalYNum.Items4"),
            resources.GetString("cmbPalYNum.Items5"),
            resources.GetString("cmbPalYNum.Items6"),
            resources.GetString("cmbPalYNum.Items7"),
            resources.GetString("cmbPalYNum.Items8"),
            resources.GetString("cmbPalYNum.Items9"),
            resources.GetString("cmbPalYNum.Items10"),
            resources.GetString("cmbPalYNum.Items11"),
            resources.GetString("cmbPalYNum.Items12"),
            resources.GetString("cmbPalYNum.Items13"),
            resources.GetString("cmbPalYNum.Items14"),
            resources.GetString("cmbPalYNum.Items15")});
            this.cmbPalYNum.Name = "cmbPalYNum";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cmbPalXNum
            // 
            resources.ApplyResources(this.cmbPalXNum, "cmbPalXNum");
            this.cmbPalXNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPalXNum.FormattingEnabled = true;
            this.cmbPalXNum.Items.AddRange(new object[] {
            resources.GetString("cmbPalXNum.Items"),
            resources.GetString("cmbPalXNum.Items1"),
            resources.GetString("cmbPalXNum.Items2"),
            resources.GetString("cmbPalXNum.Items3"),
            resources.GetString("cmbPalXNum.Items4"),
            resources.GetString("cmbPalXNum.Items5"),
            resources.GetString("cmbPalXNum.Items6"),
            resources.GetString("cmbPalXNum.Items7"),
            resources.GetString("cmbPalXNum.Items8"),
            resources.GetString("cmbPalXNum.Items9"),
            resources.GetString("cmbPalXNum.Items10"),
            resources.GetString("cmbPalXNum.Items11"),
            resources.GetString("cmbPalXNum.Items12"),
            resources.GetString("cmbPalXNum.Items13"),
            resources.GetString("cmbPalXNum.Items14"),
            resources.GetString("cmbPalXNum.Items15"),
            resources.GetString("cmbPalXNum.Items16"),
            resources.GetString("cmbPalXNum.Items17"),
            resources.GetString("cmbPalXNum.Items18"),
            resources.GetString("cmbPalXNum.Items19"),
            resources.GetString("cmbPalXNum.Items20"),
            resources.GetString("cmbPalXNum.Items21"),
            resources.GetString("cmbPalXNum.Items22"),
            resources.GetString("cmbPalXNum.Items23")});
            this.cmbPalXNum.Name = "cmbPalXNum";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cmbPalette
            // 
            resources.ApplyResources(this.cmbPalette, "cmbPalette");
            this.cmbPalette.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPalette.FormattingEnabled = true;
            this.cmbPalette.Items.AddRange(new object[] {
            resources.GetString("cmbPalette.Items"),
            resources.GetString("cmbPalette.Items1"),
            resources.GetString("cmbPalette.Items2"),
            resources.GetString("cmbPalette.Items3"),
            resources.GetString("cmbPalette.Items4"),
            resources.GetString("cmbPalette.Items5"),
            resources.GetString("cmbPalette.Items6"),
            resources.GetString("cmbPalette.Items7")});
            this.cmbPalette.Name = "cmbPalette";
            this.cmbPalette.SelectedIndexChanged += new System.EventHandler(this.cmbPalette_SelectedIndexChanged);
            // 
            // btnWebGARMETRO
            // 
            resources.ApplyResources(this.btnWebGARMETRO, "btnWebGARMETRO");
            this.btnWebGARMETRO.BackgroundImage = global::SuperMultiMode.Properties.Resources.ICL_Logo;
            this.btnWebGARMETRO.Name = "btnWebGARMETRO";
            this.btnWebGARMETRO.UseVisualStyleBackColor = true;
            this.btnWebGARMETRO.Click += new System.EventHandler(this.btnWebGARMETRO_Click);
            // 
            // SuperMultiStartForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnWebGARMETRO);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupLogMode);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupInspection);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnEnd);
            this.Controls.Add(this.groupRegistration);
            this.Name = "SuperMultiStartForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SuperMultiStartForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SuperMultiStartForm_FormClosed);
            this.Load += new System.EventHandler(this.SuperMultiStartForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupRegistration.ResumeLayout(false);
            this.groupInspection.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupLogMode.ResumeLayout(false);
            this.groupLogMode.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button btnInspection;
        private System.Windows.Forms.Button btnEnd;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblPipetty;
        private System.Windows.Forms.Label lblPipettyTitle;
        private System.Windows.Forms.Button btnReSearch;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Label label1;
        private System.IO.Ports.SerialPort m_serialPort;
        private System.Windows.Forms.Timer m_TimerCtrl;
        private System.Windows.Forms.Button btnSFInspection;
        private System.Windows.Forms.Button btnVersion;
        private System.Windows.Forms.Label lblPipettyNo;
        private System.Windows.Forms.Label lblPipettyNoTitle;
        private System.Windows.Forms.Button btnSetPipettyNo;
        private System.Windows.Forms.Button btnBaseSetting;
        private System.Windows.Forms.Button btnPathSetting;
        private System.Windows.Forms.GroupBox groupRegistration;
        private System.Windows.Forms.Button btnPatRegiSMMode;
        private System.Windows.Forms.Button btnPatRegiSFMode;
        private System.Windows.Forms.GroupBox groupInspection;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btnLoggingSFMode;
        private System.Windows.Forms.GroupBox groupLogMode;
        private System.Windows.Forms.Button btnLoggingSMMode;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox cmbPalette;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnWebGARMETRO;
        private System.Windows.Forms.ComboBox cmbPalYNum;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbPalXNum;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnPipettyVolume;
        private System.Windows.Forms.Label lblValUnit;
        private System.Windows.Forms.Label lblPipettyVolume;
        private System.Windows.Forms.ComboBox cmbSetMacAddress1;
        private System.Windows.Forms.ComboBox cmbSerialPort;
        private System.Windows.Forms.ComboBox cmbSetPipettyId1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbSerialPortAll;
    }
}
