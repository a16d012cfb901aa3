/*
 * Runs the start window: it finds serial ports, connects to the instrument over one of them, reads
 * its identity and volume data, and launches the inspection, registration, logging and settings
 * dialogs. The constructor loads the worker, reagent, chip, save-path and Bluetooth lists from
 * files under the user's Personal folder. Load rescans the ports and restores the last selections
 * from application settings. Opening a port runs a fixed handshake: a remote-mode request, a bank
 * 0 flash read, a number query and a bank 1 flash read. These fill m_byFlashBuff, whose byte 6
 * picks the 20, 250 or 1000 μL class and whose bytes 8 and 9 can lower the maximum volume. The
 * single SerialPort, the buffer and the lists are handed by reference to dialog instances that are
 * reused; closing the window, by button or frame, first sends the remote-end request and then
 * saves the selections.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Management;

namespace SuperMultiMode
{
    public partial class SuperMultiStartForm : Form
    {
        /// <summary>
        /// The dialogs are created once with this form and reused on every click, so each
        /// ShowDialog call works on the same instance. The inspection form is also handed by
        /// reference to the number and logging dialogs, which use it alongside the shared port.
        /// </summary>
        private SuperMultiInspectionForm    m_SuperMultiInspectionFrm = new SuperMultiInspectionForm();
        private BaseSettingForm             m_BaseSettingFrm = new BaseSettingForm();
        private PathSettingForm             m_PathSettingFrm = new PathSettingForm();
        private PipettyNoSettingForm        m_PipettyNoSettingFrm = new PipettyNoSettingForm();
        private PipettyVolSettingForm       m_PipettyVolSettingFrm = new PipettyVolSettingForm();
        private BTLoggingForm               m_BTLoggingFrm = new BTLoggingForm();

        /// <summary>
        /// Copy of the instrument's flash banks. GetFlashData(n) writes the 8 data bytes of bank n
        /// to indices n*8 to n*8+7, so bank 0 fills 0-7 and bank 1 fills 8-15. Load first sets all
        /// 128 bytes to 0xff, which CheckPipettyMaxVal treats as unread. Byte 6 picks the class,
        /// and bytes 8-9 hold the stored maximum volume.
        /// </summary>
        public byte[]                   m_byFlashBuff = new byte[128];
        /// <summary>
        /// The worker, reagent and chip lists are loaded in the constructor and passed by reference
        /// to the inspection, settings and logging dialogs, so all of them work on these same
        /// instances.
        /// </summary>
        public REGIST_LIST              m_WorkerList = new REGIST_LIST();
        public REGIST_LIST              m_ReagentList = new REGIST_LIST();
        public REGIST_LIST              m_ChipList = new REGIST_LIST();
        /// <summary>
        /// Save folders. On first run, entry 0 is filled from m_strProgPath and entry 1 from
        /// m_strLogPath. The constructor and btnPathSetting_Click make sure the folders at both
        /// entries exist.
        /// </summary>
        public REGIST_LIST              m_DataPathList = new REGIST_LIST();
        /// <summary>
        /// This path is relative to the user's Personal folder, and each list file named below is
        /// stored in it.
        /// </summary>
        private const string            m_strDataPath = "\\pipetty ProNavi\\data";
        private const string            m_strWorkerFile = "pptWorkerList.dat";
        private const string            m_strReagentFile = "pptReagentList.dat";
        private const string            m_strChipFile = "pptChipList.dat";
        private const string            m_strDataPathFile = "pptPathList.dat";
        private const string            m_strProgPath = "\\pipetty ProNavi\\program";
        private const string            m_strLogPath = "\\pipetty ProNavi\\log";
        /// <summary>
        /// Maximum volume in μL. It is reset to the class nominal of 20, 250 or 1000 on each open
        /// and each inspection start, then possibly replaced by CheckPipettyMaxVal or by the value
        /// written through the volume dialog.
        /// </summary>
        private double                  m_dPipettyMaxVal = 20.0;

        /// <summary>
        /// A list kept in two files. btnReSearch_Click searches column 0 for a MAC string and reads
        /// the displayed ID from column 1 of the matching row.
        /// </summary>
        public REGIST_LIST_2            m_PipettyBTList = new REGIST_LIST_2();
        private const string            m_strPipettyMacFile = "PipettyMacList.dat";
        private const string            m_strPipettyIdFile = "PipettyIdList.dat";
        /// <summary>
        /// Number read from the connected unit by fnGetPipettyNo when the port opens. It is empty
        /// until then, or if that read fails, and is passed on to the inspection, logging and
        /// number dialogs.
        /// </summary>
        public string                   m_strPipettyNo;

        /***
        * @brief:スーパーマルチモードメインークラスコンストラクタ
        * @attention:
        *		 ・ソフトウェア起動時の処理
        *		 ・データレジストレーション
        * @param:なし
        ***/
        public SuperMultiStartForm()
        {
            // Creates the controls, the serial port and the timer. The port gets a 1000 ms read
            // timeout and a 100 ms write timeout here, and that read timeout bounds every blocking
            // Read in this class.
            InitializeComponent();

            //登録リストの初期化
            m_WorkerList.Init();
            m_ReagentList.Init();
            m_ChipList.Init();

            string  strPath, strForderPath;

            //データフォルダチェック
            strForderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + m_strDataPath;
            // Creates the data folder, including any missing parent folders, before any list file
            // in it is loaded. A failure only shows a message, and loading still goes ahead.
            CheckDataPath(strForderPath);

            //登録リストをファイルから読み出し
            strPath = strForderPath;
            // Each list is given its own file in the data folder and then loaded. The path string
            // is rebuilt from strForderPath for every list.
            strPath += "\\" + m_strWorkerFile;
            m_WorkerList.SetFilePath(strPath);
            m_WorkerList.LoadData();

            strPath = strForderPath;
            strPath += "\\" + m_strReagentFile;
            m_ReagentList.SetFilePath(strPath);
            m_ReagentList.LoadData();

            strPath = strForderPath;
            strPath += "\\" + m_strChipFile;
            m_ChipList.SetFilePath(strPath);
            m_ChipList.LoadData();

            //保存パスリストをファイルから読み出し
            m_DataPathList.Init();
            strPath = strForderPath;
            strPath += "\\" + m_strDataPathFile;
            m_DataPathList.SetFilePath(strPath);
            m_DataPathList.LoadData();
            // An empty path list means no saved paths. Defaults for entry 0 (program) and entry 1
            // (log) are added in that order, their folders are created, and the list is written
            // back, so later starts take the else branch.
            if( m_DataPathList.GetRegistNum() == 0 )
            {
                strPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + m_strProgPath;
                m_DataPathList.AddRegist2( strPath );
                CheckDataPath( strPath );

                strPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + m_strLogPath;
                m_DataPathList.AddRegist2( strPath );
                CheckDataPath(strPath);

                m_DataPathList.SaveData();
            }
            else
            {
                // Relies on entries 0 and 1 both being present. Their folders are created again if
                // they were removed since the last run.
                strPath = m_DataPathList.GetData(0);
                CheckDataPath(strPath);
                strPath = m_DataPathList.GetData(1);
                CheckDataPath(strPath);
            }


            //pipetty登録リストの初期化
            m_PipettyBTList.Init();

            strPath = strForderPath;
            strPath += "\\" + m_strPipettyMacFile;
            string  strPath1;
            strPath1 = strForderPath;
            strPath1 += "\\" + m_strPipettyIdFile;
            // The MAC file path is passed first and the ID file path second.
            m_PipettyBTList.SetFilePath(strPath, strPath1);
            m_PipettyBTList.LoadData();

            // Stays empty until btnOpen_Click reads the number from the unit.
            m_strPipettyNo = "";
        }

        /***
        * @brief:フォーム表示開始時の処理
        * @attention:
        *		 ・ポート検索と前回設定の復元
        * @param:
        *		 object sender	:発生元
        *		 EventArgs e	:イベント情報
        ***/
        private void SuperMultiStartForm_Load(object sender, EventArgs e)
        {
            int                 i;
            // The executing assembly's four-part version is appended to the designer title inside
            // 【 Version … 】.
            Assembly            asm = Assembly.GetExecutingAssembly();
            Version             ver = asm.GetName().Version;
            string              strText;

            strText = this.Text;
            strText += "   【 Version ";
            strText += ver;
            strText += " 】";
            this.Text = strText;

            //バッファを初期化
            for (i = 0; i < 128; i++)
            {
                m_byFlashBuff[i] = 0xff;
            }

            // Fills the three parallel Bluetooth lists and the all-ports list before the saved
            // port name is looked up in them.
            btnReSearch_Click(sender, e);

            //ポート名を前回起動時の値に設定
            lblPipetty.Text = "";
            lblPipettyNo.Text = "";
            lblPipettyVolume.Text = "";

            if( cmbSerialPort.Items.Count != 0 )
            {
                // FindStringExact returns -1 when the saved port is no longer listed, which leaves
                // nothing selected. A match fires cmbSerialPort_SelectedIndexChanged, which
                // selects the same row in the MAC, ID and all-ports lists.
                cmbSerialPort.SelectedIndex = cmbSerialPort.FindStringExact(Properties.Settings.Default.m_strLastPort);
            }
            else
            {
                cmbSerialPort.SelectedIndex = -1;
            }

            // The palette must be restored before the X and Y counts. Setting it fires
            // cmbPalette_SelectedIndexChanged, which overwrites both count selections with the
            // palette's preset, and the next two lines then put the saved counts back.
            cmbPalette.SelectedIndex = Properties.Settings.Default.m_nLastPalette;
            cmbPalXNum.SelectedIndex = Properties.Settings.Default.m_nLastXNum;
            cmbPalYNum.SelectedIndex = Properties.Settings.Default.m_nLastYNum;
            // The count boxes are enabled only when the selected item's text is exactly "Free
            // setting". The change handler makes the same choice by index 6 instead.
            if( (string)cmbPalette.SelectedItem == "Free setting")
            {
                cmbPalXNum.Enabled = true;
                cmbPalYNum.Enabled = true;
            }
            else
            {
                cmbPalXNum.Enabled = false;
                cmbPalYNum.Enabled = false;
            }

            {
                // Shrinks the window when the screen is smaller than the designed size.
                int screenHeight, screenWidth;

                var screenBounds = Screen.GetBounds(this);

                screenHeight = screenBounds.Height;
                screenWidth = Screen.GetBounds(this).Width;

                Size clientSize = this.ClientSize;
                Size formSize = this.Size;

                // フォームがスクリーンサイズより大きかったら
                if (formSize.Width > screenWidth || formSize.Height > screenHeight)
                {
                    int delta;

                    // クライアントエリアサイズにフレームのサイズを加えた値をフォームのサイズとする
                    delta = formSize.Width - clientSize.Width;
                    if (formSize.Width > screenWidth)
                    {
                        clientSize.Width = screenWidth - delta;
                    }
                    else
                    {
                        clientSize.Width = formSize.Width;
                    }

                    delta = formSize.Height - clientSize.Height;
                    if (formSize.Height > screenHeight)
                    {
                        clientSize.Height = screenHeight - delta;
                    }
                    else
                    {
                        clientSize.Height = formSize.Height;
                    }

                    // Despite the variable name, these are outer window sizes. SetDesktopBounds
                    // also moves the window to the top-left corner of the desktop working area.
                    SetDesktopBounds(0, 0, clientSize.Width, clientSize.Height);
                }
            }




        }

        /***
        * @brief:フォーム閉鎖完了時の処理
        * @attention:
        *		 ・設定の保存
        * @param:
        *		 object sender	:発生元
        *		 EventArgs e	:イベント情報
        ***/
        private void SuperMultiStartForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs only after the form has closed, once FormClosing has already dropped the
            // connection. The saved indices are restored by Load in the palette-then-counts order.
            Properties.Settings.Default.m_strLastPort = (string)cmbSerialPort.SelectedItem;
            Properties.Settings.Default.m_nLastPalette = cmbPalette.SelectedIndex;
            Properties.Settings.Default.m_nLastXNum = cmbPalXNum.SelectedIndex;
            Properties.Settings.Default.m_nLastYNum = cmbPalYNum.SelectedIndex;

            // Save persists the settings, so the next Load can restore the port, the palette and
            // the counts.
            Properties.Settings.Default.Save();
        }

        /***
        * @brief:フォーム閉鎖前の処理
        * @attention:
        *		 ・コネクトの切断
        * @param:
        *		 object sender	:発生元
        *		 EventArgs e	:イベント情報
        ***/
        private void SuperMultiStartForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Reuses the close button logic, so the unit gets the remote-end request and the port
            // is closed however the window is closed. When nothing is open, this only resets the
            // controls.
            btnClose_Click(sender, e);
        }

        /***
        * @brief:ポート名検索ボタンクリック時の処理
        * @attention:
        *      ・デバイスとして認識できる文字列があるポート名だけを表示する　
        * @param:
        *		 object sender	:発生元
        *		 EventArgs e	:イベント情報
        ***/
        private void btnReSearch_Click(object sender, EventArgs e)
        {
            // The button stays disabled during the WMI scan. The three Bluetooth lists are cleared
            // together because they are filled row by row in step and matched by index.
            btnReSearch.Enabled = false;
            cmbSerialPort.Items.Clear();
            cmbSetPipettyId1.Items.Clear();
            cmbSetMacAddress1.Items.Clear();

            // Every Plug and Play device is enumerated, but only names that contain both a COM
            // port name and the word "Bluetooth" are used.
            ManagementClass mcPnPEntity = new ManagementClass("Win32_PnPEntity");
            ManagementObjectCollection manageObjCol = mcPnPEntity.GetInstances();

            // Matches the first "COM" followed by one to three digits whose first digit is not
            // zero; for example, "COM12" is taken from a name ending in "(COM12)".
            Regex regex = new Regex("(COM[1-9][0-9]?[0-9]?)", RegexOptions.None);
            Regex regex1 = new Regex("Bluetooth Serial Port", RegexOptions.None);
            Regex regex2 = new Regex("Bluetooth", RegexOptions.None);
            foreach (ManagementObject manageObj in manageObjCol)
            {
                object objName = manageObj.GetPropertyValue("Name");
                if (objName != null)
                {
                    string strName = objName.ToString();
                    if (regex.IsMatch(strName))
                    {
                        Match match = regex.Match(strName);
                        string strPort = match.ToString();
                        if (regex2.IsMatch(strName))
                        {
                            object objCaption = manageObj.GetPropertyValue("Caption");
                            object objId = manageObj.GetPropertyValue("DeviceID");
                            // Default used when the device ID has neither known prefix or its
                            // address can't be read. Such a device is still listed under this
                            // text.
                            string strMacAddress = "****";
                            if( objId != null )
                            {
                                string strTmp;
                                strTmp = objId.ToString();
                                // The MAC is found differently for each ID prefix: from the
                                // registry for one, and from the ID text itself for the other.
                                if (strTmp.StartsWith("BTMUSB"))
                                {
                                    strMacAddress = GetMacAddressBTMUSB(strTmp);
                                }
                                else if (strTmp.StartsWith("BTHENUM"))
                                {
                                    strMacAddress = GetMacAddressBTHENUM(strTmp);
                                }
                            }
                            // Skips a device whose address came out as all zeros. Otherwise, the
                            // port, MAC and ID are added as one row, at the same index, to three
                            // lists.
                            if (!strMacAddress.StartsWith("00 00 00 00 00 00"))
                            {
                                cmbSerialPort.Items.Add(strPort);
                                cmbSetMacAddress1.Items.Add(strMacAddress);
                                // A registered MAC shows its saved ID from column 1. Otherwise the
                                // ID is the last three octets without spaces; for example, "06 05
                                // 04 03 02 01 " gives "030201". A short string such as "****" is
                                // used as it is.
                                int nReg = m_PipettyBTList.Search(0, strMacAddress);
                                string strSetPipettyId;
                                if( nReg >= 0 )
                                {
                                    strSetPipettyId = m_PipettyBTList.GetData(1, nReg);
                                }
                                else if (strMacAddress.Length >= 17)
                                {
                                    strSetPipettyId = strMacAddress.Substring(9, 2);
                                    strSetPipettyId += strMacAddress.Substring(12, 2);
                                    strSetPipettyId += strMacAddress.Substring(15, 2);
                                }
                                else
                                {
                                    strSetPipettyId = strMacAddress;
                                }
                                cmbSetPipettyId1.Items.Add(strSetPipettyId);
                            }
                        }
                    }
                }
            }

            // Separately lists every port name the system reports, including ports not matched
            // above, so a non-Bluetooth port can also be chosen.
            cmbSerialPortAll.Items.Clear();
            foreach (string port in System.IO.Ports.SerialPort.GetPortNames())
            {
                cmbSerialPortAll.Items.Add(port);
            }

            btnReSearch.Enabled = true;
        }

        /***
        * @brief:オープンボタンクリック時の処理
        * @attention:
        * 　　　　・コネクトの確立
        * @param:
        *		 object sender	:発生元
        *		 EventArgs e	:イベント情報
        ***/
        private void btnOpen_Click(object sender, EventArgs e)
        {
            string  strPortName;

            // The Bluetooth list takes priority. The all-ports list is used only when no Bluetooth
            // row is selected, which happens after the user picks a port there that has no
            // Bluetooth row.
            if( cmbSerialPort.SelectedIndex < 0 )
            {
                if (cmbSerialPortAll.SelectedIndex < 0)
                {
                    MessageBox.Show(Properties.Resources.ids_FailOpenPort, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    strPortName = cmbSerialPortAll.SelectedItem.ToString();
                }
            }
            else
            {
                strPortName = cmbSerialPort.SelectedItem.ToString();
            }

            // Only the name is set here; the other port settings are whatever the port object
            // already holds.
            m_serialPort.PortName = strPortName;

            // Open failures from a missing or busy port both end with the same message and leave
            // the controls unchanged.
            try
            {
                m_serialPort.Open();
            }
            catch( System.IO.IOException )
            {
                MessageBox.Show(Properties.Resources.ids_FailOpenPort, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            catch( UnauthorizedAccessException )
            {
                MessageBox.Show(Properties.Resources.ids_FailOpenPort, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if( m_serialPort.IsOpen )
            {
                // The flash reads are attempted only after the remote-mode request is accepted. On
                // refusal, the port is closed again before any control has been switched.
                if( CheckRemoteResponse() == false )
                {
                    MessageBox.Show(Properties.Resources.ids_PipettyNotReady, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_serialPort.Close();
                    return;
                }

                // Bank 0 supplies byte 6, the class used below and by every later launch. A
                // failure here closes the port before any control is switched.
                if ( GetFlashData(0) == true)
                {
                    // Switches the controls to the connected state. btnClose_Click reverses each
                    // of these settings, except groupRegistration, which is enabled in both
                    // states.
                    btnOpen.Enabled = false;
                    btnReSearch.Enabled = false;
                    btnClose.Enabled = true;
                    btnInspection.Enabled = true;
                    btnSFInspection.Enabled = true;
                    btnLoggingSFMode.Enabled = true;
                    btnLoggingSMMode.Enabled = true;
                    // Exit is blocked while connected, so the user closes the port first. Closing
                    // through the window frame still goes through FormClosing.
                    btnEnd.Enabled = false;
                    btnVersion.Enabled = true;
                    btnSetPipettyNo.Enabled = true;
                    btnPipettyVolume.Enabled = true;
                    cmbSetPipettyId1.Enabled = false;
                    cmbSetMacAddress1.Enabled = false;
                    cmbSerialPortAll.Enabled = false;
                    groupRegistration.Enabled = true;
                    groupInspection.Enabled = true;
                    groupLogMode.Enabled = true;
                    lblPipetty.Enabled = true;
                    lblPipettyNo.Enabled = true;
                    lblPipettyTitle.Enabled = true;
                    lblPipettyNoTitle.Enabled = true;
                    lblPipetty.Text = "";
                    lblPipettyNo.Text = "";
                    lblValUnit.Enabled = true;
                    lblPipettyVolume.Enabled = true;
                    lblPipettyVolume.Text = "";

                    // Byte 6 of bank 0 gives the class: 0, 1 or 2 set the label and a nominal
                    // maximum of 20, 250 or 1000 μL. Any other value leaves the label blank and
                    // keeps the previous maximum.
                    switch (m_byFlashBuff[6])
                    {
	                    case 0:
		                    lblPipetty.Text = "pipetty Pro 20μL";
                            m_dPipettyMaxVal = 20.0;
                            break;
	                    case 1:
		                    lblPipetty.Text = "pipetty Pro 250μL";
                            m_dPipettyMaxVal = 250.0;
                            break;
	                    case 2:
		                    lblPipetty.Text = "pipetty Pro 1000μL";
                            m_dPipettyMaxVal = 1000.0;
                            break;
                    }

                    // Read after bank 0 so the number is shown together with the class. An empty
                    // string means the read failed or the reply frame did not match.
                    m_strPipettyNo = fnGetPipettyNo();
                    lblPipettyNo.Text = m_strPipettyNo;
                }
                else
                {
                    MessageBox.Show(Properties.Resources.ids_FailGetPipettyInfo, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_serialPort.Close();
                    return;
                }

                // Bank 1 fills bytes 8-15, including the stored volume in bytes 8 and 9, which
                // CheckPipettyMaxVal applies on top of the nominal value.
                if (GetFlashData(1) == true)
                {
                    CheckPipettyMaxVal(ref m_dPipettyMaxVal);
                    // Up to 20 μL, one decimal is always shown ("####.0": 12.5 gives "12.5", 20
                    // gives "20.0"). Above that, the decimal is shown only when it is non-zero
                    // (250 gives "250", 247.5 gives "247.5").
                    if (m_dPipettyMaxVal <= 20.0)
                    {
                        lblPipettyVolume.Text = m_dPipettyMaxVal.ToString("####.0");
                    }
                    else
                    {
                        lblPipettyVolume.Text = m_dPipettyMaxVal.ToString("####.#");
                    }
                }
                else
                {
                    MessageBox.Show(Properties.Resources.ids_FailGetPipettyInfo, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_serialPort.Close();
                    // The port is already closed here, so btnClose_Click sends nothing and only
                    // puts back the disconnected control state that was switched on after bank 0.
                    btnClose_Click(sender, e);
                }

            }
        }

        /***
        * @brief:クローズボタンクリック時の処理
        * @attention:
        *		 ・コネクトの切断
        * @param:
        *		 object sender	:発生元
        *		 EventArgs e	:イベント情報
        ***/
        private void btnClose_Click(object sender, EventArgs e)
        {
            // A refused remote-end request is reported, but the port is closed anyway.
            if( m_serialPort.IsOpen )
            {
                if (CheckRemoteEndResponse() == false)
                {
                    MessageBox.Show(Properties.Resources.ids_FailOffRemote, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                m_serialPort.Close();
            }
            // Checked separately, so the controls are reset both after a close and when the port
            // was never open, as when called from FormClosing or after a failed bank 1 read.
            if (m_serialPort.IsOpen == false)
            {
                btnOpen.Enabled = true;
                btnReSearch.Enabled = true;
                btnClose.Enabled = false;
                btnInspection.Enabled = false;
                btnSFInspection.Enabled = false;
                btnLoggingSFMode.Enabled = false;
                btnLoggingSMMode.Enabled = false;
                btnEnd.Enabled = true;
                btnVersion.Enabled = false;
                btnSetPipettyNo.Enabled = false;
                btnPipettyVolume.Enabled = false;
                groupRegistration.Enabled = true;
                groupInspection.Enabled = false;
                groupLogMode.Enabled = false;
                cmbSetPipettyId1.Enabled = true;
                cmbSetMacAddress1.Enabled = true;
                cmbSerialPortAll.Enabled = true;
                lblPipetty.Enabled = false;
                lblPipettyNo.Enabled = false;
                lblPipettyTitle.Enabled = false;
                lblPipettyNoTitle.Enabled = false;
                lblPipetty.Text = "";
                lblPipettyNo.Text = "";
                lblValUnit.Enabled = false;
                lblPipettyVolume.Text = "";
                lblPipettyVolume.Enabled = false;
            }
        }

        /***
        * @brief:バージョン表示ボタンクリック時の処理
        * @attention:
        *		 ・現在開いているポートのpipettyのバージョン情報を表示
        * @param:
        *		 object sender	:発生元
        *		 EventArgs e	:イベント情報
        ***/
        private void btnVersion_Click(object sender, EventArgs e)
        {
            byte[]  bySend = new byte[32];
            byte[]  byRcv = new byte[32];
            int     nCount,nIndex;
            string  strVersionInfo;
            bool    bResult = true;

            // DoEvents repaints the disabled button before the blocking serial exchange below.
            btnVersion.Enabled = false;
            Application.DoEvents();

            // A one-byte ping must get 0x06 back before the version request is sent.
            if ( CheckResponse() == false)
            {
                MessageBox.Show(Properties.Resources.ids_NoneRespons, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                btnVersion.Enabled = true;
                return;
            }

            // The request is the three bytes 0x1b, 'V', 0x0d. The reply must be 12 bytes starting
            // with 0x1b 'v', and bytes 2-11 are taken as ten version characters, one char per
            // byte.
            nCount = 0;
            bySend[nCount++] = 0x1b;
            bySend[nCount++] = (byte)'V';
            bySend[nCount++] = 0x0d;

            try
            {
                m_serialPort.DiscardOutBuffer();
                m_serialPort.DiscardInBuffer();

                m_serialPort.Write(bySend, 0, nCount);

                // Whatever WaitSerialReceive returns, Read follows. If nothing has arrived, Read
                // waits up to the 1000 ms read timeout, and the resulting TimeoutException leads
                // to the failure message.
                WaitSerialReceive(12, 500);
                m_serialPort.Read(byRcv, 0, 12);
                if (byRcv[0] == 0x1b && byRcv[1] == (byte)'v')
                {
                    strVersionInfo = "";
                    for (nIndex = 2; nIndex < 12; nIndex++)
                    {
                        strVersionInfo += (char)byRcv[nIndex];
                    }

                    string strMessage = "pipetty Pro Firmware version\r\n";
                    strMessage += "           " + strVersionInfo;

                    MessageBox.Show(strMessage, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    bResult = false;
                }
            }
            catch (System.TimeoutException)
            {
                bResult = false;
            }
            catch (System.IO.IOException)
            {
                bResult = false;
            }

            if (bResult == false)
            {
                MessageBox.Show(Properties.Resources.ids_FailGetVersion, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            btnVersion.Enabled = true;
            Application.DoEvents();
        }

        /***
        * @brief:一般検査ボタンクリック時の処理
        * @attention:
        *		 ・一般検査モードを起動する
        * @param:
        *		 object sender	:発生元
        *		 EventArgs e	:イベント情報
        ***/
        private void btnInspection_Click(object sender, EventArgs e)
        {
            //  ボタン無効化
            btnInspection.Enabled = false;
            // The mode buttons are disabled during the exchange and the modal dialog, and
            // re-enabled on every path at the end.
            btnSFInspection.Enabled = false;
            btnLoggingSFMode.Enabled = false;
            btnLoggingSMMode.Enabled = false;
            Application.DoEvents();

            // Five-byte frame: 0x02 0x02, a length byte of 0, command 0x10, then 0x03. The reply
            // is accepted when it has 0x02 first, the same command echoed at index 3, 0x06 at
            // index 4 and 0x03 at index 5.
            byte[]  bySendPacket = new byte[32];
            byte[]  byRcvPacket = new byte[32];

            int nCntTx, i;

            bool    bResult = false;

            nCntTx = 0;
            bySendPacket[nCntTx++] = 0x02;		                        //データ開始
            bySendPacket[nCntTx++] = 0x02;		                        //データ開始
            bySendPacket[nCntTx++] = 0;                                 //データ長H
            bySendPacket[nCntTx++] = 0x10;                              //CmdCode
            bySendPacket[nCntTx++] = 0x03;                              //データ終了

            // The inspection form is given this form's port so it can use the open connection; its
            // GetSerialSTXPacket reads the 6-byte reply here.
            m_SuperMultiInspectionFrm.SetSerialPort(ref m_serialPort);

            try
            {
                m_serialPort.DiscardOutBuffer();
                m_serialPort.DiscardInBuffer();

                m_serialPort.Write(bySendPacket, 0, nCntTx);
                // Reads a 6-byte reply within 200 ms. The return value is not used; only the byte
                // checks below decide success.
                m_SuperMultiInspectionFrm.GetSerialSTXPacket(ref m_serialPort, ref byRcvPacket, 6, 200);

                if (byRcvPacket[0] == 0x02 &&
                    byRcvPacket[3] == 0x10 &&
                    byRcvPacket[4] == 0x06 &&
                    byRcvPacket[5] == 0x03)
                {
                    bResult = true;
                }            	
            }
            catch (System.TimeoutException)
            {
                bResult = false;
            }
            catch (System.IO.IOException)
            {
                bResult = false;
            }

            if (bResult == false)
            {
                MessageBox.Show(Properties.Resources.ids_FailSetSuperMulti, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // The nominal maximum is reset for the class and then recomputed from flash bytes
                // 8-9, so the value handed over is derived from the buffer rather than from an
                // earlier result.
                switch (m_byFlashBuff[6])
                {
                    case 0:
                        m_SuperMultiInspectionFrm.SetPipettyClass(0);
                        m_dPipettyMaxVal = 20.0;
                        CheckPipettyMaxVal(ref m_dPipettyMaxVal);
                        break;
                    case 1:
                        m_SuperMultiInspectionFrm.SetPipettyClass(1);
                        m_dPipettyMaxVal = 250.0;
                        CheckPipettyMaxVal(ref m_dPipettyMaxVal);
                        break;
                    case 2:
                        m_SuperMultiInspectionFrm.SetPipettyClass(2);
                        m_dPipettyMaxVal = 1000.0;
                        CheckPipettyMaxVal(ref m_dPipettyMaxVal);
                        break;
                }

                m_SuperMultiInspectionFrm.SetPipettyMaxValue(m_dPipettyMaxVal);

                // This button passes mode 0. btnSFInspection_Click passes 0x10000, and the
                // registration buttons pass 0x100 and 0x10100, to the same dialog.
                m_SuperMultiInspectionFrm.SetFunctionMode(0); 
                m_SuperMultiInspectionFrm.SetDataList(ref m_WorkerList, ref m_ReagentList, ref m_ChipList);
                m_SuperMultiInspectionFrm.SetPathList(m_DataPathList);
                m_SuperMultiInspectionFrm.SetPipettyNo(m_strPipettyNo);

                int nIndex;
                int nPalXNum, nPalYNum;

                // Combo indices become counts by adding 1 (index 11 gives 12), so a palette that
                // clears the counts to -1 yields 0. The dialog opens only when a palette is
                // selected; otherwise the click ends quietly after the unit has already accepted
                // the mode command.
                nIndex = cmbPalette.SelectedIndex;
                nPalXNum = cmbPalXNum.SelectedIndex + 1;
                nPalYNum = cmbPalYNum.SelectedIndex + 1;
                if (nIndex >= 0)
                {
                    m_SuperMultiInspectionFrm.SetPaletteSel(nIndex, nPalXNum, nPalYNum);
                    m_SuperMultiInspectionFrm.ShowDialog();
                }
            }

            //  ボタン有効化
            btnInspection.Enabled = true;
            btnSFInspection.Enabled = true;
            btnLoggingSFMode.Enabled = true;
            btnLoggingSMMode.Enabled = true;
            Application.DoEvents();
        }

        /***
        * @brief:単一検査ボタンクリック時の処理
        * @attention:
        *		 ・単一検査モードを起動する
        * @param:
        *		 object sender	:発生元
        *		 EventArgs e	:イベント情報
        ***/
        private void btnSFInspection_Click(object sender, EventArgs e)
        {
            // Same flow as btnInspection_Click, but with command 0x20, whose echo is checked at
            // index 3, and with dialog mode 0x10000.
            byte[] bySendPacket = new byte[32];
            byte[] byRcvPacket = new byte[32];

            int nCntTx, i;

            bool bResult = false;

            btnInspection.Enabled = false;
            btnSFInspection.Enabled = false;
            btnLoggingSFMode.Enabled = false;
            btnLoggingSMMode.Enabled = false;
            Application.DoEvents();

            nCntTx = 0;
            bySendPacket[nCntTx++] = 0x02;		                        //データ開始
            bySendPacket[nCntTx++] = 0x02;		                        //データ開始
            bySendPacket[nCntTx++] = 0;                                 //データ長H
            bySendPacket[nCntTx++] = 0x20;                              //CmdCode
            bySendPacket[nCntTx++] = 0x03;                              //データ終了

            m_SuperMultiInspectionFrm.SetSerialPort(ref m_serialPort);

            try
            {
                m_serialPort.DiscardOutBuffer();
                m_serialPort.DiscardInBuffer();

                m_serialPort.Write(bySendPacket, 0, nCntTx);
                m_SuperMultiInspectionFrm.GetSerialSTXPacket(ref m_serialPort, ref byRcvPacket, 6, 200);

                if (byRcvPacket[0] == 0x02 &&
                    byRcvPacket[3] == 0x20 &&
                    byRcvPacket[4] == 0x06 &&
                    byRcvPacket[5] == 0x03)
                {
                    bResult = true;
                }            	
            }
            catch (System.TimeoutException)
            {
				bResult = false;
            }
            catch (System.IO.IOException)
            {
                bResult = false;
            }

            if (bResult == false)
            {
                MessageBox.Show(Properties.Resources.ids_FailSetSingle, "System Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                {
                    switch (m_byFlashBuff[6])
                    {
                        case 0:
                            m_SuperMultiInspectionFrm.SetPipettyClass(0);
                            m_dPipettyMaxVal = 20.0;
                            CheckPipettyMaxVal(ref m_dPipettyMaxVal);
                            break;
                        case 1:
                            m_SuperMultiInspectionFrm.SetPipettyClass(1);
                            m_dPipettyMaxVal = 250.0;
                            CheckPipettyMaxVal(ref m_dPipettyMaxVal);
                            break;
                        case 2:
                            m_SuperMultiInspectionFrm.SetPipettyClass(2);
                            m_dPipettyMaxVal = 1000.0;
                            CheckPipettyMaxVal(ref m_dPipettyMaxVal);
                            break;
                    }

                    m_SuperMultiInspectionFrm.SetPipettyMaxValue(m_dPipettyMaxVal);

                    // The 0x10000 bit is set by both single-mode starters (0x10000 here and
                    // 0x10100 for registration). The 0x100 bit is set by both registration buttons
                    // (0x100 and 0x10100).
                    m_SuperMultiInspectionFrm.SetFunctionMode(0x10000);
                    m_SuperMultiInspectionFrm.SetDataList(ref m_WorkerList, ref m_ReagentList, ref m_ChipList);
                    m_SuperMultiInspectionFrm.SetPathList(m_DataPathList);
                    m_SuperMultiInspectionFrm.SetPipettyNo(m_strPipettyNo);

                    int nIndex;
                    int nPalXNum, nPalYNum;

                    nIndex = cmbPalette.SelectedIndex;
                    nPalXNum = cmbPalXNum.SelectedIndex + 1;
                    nPalYNum = cmbPalYNum.SelectedIndex + 1; 
                    if (nIndex >= 0)
                    {
                        m_SuperMultiInspectionFrm.SetPaletteSel(nIndex, nPalXNum, nPalYNum);
                        m_SuperMultiInspectionFrm.ShowDialog();
                    }
                }
            }

            //  ボタン有効化
            btnInspection.Enabled = true;
            btnSFInspection.Enabled = true;
            btnLoggingSFMode.Enabled = true;
            btnLoggingSMMode.Enabled = true;
            Application.DoEvents();
        }

        /***
        * @brief:終了ボタンクリック時の処理
        * @attention:
        *		 ・プログラムの終了処理
        * @param:
        *		 object sender	:発生元
        *		 EventArgs e	:イベント情報
        ***/
        private void btnEnd_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which runs btnClose_Click, and then FormClosed, which
            // saves the settings.
            Close();
        }

        /// <summary>
        /// Polls BytesToRead every 20 ms and returns true once at least nBytes are waiting. It
        /// returns false after nTime ms pass with no new bytes, because each change in the count
        /// restarts the timer. With nTime 200, for example, bytes arriving every 150 ms keep it
        /// waiting until nBytes have come in, however long that takes.
        /// </summary>
        private bool WaitSerialReceive(int nBytes, int nTime)
        {
            int nTimeOld, nTimeNow;
            int nBytesOld, nBytesNow;
            
            // Masking off the sign bit keeps the tick values non-negative even after TickCount has
            // gone negative.
            nTimeOld = System.Environment.TickCount & Int32.MaxValue;
            nTimeNow = System.Environment.TickCount & Int32.MaxValue;
            nBytesOld = 0;
            nBytesNow = 0;
            while (nTimeNow - nTimeOld < nTime)
            {
                nBytesNow = m_serialPort.BytesToRead;
                if (nBytesNow >= nBytes)
                {
                    return true;
                }

                Thread.Sleep(20);
                nTimeNow = System.Environment.TickCount & Int32.MaxValue;

                if (nBytesNow != nBytesOld)
                {
                    nBytesOld = nBytesNow;
                    nTimeOld = nTimeNow;
                }
            }
            return false;
        }


        /// <summary>
        /// Sends the single byte 0x05 and returns true only if the first byte back is 0x06. Any
        /// timeout or I/O error gives false.
        /// </summary>
        private bool CheckResponse()
        {
            byte[] bySendPacket = new byte[16];
            byte[] byRcvPacket = new byte[16];

            int nCntTx, i;

            bool bResult =false;

            nCntTx = 0;
            bySendPacket[nCntTx++] = 0x05;

            try
            {
                m_serialPort.DiscardOutBuffer();
                m_serialPort.DiscardInBuffer();

                m_serialPort.Write(bySendPacket, 0, nCntTx);

                // Waits for up to 200 ms of silence. If nothing came, Read then blocks for up to
                // the 1000 ms read timeout.
                WaitSerialReceive(1, 200);

                m_serialPort.Read(byRcvPacket, 0, 1);
                if( byRcvPacket[0] == 0x06 )
                {
                    bResult = true;
                }
            }
            catch (System.TimeoutException)
            {
                bResult = false;
            }
            catch (System.IO.IOException)
            {
                bResult = false;
            }

            return bResult;
        }




        /***
        * @brief:リモートモード開始の要求を送信し、応答を返す
        * @attention:
        *		 ・pipettyのレスポンスをチェックしている
        * @param:	なし
        * @retval:
        *		成功:true
        *		失敗:false
        ***/
        private bool CheckRemoteResponse()
        {
            byte[] bySendPacket = new byte[16];
            byte[] byRcvPacket = new byte[16];

            int nCntTx;

            bool bResult = false;

            // Sends the frame 0x02 0x02 0x00 0x13 0x03. CheckRemoteEndResponse sends the same
            // frame with 0x14, and each checks that its own command byte is echoed at index 3.
            nCntTx = 0;
            bySendPacket[nCntTx++] = 0x02;
            bySendPacket[nCntTx++] = 0x02;
            bySendPacket[nCntTx++] = 0x00;
            bySendPacket[nCntTx++] = 0x13;
            bySendPacket[nCntTx++] = 0x03;

            try
            {
                // The inspection form's ClearSerialBuffermsec runs first with 100 ms. If it
                // returns false, nothing is sent and the result stays false.
                if (m_SuperMultiInspectionFrm.ClearSerialBuffermsec(ref m_serialPort, 100) == true)
                {
                    m_serialPort.Write(bySendPacket, 0, nCntTx);
                    // Three checks must pass in order: 6 bytes pending within 200 ms of silence, a
                    // 6-byte packet from GetSerialSTXPacket within 500 ms, and the expected byte
                    // pattern.
                    if (WaitSerialReceive(6, 200) == true)
                    {
                        if (m_SuperMultiInspectionFrm.GetSerialSTXPacket(ref m_serialPort, ref byRcvPacket, 6, 500) == true)
                        {
                            if (byRcvPacket[0] == 0x02 &&
                                byRcvPacket[3] == 0x13 &&
                                byRcvPacket[4] == 0x06 &&
                                byRcvPacket[5] == 0x03)
                            {
                                bResult = true;
                            }
                        }
                    }
                }
            }
            catch (System.TimeoutException)
            {
                bResult = false;
            }
            catch (System.IO.IOException)
            {
                bResult = false;
            }

            return bResult;
        }

        /***
        * @brief:リモートモード終了の要求を送信し、応答を返す
        * @attention:
        *		 ・pipettyのレスポンスをチェックしている
        * @param:	なし
        * @retval:
        *		成功:true
        *		失敗:false
        ***/
        private bool CheckRemoteEndResponse()
        {
            byte[] bySendPacket = new byte[16];
            byte[] byRcvPacket = new byte[16];

            int nCntTx;

            bool bResult = false;

            // Mirrors CheckRemoteResponse with command 0x14. It is called from btnClose_Click only
            // while the port is open.
            nCntTx = 0;
            bySendPacket[nCntTx++] = 0x02;
            bySendPacket[nCntTx++] = 0x02;
            bySendPacket[nCntTx++] = 0x00;
            bySendPacket[nCntTx++] = 0x14;
            bySendPacket[nCntTx++] = 0x03;

            try
            {
                if (m_SuperMultiInspectionFrm.ClearSerialBuffermsec(ref m_serialPort, 100) == true)
                {
                    m_serialPort.Write(bySendPacket, 0, nCntTx);
                    if (WaitSerialReceive(6, 200) == true)
                    {
                        if (m_SuperMultiInspectionFrm.GetSerialSTXPacket(ref m_serialPort, ref byRcvPacket, 6, 500) == true)
                        {
                            if (byRcvPacket[0] == 0x02 &&
                                byRcvPacket[3] == 0x14 &&
                                byRcvPacket[4] == 0x06 &&
                                byRcvPacket[5] == 0x03)
                            {
                                bResult = true;
                            }
                        }
                    }
                }
            }
            catch (System.TimeoutException)
            {
                bResult = false;
            }
            catch (System.IO.IOException)
            {
                bResult = false;
            }

            return bResult;
        }

        /***
        * @brief:Flashメモリから情報を読み出す
        * @attention:
        *		 ・pipettyから情報を読みだし、応答を確かめる
        * @param:	bank: 読み出すバンク番号
        * @retval:
        *		成功:true
        *		失敗:false
        ***/
        private bool GetFlashData(int nBank)
        {
            byte[] bySendPacket = new byte[17];
            byte[] byRcvPacket = new byte[32];

            int i, nCntTx, nCount;
            bool bResult = false;

            nCntTx = 0;
            // Bank n lands at buffer offset n*8. The request is 0x1b 'R', the bank, 0x0d. The
            // 12-byte reply must start with 0x1b 'r', repeat the bank at index 2 and end with 0x0d
            // at index 11; its bytes 3-10 are the data.
            nCount = nBank * 8;
            bySendPacket[nCntTx++] = 0x1b;
            bySendPacket[nCntTx++] = (byte)'R';
            bySendPacket[nCntTx++] = (byte)nBank;
            bySendPacket[nCntTx++] = 0x0d;

            try
            {
                m_serialPort.DiscardOutBuffer();
                m_serialPort.DiscardInBuffer();

                m_serialPort.Write(bySendPacket, 0, nCntTx);

                // Allows 2000 ms of silence, longer than the other requests. Read follows even if
                // fewer bytes came.
                WaitSerialReceive(12, 2000);

                m_serialPort.Read(byRcvPacket, 0, 12);
                if (byRcvPacket[0] == 0x1b &&
                    byRcvPacket[1] == (byte)'r' &&
                    byRcvPacket[2] == (byte)nBank &&
                    byRcvPacket[11] == 0x0d)
                {
                    for (i = 3; i < 11; i++)
                    {
                        // The buffer is written only after all four frame checks pass, so a bad
                        // reply leaves the earlier contents, including the initial 0xff, in place.
                        m_byFlashBuff[nCount++] = byRcvPacket[i];
                    }
                    bResult = true;
                }
            }
            catch (System.TimeoutException)
            {
                bResult = false;
            }
            catch (System.IO.IOException)
            {
                bResult = false;
            }

            return bResult;
        }

        /***
        * @brief:基本設定ボタンクリック時の処理
        * @attention:
        *		 ・基本設定ダイアログ起動
        * @param:
        *		 object sender	:発生元
        *		 EventArgs e	:イベント情報
        ***/
        private void btnBaseSetting_Click(object sender, EventArgs e)
        {
            // Base settings are refused while a port is open. Otherwise the dialog gets the three
            // lists, the Bluetooth list and the closed port by reference.
            btnBaseSetting.Enabled = false;

            if (m_serialPort.IsOpen == true)
            {
                MessageBox.Show(Properties.Resources.ids_SerialOpenMessage, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                m_BaseSettingFrm.SetDataList(ref m_WorkerList, ref m_ReagentList, ref m_ChipList);
                m_BaseSettingFrm.SetPipettyBTList(ref m_PipettyBTList);
                m_BaseSettingFrm.SetSerialPort(ref m_serialPort);

                m_BaseSettingFrm.ShowDialog();
            }

            btnBaseSetting.Enabled = true;
        }

        /***
        * @brief:保存パスボタンクリック時の処理
        * @attention:
        *		 ・保存パス設定ダイアログ起動
        * @param:
        *		 object sender	:発生元
        *		 EventArgs e	:イベント情報
        ***/
        private void btnPathSetting_Click(object sender, EventArgs e)
        {
            btnPathSetting.Enabled = false;

            // The dialog edits m_DataPathList in place. When it reports a change, the folders at
            // entries 0 and 1 are created if they are missing.
            m_PathSettingFrm.SetPathList( ref m_DataPathList );
            m_PathSettingFrm.ShowDialog();

            if( m_PathSettingFrm.m_bChanged == true )
            {
                string strPath;
                strPath = m_DataPathList.GetData(0);
                CheckDataPath(strPath);
                strPath = m_DataPathList.GetData(1);
                CheckDataPath(strPath);
            }

            btnPathSetting.Enabled = true;
        }

        /***
        * @brief:pipettyNoセットボタンクリック時の処理
        * @attention:
        *		 ・pipettyNo設定ダイアログ起動
        * @param:
        *		 object sender	:発生元
        *		 EventArgs e	:イベント情報
        ***/
        private void btnSetPipettyNo_Click(object sender, EventArgs e)
        {
            btnSetPipettyNo.Enabled = false;

            // m_bWritten is cleared before ShowDialog, so only a write made during this session
            // counts.
            m_PipettyNoSettingFrm.m_bWritten = false;
            m_PipettyNoSettingFrm.SetSerialPort(ref m_serialPort);
            m_PipettyNoSettingFrm.SetPipettyNo(ref m_strPipettyNo);

            // Passes the MAC of the selected Bluetooth row. This is null when the connection was
            // made through the all-ports list, because that row selection is then cleared.
            string strMacAdress = (string)cmbSetMacAddress1.SelectedItem;
            m_PipettyNoSettingFrm.SetPipettyMacAddress(strMacAdress);
            m_PipettyNoSettingFrm.SetPipettyBTList(ref m_PipettyBTList);
            m_PipettyNoSettingFrm.SetSuperMultiInspectionForm(ref m_SuperMultiInspectionFrm);
            m_PipettyNoSettingFrm.ShowDialog();

            // After a write, the connection is closed and the ports are rescanned, so the ID
            // column is rebuilt from m_PipettyBTList. The button stays disabled because
            // btnClose_Click disables it.
            if( m_PipettyNoSettingFrm.m_bWritten == true )
            {
                btnClose_Click(sender, e);
                lblPipetty.Text = "";
                lblPipettyNo.Text = "";

                btnReSearch_Click(sender, e);
            }
            else
            {
                btnSetPipettyNo.Enabled = true;
            }
        }

        /***
        * @brief:pipette容量設定ボタンクリック時の処理
        * @attention:
        *		 ・pipette容量設定ダイアログ起動
        * @param:
        *		 object sender	:発生元
        *		 EventArgs e	:イベント情報
        ***/
        private void btnPipettyValue_Click(object sender, EventArgs e)
        {
            double      dPipettyMin = 0.0;
            double      dPipettyDiv = 0.0;

            btnPipettyVolume.Enabled = false;

            // A per-class pair goes to the dialog with the current maximum: (20, 0.1), (250, 1.0)
            // or (1000, 5.0). An unknown class leaves both at 0.0.
            switch (m_byFlashBuff[6])
            {
                case 0:
                    dPipettyMin = 20.0;
                    dPipettyDiv = 0.1;
                    break;
                case 1:
                    dPipettyMin = 250.0;
                    dPipettyDiv = 1.0;
                    break;
                case 2:
                    dPipettyMin = 1000.0;
                    dPipettyDiv = 5.0;
                    break;
            }




            m_PipettyVolSettingFrm.m_bWritten = false;
            m_PipettyVolSettingFrm.SetSerialPort(ref m_serialPort);

            m_PipettyVolSettingFrm.SetPipettyVolume(m_dPipettyMaxVal, dPipettyMin, dPipettyDiv);
            // The dialog gets the flash buffer by reference, so it works on the same bytes that
            // CheckPipettyMaxVal reads below.
            m_PipettyVolSettingFrm.SetFlashBuff(ref m_byFlashBuff);
            m_PipettyVolSettingFrm.ShowDialog();

            if (m_PipettyVolSettingFrm.m_bWritten == true)
            {
                // The dialog's value is applied, then passed through CheckPipettyMaxVal. That
                // replaces it with the value from bytes 8-9 whenever those are set and not above
                // the class nominal; the result is shown with the same formatting rule as in
                // btnOpen_Click.
                m_dPipettyMaxVal = m_PipettyVolSettingFrm.GetPipettyVolume();
                CheckPipettyMaxVal(ref m_dPipettyMaxVal);
                if (m_dPipettyMaxVal <= 20.0)
                {
                    lblPipettyVolume.Text = m_dPipettyMaxVal.ToString("####.0");
                }
                else
                {
                    lblPipettyVolume.Text = m_dPipettyMaxVal.ToString("####.#");
                }
            }

            btnPipettyVolume.Enabled = true;
        }

        /***
        * @brief:pipettyNo取得
        * @attention:
        *		 ・現在のpipettyNoを取得する
        * @param:	なし
        * @retval:	取得したpipettyNo
        ***/
        public string fnGetPipettyNo()
        {
            byte[]      bySendPacket = new byte[64];
            byte[]      byRcvPacket = new byte[64];
            int         i, nCntTx, nCounter;
            int         nCount = 0;
            string      strCode = "";

            try
            {
                // Sends 0x02 0x02 0x00 0x4E 0x03 and expects a 34-byte (0x22) reply with 0x02 at
                // index 0 and 0x03 at index 33. Any other reply returns an empty string.
                nCntTx = 0;
                bySendPacket[nCntTx++] = 0x02;							//データ開始
                bySendPacket[nCntTx++] = 0x02;							//データ開始
                bySendPacket[nCntTx++] = 0x00;							//データ長H
                bySendPacket[nCntTx++] = 0x4E;							//CmdCode
                bySendPacket[nCntTx++] = 0x03;							//データ終了
                m_serialPort.DiscardOutBuffer();
                m_serialPort.DiscardInBuffer();
                m_serialPort.Write(bySendPacket, 0, nCntTx);
                nCounter = 0;
                nCount = 0;
                // Polls every 100 ms until 34 bytes are waiting, giving up after 11 polls (about
                // 1.1 s). Read follows either way and can still time out after 1000 ms.
                while (nCount < 0x22)
                {
                    nCount = m_serialPort.BytesToRead;
                    Thread.Sleep(100);
                    nCounter += 1;
                    if (nCounter > 10)
                        break;
                }
                m_serialPort.Read(byRcvPacket, 0, 0x22);
                if (byRcvPacket[0] == 0x02 &&
                    byRcvPacket[33] == 0x03)
                {
                    // Characters are taken from index 3 up to the first zero byte or index 32, so
                    // the number is at most 30 characters long. Each byte becomes one char, with
                    // no text decoding.
                    for (i = 3; i < 33; i++)
                    {
                        if (byRcvPacket[i] == 0)
                        {
                            break;
                        }
                        strCode += (char)byRcvPacket[i];
                    }
                }
            }
            catch (System.TimeoutException)
            {
                strCode = "";
            }
            catch (System.IO.IOException)
            {
                strCode = "";
            }
            return strCode;
        }

        /***
        * @brief:フォルダチェック
        * @attention:
        *		 ・指定フォルダが存在しなければ、フォルダを作る
        * @param:	strDataPath : フォルダのパス
        * @retval:
        *		成功:true
        *		失敗:false
        ***/
        private bool CheckDataPath(string strDataPath)
        {
            // CreateDirectory also builds missing parent folders. Any exception shows the failure
            // message with the exception's full text and returns false.
            try
            {
                if (!Directory.Exists(strDataPath))
                {
                    Directory.CreateDirectory(strDataPath);
                }
            }
            catch (System.Exception e)
            {
                string strMessage = Properties.Resources.ids_FailMakeForder;
                strMessage += " （";
                strMessage += e.ToString();
                strMessage += "）";
                MessageBox.Show(strMessage);

                return false;
            }

            return true;
        }

        /***
        * @brief:単一レジストレーションボタンクリック時の処理
        * @attention:
        *		 ・単一レジストレーションモードを起動する
        * @param:
        *		 object sender	:発生元
        *		 EventArgs e	:イベント情報
        ***/
        private void btnPatRegiSFMode_Click(object sender, EventArgs e)
        {
            // Registration runs without the connection: no port, class, maximum or number is
            // passed here, only the mode, the lists, the paths and the palette.
            btnPatRegiSFMode.Enabled = false;

            m_SuperMultiInspectionFrm.SetFunctionMode(0x10100);
            m_SuperMultiInspectionFrm.SetDataList(ref m_WorkerList, ref m_ReagentList, ref m_ChipList);
            m_SuperMultiInspectionFrm.SetPathList(m_DataPathList);

            int nIndex;
            int nPalXNum, nPalYNum;

            nIndex = cmbPalette.SelectedIndex;
            nPalXNum = cmbPalXNum.SelectedIndex + 1;
            nPalYNum = cmbPalYNum.SelectedIndex + 1; 
            if (nIndex >= 0)
            {
                m_SuperMultiInspectionFrm.SetPaletteSel(nIndex, nPalXNum, nPalYNum);
                m_SuperMultiInspectionFrm.ShowDialog();
            }


            btnPatRegiSFMode.Enabled = true;
        }

        /***
        * @brief:マルチレジストレーションボタンクリック時の処理
        * @attention:
        *		 ・マルチレジストレーションモードを起動する
        * @param:
        *		 object sender	:発生元
        *		 EventArgs e	:イベント情報
        ***/
        private void btnPatRegiSMMode_Click(object sender, EventArgs e)
        {
            // Same as btnPatRegiSFMode_Click, but with mode 0x100.
            btnPatRegiSMMode.Enabled = false;

            m_SuperMultiInspectionFrm.SetFunctionMode(0x100);
            m_SuperMultiInspectionFrm.SetDataList(ref m_WorkerList, ref m_ReagentList, ref m_ChipList);
            m_SuperMultiInspectionFrm.SetPathList(m_DataPathList);

            int nIndex;
            int nPalXNum, nPalYNum;

            nIndex = cmbPalette.SelectedIndex;
            nPalXNum = cmbPalXNum.SelectedIndex + 1;
            nPalYNum = cmbPalYNum.SelectedIndex + 1; 
            if (nIndex >= 0)
            {
                m_SuperMultiInspectionFrm.SetPaletteSel(nIndex, nPalXNum, nPalYNum);
                m_SuperMultiInspectionFrm.ShowDialog();
            }

            btnPatRegiSMMode.Enabled = true;
        }

        /***
        * @brief:単一ロギングボタンクリック時の処理
        * @attention:
        *		 ・単一ロギングモードを起動する
        * @param:
        *		 object sender	:発生元
        *		 EventArgs e	:イベント情報
        ***/
        private void btnLoggingMode_Click(object sender, EventArgs e)
        {
            //  ボタン無効化
            btnInspection.Enabled = false;
            // Wired to btnLoggingSFMode. Only classes 0, 1 and 2 are passed on to the logging
            // dialog; any other byte 6 value passes nothing.
            btnSFInspection.Enabled = false;
            btnLoggingSFMode.Enabled = false;
            btnLoggingSMMode.Enabled = false;
            Application.DoEvents();

            switch (m_byFlashBuff[6])
            {
                case 0:
                    m_BTLoggingFrm.SetPipettyClass(0);
                    break;
                case 1:
                    m_BTLoggingFrm.SetPipettyClass(1);
                    break;
                case 2:
                    m_BTLoggingFrm.SetPipettyClass(2);
                    break;
            }
            m_BTLoggingFrm.SetSerialPort(ref m_serialPort);
            m_BTLoggingFrm.SetSuperMultiInspectionForm(ref m_SuperMultiInspectionFrm);
            m_BTLoggingFrm.SetDataList(ref m_WorkerList, ref m_ReagentList, ref m_ChipList);
            m_BTLoggingFrm.SetPathList(m_DataPathList);
            m_BTLoggingFrm.SetPipettyNo(m_strPipettyNo);
            // The dialog is shown only if LogSingleModeStart succeeds, and LogModeEnd runs after
            // the dialog closes. If the start fails, neither is called.
            if (m_BTLoggingFrm.LogSingleModeStart() == true)
            {
                m_BTLoggingFrm.ShowDialog();
                m_BTLoggingFrm.LogModeEnd();
            }

            //  ボタン有効化
            btnInspection.Enabled = true;
            btnSFInspection.Enabled = true;
            btnLoggingSFMode.Enabled = true;
            btnLoggingSMMode.Enabled = true;
            Application.DoEvents();
        }

        /***
        * @brief:マルチロギングボタンクリック時の処理
        * @attention:
        *		 ・マルチロギングモードを起動する
        * @param:
        *		 object sender	:発生元
        *		 EventArgs e	:イベント情報
        ***/
        private void btnLoggingSMMode_Click(object sender, EventArgs e)
        {
            //  ボタン無効化
            btnInspection.Enabled = false;
            // Identical to btnLoggingMode_Click, except that logging starts through
            // LogMultiModeStart.
            btnSFInspection.Enabled = false;
            btnLoggingSFMode.Enabled = false;
            btnLoggingSMMode.Enabled = false;
            Application.DoEvents();

            switch (m_byFlashBuff[6])
            {
                case 0:
                    m_BTLoggingFrm.SetPipettyClass(0);
                    break;
                case 1:
                    m_BTLoggingFrm.SetPipettyClass(1);
                    break;
                case 2:
                    m_BTLoggingFrm.SetPipettyClass(2);
                    break;
            }
            m_BTLoggingFrm.SetSerialPort(ref m_serialPort);
            m_BTLoggingFrm.SetSuperMultiInspectionForm(ref m_SuperMultiInspectionFrm);
            m_BTLoggingFrm.SetDataList(ref m_WorkerList, ref m_ReagentList, ref m_ChipList);
            m_BTLoggingFrm.SetPathList(m_DataPathList);
            m_BTLoggingFrm.SetPipettyNo(m_strPipettyNo);
            if (m_BTLoggingFrm.LogMultiModeStart() == true)
            {
                m_BTLoggingFrm.ShowDialog();
                m_BTLoggingFrm.LogModeEnd();
            }

            //  ボタン有効化
            btnInspection.Enabled = true;
            btnSFInspection.Enabled = true;
            btnLoggingSFMode.Enabled = true;
            btnLoggingSMMode.Enabled = true;
            Application.DoEvents();
        }

        private void btnWebGARMETRO_Click(object sender, EventArgs e)
        {
            // Opens a fixed web address with the system's default handler.
            System.Diagnostics.Process.Start("https://www.vendor.example/");
        }

        private void cmbPalette_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each palette preset selects X and Y count indices, which are counts minus one. Index
            // 0 gives 12x8, 1 gives 12x1, 2 gives 8x1, 3 gives 24x16 (the last item of both
            // lists), 4 gives 6x4 and 5 gives 3x2. Index 6 starts at 12x8 and unlocks both boxes;
            // index 7 sets -1, which clears both counts.
            int     nPatArray = -1;
            int     nPatLowerX = -1;
            int     nPatLowerY = -1;
            int     nIndex;

            nIndex = cmbPalette.SelectedIndex;

            switch (nIndex)
            {
                case 0:
                    nPatLowerX = 11;
                    nPatLowerY = 7;
                    cmbPalXNum.Enabled = false;
                    cmbPalYNum.Enabled = false;
                    break;
                case 1:
                    nPatLowerX = 11;
                    nPatLowerY = 0;
                    cmbPalXNum.Enabled = false;
                    cmbPalYNum.Enabled = false;
                    break;
                case 2:
                    nPatLowerX = 7;
                    nPatLowerY = 0;
                    cmbPalXNum.Enabled = false;
                    cmbPalYNum.Enabled = false;
                    break;
                case 3:
                    nPatLowerX = 23;
                    nPatLowerY = 15;
                    cmbPalXNum.Enabled = false;
                    cmbPalYNum.Enabled = false;
                    break;
                case 4:
                    nPatLowerX = 5;
                    nPatLowerY = 3;
                    cmbPalXNum.Enabled = false;
                    cmbPalYNum.Enabled = false;
                    break;
                case 5:
                    nPatLowerX = 2;
                    nPatLowerY = 1;
                    cmbPalXNum.Enabled = false;
                    cmbPalYNum.Enabled = false;
                    break;
                case 6: //  自由設定
                    nPatLowerX = 11;
                    nPatLowerY = 7;
                    cmbPalXNum.Enabled = true;
                    cmbPalYNum.Enabled = true;
                    break;
                case 7:
                    nPatLowerX = -1;
                    nPatLowerY = -1;
                    cmbPalXNum.Enabled = false;
                    cmbPalYNum.Enabled = false;
                    break;
                // Reached when the palette selection is cleared. The count boxes keep their
                // current enabled state.
                default:
                    nPatLowerX = -1;
                    nPatLowerY = -1;
                    break;
            }

            cmbPalXNum.SelectedIndex = nPatLowerX;
            cmbPalYNum.SelectedIndex = nPatLowerY;
        }

        private void CheckPipettyMaxVal(ref double dPipettyMaxVal)
        {
            // Replaces the value with the flash-stored maximum only when bytes 8 and 9 both differ
            // from 0xff and the stored value is not above the class nominal. The bytes are a
            // little-endian count of tenths of μL: 0xC4 0x09 gives 2500, that is 250.0, which is
            // accepted for class 1 but ignored for class 0 (limit 20). With an unknown class the
            // limit is -1, so the value never changes.
            ushort  nTmp = 0xffff;
            double  dMaxVal = -1.0;
            double  dPipetMaxVal = -1.0;

            switch (m_byFlashBuff[6])
            {
                case 0:
                    dPipetMaxVal = 20.0;
                    break;
                case 1:
                    dPipetMaxVal = 250.0;
                    break;
                case 2:
                    dPipetMaxVal = 1000.0;
                    break;
            }

            if ( m_byFlashBuff[8] != 0xff && m_byFlashBuff[9] != 0xff)
            {
                nTmp = (ushort)(m_byFlashBuff[8] + (ushort)(m_byFlashBuff[9] << 8));
                dMaxVal = nTmp;
                dMaxVal = dMaxVal / 10;
                if (dPipetMaxVal >= dMaxVal)
                {
                    dPipettyMaxVal = dMaxVal;
                }
            }
        }

        /// <summary>
        /// Reads the BDAddress byte array from the device's key under HKLM and writes its first six
        /// bytes in reverse order, two hex digits each followed by a space. BitConverter gives
        /// "01-02-03-04-05-06", whose pairs start every 3 characters, so reading from index 15 back
        /// to 0 yields "06 05 04 03 02 01 ". A missing key or value, or fewer than six bytes,
        /// returns "****".
        /// </summary>
        private string GetMacAddressBTMUSB(string strSource)
        {
            string      strMacAddress = "****";

            Microsoft.Win32.RegistryKey rkey;
            string  strRegistryKey = "SYSTEM\\CurrentControlSet\\Enum\\";
            strRegistryKey += strSource;
            strRegistryKey += "\\Device Parameters";

            rkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strRegistryKey);
            byte[] bAddress = null;
            if (rkey != null)
            {
                bAddress = rkey.GetValue("BDAddress") as byte[];
                rkey.Close();
            }
            string strTemp = (bAddress != null) ? BitConverter.ToString(bAddress) : "";
            if (strTemp.Length >= 16)
            {
                int n = 15;
                strMacAddress = "";
                for (int i = 0; i < 6; i++)
                {
                    strMacAddress += strTemp.Substring(n, 2);
                    strMacAddress += " ";
                    n = n - 3;
                }
            }

            return strMacAddress;
        }

        private string GetMacAddressBTHENUM(string strSource)
        {
            // Takes the 12 characters after the last '&' in the device ID and splits them into six
            // space-separated pairs; for example, "A&B&001122334455_C" gives "00 11 22 33 44 55 ".
            // The search always starts at p1 + 1, so a '&' at index 0 is never found; with no '&',
            // the 12 characters after index 0 are used. Fewer than 12 characters after it returns
            // "****".
            int     p1, p2;
            int     nLength = strSource.Length;
            p1 = 0;
            p2 = 9999;
            while (p2 >= 0)
            {
                p2 = strSource.IndexOf('&', p1 + 1);
                if (p2 >= 0)
                {
                    p1 = p2;
                }
            }

            string      strMacAddress;
            if (p1 + 12 < nLength)
            {
                string      strMacTemp;

                strMacTemp = strSource.Substring(p1 + 1, 12);
                strMacAddress = "";
                p1 = 0;
                for (int i = 0; i < 6; i++)
                {
                    strMacAddress += strMacTemp.Substring(p1, 2);
                    strMacAddress += " ";
                    p1 += 2;
                }
            }
            else
            {
                strMacAddress = "****";
            }

            return strMacAddress;
        }




        private void cmbSerialPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The three Bluetooth lists share row indices, so each change handler copies its index
            // to the other two. SelectedIndexChanged fires only on a real change, so the copies
            // settle after one round. This handler also selects the same name in the all-ports
            // list.
            int     nIndex = cmbSerialPort.SelectedIndex;

            cmbSetMacAddress1.SelectedIndex = nIndex;
            cmbSetPipettyId1.SelectedIndex = nIndex;

            SearchSerialPortAll((string)cmbSerialPort.SelectedItem);

            // Invalidate and DoEvents repaint the form immediately after the linked selections
            // change.
            this.Invalidate();
            Application.DoEvents();
        }

        private void cmbSetMacAddress1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This handler does not update the all-ports list directly. It reaches
            // SearchSerialPortAll through the port handler whenever the port index actually
            // changes.
            int     nIndex = cmbSetMacAddress1.SelectedIndex;

            cmbSerialPort.SelectedIndex = nIndex;
            cmbSetPipettyId1.SelectedIndex = nIndex;

            this.Invalidate();
            Application.DoEvents();
        }

        private void cmbSetPipettyId1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int     nIndex = cmbSetPipettyId1.SelectedIndex;

            cmbSerialPort.SelectedIndex = nIndex;
            cmbSetMacAddress1.SelectedIndex = nIndex;

            this.Invalidate();
            Application.DoEvents();
        }

        /// <summary>
        /// Selects the exact match in the all-ports list, or clears that list's selection when the
        /// name is absent. A null or empty name, as after a cleared selection, leaves the list as
        /// it is.
        /// </summary>
        private void SearchSerialPortAll( string strPortName )
        {
            string      strTemp = "";
            int         n;
            int         nIndex = -1;

            if (!string.IsNullOrEmpty(strPortName))
            {
                for (n = 0; n < cmbSerialPortAll.Items.Count; n++)
                {
                    strTemp = (string)cmbSerialPortAll.Items[n];
                    if(strTemp == strPortName)
                    {
                        nIndex = n;
                        break;
                    }
                }
                cmbSerialPortAll.SelectedIndex = nIndex;
            }
        }

        private void cmbSerialPortAll_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selects the Bluetooth row with the same port name, or clears the Bluetooth selection
            // when none matches. That cleared selection is what makes btnOpen_Click fall back to
            // this list. When SearchSerialPortAll clears this list because the Bluetooth port is
            // missing from it, this handler in turn clears the Bluetooth selection.
            string      strComPort = (string)cmbSerialPortAll.SelectedItem;
            string      strTemp = "";
            int         n;
            int         nIndex = -1;

            for (n = 0; n < cmbSerialPort.Items.Count; n++)
            {
                strTemp = (string)cmbSerialPort.Items[n];
                if(strTemp == strComPort)
                {
                    nIndex = n;
                    break;
                }
            }
            cmbSerialPort.SelectedIndex = nIndex;
        }
    }




}
