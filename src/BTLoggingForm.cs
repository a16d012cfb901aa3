/*
 * Runs a serial-port logging window for a pipetty device. Single or multi mode is started by
 * sending a short STX/ETX command and checking its ACK reply. A BackgroundWorker polls the port
 * for 10-byte record packets, decodes each one into the LOG_DATA array, acknowledges it and asks
 * the form to repaint. The Paint handler is the UI-thread consumer: it turns new records into grid
 * rows, rewrites the PDF log and updates the battery bars. It shares m_nLoggingNo, m_bLoggingLoop,
 * m_nBatLevel and m_strToolStrip1Text with the worker. All the Set* methods must run before the
 * form loads, because Load reads what they store.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using System.Diagnostics;
using System.Threading;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace SuperMultiMode
{
    public partial class BTLoggingForm : Form
    {
        /// <summary>
        /// Milliseconds the worker sleeps after each poll of the port, so an idle loop wakes about
        /// every 10 ms.
        /// </summary>
        private const int LOGGER_THREAD_INTERVAL = 10;

        /// <summary>
        /// Every packet built or checked in this class begins with STX and ends with ETX, and a
        /// reply counts as accepted when it carries ACK in its status byte.
        /// </summary>
        private const byte STX = 0x02;
        private const byte ETX = 0x03;
        private const byte ENQ = 0x05;
        private const byte ACK = 0x06;
        private const byte LF = 0x0A;
        private const byte CR = 0x0D;
        private const byte DC1 = 0x11;
        private const byte DC2 = 0x12;
        private const byte DC3 = 0x13;
        private const byte DC4 = 0x14;
        private const byte ESC = 0x1B;
        private const byte NACK = 0x15;

        /// <summary>
        /// Header text printed at the top of the PDF and CSV logs. m_HeaderNow mirrors the form's
        /// current inputs, and m_HeaderRegist holds the values the current log file was started
        /// with.
        /// </summary>
        public struct LOG_HEADER
        {
            public string strPipettyNo;
            public string strDate;
            public string strReagent;
            public string strPipetty;
            public string strWorker;
            public string strChip;
            public string strTemperature;
            public string strHumidity;
            public string strBikou;

            /// <summary>
            /// Returns true only when all nine string fields are equal (string != compares by
            /// value, and two nulls are equal). Once bRet becomes false it stays false, and the
            /// remaining fields are still compared.
            /// </summary>
            public bool DataCompare(LOG_HEADER TempHeader)
            {
                bool bRet = true;

                if (this.strPipettyNo != TempHeader.strPipettyNo)
                {
                    if (true == bRet) { bRet = false; };
                }
                if (this.strDate != TempHeader.strDate)
                {
                    if (true == bRet) { bRet = false; };
                }
                if (this.strReagent != TempHeader.strReagent)
                {
                    if (true == bRet) { bRet = false; };
                }
                if (this.strPipetty != TempHeader.strPipetty)
                {
                    if (true == bRet) { bRet = false; };
                }
                if (this.strWorker != TempHeader.strWorker)
                {
                    if (true == bRet) { bRet = false; };
                }
                if (this.strChip != TempHeader.strChip)
                {
                    if (true == bRet) { bRet = false; };
                }
                if (this.strTemperature != TempHeader.strTemperature)
                {
                    if (true == bRet) { bRet = false; };
                }
                if (this.strHumidity != TempHeader.strHumidity)
                {
                    if (true == bRet) { bRet = false; };
                }
                if (this.strBikou != TempHeader.strBikou)
                {
                    if (true == bRet) { bRet = false; };
                }

                return bRet;
            }

            /// <summary>
            /// Same test as DataCompare, but limited to the first six fields. Temperature, humidity
            /// and strBikou are left out, so Paint does not start a new log file when only those
            /// change.
            /// </summary>
            public bool DataCompare2(LOG_HEADER TempHeader)
            {
                bool bRet = true;

                if (this.strPipettyNo != TempHeader.strPipettyNo)
                {
                    if (true == bRet) { bRet = false; };
                }
                if (this.strDate != TempHeader.strDate)
                {
                    if (true == bRet) { bRet = false; };
                }
                if (this.strReagent != TempHeader.strReagent)
                {
                    if (true == bRet) { bRet = false; };
                }
                if (this.strPipetty != TempHeader.strPipetty)
                {
                    if (true == bRet) { bRet = false; };
                }
                if (this.strWorker != TempHeader.strWorker)
                {
                    if (true == bRet) { bRet = false; };
                }
                if (this.strChip != TempHeader.strChip)
                {
                    if (true == bRet) { bRet = false; };
                }

                return bRet;
            }
        }

        /// <summary>
        /// One decoded record from the device. wLogID and wLogBat come from the low 14 bits and the
        /// top 2 bits of one word. byLogMode holds the operation in its high nibble and the speed
        /// index in its low three bits. wLogValue is a raw little-endian word, and the date and
        /// time are taken from the main form when the packet arrives.
        /// </summary>
        public struct LOG_DATA
        {
            public ushort wLogID;
            public ushort wLogBat;
            public byte byLogMode;
            public ushort wLogValue;
            public string strTime;
            public string strDate;
        }

        /// <summary>
        /// Capacity of the record array. DoWork wraps the write index modulo this value. The array
        /// is allocated once, so storing a record allocates nothing apart from its date and time
        /// strings.
        /// </summary>
        private const int MAX_LOG = 200000;
        private LOG_DATA[] m_LogData = new LOG_DATA[MAX_LOG];

        /// <summary>
        /// Provides the serial helpers and the clock. It must be set through
        /// SetSuperMultiInspectionForm before Load, because Load calls GetCurrentDate on it.
        /// </summary>
        private SuperMultiInspectionForm m_SuperMultiInspectionFrm = null;
        /// <summary>
        /// m_nLoggingNo is both the number of stored records and the next slot to write; the worker
        /// increments it and the UI thread resets it. m_nLoggingDispNo counts how many of those
        /// records already have grid rows.
        /// </summary>
        private int m_nLoggingNo;
        private int m_nLoggingDispNo;
        /// <summary>
        /// Set to true by LogSingleModeStart and false by LogMultiModeStart. It picks the window
        /// title and the PDF/CSV title, and defaults to single mode.
        /// </summary>
        private bool m_bSFModeLogging = true;

        /// <summary>
        /// Paint copies m_HeaderNow into m_HeaderRegist whenever the six key fields agree, and
        /// starts a new file when they differ and records exist.
        /// </summary>
        public LOG_HEADER m_HeaderRegist;
        public LOG_HEADER m_HeaderNow;
        /// <summary>
        /// Full path of the PDF that MakeLoggingFile overwrites for every new row. It changes on
        /// load, when the header changes, and on clear.
        /// </summary>
        private string m_strLogFileName;
        private SerialPort m_SerialPort = null;

        /// <summary>
        /// The values 0, 1 and 2 select both the volume text written by SetPipettyClass and the
        /// cmbPipetty index in Load. Any other value changes neither.
        /// </summary>
        private uint m_dwPipettyClass;
        /// <summary>
        /// Loop condition of the worker. The UI sets it false to stop the worker, and the worker
        /// clears it itself when the port is closed or the user cancels after a write timeout.
        /// </summary>
        private bool m_bLoggingLoop;
        private REGIST_LIST m_WorkerList;
        private REGIST_LIST m_ReagentList;
        private REGIST_LIST m_ChipList;

        /// <summary>
        /// Only entry 1 of this list is read, as the output folder in MakeLogFileName.
        /// </summary>
        private REGIST_LIST m_DataPathList;
        private string m_strPipettyNo;
        /// <summary>
        /// Pending status-bar text, which can be written from the worker thread. Paint moves it
        /// into toolStripStatusLabel1 and empties it, so each message is shown once.
        /// </summary>
        private string m_strToolStrip1Text;
        /// <summary>
        /// m_nBatLevel is the latest two-bit battery level (0 to 3) written by the worker. Paint
        /// redraws the bars only when it differs from m_nBatLevelDisp.
        /// </summary>
        private int m_nBatLevel;
        private int m_nBatLevelDisp;
        private Button btnReconnection;
        private DataGridViewTextBoxColumn ColFunction;
        private DataGridViewTextBoxColumn ColValue;
        private DataGridViewTextBoxColumn ColSpeed;
        private DataGridViewTextBoxColumn ColTime;

        /// <summary>
        /// Builds the controls and zeroes the counters. Everything else (port, lists, pipetty data)
        /// must come from the Set* methods before the form is shown.
        /// </summary>
        public BTLoggingForm()
        {
            InitializeComponent();

            m_nLoggingNo = 0;

            m_strToolStrip1Text = "";
            m_nBatLevel = 0;
            m_nBatLevelDisp = 0;
        }

        /// <summary>
        /// The field holds the same form object. The ref only passes the caller's variable, and
        /// reassigning that variable later does not change this field.
        /// </summary>
        public void SetSuperMultiInspectionForm(ref SuperMultiInspectionForm SuperMultiInspectionFrm)
        {
            m_SuperMultiInspectionFrm = SuperMultiInspectionFrm;
        }

        /// <summary>
        /// The field keeps the caller's port object. Later, DoWork, btnReconnection_Click and the
        /// start methods pass this field by ref to ReConnectionBT, so that call can replace it.
        /// </summary>
        public void SetSerialPort(ref SerialPort SerialPort)
        {
            m_SerialPort = SerialPort;
        }

        /// <summary>
        /// Writes the same volume text into both headers, so DataCompare2 never sees a Pipetty
        /// difference from this call. For example, class 1 sets "250 μL" in both.
        /// </summary>
        public void SetPipettyClass(uint dwPipettyClass)
        {
            m_dwPipettyClass = dwPipettyClass;
            if (0 == m_dwPipettyClass)
            {
                m_HeaderRegist.strPipetty = "20.0 μL";
                m_HeaderNow.strPipetty = "20.0 μL";
            }
            else if (1 == m_dwPipettyClass)
            {
                m_HeaderRegist.strPipetty = "250 μL";
                m_HeaderNow.strPipetty = "250 μL";
            }
            else if (2 == m_dwPipettyClass)
            {
                m_HeaderRegist.strPipetty = "1000 μL";
                m_HeaderNow.strPipetty = "1000 μL";
            }
        }

        /// <summary>
        /// Load reads GetRegistNum and GetData from all three lists, so they must be set first.
        /// </summary>
        public void SetDataList(ref REGIST_LIST WorkerList, ref REGIST_LIST ReagentList, ref REGIST_LIST ChipList)
        {
            m_WorkerList = WorkerList;
            m_ReagentList = ReagentList;
            m_ChipList = ChipList;
        }

        public void SetPathList(REGIST_LIST DataPathList)
        {
            m_DataPathList = DataPathList;
        }

        /// <summary>
        /// Sets the pipetty number in both headers and blanks every other registered field except
        /// strPipetty. After this, the first GetBTLoggingHeaderData fills m_HeaderNow with the date
        /// and selections, so DataCompare2 reports a difference. Once the first record arrives,
        /// Paint therefore moves that record into a fresh log file.
        /// </summary>
        public void SetPipettyNo(String strPipettyNo)
        {
            m_strPipettyNo = strPipettyNo;
            m_HeaderRegist.strPipettyNo = m_strPipettyNo;
            m_HeaderNow.strPipettyNo = m_strPipettyNo;

            m_HeaderRegist.strDate = "";
            m_HeaderRegist.strReagent = "";
            m_HeaderRegist.strWorker = "";
            m_HeaderRegist.strChip = "";
            m_HeaderRegist.strTemperature = "";
            m_HeaderRegist.strHumidity = "";
            m_HeaderRegist.strBikou = "";
        }

        /// <summary>
        /// Prepares the session in this order: title, combo lists, pipetty selection, date and
        /// number, the Asian font resource, a new log file name, cleared inputs, then starting the
        /// worker. Last, it shrinks the window if it is larger than the screen.
        /// </summary>
        private void BTLoggingForm_Load(object sender, EventArgs e)
        {
            int i, k;
            string str;

            // The title reflects any start call made before the form loaded. Otherwise it stays
            // single because of the field's default.
            if (m_bSFModeLogging)
            {
                str = Properties.Resources.ids_TitleLogingForm_Single;
            }
            else
            {
                str = Properties.Resources.ids_TitleLoggingForm_Multi;
            }

            this.Text = str;
            // Add list data.
            k = m_WorkerList.GetRegistNum();
            cmbWorker.Items.Clear();
            for (i = 0; i < k; i++)
            {
                cmbWorker.Items.Add(m_WorkerList.GetData(i));
            }

            k = m_ReagentList.GetRegistNum();
            cmbReagent.Items.Clear();
            for (i = 0; i < k; i++)
            {
                cmbReagent.Items.Add(m_ReagentList.GetData(i));
            }

            k = m_ChipList.GetRegistNum();
            cmbChip.Items.Clear();
            for (i = 0; i < k; i++)
            {
                cmbChip.Items.Add(m_ChipList.GetData(i));
            }
            // Pipetty class.
            switch (m_dwPipettyClass)
            {
                case 0:
                    cmbPipetty.SelectedIndex = 0;
                    break;

                case 1:
                    cmbPipetty.SelectedIndex = 1;
                    break;

                case 2:
                    cmbPipetty.SelectedIndex = 2;
                    break;
            }
            textDate.Text = m_SuperMultiInspectionFrm.GetCurrentDate();
            textPipettyNo.Text = m_strPipettyNo;

            // Registers iTextAsian.dll from the program folder, so the Heisei fonts requested in
            // MakeLoggingFile can be resolved. If the DLL is absent nothing is registered, and
            // CreateFont's exception ends up in MakeLoggingFile's message box.
            string strPath = System.Windows.Forms.Application.StartupPath;
            strPath += "\\iTextAsian.dll";
            if (File.Exists(strPath))
            {
                BaseFont.AddToResourceSearch(strPath);
            }

            // Each session gets the next unused file number, so an earlier log is never
            // overwritten at startup.
            m_strLogFileName = MakeLogFileName();

            textTemperature.Text = "";
            textHumidity.Text = "";
            textBikou.Text = "";
            m_strToolStrip1Text = "";
            toolStripStatusLabel1.Text = m_strToolStrip1Text;

            // The start buttons stay off while the worker runs, and Shown turns them back on once
            // the window is visible.
            btnStart.Enabled = false;
            btnMultiStart.Enabled = false;
            btnStop.Enabled = true;

            // The worker starts collecting packets at once. The start handlers stop and restart it
            // around their own command exchange.
            m_bLoggingLoop = true;
            this.bkgWorkerLogger.RunWorkerAsync();

            // Display position adjustment.
            int nScrBottom;
            int nScrWidth;
            System.Drawing.Size szClient;
            System.Drawing.Size szWindow;
            System.Drawing.Rectangle Rect = Screen.GetBounds(this);
            nScrBottom = Rect.Height;
            nScrWidth = Screen.GetBounds(this).Width;
            szClient = this.ClientSize;
            szWindow = this.Size;

            if ((szWindow.Width > nScrWidth) || (szWindow.Height > nScrBottom))
            {
                int nRegion;
                // now, fix size setting...
                nRegion = szWindow.Width - szClient.Width;
                if (szWindow.Width > nScrWidth)
                {
                    szClient.Width = nScrWidth - nRegion;
                }
                else
                {
                    szClient.Width = szWindow.Width;
                }
                nRegion = szWindow.Height - szClient.Height;
                if (szWindow.Height > nScrBottom)
                {
                    szClient.Height = nScrBottom - nRegion;
                }
                else
                {
                    szClient.Height = szWindow.Height;
                }
                this.SetDesktopBounds(0, 0, szClient.Width, szClient.Height);
            }
        }

        /// <summary>
        /// Runs after Load. Resetting the counters here drops any records the worker stored before
        /// the window appeared, and the start buttons become usable.
        /// </summary>
        private void BTLoggingForm_Shown(object sender, EventArgs e)
        {
            dataGridViewLogging.Rows.Clear();
            m_nLoggingNo = 0;
            m_nLoggingDispNo = 0;

            btnStart.Enabled = true;
            btnMultiStart.Enabled = true;
            btnStop.Enabled = false;

        }

        private void BTLoggingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Clearing the flag only stops the worker at its next loop check. LogModeEnd then sends
        /// the end command, and if the write fails it shows an error box before the form closes.
        /// </summary>
        private void BTLoggingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            m_bLoggingLoop = false;

            LogModeEnd();

        }

        /// <summary>
        /// Called after each worker ReportProgress (through Invalidate), and also on ordinary
        /// repaints. It flushes the status text, syncs the header, adds grid rows for new records
        /// and updates the battery bars.
        /// </summary>
        private void BTLoggingForm_Paint(object sender, PaintEventArgs e)
        {
            // StatusBar message.
            if (m_strToolStrip1Text != "")
            {
                toolStripStatusLabel1.Text = m_strToolStrip1Text;
                m_strToolStrip1Text = "";
            }

            // When the six key header fields changed and records exist, only the newest record is
            // carried over. It becomes slot 0 of a new log file, and the older rows leave the
            // grid. DataClear calls MakeLogFileName again, but since no file exists for the new
            // name yet, both calls return the same path.
            GetBTLoggingHeaderData();
            if (false == m_HeaderRegist.DataCompare2(m_HeaderNow))
            {
                if (0 != m_nLoggingNo)
                {
                    LOG_DATA LogData;
                    LogData = m_LogData[m_nLoggingNo - 1];
                    m_HeaderRegist = m_HeaderNow;
                    m_strLogFileName = MakeLogFileName();
                    DataClear();
                    m_LogData[0] = LogData;
                    m_nLoggingNo = 1;
                }
            }
            else
            {
                // With the key fields equal, this copy still picks up edits to temperature,
                // humidity and strBikou. The next PDF therefore uses them without starting a new
                // file.
                m_HeaderRegist = m_HeaderNow;
            }

            // Grid row i matches record i, because the grid and both counters are always cleared
            // together.
            if (m_nLoggingNo != m_nLoggingDispNo)
            {
                for (int i = m_nLoggingDispNo; i < m_nLoggingNo; i++)
                {
                    dataGridViewLogging.Rows.Add();
                    string strFunction;
                    string strValue;
                    string strSpeed;
                    string strTime;
                    string strBikou;

                    double fValue;
                    byte byMode;
                    byte bySpeed;

                    // Example: byLogMode 0x93 gives operation 0x90 (absorb) and speed 3, which
                    // shows as "4". Speed indexes above 4 leave the speed text empty, and bit 3 is
                    // ignored.
                    byMode = (byte)(m_LogData[i].byLogMode & 0xF0);
                    bySpeed = (byte)(m_LogData[i].byLogMode & 0x07);

                    strFunction = "";
                    strValue = "";
                    strSpeed = "";
                    strTime = "";
                    strBikou = "";

                    switch (bySpeed)
                    {
                        case 0:
                            strSpeed = "Lo";
                            break;
                        case 1:
                            strSpeed = "2";
                            break;
                        case 2:
                            strSpeed = "3";
                            break;
                        case 3:
                            strSpeed = "4";
                            break;
                        case 4:
                            strSpeed = "Hi";
                            break;
                    }
                    strTime = m_LogData[i].strTime;

                    switch (byMode)
                    {
                        // The value is in tenths. Raw 125 gives 12.5 and shows "12.5"; raw 2500
                        // gives 250 and shows "250". Results below 20 keep one decimal. Set-value
                        // records have no speed, so the decoded one is replaced by "--".
                        case 0x10:  //  DISPENSEALL_SET_VALUE = 0x10,
                            strFunction = Properties.Resources.ids_LogSetValue;
                            fValue = m_LogData[i].wLogValue;
                            fValue /= 10;
                            if (fValue < 20.0)
                            {
                                strValue = fValue.ToString("#0.0");
                            }
                            else
                            {
                                strValue = fValue.ToString("###0");
                            }
                            strSpeed = "--";
                            break;
                        case 0x20:  //  ABSORB_SET_VALUE = 0x20,
                            strFunction = Properties.Resources.ids_LogSetValue;
                            fValue = m_LogData[i].wLogValue;
                            fValue /= 10;
                            if (fValue < 20.0)
                            {
                                strValue = fValue.ToString("#0.0");
                            }
                            else
                            {
                                strValue = fValue.ToString("###0");
                            }
                            strSpeed = "--";
                            break;
                        // A count, so it is shown as the raw integer with no scaling.
                        case 0x30:  //  DISPENSEALL_SET_NO = 0x30,
                            strFunction = Properties.Resources.ids_LogSetNumber;
                            strValue = m_LogData[i].wLogValue.ToString();
                            strSpeed = "--";
                            break;
                        // Operation records keep the speed decoded above, unlike the set-value
                        // cases.
                        case 0x80:  //  DISPENSE_OPERATION = 0x80,
                            strFunction = Properties.Resources.ids_LogDispense;
                            fValue = m_LogData[i].wLogValue;
                            fValue /= 10;
                            if (fValue < 20.0)
                            {
                                strValue = fValue.ToString("#0.0");
                            }
                            else
                            {
                                strValue = fValue.ToString("###0");
                            }
                            break;
                        case 0x90:  //  ABSORB_OPERATION = 0x90,
                            strFunction = Properties.Resources.ids_LogAbsorb;
                            fValue = m_LogData[i].wLogValue;
                            fValue /= 10;
                            if (fValue < 20.0)
                            {
                                strValue = fValue.ToString("#0.0");
                            }
                            else
                            {
                                strValue = fValue.ToString("###0");
                            }
                            break;
                        // Operations without a volume show "----" in the value column.
                        case 0xA0:  //  DISPENSE_REST_OPERATION = 0xA0,
                            strFunction = Properties.Resources.ids_LogDispenseRest;
                            strValue = "----";
                            break;
                        case 0xB0:  //  HOME_OPERATION = 0xB0,
                            strFunction = Properties.Resources.ids_LogHoming;
                            strValue = "----";
                            break;
                        case 0xC0:  //  DISPENSE_ALL_OPERATION = 0xC0,
                            strFunction = Properties.Resources.ids_LogDispenseAll;
                            strValue = "----";
                            break;
                        // For an unknown operation strFunction stays empty. The row has already
                        // been added, so it stays blank, and no PDF is written for it.
                        default:
                            break;
                    }

                    if ("" != strFunction)
                    {
                        dataGridViewLogging.Rows[i].Cells[0].Value = strFunction + strBikou;
                        dataGridViewLogging.Rows[i].Cells[1].Value = strValue;
                        dataGridViewLogging.Rows[i].Cells[2].Value = strSpeed;
                        dataGridViewLogging.Rows[i].Cells[3].Value = strTime;

                        // Scrolls down one row once more than 17 rows sit below the first visible
                        // row. Example: first visible row 0 and 18 records gives 18 > 17, so the
                        // view moves to row 1.
                        if ((m_nLoggingNo - dataGridViewLogging.FirstDisplayedScrollingRowIndex) > 17)
                        {
                            dataGridViewLogging.FirstDisplayedScrollingRowIndex = dataGridViewLogging.FirstDisplayedScrollingRowIndex + 1;
                        }

                        // The whole PDF is rebuilt from every grid row for each new row, so this
                        // write grows with the log length.
                        MakeLoggingFile(m_strLogFileName);
                    }
                }
                // Marks all records up to m_nLoggingNo as shown, so the next Paint only adds rows
                // for newer packets.
                m_nLoggingDispNo = m_nLoggingNo;
            }

            // Battery status.
            if (m_nBatLevel != m_nBatLevelDisp)
            {
                // Level 3 fills all three bars, level 2 empties bar 1, and level 1 empties bars 1
                // and 2. Level 0 matches no branch and leaves the bars unchanged. Each value is
                // compared first, so a bar is only reassigned when it actually changes.
                if (3 == m_nBatLevel)
                {
                    if (100 != prgrsBat3.Value)
                    {
                        prgrsBat3.Value = 100;
                    }
                    if (100 != prgrsBat2.Value)
                    {
                        prgrsBat2.Value = 100;
                    }
                    if (100 != prgrsBat1.Value)
                    {
                        prgrsBat1.Value = 100;
                    }
                }
                else if (2 == m_nBatLevel)
                {
                    if (100 != prgrsBat3.Value)
                    {
                        prgrsBat3.Value = 100;
                    }
                    if (100 != prgrsBat2.Value)
                    {
                        prgrsBat2.Value = 100;
                    }
                    if (0 != prgrsBat1.Value)
                    {
                        prgrsBat1.Value = 0;
                    }
                }
                else if (1 == m_nBatLevel)
                {
                    if (100 != prgrsBat3.Value)
                    {
                        prgrsBat3.Value = 100;
                    }
                    if (0 != prgrsBat2.Value)
                    {
                        prgrsBat2.Value = 0;
                    }
                    if (0 != prgrsBat1.Value)
                    {
                        prgrsBat1.Value = 0;
                    }
                }
            }
        }

        /// <summary>
        /// strPipettyNo and strPipetty are not refreshed here; they come only from SetPipettyNo and
        /// SetPipettyClass. SelectedItem yields null when a combo has no selection.
        /// </summary>
        private void GetBTLoggingHeaderData()
        {
            m_HeaderNow.strDate = textDate.Text;
            m_HeaderNow.strReagent = (string)cmbReagent.SelectedItem;
            m_HeaderNow.strWorker = (string)cmbWorker.SelectedItem;
            m_HeaderNow.strChip = (string)cmbChip.SelectedItem;
            m_HeaderNow.strTemperature = textTemperature.Text;
            m_HeaderNow.strHumidity = textHumidity.Text;
            m_HeaderNow.strBikou = textBikou.Text;
        }

        /// <summary>
        /// Polls until m_bLoggingLoop is false. A valid packet is 10 bytes: STX, 0x78 at index 3
        /// and ETX at index 9. The record fields are written into slot m_nLoggingNo for every valid
        /// packet, but the slot is kept and acknowledged only when the operation nibble is
        /// non-zero. Otherwise the next packet overwrites it.
        /// </summary>
        private void bkgWorkerLogger_DoWork(object sender, DoWorkEventArgs e)
        {
            byte[] byRecBuffer = new byte[32];
            byte[] bySendBuffer = new byte[32];
            while (m_bLoggingLoop)
            {
                ushort wTempVal;
                int nSendLength;
                bool bFlg;

                int nRemainBytes = 0;
                try
                {
                    // SerialPort.BytesToRead throws InvalidOperationException when the port is not
                    // open. That ends the worker instead of spinning on a closed port.
                    nRemainBytes = m_SerialPort.BytesToRead;
                }
                catch (InvalidOperationException)
                {
                    m_bLoggingLoop = false;
                    break;
                }
                // With fewer than 10 bytes buffered nothing is read, so a partial packet waits for
                // later passes.
                if (nRemainBytes >= 10)
                {
                    m_SuperMultiInspectionFrm.GetSerialSTXPacket(ref m_SerialPort, ref byRecBuffer, 10, 500);
                    if ((byRecBuffer[0] == STX) && (byRecBuffer[3] == 0x78) && (byRecBuffer[9] == ETX))
                    {
                        // Bytes 4 and 5 form a little-endian word. Example: 0x34, 0xC2 gives
                        // 0xC234, so the ID is 0x0234 and the battery level is 3. The battery
                        // level is updated even for packets that are not logged.
                        wTempVal = (ushort)(byRecBuffer[4] + (byRecBuffer[5] << 8));
                        m_LogData[m_nLoggingNo].wLogID = (ushort)(wTempVal & 0x3FFF);
                        m_LogData[m_nLoggingNo].wLogBat = (ushort)(wTempVal & 0xC000);
                        m_LogData[m_nLoggingNo].wLogBat = (ushort)(m_LogData[m_nLoggingNo].wLogBat >> 14);
                        m_nBatLevel = m_LogData[m_nLoggingNo].wLogBat;
                        wTempVal = (ushort)(wTempVal & 0x3FFF);

                        m_LogData[m_nLoggingNo].byLogMode = byRecBuffer[6];
                        m_LogData[m_nLoggingNo].wLogValue = (ushort)(byRecBuffer[7] + (byRecBuffer[8] << 8));
                        // A zero operation nibble means no record is stored and no ACK is sent.
                        // Only m_nBatLevel changes, and a repaint is requested.
                        if (0 != (m_LogData[m_nLoggingNo].byLogMode & 0xF0))
                        {
                            m_LogData[m_nLoggingNo].strDate = m_SuperMultiInspectionFrm.GetCurrentDate();
                            m_LogData[m_nLoggingNo].strTime = m_SuperMultiInspectionFrm.GetCurrentTime();
                            // Date and time are filled in before the count increments. Paint reads
                            // up to m_nLoggingNo, so it sees the new slot only after those fields
                            // are set.
                            m_nLoggingNo++;
                            m_nLoggingNo = m_nLoggingNo % MAX_LOG;
                            bFlg = true;
                        }
                        else
                        {
                            bFlg = false;
                        }

                        // ReportProgress hands the repaint to the UI thread through
                        // ProgressChanged. It works only because the designer sets
                        // WorkerReportsProgress to true.
                        bkgWorkerLogger.ReportProgress(0);

                        if (bFlg)
                        {
                            // The 8-byte reply echoes 0x78 and the 14-bit ID (low byte first),
                            // followed by ACK. In every packet built in this class, byte 1 equals
                            // the number of bytes between it and ETX: 5 here, 3 in the start
                            // commands, 2 in the end command.
                            nSendLength = 0;
                            bySendBuffer[nSendLength++] = STX;
                            bySendBuffer[nSendLength++] = 0x05;
                            bySendBuffer[nSendLength++] = 0x00;
                            bySendBuffer[nSendLength++] = 0x78;
                            bySendBuffer[nSendLength++] = (byte)(wTempVal & 0xFF);
                            bySendBuffer[nSendLength++] = (byte)((wTempVal >> 8) & 0xFF);
                            bySendBuffer[nSendLength++] = ACK;
                            bySendBuffer[nSendLength++] = ETX;

                            try
                            {
                                m_SerialPort.Write(bySendBuffer, 0, nSendLength);
                            }
                            catch (TimeoutException)
                            {
                                // The status text and repaint come first, so the message is queued
                                // before the modal box blocks this worker thread. Retry reconnects
                                // and keeps polling, and Cancel ends the loop.
                                m_strToolStrip1Text = Properties.Resources.ids_PipettyBusy;
                                bkgWorkerLogger.ReportProgress(0);

                                DialogResult dlgResult;
                                dlgResult = MessageBox.Show(Properties.Resources.ids_CutOff_r, Properties.Resources.ids_AplTitle,
                                                            MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                                if (dlgResult == DialogResult.Retry)
                                {
                                    m_SuperMultiInspectionFrm.ReConnectionBT(ref m_SerialPort, true);
                                }
                                else
                                {
                                    m_bLoggingLoop = false;
                                }
                            }
                        }
                    }
                }
                // Sleeps on every pass, whether or not a packet was read.
                System.Threading.Thread.Sleep(LOGGER_THREAD_INTERVAL);
            }
        }

        /// <summary>
        /// Only a repaint is requested; all decoding for display happens in Paint.
        /// </summary>
        private void bkgWorkerLogger_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Invalidate();
        }

        private void bkgWorkerLogger_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Does nothing while the worker runs, returning false, though m_bSFModeLogging is still
        /// set. Otherwise it sends the 6-byte single-mode command and reads a 6-byte reply. Success
        /// needs 0x58 echoed at index 3, ACK at 4 and ETX at 5.
        /// </summary>
        public bool LogSingleModeStart()
        {
            bool bRet = false;
            //  BackgroudWorker Busy?
            if (!bkgWorkerLogger.IsBusy)
            {
                byte[] bySendBuffer = new byte[32];
                byte[] byRecBuffer = new byte[32];
                int nSendLength = 0;
                bySendBuffer[nSendLength++] = STX;
                bySendBuffer[nSendLength++] = 0x03;
                bySendBuffer[nSendLength++] = 0x00;
                bySendBuffer[nSendLength++] = 0x58;
                bySendBuffer[nSendLength++] = 0x53;
                bySendBuffer[nSendLength++] = ETX;

                try
                {
                    // Discards buffered input first, so the reply read below is not mixed with
                    // leftover record packets.
                    m_SuperMultiInspectionFrm.ClearSerialBuffermsec(ref m_SerialPort, 200);
                    m_SerialPort.Write(bySendBuffer, 0, nSendLength);
                    bRet = true;
                }
                catch (TimeoutException)
                {
                    bRet = false;
                }
                catch (System.IO.IOException)
                {
                    bRet = false;
                }

                if (false == bRet)
                {
                    m_strToolStrip1Text = Properties.Resources.ids_PipettyBusy;
                    toolStripStatusLabel1.Invalidate();

                    DialogResult dlgResult;
                    dlgResult = MessageBox.Show(Properties.Resources.ids_CutOff_r, Properties.Resources.ids_AplTitle,
                                                MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                    if (dlgResult == DialogResult.Retry)
                    {
                        // A successful reconnect starts the whole exchange again, recursing as
                        // long as the user keeps choosing Retry. If the reconnect fails, the code
                        // falls through and still reads a reply.
                        if (m_SuperMultiInspectionFrm.ReConnectionBT(ref m_SerialPort, true))
                        {
                            return LogSingleModeStart();
                        }
                    }
                    else
                    {
                        bRet = false;
                        return false;
                    }
                }

                m_SuperMultiInspectionFrm.GetSerialSTXPacket(ref m_SerialPort, ref byRecBuffer, 6, 500);
                if ((byRecBuffer[0] == STX) && (byRecBuffer[3] == 0x58) && (byRecBuffer[4] == ACK) && (byRecBuffer[5] == ETX))
                {
                    bRet = true;
                }
                else
                {
                    bRet = false;
                }
            }

            m_bSFModeLogging = true;

            return bRet;
        }

        /// <summary>
        /// Same exchange as LogSingleModeStart, differing only in the command byte at index 4. It
        /// sets m_bSFModeLogging to false, which switches the PDF and CSV title to multi mode.
        /// </summary>
        public bool LogMultiModeStart()
        {
            bool bRet = false;
            //  BackgroudWorker Busy?
            if (!bkgWorkerLogger.IsBusy)
            {
                byte[] bySendBuffer = new byte[32];
                byte[] byRecBuffer = new byte[32];
                int nSendLength = 0;
                bySendBuffer[nSendLength++] = STX;
                bySendBuffer[nSendLength++] = 0x03;
                bySendBuffer[nSendLength++] = 0x00;
                bySendBuffer[nSendLength++] = 0x58;
                bySendBuffer[nSendLength++] = 0x4D;
                bySendBuffer[nSendLength++] = ETX;

                try
                {
                    m_SuperMultiInspectionFrm.ClearSerialBuffermsec(ref m_SerialPort, 200);
                    m_SerialPort.Write(bySendBuffer, 0, nSendLength);
                    bRet = true;
                }
                catch (TimeoutException)
                {
                    bRet = false;
                }
                catch (System.IO.IOException)
                {
                    bRet = false;
                }

                if (false == bRet)
                {
                    m_strToolStrip1Text = Properties.Resources.ids_PipettyBusy;
                    toolStripStatusLabel1.Invalidate();

                    DialogResult dlgResult;
                    dlgResult = MessageBox.Show(Properties.Resources.ids_CutOff_r, Properties.Resources.ids_AplTitle,
                                                MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                    if (dlgResult == DialogResult.Retry)
                    {
                        if (m_SuperMultiInspectionFrm.ReConnectionBT(ref m_SerialPort, true))
                        {
                            return LogMultiModeStart();
                        }
                    }
                    else
                    {
                        bRet = false;
                        return false;
                    }
                }

                m_SuperMultiInspectionFrm.GetSerialSTXPacket(ref m_SerialPort, ref byRecBuffer, 6, 500);
                if ((byRecBuffer[0] == STX) && (byRecBuffer[3] == 0x58) && (byRecBuffer[4] == ACK) && (byRecBuffer[5] == ETX))
                {
                    bRet = true;
                }
                else
                {
                    bRet = false;
                }
            }

            m_bSFModeLogging = false;

            return bRet;
        }

        /// <summary>
        /// Sends the 5-byte end command whether or not the worker is running. A reply echoing 0x59
        /// with ACK re-enables both start buttons; any other reply leaves Stop enabled and the
        /// start buttons off. A failed write shows an OK-only error box and leaves the buttons
        /// unchanged.
        /// </summary>
        public bool LogModeEnd()
        {
            bool bRet = false;
            byte[] bySendBuffer = new byte[32];
            byte[] byRecBuffer = new byte[32];
            int nSendLength = 0;
            bySendBuffer[nSendLength++] = STX;
            bySendBuffer[nSendLength++] = 0x02;
            bySendBuffer[nSendLength++] = 0x00;
            bySendBuffer[nSendLength++] = 0x59;
            bySendBuffer[nSendLength++] = ETX;

            try
            {
                m_SuperMultiInspectionFrm.ClearSerialBuffermsec(ref m_SerialPort, 200);
                m_SerialPort.Write(bySendBuffer, 0, nSendLength);
                bRet = true;
            }
            catch (TimeoutException)
            {
                bRet = false;
            }
            catch (System.IO.IOException)
            {
                bRet = false;
            }

            if (false == bRet)
            {
                m_strToolStrip1Text = Properties.Resources.ids_PipettyBusy;
                toolStripStatusLabel1.Invalidate();

                bRet = false;
                MessageBox.Show(Properties.Resources.ids_CutOff, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return bRet;
            }

            m_SuperMultiInspectionFrm.GetSerialSTXPacket(ref m_SerialPort, ref byRecBuffer, 6, 500);
            if ((byRecBuffer[0] == STX) && (byRecBuffer[3] == 0x59) && (byRecBuffer[4] == ACK) && (byRecBuffer[5] == ETX))
            {
                bRet = true;

                btnStart.Enabled = true;
                btnMultiStart.Enabled = true;
                btnStop.Enabled = false;
            }
            else
            {
                bRet = false;

                btnStart.Enabled = false;
                btnMultiStart.Enabled = false;
                btnStop.Enabled = true;
            }

            return bRet;
        }

        /// <summary>
        /// The worker is restarted whatever LogSingleModeStart returns, so polling resumes even
        /// after a failed start.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            StopLogger();
            LogSingleModeStart();
            m_bLoggingLoop = true;
            bkgWorkerLogger.RunWorkerAsync();
        }

        private void btnMultiStart_Click(object sender, EventArgs e)
        {
            StopLogger();
            LogMultiModeStart();
            m_bLoggingLoop = true;
            bkgWorkerLogger.RunWorkerAsync();
        }

        // Ends the logger worker, so that the start command's reply is read by LogSingle/MultiModeStart.
        private void StopLogger()
        {
            // IsBusy clears only after the worker's completion is handled on this UI thread.
            // DoEvents pumps messages so that can happen while this method waits.
            m_bLoggingLoop = false;
            while (bkgWorkerLogger.IsBusy)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Close then raises FormClosing, which sends the end command a second time.
        /// </summary>
        private void btnEnd_Click(object sender, EventArgs e)
        {
            m_bLoggingLoop = false;

            LogModeEnd();
            Close();
        }

        /// <summary>
        /// No action is attached. btnStop's Enabled state is only toggled by Load, Shown and
        /// LogModeEnd.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds LOG_yyyyMMdd_NNNNNNNN.pdf in the folder from m_DataPathList entry 1, using the
        /// first free number from 1 up. Example: if numbers 1 and 2 exist, the result ends in
        /// _00000003.pdf. The name is not reserved; the file appears only when MakeLoggingFile
        /// first writes it.
        /// </summary>
        private string MakeLogFileName()
        {
            System.DateTime dt = System.DateTime.Now;
            string strDate = dt.ToString("yyyyMMdd");
            string strFileName;
            int nFileNo = 1;
            string strFileNo;
            bool bFlg = true;
            string strDataPath = m_DataPathList.GetData(1) + "\\";
            string strLogFileName = "";
            while (bFlg)
            {
                strFileName = "LOG_";
                strFileName += strDate;
                strFileName += "_";

                strFileNo = nFileNo.ToString("00000000");
                strFileName += strFileNo;
                strFileName += ".pdf";
                strLogFileName = strDataPath + strFileName;

                if (true == File.Exists(strLogFileName))
                {
                    nFileNo++;
                }
                else
                {
                    bFlg = false;
                    break;
                }
            }

            return strLogFileName;
        }

        /// <summary>
        /// Recreates the file on each call (FileMode.Create truncates it) as an A4 page. It holds a
        /// header table, two blank paragraphs, and a four-column table of every grid row. Any
        /// exception is shown in a message box, and finally closes the document and the stream.
        /// </summary>
        private void MakeLoggingFile(string strLogFile)
        {
            Document doc = new Document(PageSize.A4);
            FileStream fs = null;

            try
            {
                fs = new FileStream(strLogFile, FileMode.Create);
                PdfWriter.GetInstance(doc, fs);

                // Both Japanese fonts use the UniJIS-UCS2-HW-H encoding and are not embedded
                // (false). They can be found only if the Asian resource DLL was registered in
                // Load.
                BaseFont bfJapaneseMin = BaseFont.CreateFont("HeiseiMin-W3", "UniJIS-UCS2-HW-H", false);
                Font fntJapaneseMin = new Font(bfJapaneseMin, 10);
                BaseFont bfJapaneseGo = BaseFont.CreateFont("HeiseiKakuGo-W5", "UniJIS-UCS2-HW-H", false);
                Font fntJapaneseGo = new Font(bfJapaneseGo, 12);
                string str;
                int i, k;

                // Open.
                doc.Open();

                // Two equal columns hold the title across both cells, then the eight
                // label-and-value cells in pairs, then the remarks rows across both cells.
                Table tableHeader = new Table(2);
                tableHeader.Width = 100;
                float[] headerwidths = new float[2] { 0.5f, 0.5f };
                tableHeader.Widths = headerwidths;
                tableHeader.DefaultHorizontalAlignment = Element.ALIGN_LEFT;    // initialization
                tableHeader.DefaultVerticalAlignment = Element.ALIGN_MIDDLE;    // initialization
                tableHeader.Padding = 3;                                        // initialization by pixel
                tableHeader.Spacing = 0;                                        // initialization by pixel
                tableHeader.BorderColor = new BaseColor(0, 0, 0);       //  BLACK.

                string str2;

                if (true == m_bSFModeLogging)
                {
                    str2 = Properties.Resources.ids_LogTitleSingle;
                }
                else
                {
                    str2 = Properties.Resources.ids_LogTitleMulti;
                }

                Cell cell2 = new Cell(new Phrase(str2, fntJapaneseGo));
                cell2.Colspan = 2;
                tableHeader.AddCell(cell2);

                str2 = Properties.Resources.ids_LogTitlePipettyNo;
                str2 += m_HeaderNow.strPipettyNo;
                cell2 = new Cell(new Phrase(str2, fntJapaneseGo));
                tableHeader.AddCell(cell2);

                str2 = Properties.Resources.ids_LogTitleDate;
                str2 += m_HeaderNow.strDate;
                cell2 = new Cell(new Phrase(str2, fntJapaneseGo));
                tableHeader.AddCell(cell2);

                str2 = Properties.Resources.ids_LogTitleReagent;
                str2 += m_HeaderNow.strReagent;
                cell2 = new Cell(new Phrase(str2, fntJapaneseGo));
                tableHeader.AddCell(cell2);

                str2 = Properties.Resources.ids_LogTitleValue;
                str2 += m_HeaderNow.strPipetty;
                cell2 = new Cell(new Phrase(str2, fntJapaneseGo));
                tableHeader.AddCell(cell2);

                str2 = Properties.Resources.ids_LogTitleWorker;
                str2 += m_HeaderNow.strWorker;
                cell2 = new Cell(new Phrase(str2, fntJapaneseGo));
                tableHeader.AddCell(cell2);

                str2 = Properties.Resources.ids_LogTitleTip;
                str2 += m_HeaderNow.strChip;
                cell2 = new Cell(new Phrase(str2, fntJapaneseGo));
                tableHeader.AddCell(cell2);

                str2 = Properties.Resources.ids_LogTitleTemperature;
                str2 += m_HeaderNow.strTemperature;
                str2 += Properties.Resources.ids_LogTitleTemperatureUnit;
                cell2 = new Cell(new Phrase(str2, fntJapaneseGo));
                tableHeader.AddCell(cell2);

                str2 = Properties.Resources.ids_LogTitleHumidity;
                str2 += m_HeaderNow.strHumidity;
                str2 += " %";
                cell2 = new Cell(new Phrase(str2, fntJapaneseGo));
                tableHeader.AddCell(cell2);

                // If line is break CR/LF to LF.
                str2 = m_HeaderNow.strBikou;
                str2 = str2.Replace("\r\n", "\n");
                str2 = str2.Replace('\r', '\n');
                str2 = str2.TrimEnd('\n');

                string[] strLines = str2.Split('\n');
                str2 = Properties.Resources.ids_LogTitleRemarks;
                str2 += strLines[0];
                cell2 = new Cell(new Phrase(str2, fntJapaneseGo));
                cell2.Colspan = 2;
                tableHeader.AddCell(cell2);

                // Paragraph.
                k = strLines.Length;

                for (i = 1; i < k; i++)
                {
                    str2 = "            ";
                    str2 += strLines[i];
                    cell2 = new Cell(new Phrase(str2, fntJapaneseGo));
                    cell2.Colspan = 2;
                    tableHeader.AddCell(cell2);
                }

                // Document add.
                doc.Add(tableHeader);

                // Space.
                str = " ";
                doc.Add(new Paragraph(str, fntJapaneseMin));
                doc.Add(new Paragraph(str, fntJapaneseMin));

                // Table structer.
                Table table;

                // Relative widths give the mode column 34 parts and the other three columns 22
                // parts each. The header row uses a 0.8 gray fill.
                table = new Table(4);
                table.Width = 100;
                table.Widths = new float[] { 0.34f, 0.22f, 0.22f, 0.22f };
                table.DefaultHorizontalAlignment = Element.ALIGN_CENTER;    // initialization
                table.DefaultVerticalAlignment = Element.ALIGN_MIDDLE;      // initialization
                table.Padding = 3;                                          // initialization by pixel
                table.Spacing = 0;                                          // initialization by pixel
                table.BorderColor = new BaseColor(0, 0, 0);                     // BLACK.


                cell2 = new Cell(new Phrase("Mode", fntJapaneseMin));
                cell2.GrayFill = 0.8f;
                table.AddCell(cell2);

                cell2 = new Cell(new Phrase("Volume", fntJapaneseMin));
                cell2.GrayFill = 0.8f;
                table.AddCell(cell2);

                cell2 = new Cell(new Phrase("Speed", fntJapaneseMin));
                cell2.GrayFill = 0.8f;
                table.AddCell(cell2);

                cell2 = new Cell(new Phrase("Time", fntJapaneseMin));
                cell2.GrayFill = 0.8f;
                table.AddCell(cell2);

                // Reads the grid, not m_LogData, so the PDF holds exactly the rows currently
                // displayed.
                for (i = 0; i < dataGridViewLogging.Rows.Count; i++)
                {
                    str = (string)dataGridViewLogging.Rows[i].Cells[0].Value;
                    cell2 = new Cell(new Phrase(str, fntJapaneseMin));
                    table.AddCell(cell2);

                    str = (string)dataGridViewLogging.Rows[i].Cells[1].Value;
                    cell2 = new Cell(new Phrase(str, fntJapaneseMin));
                    table.AddCell(cell2);

                    str = (string)dataGridViewLogging.Rows[i].Cells[2].Value;
                    cell2 = new Cell(new Phrase(str, fntJapaneseMin));
                    table.AddCell(cell2);

                    str = (string)dataGridViewLogging.Rows[i].Cells[3].Value;
                    cell2 = new Cell(new Phrase(str, fntJapaneseMin));
                    table.AddCell(cell2);
                }

                // Document add.
                doc.Add(table);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("---\r\n" + ex.Message + "\r\n" + ex.StackTrace);
                MessageBox.Show(ex.Message, Properties.Resources.ids_Error);
            }
            finally
            {
                // Close.
                doc.Close();
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// Clears only the display and the counters. Old m_LogData slots stay in the array until
        /// new records overwrite them, and a fresh file name is chosen.
        /// </summary>
        private void DataClear()
        {
            dataGridViewLogging.Rows.Clear();
            m_nLoggingNo = 0;
            m_nLoggingDispNo = 0;
            dataGridViewLogging.Invalidate();
            m_strLogFileName = MakeLogFileName();
        }

        /// <summary>
        /// After confirmation, deletes the current PDF and resets the log. The worker keeps
        /// running, so records that arrive afterwards go into the new file.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            DialogResult dlgResult;
            dlgResult = MessageBox.Show(Properties.Resources.ids_CleadLog, Properties.Resources.ids_AplTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                                        MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            if (DialogResult.Yes == dlgResult)
            {
                if (true == File.Exists(m_strLogFileName))
                {
                    File.Delete(m_strLogFileName);
                }
                DataClear();
            }
        }

        /// <summary>
        /// Passes the port field by ref, so a reconnect can replace the port object that the worker
        /// and the commands use.
        /// </summary>
        private void btnReconnection_Click(object sender, EventArgs e)
        {
            m_SuperMultiInspectionFrm.ReConnectionBT(ref m_SerialPort, true);
        }

        /// <summary>
        /// Writes the same header and rows as text lines in Shift_JIS, overwriting the file (append
        /// is false). Any exception is shown in a message box.
        /// </summary>
        private void MakeLoggingFileCSV(string strLogFile)
        {
            try
            {
                StreamWriter sr = new System.IO.StreamWriter(strLogFile, false, System.Text.Encoding.GetEncoding("Shift_Jis"));
                string str;
                int i, k;

                if (true == m_bSFModeLogging)
                {
                    str = Properties.Resources.ids_LogTitleSingle;
                }
                else
                {
                    str = Properties.Resources.ids_LogTitleMulti;
                }

                sr.WriteLine(str);

                str = Properties.Resources.ids_LogTitlePipettyNo;
                str += m_HeaderNow.strPipettyNo;
                sr.WriteLine(str);

                str = Properties.Resources.ids_LogTitleDate;
                str += m_HeaderNow.strDate;
                sr.WriteLine(str);

                str = Properties.Resources.ids_LogTitleReagent;
                str += m_HeaderNow.strReagent;
                sr.WriteLine(str);

                str = Properties.Resources.ids_LogTitleValue;
                str += m_HeaderNow.strPipetty;
                sr.WriteLine(str);

                str = Properties.Resources.ids_LogTitleWorker;
                str += m_HeaderNow.strWorker;
                sr.WriteLine(str);

                str = Properties.Resources.ids_LogTitleTip;
                str += m_HeaderNow.strChip;
                sr.WriteLine(str);

                str = Properties.Resources.ids_LogTitleTemperature;
                str += m_HeaderNow.strTemperature;
                str += Properties.Resources.ids_LogTitleTemperatureUnit;
                sr.WriteLine(str);

                str = Properties.Resources.ids_LogTitleHumidity;
                str += m_HeaderNow.strHumidity;
                str += " %";
                sr.WriteLine(str);

                // If line is break CR/LF to LF.
                str = m_HeaderNow.strBikou;
                str = str.Replace("\r\n", "\n");
                str = str.Replace('\r', '\n');
                str = str.TrimEnd('\n');

                string[] strLines = str.Split('\n');
                str = Properties.Resources.ids_LogTitleRemarks;
                str += strLines[0];
                sr.WriteLine(str);

                // Paragraph.
                k = strLines.Length;

                for (i = 1; i < k; i++)
                {
                    str = "            ";
                    str += strLines[i];
                    sr.WriteLine(str);
                }

                sr.WriteLine("");
                sr.WriteLine("");

                // Column header line. Each data line below ends with a trailing comma after the
                // time field.
                str = "Mode,Volume,Speed,Time";
                sr.WriteLine(str);

                // Loops to m_nLoggingNo but reads grid rows, so it relies on the grid having a row
                // for every stored record, as it does after Paint has caught up.
                for (i = 0; i < m_nLoggingNo; i++)
                {
                    str = (string)dataGridViewLogging.Rows[i].Cells[0].Value;
                    str += ",";
                    str += (string)dataGridViewLogging.Rows[i].Cells[1].Value;
                    str += ",";
                    str += (string)dataGridViewLogging.Rows[i].Cells[2].Value;
                    str += ",";
                    str += (string)dataGridViewLogging.Rows[i].Cells[3].Value;
                    str += ",";
                    sr.WriteLine(str);
                }

                // Write close.
                sr.Close();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("---\r\n" + ex.Message + "\r\n" + ex.StackTrace);
                MessageBox.Show(ex.Message, Properties.Resources.ids_Error);
            }

        }
    }
}
