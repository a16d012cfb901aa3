using System;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.ComponentModel;
using System.Management;
using System.Threading;
using iTextSharp.text;
using iTextSharp.text.pdf;
using SuperMultiMode.Properties;

namespace SuperMultiMode
{
    public partial class SuperMultiInspectionForm : Form
    {
        // 理想(SuperMultiInspectionForm)メソッド定義
#region "理想で使うメソッド定義"
        private void SuperMultiPhaseCheckThread()
        {
            Byte[] writebuff = new Byte[32];
            Byte[] readbuff = new Byte[32];
            Int32 i = 0;
            Boolean iRet = false;
            UInt16 uiFunc = 0x0000;
            UInt16 uiPptFunc = 0xffff;
            Boolean iCts = false;

            this.m_nExeNum = 0;
            this.m_nExeDispNum = 0;
            this.m_nAbsorbExeNum = 0;
            this.m_bAbsorbWait = false;

            while (this.m_bSMThreadLoop)
            {
                iRet = false;
                iCts = false;
                iRet = this.CheckSerialPort(ref iCts);

                if (iCts)
                {
                    this.m_bPrepareMakeLogFile = true;
                    this.m_bDisconnct = true; // Disconnectボタンの押下でスレッド終了させたくない
                    this.m_bSMExeThreadLoop = false;  // 排出関連の待ちを終わらせるため
                    iRet = false;
                    return;
                }

                if (!iRet)
                {
                    if (this.m_strToolStrip1Text != "")
                    {
                        this.Invalidate();
                    }
                    Application.DoEvents();
                    Thread.Sleep(CHECK_THREAD_INTERVAL);
                }
                else
                {
                    if(iRet){
                        iRet = this.CheckXonXoffStatus();
                    }
                    // CTSがFALSE(OFF)の間、CTSがTRUE(ON)になるまで待つ
                    if (iRet)
                    {
                        iCts = false;
                        iRet = this.CheckSerialCts(ref iCts);
                        if (iCts)
                        {
                            iRet = false;
                            this.m_bPrepareMakeLogFile = true;
                            this.m_bDisconnct = true; // Disconnectボタンの押下でスレッド終了させたくない
                            this.m_bSMExeThreadLoop = false;  // 排出関連の待ちを終わらせるため
                            return;
                        }
                        if (!iRet)
                        {
                            if (this.m_strToolStrip1Text != "")
                            {
                                this.Invalidate();
                            }
                            Application.DoEvents();
                            Thread.Sleep(CHECK_THREAD_INTERVAL);
                            continue;
                        }
                    }
                    if (iRet)
                    {
                        i = 0;
                        writebuff[i++] = 0x02;  // STX
                        writebuff[i++] = 0x02;  // Address
                        writebuff[i++] = 0x00;  // CmdLenH
                        writebuff[i++] = 0x46;  // 0x46
                        writebuff[i++] = 0x03;  // ETX
                        try
                        {
                            this.m_SMMutex.WaitOne(); //第2引数が省略されているとき、System.Threading.Timeout.Infiniteとなり、タイムアウトが発生しない
                            try
                            {
                                ClearSerialBuffermsec(ref m_SerialPort, CLEAR_R_BUFF_TIME3);
                                this.m_SerialPort.Write(writebuff, 0, i);
                            }
                            catch (Exception ex)
                            {
                                if (ex is TimeoutException || ex is IOException)
                                {
                                    this.m_uPptSMStatus = 0x0003F000;
                                    uiPptFunc = 0x0AFF;
                                    this.m_bPrepareMakeLogFile = true;
                                    this.m_strToolStrip1Text = Resources.ids_PipettyBusy;
                                    if (this.m_bMessageFlag)
                                    {
                                        this.m_MessageFrm.m_strMessage = "";
                                        this.m_MessageFrm.Close();
                                        this.m_MessageFrm.Dispose();
                                        this.m_bMessageFlag = false;
                                    }
                                    if (this.m_bAbsorbWait)
                                    {
                                        this.m_nAbsorbExeNum++;
                                        this.m_bAbsorbWait = false;
                                    }
                                    this.Invalidate();
                                    iRet = false;
                                    DialogResult btnRes = MessageBox.Show(Resources.ids_DisconnectPort_r, Resources.ids_AplTitle, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand,
                                                                            MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                                    if (btnRes == DialogResult.Retry)
                                    {
                                        if (this.ReConnectionBT(ref m_SerialPort, true))
                                        {
                                        }
                                    }
                                    else
                                    {
                                        this.m_bDisconnct = true; // Disconnectボタンの押下でスレッド終了させたくない
                                        this.m_bSMThreadLoop = false;
                                        this.m_SMMutex.ReleaseMutex();
                                        return;
                                    }
                                }
                            }

                            iRet = false;
                            Int32 i32RecvSize = 0;
                            do
                            {
                                GetSerialSTXPacket(ref m_SerialPort, ref readbuff, 8, 500);
                                if (readbuff[0] == 0x02 && readbuff[3] == 0x46 && readbuff[7] == 0x03)
                                {
                                    iRet = true;
                                    uiFunc = readbuff[4];
                                    uiFunc = (UInt16)(uiFunc + (readbuff[5] << 8));
                                    this.m_uPptFunction = uiFunc;
                                    switch (this.m_uPptSMStatus)
                                    {
                                        case 0x00000000:
                                        case 0x00010000:
                                        case 0x00020000:
                                        case 0x00030000:
                                        case P_SM_REST_EXHAUST_WAIT:
                                        case P_SM_RE_START:
                                        case 0x00100000:
                                            this.m_nBatLevel = readbuff[6];
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                }
                                else if (readbuff[0] == 0x13)
                                {
                                    this.m_bXoffMode = true;
                                    iRet = false;

                                    this.m_nXoffStartTime = System.Environment.TickCount & Int32.MaxValue;
                                    break;
                                }
                                i32RecvSize = 0;
                                try
                                {
                                    i32RecvSize = this.m_SerialPort.BytesToRead;
                                }
                                catch(InvalidOperationException){
                                    i32RecvSize = 0;
                                }
                            } while (i32RecvSize != 0);
                            try
                            {
                                this.m_SMMutex.ReleaseMutex();
                            }
                            catch (ApplicationException)
                            {
                                iRet = false;
                            }
                        }
                        catch (AbandonedMutexException)
                        {
                            this.m_SMMutex.ReleaseMutex();
                            iRet = false;
                        }
                    }
                    if (iRet)
                    {
                        switch (uiFunc)
                        {
                            case 0x0A00:        // Function成功
                            case 0x0A10:        // Function成功
                                if (this.m_uPptSMStatus != 0x00010000)
                                {
                                    if (this.SMStartProc())
                                    {
                                        this.m_uPptSMStatus = 0x00010000;
                                        this.StartAnimation(1);
                                    }
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0A14:                   // Function成功
                                if (m_nAbsorbExeNum < m_SuperMultiData.InspectionHeader.nAbsorbNumber && !m_bAbortFlag) {
                                    if (this.m_uPptSMStatus != 0x00010000)
                                    {
                                        if (this.SMStartProc())
                                        {
                                            this.m_uPptSMStatus = 0x00010000;
                                            this.StartAnimation(1);
                                        }
                                    }
                                }
                                else {
                                    if (this.m_uPptSMStatus != P_SM_RE_START && this.SMReStartProc())
                                    {
                                        this.m_uPptSMStatus = P_SM_RE_START;
                                    }
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0A20:    // Function成功
                                if (this.m_uPptSMStatus != 0x00020000)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_WaitAbsorb;
                                    if (!this.m_bMessageFlag)
                                    {
                                        if (global::SuperMultiMode.Properties.Settings.Default.m_bPopupMessage)
                                        {
                                            m_MessageFrm = new MessageForm();
                                            m_MessageFrm.m_strMessage = Resources.ids_AbsorbPlease;
                                            m_MessageFrm.Show();
                                            this.m_bMessageFlag = true;
                                            Application.DoEvents();
                                        }
                                    }
                                    else
                                    {
                                        m_MessageFrm.m_strMessage = Resources.ids_AbsorbPlease;
                                        m_MessageFrm.Invalidate();
                                    }
                                    this.m_uPptSMStatus = 0x00020000;
                                }
                                else
                                {
                                    Application.DoEvents();
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0A24:
                            case 0x0A28:
                            case 0x0A2C:
                                if (this.m_uPptSMStatus != 0x00020010)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_Absorb;
                                    if (this.m_bMessageFlag)
                                    {
                                        this.m_MessageFrm.m_strMessage = "";
                                        this.m_MessageFrm.Close();
                                        this.m_MessageFrm.Dispose();
                                        this.m_bMessageFlag = false;
                                    }
                                    if (this.m_bAbsorbWait)
                                    {
                                        this.m_nAbsorbExeNum++;
                                        this.m_bAbsorbWait = false;
                                    }
                                    this.m_uPptSMStatus = 0x00020010;
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0A30:              // Function成功
                                if (this.SMExhaustProc())
                                {
                                    this.m_uPptSMStatus = 0x00070000;
                                    this.StartAnimation(2);
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0A34:          // Function成功
                                if (this.m_uPptSMStatus != 0x00030000)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_WaitDispense;
                                    if (this.m_bMessageFlag)
                                    {
                                        this.m_MessageFrm.m_strMessage = "";
                                        this.m_MessageFrm.Close();
                                        this.m_MessageFrm.Dispose();
                                        this.m_bMessageFlag = false;
                                    }
                                    if (this.m_bAbsorbWait)
                                    {
                                        this.m_nAbsorbExeNum++;
                                        this.m_bAbsorbWait = false;
                                    }
                                    this.m_uPptSMStatus = 0x00030000;
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0A38:        // Function成功
                                if (this.m_uPptSMStatus != 0x00030010)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_Dispense;
                                    if (this.m_bMessageFlag)
                                    {
                                        this.m_MessageFrm.m_strMessage = "";
                                        this.m_MessageFrm.Close();
                                        this.m_MessageFrm.Dispose();
                                        this.m_bMessageFlag = false;
                                    }
                                    if (this.m_bAbsorbWait)
                                    {
                                        this.m_nAbsorbExeNum++;
                                        this.m_bAbsorbWait = false;
                                    }
                                    this.m_uPptSMStatus = 0x00030010;
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0A40:    // Function成功
                                if (this.m_uPptSMStatus != 0x00010000)
                                {
                                    this.m_uPptSMStatus = 0x00010000;
                                    this.StartAnimation(1);
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0A90:   // Function成功
                                if (this.m_uPptSMStatus != P_SM_REST_EXHAUST_WAIT)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_WaitDispenseRest;
                                    if (!this.m_bMessageFlag)
                                    {
                                        if (global::SuperMultiMode.Properties.Settings.Default.m_bPopupMessage)
                                        {
                                            m_MessageFrm = new MessageForm();
                                            m_MessageFrm.m_strMessage = Resources.ids_DispenseRestNow;
                                            m_MessageFrm.Show();
                                            this.m_bMessageFlag = true;
                                            Application.DoEvents();
                                        }
                                    }
                                    else
                                    {
                                        m_MessageFrm.m_strMessage = Resources.ids_DispenseRestNow;
                                        m_MessageFrm.Invalidate();
                                    }
                                    if (this.m_bAbsorbWait)
                                    {
                                        this.m_nAbsorbExeNum++;
                                        this.m_bAbsorbWait = false;
                                    }
                                    this.m_uPptSMStatus = P_SM_REST_EXHAUST_WAIT;
                                    this.StartAnimation(3);
                                }
                                else
                                {
                                    Application.DoEvents();
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0AA0:
                            case 0x0AB0:
                            case 0x0AC0:
                                if (this.m_uPptSMStatus != P_SM_END_BUSY)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_EndProcess;
                                    this.m_uPptSMStatus = P_SM_END_BUSY;
                                }
                                uiPptFunc = uiFunc;
                                break;
                            default:
                                // PipettyのErrorによる中断
                                if ((uiFunc & 0xff00) == 0x0A00)
                                {
                                    this.m_uPptSMStatus = 0x00000000;
                                }
                                else if ((uiFunc & 0xff00) == 0x0100)
                                {
                                    if (uiPptFunc == uiFunc)
                                    {
                                        this.m_strToolStrip1Text = Resources.ids_EndSMModeByPipetty;
                                        if (this.m_bMessageFlag)
                                        {
                                            this.m_MessageFrm.m_strMessage = "";
                                            this.m_MessageFrm.Close();
                                            this.m_MessageFrm.Dispose();
                                            this.m_bMessageFlag = false;
                                        }
                                        this.m_bSMThreadLoop = false;
                                        this.m_bSMExeThreadLoop = false;
                                        this.m_bPrepareMakeLogFile = true;
                                        this.m_uPptSMStatus = 0x00100000;
                                        this.EndAnimation();
                                    }
                                }
                                uiPptFunc = uiFunc;
                                break;
                        }
                        if (this.m_strToolStrip1Text != "")
                        {
                            this.Invalidate();
                            Application.DoEvents();
                        }
                    }
                    if (this.m_bReconnectReq)
                    {
                        this.m_bReconnectRes = true;
                        this.m_bReconnectResLoop = true;
                        while (this.m_bReconnectResLoop)
                        {
                            Application.DoEvents();
                            Thread.Sleep(CLEAR_R_BUFF_TIME3);
                            if (!this.m_bReconnectReq)
                            {
                                this.m_bReconnectResLoop = false;
                            }
                        }
                    }
                    Thread.Sleep(CHECK_THREAD_INTERVAL);
                }
            }
            EndAnimation();
        }
        private void SingleForwardPhaseCheckThread()
        {
            Byte[] writebuff = new Byte[32];
            Byte[] readbuff = new Byte[32];
            Int32 i = 0;
            Boolean iRet = false;
            UInt16 uiFunc = 0x0000;
            UInt16 uiPptFunc = 0xffff;
            Boolean iCts = false;

            this.m_nExeNum = 0;
            this.m_nExeDispNum = 0;

            while (this.m_bSFThreadLoop)
            {
                iRet = false;
                iCts = false;
                iRet = this.CheckSerialPort(ref iCts);

                if (iCts)
                {
                    this.m_bPrepareMakeLogFile = true;
                    this.m_bDisconnct = true; // Disconnectボタンの押下でスレッド終了させたくない
                    this.m_bSFExeThreadLoop = false;  // 排出関連の待ちを終わらせるため
                    iRet = false;
                    return;
                }

                if (!iRet)
                {
                    if (this.m_strToolStrip1Text != "")
                    {
                        this.Invalidate();
                    }
                    Application.DoEvents();
                    Thread.Sleep(CHECK_THREAD_INTERVAL);
                }
                else
                {
                    if (iRet)
                    {
                        iRet = this.CheckXonXoffStatus();
                    }
                    // CTSがFALSE(OFF)の間、CTSがTRUE(ON)になるまで待つ
                    if (iRet)
                    {
                        iCts = false;
                        iRet = this.CheckSerialCts(ref iCts);
                        if (iCts)
                        {
                            iRet = false;
                            this.m_bPrepareMakeLogFile = true;
                            this.m_bDisconnct = true; // Disconnectボタンの押下でスレッド終了させたくない
                            this.m_bSFExeThreadLoop = false;  // 排出関連の待ちを終わらせるため
                            return;
                        }
                        if (!iRet)
                        {
                            if (this.m_strToolStrip1Text != "")
                            {
                                this.Invalidate();
                            }
                            Application.DoEvents();
                            Thread.Sleep(CHECK_THREAD_INTERVAL);
                            continue;
                        }
                    }
                    if (iRet)
                    {
                        i = 0;
                        writebuff[i++] = 0x02;  // STX
                        writebuff[i++] = 0x02;  // Address
                        writebuff[i++] = 0x00;  // CmdLenH
                        writebuff[i++] = 0x46;  // 0x46
                        writebuff[i++] = 0x03;  // ETX
                        try
                        {
                            this.m_SMMutex.WaitOne(); //第2引数が省略されているとき、System.Threading.Timeout.Infiniteとなり、タイムアウトが発生しない
                            try
                            {
                                this.m_SerialPort.Write(writebuff, 0, i);
                            }
                            catch (Exception ex) when (ex is TimeoutException || ex is IOException || ex is InvalidOperationException)
                            {
                                this.m_strToolStrip1Text = Resources.ids_PipettyBusy;
                                this.m_uPptSMStatus = 0x0003F000;
                                this.m_bPrepareMakeLogFile = true;
                                DialogResult btnRes = MessageBox.Show(Resources.ids_DisconnectPort_r, Resources.ids_AplTitle, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand,
                                                                        MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                                if (btnRes == DialogResult.Retry)
                                {
                                    this.ReConnectionBT(ref m_SerialPort, true);
                                }
                                else
                                {
                                    this.m_bDisconnct = true; // Disconnectボタンの押下でスレッド終了させたくない
                                    this.m_bSFExeThreadLoop = false;
                                    iRet = false;
                                    this.m_SMMutex.ReleaseMutex();
                                    return;
                                }
                            }

                            iRet = false;
                            Int32 i32RecvSize = 0;
                            do
                            {
                                GetSerialSTXPacket(ref m_SerialPort, ref readbuff, 8, 500);
                                if (readbuff[0] == 0x02 && readbuff[3] == 0x46 && readbuff[7] == 0x03)
                                {
                                    iRet = true;
                                    uiFunc = readbuff[4];
                                    uiFunc = (UInt16)(uiFunc + (readbuff[5] << 8));
                                    this.m_uPptFunction = uiFunc;
                                    switch (this.m_uPptSFStatus)
                                    {
                                        case 0x00000000:
                                        case 0x00010000:
                                        case 0x00020010:
                                        case 0x00030000:
                                        case 0x00100000:
                                            this.m_nBatLevel = readbuff[6];
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                }
                                else if (readbuff[0] == 0x13)    //1回目のCtsにはない
                                {
                                    //XOFF受信
                                    this.m_bXoffMode = true;
                                    iRet = false;
                                    this.m_nXoffStartTime = System.Environment.TickCount & Int32.MaxValue;
                                    break;
                                }
                                else if (readbuff[0] == 0x11)    //1回目のCtsにはない
                                {
                                    //XON受信
                                    this.m_bXoffMode = false;
                                    iRet = false;
                                    break;
                                }
                                i32RecvSize = 0;
                                try
                                {
                                    i32RecvSize = this.m_SerialPort.BytesToRead;
                                }
                                catch (InvalidOperationException)
                                {
                                    i32RecvSize = 0;
                                }
                            } while (i32RecvSize != 0);
                            try
                            {
                                this.m_SMMutex.ReleaseMutex();
                            }
                            catch (ApplicationException)
                            {
                                iRet = false;
                            }
                        }
                        catch (AbandonedMutexException)
                        {
                            this.m_SMMutex.ReleaseMutex();
                            iRet = false;
                        }
                    }
                    if (iRet)
                    {
                        switch (uiFunc)
                        {
                            case 0x0B00:                // Function成功
                            case 0x0B10:
                            case 0x0B20:
                                if (this.m_bAbortFlag)
                                {
                                    if (this.m_uPptSFStatus != P_SF_ABORT)
                                    {
                                       this.m_uPptSFStatus = P_SF_ABORT;
                                       this.SFAbortProc();
                                    }
                                }
                                else
                                {
                                    if (this.m_uPptSFStatus != 0x00010000)
                                    {
                                        if (this.SFStartFunc())
                                        {
                                            this.m_uPptSFStatus = 0x00010000;
                                            this.StartAnimation(1);
                                        }
                                    }
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0B21:            // Function成功
                                    if (this.m_bAbortFlag)
                                    {
                                        if (this.m_uPptSFStatus != P_SF_ABORT)
                                        {
                                           this.m_uPptSFStatus = P_SF_ABORT;
                                           this.SFAbortProc();
                                        }
                                    }
                                    else
                                    {
                                        if(this.SFStartFunc())
                                        {
                                            this.m_uPptSFStatus = 0x00020000;
                                            this.StartAnimation(1);
                                        }
                                    }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0B24:             // Function成功
                                if (this.m_uPptSFStatus != 0x00020010)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_WaitAbsorb;
                                    this.m_uPptSFStatus = 0x00020010;
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0B28:           // Function成功
                                if (this.m_uPptSFStatus != P_SF_ABSORB_BUSY)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_Absorb;
                                    this.m_uPptSFStatus = P_SF_ABSORB_BUSY;
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0B2C:          // Function成功
                                if (this.m_uPptSFStatus != P_SF_ABSORB_BUSY)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_WaitOffAbsorbSW;
                                    this.m_uPptSFStatus = P_SF_ABSORB_BUSY;
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0B2E:         // Function成功
                                if (this.m_uPptSFStatus != P_SF_EXHAUST_PERMIT)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_WaitPermittedDispense;
                                    if (this.SFExhaustPermitProc())
                                    {
                                        this.m_uPptSFStatus = P_SF_EXHAUST_PERMIT;
                                    }
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0B40:         // Function成功
                                if (this.m_uPptSFStatus != 0x00030000)
                                {
                                    if (this.SFExhaustProc())
                                    {
                                        this.m_uPptSFStatus = 0x00030000;
                                        this.StartAnimation(2);
                                    }
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0B44:            // Function成功
                            case 0x0B48:
                            case 0x0B80:
                                if (this.m_uPptSFStatus != 0x00030010)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_Dispense;
                                    this.m_uPptSFStatus = 0x00030010;
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0B84:          // Function成功
                                if (this.m_uPptSFStatus != 0x00050000)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_Homing;
                                    this.m_uPptSFStatus = 0x00050000;
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0B90:
                                if (this.m_uPptSFStatus != 0x00070000)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_WaitDispenseRest;
                                    this.m_uPptSFStatus = 0x00070000;
                                    this.StartAnimation(3);
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0BA0:
                            case 0x0BB0:
                            case 0x0BB4:
                                if (this.m_uPptSFStatus != P_SF_ABORT)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_DispenseRest;
                                    this.m_uPptSFStatus = P_SF_ABORT;
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0BC0:
                            case 0x0BC4:
                            case 0x0BC8:
                                if (this.m_uPptSFStatus != 0x00000000)
                                {
                                    this.m_strToolStrip1Text = "********";
                                    this.m_uPptSFStatus = 0x00000000;
                                    this.EndAnimation();
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0610:              // Function成功
                                if (this.m_uPptSFStatus != P_SF_MIXING_CMD_WAIT)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_WaitMixingCommand;
                                    if (this.SFMixingProc())
                                    {
                                        this.m_uPptSFStatus = P_SF_MIXING_CMD_WAIT;
                                    }
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0620:            // Function成功
                                if (this.m_uPptSFStatus != P_SF_MIXING_WAIT)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_WaitMixingStart;
                                    this.m_uPptSFStatus = P_SF_MIXING_WAIT;
                                    this.StartAnimation(5);
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0624:
                            case 0x0628:
                            case 0x0630:            // Function成功
                            case 0x0634:            // Function成功
                            case 0x0638:            // Function成功
                            case 0x0640:            // Function成功
                                if (this.m_uPptSFStatus != P_SF_MIXING_BUSY)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_Mixing;
                                    this.m_uPptSFStatus = P_SF_MIXING_BUSY;
                                }
                                uiPptFunc = uiFunc;
                                if (uiFunc == 0x0630)
                                {
                                    EndAnimation();
                                    StartAnimation(3);
                                }
                                else if (uiFunc == 0x0634 ||
                                    uiFunc == 0x0638 ||
                                    uiFunc == 0x0640)
                                {
                                    EndAnimation();
                                }
                                break;
                            default:
                                // PipettyのErrorによる中断
                                if ((uiFunc & 0xff00) == 0x0B00)
                                {
                                    this.m_uPptSFStatus = 0x00000000;
                                }
                                else if ((uiFunc & 0xff00) == 0x0100)
                                {
                                    if (uiPptFunc == uiFunc)
                                    {
                                        this.m_uPptSFStatus = 0x00100000;
                                        this.m_strToolStrip1Text = Resources.ids_EndSFModeByPipetty;
                                        this.m_bSFThreadLoop = false;
                                        this.m_bSFExeThreadLoop = false;
                                        this.m_bPrepareMakeLogFile = true;
                                        this.Invalidate();
                                    }
                                }
                                uiPptFunc = uiFunc;
                                break;
                        }
                        if (this.m_strToolStrip1Text != "")
                        {
                            this.Invalidate();
                            Application.DoEvents();
                        }
                    }
                    if (this.m_bReconnectReq)
                    {
                        this.m_bReconnectRes = true;
                        this.m_bReconnectResLoop = true;
                        while (this.m_bReconnectResLoop)
                        {
                            Application.DoEvents();
                            Thread.Sleep(CLEAR_R_BUFF_TIME3);
                            if (!this.m_bReconnectReq)
                            {
                                this.m_bReconnectResLoop = false;
                            }
                        }
                    }
                    Thread.Sleep(CHECK_THREAD_INTERVAL);
                }
            }
            EndAnimation();
        }

        private void backgroundSMWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(m_strCulture, false);

            if (this.m_dwFunctionMode == 0x00000000)
            {
                this.SuperMultiPhaseCheckThread();
            }
            else if (this.m_dwFunctionMode == 0x00010000)
            {
                this.SingleForwardPhaseCheckThread();
            }
            EndAnimation();
        }
#endregion
    }
}
