/*
 * Sets up a Windows Forms window that runs in one of four modes: registration or inspection, for
 * each of the SM and SF families. A host creates the form and then hands it values through the Set
 * methods: the serial port, the mode word, the Pipetty class and its maximum, the worker, reagent
 * and chip lists, the Pipetty number and the palette layout. Only after that does the host show
 * the form, because the Load handler reads those fields. Load builds the window title from the
 * mode and fills three combo boxes from the lists. It then switches the run controls on or off for
 * inspection versus registration, registers an optional PDF font library with iTextSharp, and
 * shrinks the window when it is larger than its screen. The SM and SF status words are volatile
 * fields, declared for use across threads.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace SuperMultiMode
{
    public partial class SuperMultiInspectionForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Single-byte control codes. XON and XOFF reuse the values of DC1 and DC3 (17 and 19), so
        /// a received byte that matches one name also matches the other.
        /// </summary>
        public const byte STX = 2;
        public const byte ETX = 3;
        public const byte ENQ = 5;
        public const byte ACK = 6;
        public const byte LF = 10;
        public const byte CR = 13;
        public const byte DC1 = 17;
        public const byte DC2 = 18;
        public const byte DC3 = 19;
        public const byte DC4 = 20;
        public const byte ESC = 27;
        public const byte NACK = 21;
        public const byte XON = 17;
        public const byte XOFF = 19;

        private const int MAX_DISPENSE_NUMBER = 450;
        /// <summary>
        /// NONE_PALETTE and NONE_USED are negative so they never clash with a valid index.
        /// NONE_USED is also the -1 that Load gives to SelectedIndex to clear a combo box
        /// selection.
        /// </summary>
        private const int NONE_PALETTE = -2;
        private const int NONE_USED = -1;
        private const int REGI_SELECTING = 0;
        private const int REGI_SELECTED = 4;
        /// <summary>
        /// Each state borrows its number from the constants above, so a PATTERN_STATE cast to int
        /// compares directly with NONE_USED, REGI_SELECTING or REGI_SELECTED.
        /// </summary>
        private enum PATTERN_STATE { STATE_UNINSPECT = NONE_USED, STATE_SELECT_WAIT = REGI_SELECTING, STATE_LOT_INSP = REGI_SELECTED }
        private const int EXE_SELECTED = 256;
        private const int EXE_PREPARED = 260;
        private const int EXE_ABSORBED = 264;
        private const int EXE_EXHAUST = 268;
        private const int EXE_END = 272;
        /// <summary>
        /// EXE_COMPLETE has the same value as EXE_SELECTED (256), so any number equal to one also
        /// equals the other.
        /// </summary>
        private const int EXE_COMPLETE = 256;
        private const int EXE_ALERT = 496;
        private const int ANIME_NONE = 0;
        private const int ANIME_ABSORB = 1;
        private const int ANIME_EXHAUST = 2;
        private const int ANIME_ALL_EXHAUST = 3;
        private const int ANIME_MIXING = 5;
        /// <summary>
        /// Members take the ANIME_ values, so a cast to int can be compared with m_nAnimeType. The
        /// constructor sets m_nAnimeType to ANIME_NONE (0), which matches no member here.
        /// </summary>
        private enum ANIMATION { Move = ANIME_ABSORB, SingleMoveDisp = ANIME_EXHAUST, SFMoveDisp = ANIME_ALL_EXHAUST, Dual = ANIME_MIXING }
        private enum ANIMATION_MOVE { Pre = 1, Post = 2 }
        private enum ANIMATION_END { Movement = 1, Dispensing = 2 }
        private enum ANIMATION_DUAL { Sip1 = 1, Sip2 = 2, Exhaust = 3 }
        private const int MODE_EXHAUST = 0;
        private const int MODE_ABSORB = 1;
        private const int MODE_SKIP = 240;
        private const int INSPECT_SM = 0;
        private const int INSPECT_SF = 1;
        private const int PATTERN_FILE_TYPE = 1;
        private const int CLEAR_R_BUFF_TIME = 300;
        private const int CLEAR_R_BUFF_TIME2 = 200;
        private const int CLEAR_R_BUFF_TIME3 = 100;
        /// <summary>
        /// Palette selectors held in m_nPaletteSel. Selector 0 is also that field's default, and it
        /// agrees with the 12 by 8 defaults of m_nPaletteX and m_nPaletteY.
        /// </summary>
        private const int PALETTE96_12_8 = 0;
        private const int PALETTE12_12_1 = 1;
        private const int PALETTE8_8_1 = 2;
        private const int PALETTE384_24_16 = 3;
        private const int PALETTE24_6_4 = 4;
        private const int PALETTE6_3_2 = 5;
        private const int PALETTE_FREE = 6;
        private const int PALETTE_NONE = 7;
        private const double INVALID_DATA = -1.0;
        private const int INVALID_ADDRESS = -1;
        private const int VALID_ADDRESS = 0;

        /// <summary>
        /// Mode words, which Load compares with ==. SF_REGISTRATION_MODE equals SF_INSPECTION_MODE
        /// with the SM_REGISTRATION_MODE bit added (0x00010000 | 0x00000100), but Load matches
        /// whole values, not single bits.
        /// </summary>
        public const uint SM_INSPECTION_MODE = 0;
        public const uint SM_REGISTRATION_MODE = 0x00000100;
        public const uint SF_INSPECTION_MODE = 0x00010000;
        public const uint SF_REGISTRATION_MODE = 0x00010100;
        public const uint SUPER_MULTI_MODE = 0;
        public const uint SINGLE_FORWARD_MODE = 1;
        /// <summary>
        /// Pipetty classes. In inspection modes Load maps them, in the same order, to cmbPipetty
        /// entries 0, 1 and 2 and to a minimum value.
        /// </summary>
        public const uint PIPETTY_20 = 0;
        public const uint PIPETTY_250 = 1;
        public const uint PIPETTY_1000 = 2;

        /// <summary>
        /// Status words for m_uPptSMStatus. Values that share their upper 16 bits form groups:
        /// P_SM_START and P_SM_ABSORB_REQ both sit under 0x0001, for example. P_SM_INVALID sets
        /// every bit.
        /// </summary>
        private const uint P_SM_IDLE = 0x00000000;
        private const uint P_SM_REQ = 0x00000001;
        private const uint P_SM_START = 0x00010000;
        private const uint P_SM_ABSORB_REQ = 0x00010001;
        private const uint P_SM_ABSORB_WAIT = 0x00020000;
        private const uint P_SM_ABSORB_BUSY = 0x00020010;
        private const uint P_SM_EXHAUST_WAIT = 0x00030000;
        private const uint P_SM_EXHAUST_BUSY = 0x00030010;
        private const uint P_SM_BUSY = 0x0003F000;
        private const uint P_SM_EXHAUST_END = 0x00040000;
        private const uint P_SM_HOME = 0x00050000;
        private const uint P_SM_EXIT_REQ = 0x00060001;
        private const uint P_SM_EXHAUST_CMD_WAIT = 0x00070000;
        private const uint P_SM_REST_EXHAUST_WAIT = 0x00080000;
        private const uint P_SM_END_BUSY = 0x00090000;
        private const uint P_SM_RE_START = 0x000A0000;
        private const uint P_NOT_SM_MODE = 0x00100000;
        private const uint P_SM_INVALID = 0xFFFFFFFF;

        /// <summary>
        /// Status words for m_uPptSFStatus. Several equal their SM counterparts (idle, request,
        /// start, exhaust wait, home, exit request, not-mode), so a raw number alone does not show
        /// which set it came from.
        /// </summary>
        private const uint P_SF_IDLE = 0x00000000;
        private const uint P_SF_REQ = 0x00000001;
        private const uint P_SF_START = 0x00010000;
        private const uint P_SF_ABSORB_REQ = 0x00010001;
        private const uint P_SF_ABSORB_CMD_WAIT = 0x00020000;
        private const uint P_SF_ABSORB_WAIT = 0x00020010;
        private const uint P_SF_ABSORB_BUSY = 0x00020020;
        private const uint P_SF_EXHAUST_PERMIT = 0x00020030;
        private const uint P_SF_EXHAUST_WAIT = 0x00030000;
        private const uint P_SF_EXHAUST_BUSY = 0x00030010;
        private const uint P_SF_BUSY = 0x0003F000;
        private const uint P_SF_EXHAUST_END = 0x00040000;
        private const uint P_SF_MIXING_REQ = 0x00041001;
        private const uint P_SF_MIXING_CMD_WAIT = 0x00041010;
        private const uint P_SF_MIXING_WAIT = 0x00041020;
        private const uint P_SF_MIXING_BUSY = 0x00041100;
        private const uint P_SF_MIXING_END = 0x00041110;
        private const uint P_SF_HOME = 0x00050000;
        private const uint P_SF_EXIT_REQ = 0x00060001;
        private const uint P_SF_PRE_ABORT = 0x00070000;
        private const uint P_SF_ABORT = 0x00070010;
        private const uint P_NOT_SF_MODE = 0x00100000;
        private const uint P_SF_INVALID = 0xFFFFFFFF;

        private const int CHECK_THREAD_INTERVAL = 10;
        private const int EXEC_THREAD_INTERVAL = 600;
        private const int ANIMATION_THREAD_INTERVAL = 800;
        private const int XOFF_TIMEOUT = 10000;
        private const int CTSOFF_TIMEOUT = 10000;

        private int m_nAnimeType;
        private int m_nAnimePhase;
        private bool m_bAnimationStart;
        private bool m_bAnimationEnd;
        private bool m_bAnimationLoop;
        private bool m_bAnimationRefresh;
        private DataGridViewCellStyle m_defaultCellStyle;
        private DataGridViewCellStyle m_absorbeCellStyle;
        private string m_strCurLogFileName;
        private bool m_bPrepareMakeLogFile;
        private bool m_bEndMakeLogFile;
        private int m_nPaletteSel;
        private bool m_bReconnectReq;
        private bool m_bReconnectRes;
        private bool m_bReconnectReqLoop;
        private bool m_bReconnectResLoop;
        private SUPERMULTI_DATA m_SuperMultiData;
        /// <summary>
        /// Holds the same SerialPort object the host passed to SetSerialPort. SerialPort is a
        /// class, so only the reference is kept.
        /// </summary>
        private SerialPort m_SerialPort;
        public uint m_dwFunctionMode;
        public uint m_dwPipettyClass;
        /// <summary>
        /// Volume limits. The maximum comes from SetPipettyMaxValue and the minimum from the
        /// Pipetty class in Load. Both are reset to 0.0 in the registration modes.
        /// </summary>
        private double m_dPipettyMaxVal;
        private double m_dPipettyMinVal;
        private int m_nPipettySpeedSel;
        private int m_nPipettySpeedPps;
        /// <summary>
        /// Volatile makes each single read or write of these flags and status words visible across
        /// threads without a lock. It does not make a read-modify-write sequence atomic.
        /// </summary>
        private volatile bool m_bSMThreadLoop;
        private volatile bool m_bSMExeThreadLoop;
        private volatile uint m_uPptSMStatus;
        private volatile bool m_bSFThreadLoop;
        private volatile bool m_bSFExeThreadLoop;
        private volatile uint m_uPptSFStatus;
        private bool m_bMessageFlag;
        private string m_strToolStrip1Text;
        private int m_nExeDispNum;
        private int m_nExeDispNumBk;
        private bool m_bAbortFlag;
        private int m_nBatLevel;
        private int m_nSFIdCount;
        public int m_nStartOffs;
        public ushort m_uPptFunction;
        private int m_nVBatCheckCount;
        private bool m_bDisconnct;
        private REGIST_LIST m_WorkerList;
        private REGIST_LIST m_ReagentList;
        private REGIST_LIST m_ChipList;
        private REGIST_LIST m_DataPathList;
        private string m_strPipettyNo;
        private string m_strCulture;

        /// <summary>
        /// Designer-owned controls. InitializeComponent creates all of them, so none may be touched
        /// before the constructor has called it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView dGV96PatInspect;
        private System.Windows.Forms.GroupBox groupTestInput1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textReagent;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textChip;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textPipettyNo;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textWorker;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textDate;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnExecute;
        private System.Windows.Forms.Button btnEnd;
        private System.Windows.Forms.Button btnPatternSelect;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.ComboBox cmbPipetty;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.DataGridView dataGridViewRegist;
        private System.Windows.Forms.Label lblRange;
        private System.Windows.Forms.ComboBox cmbExeStart;
        private System.Windows.Forms.Label lblRange2;
        private System.Windows.Forms.ComboBox cmbExeEnd;
        private System.Windows.Forms.Button btnPatternRegist;
        private System.Windows.Forms.Label lblConnect;
        private System.Windows.Forms.ProgressBar prgrsBat1;
        private System.Windows.Forms.Label lblBat;
        private System.Windows.Forms.ProgressBar prgrsBat3;
        private System.Windows.Forms.ProgressBar prgrsBat2;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.Label lblAbsorbNum;
        private System.Windows.Forms.Label lblAbsorbNum2;
        private System.Windows.Forms.TextBox textAbsorbNum;
        private System.ComponentModel.BackgroundWorker backgroundSMWorker;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.ComponentModel.BackgroundWorker backgroundSMExeWorker;
        private System.Windows.Forms.Timer timerChecker;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cmbInspectionMode;
        private System.Windows.Forms.ComboBox cmbChip;
        private System.Windows.Forms.ComboBox cmbReagent;
        private System.Windows.Forms.ComboBox cmbWorker;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem coToolStripMenuItem_Copy;
        private System.Windows.Forms.ToolStripMenuItem coToolStripMenuItem_Paste;
        private System.Windows.Forms.Button btnSaveLog;
        private System.Windows.Forms.Timer timerAnimation;
        private System.ComponentModel.BackgroundWorker backgroundAnimationWorker;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn2;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn3;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn4;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn5;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn6;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn7;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn8;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn9;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn10;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn11;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn12;
        private System.Windows.Forms.GroupBox groupTestInput2;
        private System.Windows.Forms.Label lblBikou;
        private System.Windows.Forms.TextBox textBikou;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textHumidity;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textTemperature;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBoxInspect;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColAddressY;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColAddressX;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColMixing;
        private System.Windows.Forms.Button btnReConnection;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColTitle;
        /// <summary>
        /// ColX1 to ColX24 give 24 image columns, the same count as the first dimension of
        /// m_nInspect.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn ColX1;
        private System.Windows.Forms.DataGridViewImageColumn ColX2;
        private System.Windows.Forms.DataGridViewImageColumn ColX3;
        private System.Windows.Forms.DataGridViewImageColumn ColX4;
        private System.Windows.Forms.DataGridViewImageColumn ColX5;
        private System.Windows.Forms.DataGridViewImageColumn ColX6;
        private System.Windows.Forms.DataGridViewImageColumn ColX7;
        private System.Windows.Forms.DataGridViewImageColumn ColX8;
        private System.Windows.Forms.DataGridViewImageColumn ColX9;
        private System.Windows.Forms.DataGridViewImageColumn ColX10;
        private System.Windows.Forms.DataGridViewImageColumn ColX11;
        private System.Windows.Forms.DataGridViewImageColumn ColX12;
        private System.Windows.Forms.DataGridViewImageColumn ColX13;
        private System.Windows.Forms.DataGridViewImageColumn ColX14;
        private System.Windows.Forms.DataGridViewImageColumn ColX15;
        private System.Windows.Forms.DataGridViewImageColumn ColX16;
        private System.Windows.Forms.DataGridViewImageColumn ColX17;
        private System.Windows.Forms.DataGridViewImageColumn ColX18;
        private System.Windows.Forms.DataGridViewImageColumn ColX19;
        private System.Windows.Forms.DataGridViewImageColumn ColX20;
        private System.Windows.Forms.DataGridViewImageColumn ColX21;
        private System.Windows.Forms.DataGridViewImageColumn ColX22;
        private System.Windows.Forms.DataGridViewImageColumn ColX23;
        private System.Windows.Forms.DataGridViewImageColumn ColX24;
        private System.Windows.Forms.Label labelStatus;

        private int m_nAbsorbExeNum;
        private int m_nExeNum;
        private bool m_bAbsorbWait;
        private bool m_bXoffMode;
        private int m_nXoffStartTime;
        private bool m_bCtsOff;
        private int m_nCtsOffStartTime;
        /// <summary>
        /// 24 by 16 makes 384 cells, the same count as m_DispData.
        /// </summary>
        private int[,] m_nInspect = new int[24, 16];
        /// <summary>
        /// Each bitmap is read from resources once per form and kept in a field, so later drawing
        /// reuses the same instance instead of loading the resource again.
        /// </summary>
        private System.Drawing.Image m_ImgWhite = global::SuperMultiMode.Properties.Resources.CBT_White;
        private System.Drawing.Image m_ImgGray = global::SuperMultiMode.Properties.Resources.CBT_Gray;
        private System.Drawing.Image m_ImgBlue = global::SuperMultiMode.Properties.Resources.CBT_Blue;
        private System.Drawing.Image m_ImgGreen = global::SuperMultiMode.Properties.Resources.CBT_Green;
        private System.Drawing.Image m_ImgRed = global::SuperMultiMode.Properties.Resources.CBT_Red;
        private System.Drawing.Image m_ImgYellow = global::SuperMultiMode.Properties.Resources.CBT_Yellow;
        private System.Drawing.Image m_ImgViolet = global::SuperMultiMode.Properties.Resources.CBT_Violet;
        private System.Drawing.Image m_ImgBlue2 = global::SuperMultiMode.Properties.Resources.CBT_Blue2;
        private System.Drawing.Image m_ImgGreen2 = global::SuperMultiMode.Properties.Resources.CBT_Green2;
        private System.Drawing.Image m_ImgOrange = global::SuperMultiMode.Properties.Resources.CBT_Orange;
        private System.Drawing.Image m_ImgAnime_A1 = global::SuperMultiMode.Properties.Resources.pipetteA_1;
        private System.Drawing.Image m_ImgAnime_A2 = global::SuperMultiMode.Properties.Resources.pipetteA_2;
        private System.Drawing.Image m_ImgAnime_A3 = global::SuperMultiMode.Properties.Resources.pipetteA_3;
        private System.Drawing.Image m_ImgAnime_B1 = global::SuperMultiMode.Properties.Resources.pipetteB_1;
        private System.Drawing.Image m_ImgAnime_B2 = global::SuperMultiMode.Properties.Resources.pipetteB_2;
        private System.Drawing.Image m_ImgAnime_B3 = global::SuperMultiMode.Properties.Resources.pipetteB_3;
        /// <summary>
        /// Starts true here, and the constructor sets it true again.
        /// </summary>
        private bool m_bLogSave = true;
        /// <summary>
        /// Default grid of 12 by 8 until SetPaletteSel replaces it.
        /// </summary>
        private int m_nPaletteX = 12;
        private int m_nPaletteY = 8;
        /// <summary>
        /// A named mutex is visible across processes, so every process that opens this name shares
        /// one lock. initiallyOwned is false, so creating it takes no ownership.
        /// </summary>
        private System.Threading.Mutex m_SMMutex = new System.Threading.Mutex(false, "Pipetty_SMMode_Mutex");
        private MessageForm m_MessageFrm = new MessageForm();
        private string m_strValidateCk = "";
        private string m_strValidateMixCk = "";
        /// <summary>
        /// One entry per cell of a 24 by 16 grid. The constructor calls DispDataInit only after
        /// this array exists.
        /// </summary>
        private PATTERN_DATA[] m_DispData = new PATTERN_DATA[384];
        private int m_nOldSelectRow = NONE_USED;
        private string m_strPatternFile = "";
        /// <summary>
        /// The point (-1, -1), built from NONE_USED, marks that no cell is selected. m_nAbsorbStart
        /// and m_nAbsorbEnd use the same marker.
        /// </summary>
        private System.Drawing.Point m_ptSelected = new System.Drawing.Point(NONE_USED, NONE_USED);
        private int m_nAbsorbStart = NONE_USED;
        private int m_nAbsorbEnd = NONE_USED;

        public SuperMultiInspectionForm()
        {
            // Must run first, because it creates every control the Load handler later configures.
            InitializeComponent();

            // Both the SM and SF state machines start idle with their loops off, whatever mode the
            // host sets later.
            m_uPptSMStatus = P_SM_IDLE;
            m_bSMThreadLoop = false;
            m_bSMExeThreadLoop = false;
            m_uPptSFStatus = P_SF_IDLE;
            m_bSFThreadLoop = false;
            m_bSFExeThreadLoop = false;
            m_strToolStrip1Text = "";
            m_strPatternFile = "";
            m_nExeDispNum = NONE_USED;
            m_nExeDispNumBk = NONE_USED;

            m_nStartOffs = 0;
            m_bAbortFlag = false;
            m_bMessageFlag = false;

            m_nBatLevel = 3;
            m_nSFIdCount = 0;
            m_bDisconnct = false;

            m_nAnimeType = ANIME_NONE;
            m_nAnimePhase = 0;
            m_bAnimationStart = false;
            m_bAnimationEnd = false;
            m_bAnimationRefresh = false;

            // Init runs before DispDataInit. The log fields below then start empty and false, so
            // no log file name is held when the form is first built.
            m_SuperMultiData.Init();

            DispDataInit();
            m_bLogSave = true;

            m_strCurLogFileName = "";
            m_bPrepareMakeLogFile = false;
            m_bEndMakeLogFile = false;
        }

        /// <summary>
        /// Because only the reference is stored, the ref parameter changes nothing here: caller and
        /// form share one port. m_bDisconnct is cleared each time a port is given.
        /// </summary>
        public void SetSerialPort(ref SerialPort SerialPort)
        {
            m_SerialPort = SerialPort;
            m_bDisconnct = false;
        }
        /// <summary>
        /// Load reads this to choose the title, controls and Pipetty settings, so it must be set
        /// before the form is shown. A value outside the four mode constants gives an empty title
        /// and leaves the controls as designed.
        /// </summary>
        public void SetFunctionMode( uint dwFunction )
        {
            m_dwFunctionMode = dwFunction;
        }
        /// <summary>
        /// Read by Load only in the inspection modes. A class other than the three PIPETTY_ values
        /// selects no combo entry and leaves the minimum at its previous value.
        /// </summary>
        public void SetPipettyClass(uint dwPipettyClass)
        {
            m_dwPipettyClass = dwPipettyClass;
        }
        /// <summary>
        /// In the registration modes Load overwrites this with 0.0, so the value survives only in
        /// the inspection modes.
        /// </summary>
        public void SetPipettyMaxValue( double dPipettyMaxVal)
        {
            m_dPipettyMaxVal = dPipettyMaxVal;
        }
        /// <summary>
        /// Load calls GetRegistNum and GetData on all three lists, so this must be called before
        /// the form loads.
        /// </summary>
        public void SetDataList(ref REGIST_LIST WorkerList, ref REGIST_LIST ReagentList, ref REGIST_LIST ChipList)
        {
            m_WorkerList = WorkerList;
            m_ReagentList = ReagentList;
            m_ChipList = ChipList;
        }
        /// <summary>
        /// Stored for later use; Load does not read it.
        /// </summary>
        public void SetPathList(REGIST_LIST DataPathList)
        {
            m_DataPathList = DataPathList;
        }
        /// <summary>
        /// Load copies this into textPipettyNo in every mode, including unknown ones.
        /// </summary>
        public void SetPipettyNo(string strPipettyNo)
        {
            m_strPipettyNo = strPipettyNo;
        }

        /// <summary>
        /// The three values are stored as given, with no check that the selector agrees with the X
        /// and Y sizes, so callers must keep them consistent.
        /// </summary>
        public void SetPaletteSel(int nPaletteSel, int nPaletteX, int nPaletteY)
        {
            m_nPaletteSel = nPaletteSel;
            m_nPaletteX = nPaletteX;
            m_nPaletteY = nPaletteY;
        }

        /// <summary>
        /// Runs when the form first loads. It builds the title, fills the pick lists, configures
        /// controls by mode, registers the optional font library and fits the window to the screen.
        /// </summary>
        private void SuperMultiInspectionForm_Load(object sender, EventArgs e)
        {
            int     row,    line;
            string  strId;

            strId = global::SuperMultiMode.Properties.Resources.ids_AplTitle;
            strId += "    ";
            // Stopped first so that only the inspection branch below switches it back on.
            // Registration and unknown modes leave the timer off.
            timerChecker.Enabled = false;
            if (m_dwFunctionMode == SM_REGISTRATION_MODE)
            {
                strId += global::SuperMultiMode.Properties.Resources.ids_TitleSuperMultiForm_SMRegist;
            }
            else if( m_dwFunctionMode == SF_REGISTRATION_MODE )
            {
                strId += global::SuperMultiMode.Properties.Resources.ids_TitleSuperMultiForm_SFRegist;
            }
            else if( m_dwFunctionMode == SM_INSPECTION_MODE )
            {
                strId += global::SuperMultiMode.Properties.Resources.ids_TitleSuperMultiForm_SMExecute;
            }
            else if( m_dwFunctionMode == SF_INSPECTION_MODE)
            {
                strId += global::SuperMultiMode.Properties.Resources.ids_TitleSuperMultiForm_SFExecute;
            }
            else
            {
                // For an unknown mode the title is cleared completely, dropping the application
                // name added above as well.
                strId = "";
            }

            this.Text = strId;
            m_strPatternFile = "";

            //対象者のコンボボックスに登録されたデータを反映する。
            line = m_WorkerList.GetRegistNum();
            // Each combo box is cleared before it is filled, so running Load again does not
            // duplicate entries. An empty list leaves the box empty.
            cmbWorker.Items.Clear();
            for(row=0; row<line; row++)
            {
                cmbWorker.Items.Add(m_WorkerList.GetData(row));
            }

            //試薬データのコンボボックスに登録されたデータを反映する。
            line = m_ReagentList.GetRegistNum();
            cmbReagent.Items.Clear();
            for (row = 0; row < line; row++)
            {
                cmbReagent.Items.Add(m_ReagentList.GetData(row));
            }

            //Chipのコンボボックスに登録されたデータを反映する。
            line = m_ChipList.GetRegistNum();
            cmbChip.Items.Clear();
            for (row = 0; row < line; row++)
            {
                cmbChip.Items.Add(m_ChipList.GetData(row));
            }

            // No default branch: for any other mode the controls keep their designer state.
            switch(m_dwFunctionMode)
            {
            case SM_INSPECTION_MODE:
            case SF_INSPECTION_MODE:
                // Fixes the class shown in cmbPipetty and the lower limit: PIPETTY_20 gives 0.1,
                // PIPETTY_250 gives 1.0 and PIPETTY_1000 gives 5.0. Any other class changes
                // neither.
                switch (m_dwPipettyClass)
                {
                case PIPETTY_20:
                    cmbPipetty.SelectedIndex = 0;
                    m_dPipettyMinVal = 0.1;
                    break;
                case PIPETTY_250:
                    cmbPipetty.SelectedIndex = 1;
                    m_dPipettyMinVal = 1.0;
                    break;
                case PIPETTY_1000:
                    cmbPipetty.SelectedIndex = 2;
                    m_dPipettyMinVal = 5.0;
                    break;
                }
                // Inspection modes show and enable every run control: the range pickers, the
                // absorb count, Execute and Stop.
                lblRange.Enabled = true;
                lblRange.Visible = true;
                lblRange2.Enabled = true;
                lblRange2.Visible = true;
                cmbExeStart.Enabled = true;
                cmbExeStart.Visible = true;
                cmbExeEnd.Enabled = true;
                cmbExeEnd.Visible = true;
                lblAbsorbNum.Enabled = true;
                lblAbsorbNum.Visible = true;
                btnExecute.Enabled = true;
                btnExecute.Visible = true;
                textAbsorbNum.Enabled = true;
                textAbsorbNum.Visible = true;
                lblAbsorbNum2.Enabled = true;
                lblAbsorbNum2.Visible = true;
                // Stop is shown and enabled here, then disabled a few lines below, so it ends up
                // visible but greyed out.
                btnStop.Enabled = true;
                btnStop.Visible = true;

                // In inspection modes the class is fixed by the host through SetPipettyClass, so
                // the user cannot change it.
                cmbPipetty.Enabled = false;
                cmbExeStart.SelectedIndex = 0;
                // NONE_USED (-1) clears the selection, so no end of the range is chosen, while the
                // start defaults to the first entry.
                cmbExeEnd.SelectedIndex = NONE_USED;

                btnPatternRegist.Enabled = true;
                btnPatternSelect.Enabled = true;
                btnDelete.Enabled = true;
                btnEnd.Enabled = true;
                btnStop.Enabled = false;

                lblBat.Enabled = true;
                lblBat.Visible = true;
                prgrsBat1.Enabled = true;
                prgrsBat1.Visible = true;
                prgrsBat2.Enabled = true;
                prgrsBat2.Visible = true;
                prgrsBat3.Enabled = true;
                prgrsBat3.Visible = true;

                groupTestInput1.Enabled = true;

                label7.Enabled = true;
                textPipettyNo.Enabled = true;
                label1.Enabled = true;
                textDate.Enabled = true;
                label9.Enabled = true;
                cmbReagent.Enabled = true;
                label2.Enabled = true;
                cmbWorker.Enabled = true;
                label8.Enabled = true;
                cmbChip.Enabled = true;
                label12.Enabled = true;
                cmbPipetty.Enabled = false;
                groupTestInput2.Enabled = true;

                btnReConnection.Enabled = true;
                btnReConnection.Visible = true;

                labelStatus.Text = global::SuperMultiMode.Properties.Resources.ids_SelectExecutePattern;

                textAbsorbNum.Text = "";
                // The date is filled in automatically only in inspection modes; registration
                // leaves the date box disabled.
                textDate.Text = GetCurrentDate();
                // Switches back on the checker timer that was stopped at the top of Load, so it
                // runs only in the inspection modes.
                if (false == timerChecker.Enabled)
                {
                    timerChecker.Enabled = true;
                }
                break;
            // Registration hides the run controls and the battery bars, and lets the user choose
            // the Pipetty class, starting with no selection.
            case SM_REGISTRATION_MODE: case SF_REGISTRATION_MODE:
                lblRange.Enabled = false;
                lblRange.Visible = false;
                lblRange2.Enabled = false;
                lblRange2.Visible = false;
                cmbExeStart.Enabled = false;
                cmbExeStart.Visible = false;
                cmbExeEnd.Enabled = false;
                cmbExeEnd.Visible = false;
                lblAbsorbNum.Enabled = false;
                lblAbsorbNum.Visible = false;
                btnExecute.Enabled = false;
                btnExecute.Visible = false;
                textAbsorbNum.Enabled = false;
                textAbsorbNum.Visible = false;
                lblAbsorbNum2.Enabled = false;
                lblAbsorbNum2.Visible = false;
                btnStop.Enabled = false;
                btnStop.Visible = false;

                cmbPipetty.Enabled = true;
                cmbPipetty.SelectedIndex = NONE_USED;

                // Both limits are cleared, which discards any maximum given through
                // SetPipettyMaxValue.
                m_dPipettyMaxVal = 0.0;
                m_dPipettyMinVal = 0.0;

                btnPatternRegist.Enabled = true;
                btnPatternSelect.Enabled = true;
                btnDelete.Enabled = true;
                btnEnd.Enabled = true;
                btnStop.Enabled = false;

                lblBat.Enabled = false;
                lblBat.Visible = false;
                prgrsBat1.Enabled = false;
                prgrsBat1.Visible = false;
                prgrsBat2.Enabled = false;
                prgrsBat2.Visible = false;
                prgrsBat3.Enabled = false;
                prgrsBat3.Visible = false;

                // groupTestInput1 itself is left as designed. Its fields are disabled one by one,
                // while label12 and cmbPipetty stay enabled.
                label7.Enabled = false;
                textPipettyNo.Enabled = false;
                label1.Enabled = false;
                textDate.Enabled = false;
                label9.Enabled = false;
                cmbReagent.Enabled = false;
                label2.Enabled = false;
                cmbWorker.Enabled = false;
                label8.Enabled = false;
                cmbChip.Enabled = false;
                label12.Enabled = true;
                cmbPipetty.Enabled = true;
                groupTestInput2.Enabled = false;

                btnReConnection.Enabled = false;
                btnReConnection.Visible = false;

                labelStatus.Text = global::SuperMultiMode.Properties.Resources.ids_SetExecutePattern;
                break;
            }

            // Done after the switch, so every mode shows the number given to SetPipettyNo.
            textPipettyNo.Text = m_strPipettyNo;

            // If iTextAsian.dll sits in the start-up folder, iTextSharp's BaseFont is told to
            // search it for font resources. If the file is missing, nothing is registered and no
            // error is raised.
            string strPath = Application.StartupPath;
            strPath += "\\iTextAsian.dll";
            if (File.Exists(strPath))
            {
                BaseFont.AddToResourceSearch(strPath);
            }

            textTemperature.Text = "";
            textHumidity.Text = "";
            textBikou.Text = "";
            m_nPipettySpeedSel = 0;
            m_nPipettySpeedPps = 0;

            int MaxWidth;
            int MaxHeight;
            Size ClientSz;
            Size FormSize;
            int FrameSize;

            // 画面に表示可能な最大幅と最大高さ取得
            System.Drawing.Rectangle bounds;
            // Screen.GetBounds returns the full bounds of the screen that holds the form, taskbar
            // included, not its working area.
            bounds = System.Windows.Forms.Screen.GetBounds(this);
            MaxHeight = bounds.Height;
            MaxWidth = System.Windows.Forms.Screen.GetBounds(this).Width;

            // クライアント領域の現在のサイズ
            ClientSz = this.ClientSize;

            // フォームの現在のサイズ
            FormSize = this.Size;

            // 現在フォームサイズが最大幅、最大高さを超えているか判定
            if ((FormSize.Width > MaxWidth) || (FormSize.Height > MaxHeight))
            {
                // クライアント領域と現在サイズの差分(フレーム部分)取得
                FrameSize = FormSize.Width - ClientSz.Width;

                // Runs only when the form is wider or taller than that screen. Example: on a 1366
                // by 768 screen, a 1400 by 900 form with a 1384 by 861 client area has frames of
                // 16 and 39 pixels. The result is a 1350 by 729 form at the top-left corner.
                if (FormSize.Width > MaxWidth)
                {
                    // Subtracting the frame makes the passed width smaller than the screen by the
                    // border size.
                    ClientSz.Width = MaxWidth - FrameSize;
                }
                else
                {
                    // A width that already fits keeps the full outer width, not the client width,
                    // because SetDesktopBounds below takes outer sizes. A 1200-wide form that is
                    // only too tall keeps 1200.
                    ClientSz.Width = FormSize.Width;
                }

                // クライアント領域と現在サイズの差分(フレーム部分)取得
                FrameSize = FormSize.Height - ClientSz.Height;

                // FrameSize now holds the vertical frame, computed from the unchanged client
                // height.
                if (FormSize.Height > MaxHeight)
                {
                    ClientSz.Height = MaxHeight - FrameSize;
                }
                else
                {
                    // A height that already fits keeps the outer form height, just as the width
                    // does above.
                    ClientSz.Height = FormSize.Height;
                }

                // 新たなクライアントサイズでフォームを設定
                this.SetDesktopBounds(0, 0, ClientSz.Width, ClientSz.Height);
            }
        }
    }
}
