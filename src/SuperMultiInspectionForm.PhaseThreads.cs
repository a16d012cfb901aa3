/*
 * Runs the status-polling loops that the form's BackgroundWorker drives while an inspection is
 * active, one loop for SM mode and one for SF mode, chosen by m_dwFunctionMode. Each pass checks
 * the serial port, XON/XOFF state and CTS. It then takes m_SMMutex, writes a 5-byte status request
 * and reads back an 8-byte reply carrying a 16-bit function code. That code drives the matching
 * status field (m_uPptSMStatus or m_uPptSFStatus), which in turn drives the status text, popup
 * form, animation and the SM/SF start, exhaust and mixing procedures. Other code talks to the
 * loops through shared flags: the loop and exe-loop flags, m_bAbortFlag and the
 * m_bReconnectReq/m_bReconnectRes handshake.
 */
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
            // Polls the device in SM mode until m_bSMThreadLoop is cleared, either here on a
            // mode-ending code or a cancelled dialog, or by other code. Each pass reads one status
            // reply and moves m_uPptSMStatus forward. The guards of the form "if status != X" make
            // each transition run once even though the same code comes back on many polls in a
            // row.
            Byte[] writebuff = new Byte[32];
            Byte[] readbuff = new Byte[32];
            Int32 i = 0;
            Boolean bRet = false;
            UInt16 uiFunc = 0x0000;
            // Holds the function code of the previous successful reply. Its start value 0xffff
            // cannot match any 0x01xx code, so the first 0x01xx reply never ends the mode on its
            // own.
            UInt16 uiPptFunc = 0xffff;
            Boolean bCancel = false;

            // The execution and absorb counters and the absorb-wait flag start from zero for each
            // run of this loop. m_nAbsorbExeNum is later compared with the header's nAbsorbNumber
            // when code 0x0A14 arrives.
            this.m_nExeNum = 0;
            this.m_nExeDispNum = 0;
            this.m_nAbsorbExeNum = 0;
            this.m_bAbsorbWait = false;

            // Each pass either sleeps CHECK_THREAD_INTERVAL because the port is not usable, or
            // makes one request/reply exchange and then sleeps the same interval at the bottom.
            while (this.m_bSMThreadLoop)
            {
                bRet = false;
                bCancel = false;
                // CheckSerialPort reports through bCancel when the user gives up on the port. A
                // false result without cancel only means "not ready yet, try again on the next
                // pass".
                bRet = this.CheckSerialPort(ref bCancel);

                if (bCancel)
                {
                    // The cancel path raises m_bPrepareMakeLogFile and stops the exe loop before
                    // returning. The return skips the EndAnimation at the end of this method, but
                    // backgroundSMWorker_DoWork calls EndAnimation after this method returns.
                    this.m_bPrepareMakeLogFile = true;
                    this.m_bDisconnct = true; // Disconnectボタンの押下でスレッド終了させたくない
                    this.m_bSMExeThreadLoop = false;  // 排出関連の待ちを終わらせるため
                    bRet = false;
                    return;
                }

                if (!bRet)
                {
                    // While the port is not usable, the form is asked to repaint only when there
                    // is status text, and messages are pumped so the UI keeps responding while
                    // this thread waits.
                    if (this.m_strToolStrip1Text != "")
                    {
                        this.Invalidate();
                    }
                    Application.DoEvents();
                    Thread.Sleep(CHECK_THREAD_INTERVAL);
                }
                else
                {
                    if(bRet){
                        // A false result from CheckXonXoffStatus skips the CTS check and the
                        // request, so nothing is sent to the device while it has flow control held
                        // off.
                        bRet = this.CheckXonXoffStatus();
                    }
                    // CTSがFALSE(OFF)の間、CTSがTRUE(ON)になるまで待つ
                    if (bRet)
                    {
                        bCancel = false;
                        // Same cancel contract as CheckSerialPort. A plain false means CTS is
                        // still off, and "continue" restarts the pass from the port check rather
                        // than falling through to the request.
                        bRet = this.CheckSerialCts(ref bCancel);
                        if (bCancel)
                        {
                            bRet = false;
                            this.m_bPrepareMakeLogFile = true;
                            this.m_bDisconnct = true; // Disconnectボタンの押下でスレッド終了させたくない
                            this.m_bSMExeThreadLoop = false;  // 排出関連の待ちを終わらせるため
                            return;
                        }
                        if (!bRet)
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
                    if (bRet)
                    {
                        // Builds the 5-byte status request: STX, address 0x02, 0x00, command 0x46,
                        // ETX. After the last write i equals 5, which is the count passed to
                        // Write. The reply is matched by finding 0x46 echoed back at index 3.
                        i = 0;
                        writebuff[i++] = STX;
                        writebuff[i++] = 0x02;  // Address
                        writebuff[i++] = 0x00;  // CmdLenH
                        writebuff[i++] = 0x46;  // 0x46
                        writebuff[i++] = ETX;
                        try
                        {
                            // The mutex covers the write and the whole reply loop, so no other
                            // user of m_SMMutex can send to or read from the port between this
                            // request and its reply. Every path below releases it once, including
                            // the early return in the cancel branch.
                            this.m_SMMutex.WaitOne(); //第2引数が省略されているとき、System.Threading.Timeout.Infiniteとなり、タイムアウトが発生しない
                            try
                            {
                                // Clears leftover received bytes for CLEAR_R_BUFF_TIME3 before
                                // writing, so a stale reply from an earlier exchange is less
                                // likely to be taken as the answer to this request.
                                ClearSerialBuffermsec(ref m_SerialPort, CLEAR_R_BUFF_TIME3);
                                this.m_SerialPort.Write(writebuff, 0, i);
                            }
                            catch (Exception ex)
                            {
                                // Only timeout and I/O errors take the recovery path. Any other
                                // exception type is caught by the same block and skipped over, and
                                // the code goes on to the reply loop.
                                if (ex is TimeoutException || ex is IOException)
                                {
                                    this.m_uPptSMStatus = P_SM_BUSY;
                                    // 0x0AFF is stored as the previous code so that a 0x01xx reply
                                    // right after a write error is not treated as a repeat, and
                                    // the mode does not end on that single reply.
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
                                    // An absorb that was being waited for is counted once here and
                                    // the flag cleared, so a later status code does not count the
                                    // same absorb a second time. The same pattern recurs in the
                                    // 0x0A24, 0x0A34, 0x0A38 and 0x0A90 branches.
                                    if (this.m_bAbsorbWait)
                                    {
                                        this.m_nAbsorbExeNum++;
                                        this.m_bAbsorbWait = false;
                                    }
                                    this.Invalidate();
                                    bRet = false;
                                    // DefaultDesktopOnly shows the box on the default desktop with
                                    // no owner window, since it is raised from this worker thread
                                    // rather than from the form's UI thread.
                                    DialogResult btnRes = MessageBox.Show(Resources.ids_DisconnectPort_r, Resources.ids_AplTitle, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand,
                                                                            MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                                    if (btnRes == DialogResult.Retry)
                                    {
                                        // After a retry the mutex is still held and the code falls
                                        // through to the reply loop. The outcome of ReConnectionBT
                                        // does not change that path, and the next pass checks the
                                        // port again anyway.
                                        if (this.ReConnectionBT(ref m_SerialPort, true))
                                        {
                                        }
                                    }
                                    else
                                    {
                                        // Cancel ends the poll loop. The mutex is released here
                                        // because the normal release further down is skipped by
                                        // the return.
                                        this.m_bDisconnct = true; // Disconnectボタンの押下でスレッド終了させたくない
                                        this.m_bSMThreadLoop = false;
                                        this.m_SMMutex.ReleaseMutex();
                                        return;
                                    }
                                }
                            }

                            // bRet now means "a valid status reply was read". It stays false
                            // unless the loop below finds one, and a false value skips the
                            // dispatch switch for this pass.
                            bRet = false;
                            Int32 nRecvSize = 0;
                            do
                            {
                                // Reads one STX-framed packet of 8 bytes into readbuff, passing
                                // 500 as the wait argument. readbuff is reused across passes, so
                                // the checks below depend on this call having filled the first 8
                                // bytes.
                                GetSerialSTXPacket(ref m_SerialPort, ref readbuff, 8, 500);
                                // A reply counts only if it starts with STX, echoes command 0x46
                                // at index 3 and has ETX at index 7. Anything else is skipped, and
                                // the loop reads again while bytes remain.
                                if (readbuff[0] == STX && readbuff[3] == 0x46 && readbuff[7] == ETX)
                                {
                                    bRet = true;
                                    // The function code is little-endian: byte 4 is the low byte
                                    // and byte 5 the high byte. For example readbuff[4] = 0x20 and
                                    // readbuff[5] = 0x0A give 0x20 + (0x0A << 8) = 0x0A20.
                                    uiFunc = readbuff[4];
                                    uiFunc = (UInt16)(uiFunc + (readbuff[5] << 8));
                                    this.m_uPptFunction = uiFunc;
                                    // Byte 6 is stored as m_nBatLevel only in the listed idle,
                                    // wait and start states. In the busy states the previous level
                                    // is kept.
                                    switch (this.m_uPptSMStatus)
                                    {
                                        case P_SM_IDLE:
                                        case P_SM_START:
                                        case P_SM_ABSORB_WAIT:
                                        case P_SM_EXHAUST_WAIT:
                                        case P_SM_REST_EXHAUST_WAIT:
                                        case P_SM_RE_START:
                                        case P_NOT_SM_MODE:
                                            this.m_nBatLevel = readbuff[6];
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                }
                                else if (readbuff[0] == XOFF)
                                {
                                    // An XOFF byte at the front of the packet sets m_bXoffMode and
                                    // records when it began. bRet stays false, so this pass makes
                                    // no status change and no further reading is done.
                                    this.m_bXoffMode = true;
                                    bRet = false;

                                    // Masking with Int32.MaxValue clears the sign bit, so the
                                    // stored time is never negative after TickCount wraps. For
                                    // example, a TickCount of -5 (0xFFFFFFFB) is stored as
                                    // 0x7FFFFFFB, which is 2147483643.
                                    this.m_nXoffStartTime = System.Environment.TickCount & Int32.MaxValue;
                                    break;
                                }
                                // The loop goes on only while unread bytes remain. This drains
                                // queued replies until a valid one or XOFF is found, and it stops
                                // at once when the port is empty. If the port is closed,
                                // BytesToRead throws InvalidOperationException, which is treated
                                // as no data.
                                nRecvSize = 0;
                                try
                                {
                                    nRecvSize = this.m_SerialPort.BytesToRead;
                                }
                                catch(InvalidOperationException){
                                    nRecvSize = 0;
                                }
                            } while (nRecvSize != 0);
                            try
                            {
                                // ReleaseMutex throws ApplicationException when the calling thread
                                // does not own the mutex. In that case the reply is discarded by
                                // clearing bRet.
                                this.m_SMMutex.ReleaseMutex();
                            }
                            catch (ApplicationException)
                            {
                                bRet = false;
                            }
                        }
                        catch (AbandonedMutexException)
                        {
                            // WaitOne throws AbandonedMutexException when another thread ended
                            // while holding the mutex. This thread still becomes the owner, which
                            // is why it releases the mutex here. The pass is then dropped.
                            this.m_SMMutex.ReleaseMutex();
                            bRet = false;
                        }
                    }
                    // Dispatches on the reply's function code. Nearly every branch stores it in
                    // uiPptFunc at the end, so the next poll can tell a repeated code from a new
                    // one.
                    if (bRet)
                    {
                        switch (uiFunc)
                        {
                            case 0x0A00:        // Function成功
                            case 0x0A10:        // Function成功
                                // 0x0A00 and 0x0A10 start the SM run once. The status moves to
                                // P_SM_START only if SMStartProc succeeds, so a failed start is
                                // tried again on the next poll that returns one of these codes.
                                if (this.m_uPptSMStatus != P_SM_START)
                                {
                                    if (this.SMStartProc())
                                    {
                                        this.m_uPptSMStatus = P_SM_START;
                                        this.StartAnimation(ANIME_ABSORB);
                                    }
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0A14:                   // Function成功
                                // While fewer absorbs have been counted than the header's
                                // nAbsorbNumber and no abort is flagged, the run is started as for
                                // 0x0A00. Otherwise it is restarted once. For example, with
                                // nAbsorbNumber 3 a count of 2 starts the run and a count of 3
                                // calls SMReStartProc.
                                if (m_nAbsorbExeNum < m_SuperMultiData.InspectionHeader.nAbsorbNumber && !m_bAbortFlag) {
                                    if (this.m_uPptSMStatus != P_SM_START)
                                    {
                                        if (this.SMStartProc())
                                        {
                                            this.m_uPptSMStatus = P_SM_START;
                                            this.StartAnimation(ANIME_ABSORB);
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
                                // On entry to absorb-wait, the status text is set and a popup
                                // asking for the absorb is opened, but only if the popup setting
                                // is on. If a popup is already open it is reused with the new
                                // message instead of a second one being created. Repeated polls in
                                // this state only pump messages.
                                if (this.m_uPptSMStatus != P_SM_ABSORB_WAIT)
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
                                    this.m_uPptSMStatus = P_SM_ABSORB_WAIT;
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
                                // Three codes share the absorb-busy state. Any open popup is
                                // closed and disposed, and m_bMessageFlag is cleared so the next
                                // wait state opens a fresh one.
                                if (this.m_uPptSMStatus != P_SM_ABSORB_BUSY)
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
                                    this.m_uPptSMStatus = P_SM_ABSORB_BUSY;
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0A30:              // Function成功
                                // No status guard applies here, so SMExhaustProc runs on every
                                // poll that returns 0x0A30. The status becomes
                                // P_SM_EXHAUST_CMD_WAIT and the exhaust animation starts only when
                                // the call succeeds.
                                if (this.SMExhaustProc())
                                {
                                    this.m_uPptSMStatus = P_SM_EXHAUST_CMD_WAIT;
                                    this.StartAnimation(ANIME_EXHAUST);
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0A34:          // Function成功
                                // Entering exhaust-wait closes any popup and counts a pending
                                // absorb before the status changes, in the same way as the busy
                                // states.
                                if (this.m_uPptSMStatus != P_SM_EXHAUST_WAIT)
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
                                    this.m_uPptSMStatus = P_SM_EXHAUST_WAIT;
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0A38:        // Function成功
                                if (this.m_uPptSMStatus != P_SM_EXHAUST_BUSY)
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
                                    this.m_uPptSMStatus = P_SM_EXHAUST_BUSY;
                                }
                                uiPptFunc = uiFunc;
                                break;
                            // 0x0A40 sets P_SM_START and restarts the absorb animation directly,
                            // without calling SMStartProc.
                            case 0x0A40:    // Function成功
                                if (this.m_uPptSMStatus != P_SM_START)
                                {
                                    this.m_uPptSMStatus = P_SM_START;
                                    this.StartAnimation(ANIME_ABSORB);
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0A90:   // Function成功
                                // Entering the remaining-dispense wait opens or reuses the popup
                                // like absorb-wait, counts a pending absorb and starts the
                                // all-exhaust animation once. Repeated polls in this state only
                                // pump messages.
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
                                    this.StartAnimation(ANIME_ALL_EXHAUST);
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
                                // All three codes show the end-processing text once and hold
                                // P_SM_END_BUSY until a different code arrives.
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
                                    // Any other 0x0Axx code, such as 0x0A50 (0x0A50 & 0xff00 =
                                    // 0x0A00), puts the status back to P_SM_IDLE. This lets the
                                    // matching branch above fire again when its code next appears.
                                    this.m_uPptSMStatus = P_SM_IDLE;
                                }
                                else if ((uiFunc & 0xff00) == 0x0100)
                                {
                                    // A 0x01xx code ends SM mode only when it matches the previous
                                    // successful reply. For example, 0x0105 followed by 0x0105
                                    // ends the mode on the second poll. Ending clears both loop
                                    // flags, requests the log file, sets P_NOT_SM_MODE and stops
                                    // the animation.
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
                                        this.m_uPptSMStatus = P_NOT_SM_MODE;
                                        this.EndAnimation();
                                    }
                                }
                                uiPptFunc = uiFunc;
                                break;
                        }
                        // After a handled reply, a repaint is requested and messages are pumped
                        // whenever there is status text to show.
                        if (this.m_strToolStrip1Text != "")
                        {
                            this.Invalidate();
                            Application.DoEvents();
                        }
                    }
                    // When other code sets m_bReconnectReq, this thread answers through
                    // m_bReconnectRes. It then stays off the port, pumping messages every
                    // CLEAR_R_BUFF_TIME3, until the request flag is cleared.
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
                    // Paces the polling: one request per pass, with CHECK_THREAD_INTERVAL between
                    // the end of one pass and the next port check.
                    Thread.Sleep(CHECK_THREAD_INTERVAL);
                }
            }
            // Reached only when the loop flag is cleared. The early returns above skip this line.
            EndAnimation();
        }
        private void SingleForwardPhaseCheckThread()
        {
            // Polls the device in SF mode until m_bSFThreadLoop is cleared. It uses the same
            // request, mutex and reply handling as the SM loop, with three differences: the
            // receive buffer is not cleared before writing, the SF status codes are used, and XON
            // as well as XOFF is recognised in the reply loop.
            Byte[] writebuff = new Byte[32];
            Byte[] readbuff = new Byte[32];
            Int32 i = 0;
            Boolean bRet = false;
            UInt16 uiFunc = 0x0000;
            UInt16 uiPptFunc = 0xffff;
            Boolean bCancel = false;

            // Only the execution counters are reset. The absorb counter and absorb-wait flag are
            // not used by this loop.
            this.m_nExeNum = 0;
            this.m_nExeDispNum = 0;

            while (this.m_bSFThreadLoop)
            {
                bRet = false;
                bCancel = false;
                // Same port readiness and cancel contract as in the SM loop. Cancel raises the
                // log-file flag and stops the SF exe loop before returning.
                bRet = this.CheckSerialPort(ref bCancel);

                if (bCancel)
                {
                    this.m_bPrepareMakeLogFile = true;
                    this.m_bDisconnct = true; // Disconnectボタンの押下でスレッド終了させたくない
                    this.m_bSFExeThreadLoop = false;  // 排出関連の待ちを終わらせるため
                    bRet = false;
                    return;
                }

                if (!bRet)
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
                    if (bRet)
                    {
                        // As in the SM loop, a false flow-control check skips both the CTS wait
                        // and the request for this pass.
                        bRet = this.CheckXonXoffStatus();
                    }
                    // CTSがFALSE(OFF)の間、CTSがTRUE(ON)になるまで待つ
                    if (bRet)
                    {
                        bCancel = false;
                        // A plain false from CheckSerialCts restarts the pass. Cancel leaves the
                        // method after stopping the SF exe loop.
                        bRet = this.CheckSerialCts(ref bCancel);
                        if (bCancel)
                        {
                            bRet = false;
                            this.m_bPrepareMakeLogFile = true;
                            this.m_bDisconnct = true; // Disconnectボタンの押下でスレッド終了させたくない
                            this.m_bSFExeThreadLoop = false;  // 排出関連の待ちを終わらせるため
                            return;
                        }
                        if (!bRet)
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
                    if (bRet)
                    {
                        // Same 5-byte status request as the SM loop; the reply is again recognised
                        // by command 0x46 echoed back at index 3.
                        i = 0;
                        writebuff[i++] = STX;
                        writebuff[i++] = 0x02;  // Address
                        writebuff[i++] = 0x00;  // CmdLenH
                        writebuff[i++] = 0x46;  // 0x46
                        writebuff[i++] = ETX;
                        try
                        {
                            this.m_SMMutex.WaitOne(); //第2引数が省略されているとき、System.Threading.Timeout.Infiniteとなり、タイムアウトが発生しない
                            try
                            {
                                // Unlike the SM loop, the receive buffer is not cleared first. The
                                // reply loop below still drains queued packets until a valid reply
                                // is found.
                                this.m_SerialPort.Write(writebuff, 0, i);
                            }
                            catch (Exception ex) when (ex is TimeoutException || ex is IOException || ex is InvalidOperationException)
                            {
                                // The exception filter lets only timeout, I/O and
                                // invalid-operation errors into this block; any other exception
                                // type propagates out of the method. Unlike the SM path, uiPptFunc
                                // and any popup are left as they are here.
                                this.m_strToolStrip1Text = Resources.ids_PipettyBusy;
                                this.m_uPptSMStatus = P_SM_BUSY;
                                this.m_bPrepareMakeLogFile = true;
                                DialogResult btnRes = MessageBox.Show(Resources.ids_DisconnectPort_r, Resources.ids_AplTitle, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand,
                                                                        MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                                if (btnRes == DialogResult.Retry)
                                {
                                    // After a retry the mutex is still held and the code falls
                                    // through to the reply loop. The retry outcome is not checked
                                    // here.
                                    this.ReConnectionBT(ref m_SerialPort, true);
                                }
                                else
                                {
                                    // Cancel stops the SF exe loop and releases the mutex before
                                    // returning. The return skips the method's EndAnimation, which
                                    // backgroundSMWorker_DoWork calls afterwards.
                                    this.m_bDisconnct = true; // Disconnectボタンの押下でスレッド終了させたくない
                                    this.m_bSFExeThreadLoop = false;
                                    bRet = false;
                                    this.m_SMMutex.ReleaseMutex();
                                    return;
                                }
                            }

                            bRet = false;
                            Int32 nRecvSize = 0;
                            do
                            {
                                GetSerialSTXPacket(ref m_SerialPort, ref readbuff, 8, 500);
                                if (readbuff[0] == STX && readbuff[3] == 0x46 && readbuff[7] == ETX)
                                {
                                    bRet = true;
                                    uiFunc = readbuff[4];
                                    uiFunc = (UInt16)(uiFunc + (readbuff[5] << 8));
                                    this.m_uPptFunction = uiFunc;
                                    // As in SM mode, the battery byte is stored only in the idle,
                                    // start, wait and not-in-mode states.
                                    switch (this.m_uPptSFStatus)
                                    {
                                        case P_SF_IDLE:
                                        case P_SF_START:
                                        case P_SF_ABSORB_WAIT:
                                        case P_SF_EXHAUST_WAIT:
                                        case P_NOT_SF_MODE:
                                            this.m_nBatLevel = readbuff[6];
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                }
                                else if (readbuff[0] == XOFF)    //1回目のCtsにはない
                                {
                                    //XOFF受信
                                    this.m_bXoffMode = true;
                                    bRet = false;
                                    // Same non-negative tick masking as in the SM loop: for
                                    // example, a TickCount of -5 is stored as 2147483643.
                                    this.m_nXoffStartTime = System.Environment.TickCount & Int32.MaxValue;
                                    break;
                                }
                                else if (readbuff[0] == XON)    //1回目のCtsにはない
                                {
                                    //XON受信
                                    this.m_bXoffMode = false;
                                    // An XON byte clears m_bXoffMode. The pass still makes no
                                    // status change, because no valid reply was read.
                                    bRet = false;
                                    break;
                                }
                                nRecvSize = 0;
                                try
                                {
                                    // Draining continues only while the port reports unread bytes.
                                    // If the port is closed, BytesToRead throws
                                    // InvalidOperationException, which is treated as no data.
                                    nRecvSize = this.m_SerialPort.BytesToRead;
                                }
                                catch (InvalidOperationException)
                                {
                                    nRecvSize = 0;
                                }
                            } while (nRecvSize != 0);
                            try
                            {
                                // Same ownership rule as the SM loop: if the release fails, the
                                // reply is discarded by clearing bRet.
                                this.m_SMMutex.ReleaseMutex();
                            }
                            catch (ApplicationException)
                            {
                                bRet = false;
                            }
                        }
                        catch (AbandonedMutexException)
                        {
                            this.m_SMMutex.ReleaseMutex();
                            bRet = false;
                        }
                    }
                    if (bRet)
                    {
                        // Dispatches on the SF function code. Codes in the 0x0Bxx and 0x06xx
                        // ranges drive the SF status, and uiPptFunc is updated in every branch.
                        switch (uiFunc)
                        {
                            case 0x0B00:                // Function成功
                            case 0x0B10:
                            case 0x0B20:
                                // With m_bAbortFlag set, these codes move the run to P_SF_ABORT
                                // once and call SFAbortProc a single time. Without it, they start
                                // the run once SFStartFunc succeeds.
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
                                    if (this.m_uPptSFStatus != P_SF_START)
                                    {
                                        if (this.SFStartFunc())
                                        {
                                            this.m_uPptSFStatus = P_SF_START;
                                            this.StartAnimation(ANIME_ABSORB);
                                        }
                                    }
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0B21:            // Function成功
                                    // Unlike 0x0B00–0x0B20, no status guard applies here. Without
                                    // an abort, SFStartFunc is called on every poll that returns
                                    // 0x0B21, and each success sets P_SF_ABSORB_CMD_WAIT and
                                    // starts the absorb animation.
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
                                            this.m_uPptSFStatus = P_SF_ABSORB_CMD_WAIT;
                                            this.StartAnimation(ANIME_ABSORB);
                                        }
                                    }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0B24:             // Function成功
                                // Absorb-wait in SF mode changes only the status text and status.
                                // No popup is shown in SF mode.
                                if (this.m_uPptSFStatus != P_SF_ABSORB_WAIT)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_WaitAbsorb;
                                    this.m_uPptSFStatus = P_SF_ABSORB_WAIT;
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
                                // 0x0B2C uses the same P_SF_ABSORB_BUSY state as 0x0B28. When it
                                // follows 0x0B28 the guard is already met, so nothing changes; its
                                // own text is shown only when it arrives from another state.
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
                                    // The text is set on each poll until SFExhaustPermitProc
                                    // succeeds. Only then does the status become
                                    // P_SF_EXHAUST_PERMIT and the call stop repeating.
                                    if (this.SFExhaustPermitProc())
                                    {
                                        this.m_uPptSFStatus = P_SF_EXHAUST_PERMIT;
                                    }
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0B40:         // Function成功
                                if (this.m_uPptSFStatus != P_SF_EXHAUST_WAIT)
                                {
                                    // SFExhaustProc runs on each 0x0B40 poll until it succeeds. A
                                    // success moves the status to P_SF_EXHAUST_WAIT and starts the
                                    // exhaust animation once.
                                    if (this.SFExhaustProc())
                                    {
                                        this.m_uPptSFStatus = P_SF_EXHAUST_WAIT;
                                        this.StartAnimation(ANIME_EXHAUST);
                                    }
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0B44:            // Function成功
                            case 0x0B48:
                            case 0x0B80:
                                if (this.m_uPptSFStatus != P_SF_EXHAUST_BUSY)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_Dispense;
                                    this.m_uPptSFStatus = P_SF_EXHAUST_BUSY;
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0B84:          // Function成功
                                // 0x0B84 sets the homing text and P_SF_HOME once; repeated 0x0B84
                                // polls change nothing.
                                if (this.m_uPptSFStatus != P_SF_HOME)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_Homing;
                                    this.m_uPptSFStatus = P_SF_HOME;
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0B90:
                                // On entry to P_SF_PRE_ABORT the remaining-dispense text is shown
                                // and the all-exhaust animation starts, once per entry.
                                if (this.m_uPptSFStatus != P_SF_PRE_ABORT)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_WaitDispenseRest;
                                    this.m_uPptSFStatus = P_SF_PRE_ABORT;
                                    this.StartAnimation(ANIME_ALL_EXHAUST);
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
                                // Return to idle shows a fixed text of asterisks, sets P_SF_IDLE
                                // and stops the animation, once per entry into idle.
                                if (this.m_uPptSFStatus != P_SF_IDLE)
                                {
                                    this.m_strToolStrip1Text = "********";
                                    this.m_uPptSFStatus = P_SF_IDLE;
                                    this.EndAnimation();
                                }
                                uiPptFunc = uiFunc;
                                break;
                            case 0x0610:              // Function成功
                                // SFMixingProc is retried on each 0x0610 poll until it succeeds.
                                // Only then does the status become P_SF_MIXING_CMD_WAIT.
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
                                // Entering mixing-wait sets the text and starts the mixing
                                // animation once.
                                if (this.m_uPptSFStatus != P_SF_MIXING_WAIT)
                                {
                                    this.m_strToolStrip1Text = Resources.ids_WaitMixingStart;
                                    this.m_uPptSFStatus = P_SF_MIXING_WAIT;
                                    this.StartAnimation(ANIME_MIXING);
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
                                // These animation steps sit outside the status guard, so they run
                                // on every matching poll. A run of 0x0630 replies restarts the
                                // all-exhaust animation each time, while 0x0634, 0x0638 and 0x0640
                                // stop the animation.
                                if (uiFunc == 0x0630)
                                {
                                    EndAnimation();
                                    StartAnimation(ANIME_ALL_EXHAUST);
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
                                    // Any other 0x0Bxx code puts the status back to P_SF_IDLE,
                                    // which lets the guarded branches above fire again.
                                    this.m_uPptSFStatus = P_SF_IDLE;
                                }
                                else if ((uiFunc & 0xff00) == 0x0100)
                                {
                                    // A 0x01xx code ends SF mode only when it equals the previous
                                    // successful reply. Two identical 0x01xx replies in a row set
                                    // P_NOT_SF_MODE, clear both SF loop flags and request the log
                                    // file.
                                    if (uiPptFunc == uiFunc)
                                    {
                                        this.m_uPptSFStatus = P_NOT_SF_MODE;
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
                        // After a handled reply, a repaint is requested and messages are pumped
                        // whenever there is status text.
                        if (this.m_strToolStrip1Text != "")
                        {
                            this.Invalidate();
                            Application.DoEvents();
                        }
                    }
                    // Same reconnect handshake as the SM loop: acknowledge through
                    // m_bReconnectRes, then stay off the port until m_bReconnectReq is cleared.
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
            // Reached only when m_bSFThreadLoop is cleared. The early returns skip it.
            EndAnimation();
        }

        private void backgroundSMWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Resource strings read on this worker thread use its CurrentUICulture, so it is set
            // from m_strCulture for the status text and dialogs to appear in the chosen language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(m_strCulture, false);

            // Only the SM and SF inspection modes start a polling loop. For any other mode value
            // the worker only ends the animation and finishes.
            if (this.m_dwFunctionMode == SM_INSPECTION_MODE)
            {
                this.SuperMultiPhaseCheckThread();
            }
            else if (this.m_dwFunctionMode == SF_INSPECTION_MODE)
            {
                this.SingleForwardPhaseCheckThread();
            }
            // Runs after either loop returns, including through the early return paths that skip
            // the loops' own EndAnimation.
            EndAnimation();
        }
#endregion
    }
}
