/*
 * Runs the command exchanges with a device on m_SerialPort and advances an inspection run through
 * the rows of m_SuperMultiData.InspectionData, using m_nExeNum as the current row. Each command is
 * a frame of STX, a length byte, a zero byte, a command byte, optional little-endian value bytes
 * and ETX. Each frame is written while m_SMMutex is held, and replies are read until one echoes
 * the command byte. On an accepted reply the code updates the palette state in m_nInspect, stamps
 * speed and time on finished rows, and repaints the two grids. Two command families exist, SM and
 * SF, and each expects its own call order. The last three methods check the port's open state,
 * XON/XOFF flow control and the CTS line before traffic is sent.
 */
namespace SuperMultiMode
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    public partial class SuperMultiInspectionForm : Form
    {
        /// <summary>
        /// Sends command 0x11 for the absorb row at m_nExeNum and returns true once the reply is
        /// accepted. On acceptance it closes out an exhaust row just before it, marks the exhaust
        /// rows after it as absorbed, and moves the grid highlight. It returns false when the reply
        /// never arrives, the port fails, or the mutex was abandoned. In those cases m_nExeNum is
        /// left unchanged.
        /// </summary>
        private bool SMAbsorbProc()
        {
            byte[] sbuff = new byte[32];
            byte[] rbuff = new byte[32];
            bool bRet = true;
            ushort nValue = (ushort) this.m_SuperMultiData.InspectionData[this.m_nExeNum].nValue;
            // The row's nAddressX is sent as byte 6 of the frame. Below it is also the number of
            // following rows to mark and to highlight. Only its low byte reaches the device.
            ushort nDispNum = (ushort) this.m_SuperMultiData.InspectionData[this.m_nExeNum].nAddressX;
            int nCounter = 0;
            // Values are sent low byte first. For example, nValue 300 (0x012C) gives bytes 0x2C
            // then 0x01. The length byte 5 equals the count of bytes from the command byte through
            // ETX, which is the same rule the 4- and 3-length frames below follow.
            sbuff[nCounter++] = STX;
            sbuff[nCounter++] = 5;
            sbuff[nCounter++] = 0;
            sbuff[nCounter++] = 0x11;
            sbuff[nCounter++] = (byte) (nValue & 0xff);
            sbuff[nCounter++] = (byte) ((nValue >> 8) & 0xff);
            sbuff[nCounter++] = (byte) (nDispNum & 0xff);
            sbuff[nCounter++] = ETX;
            try
            {
                // Every command in this file takes the same mutex, so only one exchange owns the
                // port at a time.
                this.m_SMMutex.WaitOne();
                try
                {
                    // Stale input is discarded before writing, so the reply check below does not
                    // match an answer left over from an earlier command.
                    this.ClearSerialBuffermsec(ref this.m_SerialPort, CLEAR_R_BUFF_TIME3);
                    this.m_SerialPort.Write(sbuff, 0, nCounter);
                    // Replies that do not match are skipped as long as more input is waiting. The
                    // loop fails only once nothing is left to read. The reply is judged only by
                    // its bytes; the return value of GetSerialSTXPacket is not used here.
                    while (true)
                    {
                        this.GetSerialSTXPacket(ref this.m_SerialPort, ref rbuff, 6, 500);
                        // The six-byte reply must start with STX, echo command 0x11 at byte 3,
                        // carry ACK at byte 4 and end with ETX.
                        if (((rbuff[0] == STX) && (rbuff[3] == 0x11)) && ((rbuff[4] == ACK) && (rbuff[5] == ETX)))
                        {
                            int i;
                            // An exhaust row that directly precedes this absorb is now complete.
                            // Its palette cell becomes EXE_END, and it records the selected speed
                            // and the current time.
                            if ((this.m_nExeNum > 0) && (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == MODE_EXHAUST))
                            {
                                int nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressX;
                                int nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressY;
                                if (this.CheckPaletteAddress(nAddressX, nAddressY))
                                {
                                    this.m_nInspect[nAddressX, nAddressY] = EXE_END;
                                }
                                this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nSpeed = this.m_nPipettySpeedSel;
                                this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].strTime = this.GetCurrentTime();
                            }
                            // Marks up to nDispNum data rows after the current one as
                            // EXE_ABSORBED. Marking stops early at the first row that is not an
                            // exhaust row or has an invalid palette address. For example, with
                            // m_nExeNum 4 and nDispNum 3, rows 5, 6 and 7 are checked.
                            int rowIndex = this.m_nExeNum + 1;
                            for (i = 0; i < nDispNum; i++)
                            {
                                if (this.m_SuperMultiData.InspectionData[rowIndex + i].nMode != MODE_EXHAUST)
                                {
                                    break;
                                }
                                int nAddressX = this.m_SuperMultiData.InspectionData[rowIndex + i].nAddressX;
                                int nAddressY = this.m_SuperMultiData.InspectionData[rowIndex + i].nAddressY;
                                if (!this.CheckPaletteAddress(nAddressX, nAddressY))
                                {
                                    break;
                                }
                                this.m_nInspect[nAddressX, nAddressY] = EXE_ABSORBED;
                            }
                            // Restores the default colour of the highlight range [m_nAbsorbStart,
                            // m_nAbsorbEnd) left by the previous absorb. This is skipped on the
                            // first row and while either bound is still negative.
                            if ((this.m_nExeNum > 0) && ((this.m_nAbsorbStart >= 0) && (this.m_nAbsorbEnd >= 0)))
                            {
                                for (i = this.m_nAbsorbStart; i < this.m_nAbsorbEnd; i++)
                                {
                                    DataGridViewRow row = this.dataGridViewRegist.Rows[i];
                                    row.DefaultCellStyle.BackColor = this.m_defaultCellStyle.BackColor;
                                }
                            }
                            // The highlight uses the display index m_nExeDispNum, not the data
                            // index. For example, m_nExeDispNum 3 with nDispNum 4 colours grid
                            // rows 3 to 6 and stores start 3 and end 7, so the next absorb can
                            // clear them.
                            rowIndex = this.m_nExeDispNum;
                            this.m_nAbsorbStart = rowIndex;
                            this.m_nAbsorbEnd = this.m_nAbsorbStart + nDispNum;
                            for (i = 0; i < nDispNum; i++)
                            {
                                DataGridViewRow row = this.dataGridViewRegist.Rows[rowIndex + i];
                                row.DefaultCellStyle.BackColor = this.m_absorbeCellStyle.BackColor;
                            }
                            // The display index advances by one and not by nDispNum. The data row
                            // index also moves past this absorb row.
                            this.m_nExeDispNum++;
                            this.dGV96PatInspect.Invalidate();
                            this.dataGridViewRegist.Invalidate();
                            this.m_nExeNum++;
                            // Consumed by SMExhaustProc, which then counts this absorb in
                            // m_nAbsorbExeNum.
                            this.m_bAbsorbWait = true;
                            break;
                        }
                        // Reading BytesToRead on a closed port raises InvalidOperationException,
                        // which is treated as having nothing pending.
                        int bytesToRead = 0;
                        try
                        {
                            bytesToRead = this.m_SerialPort.BytesToRead;
                        }
                        catch (InvalidOperationException)
                        {
                            bytesToRead = 0;
                        }
                        if (0 == bytesToRead)
                        {
                            this.m_uPptSMStatus = P_SM_INVALID;
                            bRet = false;
                            break;
                        }
                    }
                }
                catch (Exception ex) when (ex is TimeoutException || ex is IOException || ex is InvalidOperationException)
                {
                    // A timeout, I/O error or closed port during the exchange marks the device
                    // state invalid and fails the call. The mutex is still released just below.
                    this.m_uPptSMStatus = P_SM_INVALID;
                    bRet = false;
                }
                this.m_SMMutex.ReleaseMutex();
            }
            catch (AbandonedMutexException)
            {
                // When WaitOne throws AbandonedMutexException, the calling thread still receives
                // ownership, so it must release the mutex. In that case no command has been sent.
                this.m_SMMutex.ReleaseMutex();
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Sends command 0x17 with nValue and reports whether the device answers with ACK. Unlike
        /// the other commands, it reads only one reply and does not change m_uPptSMStatus. Any
        /// caught exception, or an abandoned mutex, leaves the result false.
        /// </summary>
        private bool CheckMultiAbsorbValue(int nValue)
        {
            byte[] sbuff = new byte[32];
            byte[] rbuff = new byte[32];
            bool bRet = false;
            int nCounter = 0;
            sbuff[nCounter++] = STX;
            sbuff[nCounter++] = 4;
            sbuff[nCounter++] = 0;
            sbuff[nCounter++] = 0x17;
            sbuff[nCounter++] = (byte) (nValue & 0xff);
            sbuff[nCounter++] = (byte) ((nValue >> 8) & 0xff);
            sbuff[nCounter++] = ETX;
            try
            {
                this.m_SMMutex.WaitOne();
                try
                {
                    this.ClearSerialBuffermsec(ref this.m_SerialPort, CLEAR_R_BUFF_TIME3);
                    this.m_SerialPort.Write(sbuff, 0, nCounter);
                    // The result is true only if a six-byte packet arrives, byte 3 echoes 0x17 and
                    // byte 4 is ACK. The exceptions below are swallowed, so any failure simply
                    // leaves bRet false.
                    if (this.GetSerialSTXPacket(ref this.m_SerialPort, ref rbuff, 6, 500) && (rbuff[3] == 0x17) && (rbuff[4] == ACK))
                    {
                        bRet = true;
                    }
                }
                catch (TimeoutException)
                {
                }
                catch (InvalidOperationException)
                {
                }
                catch (IOException)
                {
                }
                this.m_SMMutex.ReleaseMutex();
            }
            catch (AbandonedMutexException)
            {
                this.m_SMMutex.ReleaseMutex();
            }
            return bRet;
        }

        /// <summary>
        /// Sends command 0x12 for the exhaust row at m_nExeNum. On ACK it marks that row's cell
        /// EXE_EXHAUST, closes out the previous row, and advances m_nExeNum. It returns true only
        /// on that ACK. A current row that is not an exhaust row sends nothing, sets the state
        /// invalid and returns false.
        /// </summary>
        private bool SMExhaustProc()
        {
            byte[] sbuff = new byte[32];
            byte[] rbuff = new byte[32];
            bool bRet = false;
            // Any message form still open is closed and disposed first, and the flag is cleared so
            // that a later call does not close it again.
            if (this.m_bMessageFlag)
            {
                this.m_MessageFrm.m_strMessage = "";
                this.m_MessageFrm.Close();
                this.m_MessageFrm.Dispose();
                this.m_bMessageFlag = false;
            }
            if (this.m_SuperMultiData.InspectionData[this.m_nExeNum].nMode == MODE_EXHAUST)
            {
                this.m_strToolStrip1Text = Properties.Resources.ids_WaitDispenseCommand;
                ushort nValue = (ushort) this.m_SuperMultiData.InspectionData[this.m_nExeNum].nValue;
                ushort nDispNo;
                // The number sent already includes the increment of m_nExeDispNum that is made
                // after ACK when exhausts follow one another. For example, with m_nStartOffs 0,
                // m_nExeDispNum 2 and an exhaust before this row, the code sends 3, and
                // m_nExeDispNum becomes 3 after the reply.
                if ((this.m_nExeNum > 0) && (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == MODE_EXHAUST))
                {
                    nDispNo = (ushort) ((this.m_nStartOffs + this.m_nExeDispNum) + 1);
                }
                else
                {
                    nDispNo = (ushort) (this.m_nStartOffs + this.m_nExeDispNum);
                }
                int nCounter = 0;
                sbuff[nCounter++] = STX;
                sbuff[nCounter++] = 5;
                sbuff[nCounter++] = 0;
                sbuff[nCounter++] = 0x12;
                sbuff[nCounter++] = (byte) (nValue & 0xff);
                sbuff[nCounter++] = (byte) ((nValue >> 8) & 0xff);
                sbuff[nCounter++] = (byte) (nDispNo & 0xff);
                sbuff[nCounter++] = ETX;
                try
                {
                    this.m_SMMutex.WaitOne();
                    try
                    {
                        this.ClearSerialBuffermsec(ref this.m_SerialPort, CLEAR_R_BUFF_TIME3);
                        this.m_SerialPort.Write(sbuff, 0, nCounter);
                        while (true)
                        {
                            // Mismatched replies are skipped while input remains. When input runs
                            // out, the loop leaves with the state invalid and with bRet still at
                            // its initial false.
                            this.GetSerialSTXPacket(ref this.m_SerialPort, ref rbuff, 6, 500);
                            if (((rbuff[0] == STX) && (rbuff[3] == 0x12)) && ((rbuff[4] == ACK) && (rbuff[5] == ETX)))
                            {
                                // The current row's cell becomes EXE_EXHAUST even when the
                                // previous row is handled below.
                                int nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum].nAddressX;
                                int nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum].nAddressY;
                                if (this.CheckPaletteAddress(nAddressX, nAddressY))
                                {
                                    this.m_nInspect[nAddressX, nAddressY] = EXE_EXHAUST;
                                }
                                // A previous exhaust row is finished (EXE_END plus speed and
                                // time). A previous absorb row only gets speed and time, because
                                // its cells were already set by SMAbsorbProc.
                                if (this.m_nExeNum > 0)
                                {
                                    if (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == MODE_EXHAUST)
                                    {
                                        nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressX;
                                        nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressY;
                                        if (this.CheckPaletteAddress(nAddressX, nAddressY))
                                        {
                                            this.m_nInspect[nAddressX, nAddressY] = EXE_END;
                                        }
                                        this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nSpeed = this.m_nPipettySpeedSel;
                                        this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].strTime = this.GetCurrentTime();
                                    }
                                    if (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == MODE_ABSORB)
                                    {
                                        this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nSpeed = this.m_nPipettySpeedSel;
                                        this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].strTime = this.GetCurrentTime();
                                        this.dGV96PatInspect.Invalidate();
                                    }
                                }
                                this.dGV96PatInspect.Invalidate();
                                // The display index moves only between consecutive exhausts. After
                                // an absorb, SMAbsorbProc has already advanced it.
                                if ((this.m_nExeNum > 0) && (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == MODE_EXHAUST))
                                {
                                    this.m_nExeDispNum++;
                                }
                                this.dataGridViewRegist.Invalidate();
                                this.m_nExeNum++;
                                bRet = true;
                                break;
                            }
                            int bytesToRead = 0;
                            try
                            {
                                bytesToRead = this.m_SerialPort.BytesToRead;
                            }
                            catch (InvalidOperationException)
                            {
                                bytesToRead = 0;
                            }
                            if (0 == bytesToRead)
                            {
                                this.m_uPptSMStatus = P_SM_INVALID;
                                break;
                            }
                        }
                    }
                    catch (Exception ex) when (ex is TimeoutException || ex is IOException || ex is InvalidOperationException)
                    {
                        this.m_uPptSMStatus = P_SM_INVALID;
                    }
                    this.m_SMMutex.ReleaseMutex();
                }
                catch (AbandonedMutexException)
                {
                    this.m_SMMutex.ReleaseMutex();
                    this.m_uPptSMStatus = P_SM_INVALID;
                }
            }
            else
            {
                // Reaching this branch means the call order was broken, because an exhaust command
                // was requested for a row that is not an exhaust row.
                this.m_uPptSMStatus = P_SM_INVALID;
            }
            // Runs on every path, including failure. A pending absorb is counted once, and the
            // flag is cleared.
            if (this.m_bAbsorbWait)
            {
                this.m_nAbsorbExeNum++;
                this.m_bAbsorbWait = false;
            }
            return bRet;
        }

        /// <summary>
        /// Begins an SM step for the row at m_nExeNum. For an absorb row it sends the command
        /// through SMAbsorbProc and returns that result. For an exhaust row or any other mode, it
        /// only sets the status text and returns true.
        /// </summary>
        private bool SMStartProc()
        {
            bool bRet = true;
            if (this.m_bMessageFlag)
            {
                this.m_MessageFrm.m_strMessage = "";
                this.m_MessageFrm.Close();
                this.m_MessageFrm.Dispose();
                this.m_bMessageFlag = false;
            }
            // For an exhaust row nothing is sent here. The exhaust command comes later through
            // SMExhaustProc.
            if (this.m_SuperMultiData.InspectionData[this.m_nExeNum].nMode == MODE_EXHAUST)
            {
                this.m_strToolStrip1Text = Properties.Resources.ids_WaitAbsorbValue;
                return bRet;
            }
            if (this.m_SuperMultiData.InspectionData[this.m_nExeNum].nMode == MODE_ABSORB)
            {
                this.m_strToolStrip1Text = Properties.Resources.ids_WaitAbsorbValue;
                bRet = this.SMAbsorbProc();
                return bRet;
            }
            this.m_strToolStrip1Text = Properties.Resources.ids_WaitAbsorbValue;
            return bRet;
        }

        /// <summary>
        /// Continues an SM run after a step. When the abort flag is set, or the current row is not
        /// an absorb row, it finishes the run. Otherwise it sends the next absorb. Finishing closes
        /// out a trailing exhaust row, clears both SM loop flags and requests the log file.
        /// </summary>
        private bool SMReStartProc()
        {
            bool bRet = true;
            if (this.m_bMessageFlag)
            {
                this.m_MessageFrm.m_strMessage = "";
                this.m_MessageFrm.Close();
                this.m_MessageFrm.Dispose();
                this.m_bMessageFlag = false;
            }
            // Abort path. The run is stopped and the log requested only when at least one row has
            // executed. The abort flag is cleared in either case, and the call returns true.
            if (this.m_bAbortFlag)
            {
                this.m_strToolStrip1Text = Properties.Resources.ids_Finish_Start;
                if (0 != this.m_nExeNum)
                {
                    if (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == MODE_EXHAUST)
                    {
                        int nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressX;
                        int nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressY;
                        if (this.CheckPaletteAddress(nAddressX, nAddressY))
                        {
                            this.m_nInspect[nAddressX, nAddressY] = EXE_END;
                        }
                        this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nSpeed = this.m_nPipettySpeedSel;
                        this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].strTime = this.GetCurrentTime();
                        this.dGV96PatInspect.Invalidate();
                    }
                    // Clearing these flags is what ends the SM loops, since nothing else in this
                    // file ends them. m_bPrepareMakeLogFile asks for the log file to be written.
                    this.m_bSMThreadLoop = false;
                    this.m_bSMExeThreadLoop = false;
                    this.m_bPrepareMakeLogFile = true;
                    this.dataGridViewRegist.Invalidate();
                }
                this.m_bAbortFlag = false;
                return bRet;
            }
            // The abort check comes first, so an abort always wins even if the next row is an
            // absorb.
            if (this.m_SuperMultiData.InspectionData[this.m_nExeNum].nMode == MODE_ABSORB)
            {
                this.m_strToolStrip1Text = Properties.Resources.ids_WaitAbsorbValue2;
                bRet = this.SMAbsorbProc();
                return bRet;
            }
            // Any other mode ends the run the same way as an abort, except that m_bAbortFlag is
            // left untouched and the list grid is always repainted.
            this.m_strToolStrip1Text = Properties.Resources.ids_Finish_Start;
            if (0 != this.m_nExeNum)
            {
                if (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == MODE_EXHAUST)
                {
                    int nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressX;
                    int nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressY;
                    if (this.CheckPaletteAddress(nAddressX, nAddressY))
                    {
                        this.m_nInspect[nAddressX, nAddressY] = EXE_END;
                    }
                    this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nSpeed = this.m_nPipettySpeedSel;
                    this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].strTime = this.GetCurrentTime();
                    this.dGV96PatInspect.Invalidate();
                }
                this.m_bSMThreadLoop = false;
                this.m_bSMExeThreadLoop = false;
                this.m_bPrepareMakeLogFile = true;
            }
            this.dataGridViewRegist.Invalidate();
            return bRet;
        }

        /// <summary>
        /// Performs the SF absorb step for the row at m_nExeNum. It sends command 0x21 with the
        /// value and the low byte of m_nSFIdCount, and handles three replies: ACK, status 0x16 and
        /// NACK. Both failure replies skip two rows. This may finish the run, and the call then
        /// returns true.
        /// </summary>
        private bool SFStartFunc()
        {
            byte[] sbuff = new byte[32];
            byte[] rbuff = new byte[32];
            bool bRet = true;
            // For an exhaust row nothing is sent. The permit command follows through
            // SFExhaustPermitProc.
            if (this.m_SuperMultiData.InspectionData[this.m_nExeNum].nMode == MODE_EXHAUST)
            {
                this.m_strToolStrip1Text = Properties.Resources.ids_WaitAbsorbValue;
                return bRet;
            }
            if (this.m_SuperMultiData.InspectionData[this.m_nExeNum].nMode != MODE_ABSORB)
            {
                // When every registered row has run, the SF loops stop and a trailing exhaust row
                // is closed out. The mode of InspectionData[m_nExeNum] is read before this count
                // check, so the array must hold an entry at index nRegistNumber. m_nExeNum - 1 is
                // read here, which needs at least one executed row.
                if (this.m_nExeNum >= this.m_SuperMultiData.InspectionHeader.nRegistNumber)
                {
                    this.m_strToolStrip1Text = Properties.Resources.ids_Finish_Start;
                    this.m_bSFThreadLoop = false;
                    this.m_bSFExeThreadLoop = false;
                    if (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == MODE_EXHAUST)
                    {
                        int nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressX;
                        int nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressY;
                        if (this.CheckPaletteAddress(nAddressX, nAddressY))
                        {
                            this.m_nInspect[nAddressX, nAddressY] = EXE_END;
                        }
                        this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nSpeed = this.m_nPipettySpeedSel;
                        this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].strTime = this.GetCurrentTime();
                    }
                    this.dGV96PatInspect.Invalidate();
                    this.dataGridViewRegist.Invalidate();
                    Application.DoEvents();
                    this.m_bPrepareMakeLogFile = true;
                }
                return bRet;
            }
            this.m_strToolStrip1Text = Properties.Resources.ids_WaitAbsorbValue;
            ushort nValue = (ushort) this.m_SuperMultiData.InspectionData[this.m_nExeNum].nValue;
            int nCounter = 0;
            sbuff[nCounter++] = STX;
            sbuff[nCounter++] = 5;
            sbuff[nCounter++] = 0;
            sbuff[nCounter++] = 0x21;
            sbuff[nCounter++] = (byte) (nValue & 0xff);
            sbuff[nCounter++] = (byte) ((nValue >> 8) & 0xff);
            // Only the low byte of the id is sent. The replies are compared with that same low
            // byte, so the id wraps consistently, for example 256 matches as 0.
            sbuff[nCounter++] = (byte) (this.m_nSFIdCount & 0xff);
            sbuff[nCounter++] = ETX;
            try
            {
                this.m_SMMutex.WaitOne();
                try
                {
                    this.ClearSerialBuffermsec(ref this.m_SerialPort, CLEAR_R_BUFF_TIME3);
                    this.m_SerialPort.Write(sbuff, 0, nCounter);
                    while (true)
                    {
                        // SF replies are seven bytes long, with the id echo at byte 4 and the
                        // status at byte 5.
                        this.GetSerialSTXPacket(ref this.m_SerialPort, ref rbuff, 7, 500);
                        // The ACK case checks only the command echo and the status. Unlike the two
                        // failure cases, it does not compare byte 4 with the id.
                        if ((((rbuff[0] == STX) && (rbuff[3] == 0x21)) && (rbuff[5] == ACK)) && (rbuff[6] == ETX))
                        {
                            int nAddressX;
                            int nAddressY;
                            if ((this.m_nExeNum > 0) && (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == MODE_EXHAUST))
                            {
                                nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressX;
                                nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressY;
                                if (this.CheckPaletteAddress(nAddressX, nAddressY))
                                {
                                    this.m_nInspect[nAddressX, nAddressY] = EXE_END;
                                }
                                this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nSpeed = this.m_nPipettySpeedSel;
                                this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].strTime = this.GetCurrentTime();
                            }
                            // The current absorb cell is marked only when a palette is selected.
                            // Both indexes then advance by one.
                            if ((this.m_nPaletteSel != PALETTE_NONE) && (this.m_SuperMultiData.InspectionData[this.m_nExeNum].nMode == MODE_ABSORB))
                            {
                                nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum].nAddressX;
                                nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum].nAddressY;
                                if (this.CheckPaletteAddress(nAddressX, nAddressY))
                                {
                                    this.m_nInspect[nAddressX, nAddressY] = EXE_ABSORBED;
                                }
                            }
                            this.dGV96PatInspect.Invalidate();
                            this.m_nExeDispNum++;
                            this.m_nExeNum++;
                            this.dataGridViewRegist.Invalidate();
                            Application.DoEvents();
                            break;
                        }
                        // Status 0x16 with the matching id shows the failure message. It then
                        // marks the current row and the one after it as MODE_SKIP, time-stamped.
                        // m_nExeDispNum advances by one and m_nExeNum by two.
                        if ((((rbuff[0] == STX) && (rbuff[3] == 0x21)) && ((rbuff[4] == ((byte) (this.m_nSFIdCount & 0xff))) && (rbuff[5] == 0x16))) && (rbuff[6] == ETX))
                        {
                            if ((this.m_nExeNum > 0) && (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == MODE_EXHAUST))
                            {
                                int nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressX;
                                int nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressY;
                                if (this.CheckPaletteAddress(nAddressX, nAddressY))
                                {
                                    this.m_nInspect[nAddressX, nAddressY] = EXE_END;
                                }
                                this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nSpeed = this.m_nPipettySpeedSel;
                                this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].strTime = this.GetCurrentTime();
                            }
                            MessageBox.Show(Properties.Resources.ids_FailAbsorbValue, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            bRet = false;
                            this.m_nExeDispNum++;
                            this.m_SuperMultiData.InspectionData[this.m_nExeNum].strTime = this.GetCurrentTime();
                            // The post-increment skips two rows. For example, m_nExeNum 4 marks
                            // rows 4 and 5 and ends at 6. If nRegistNumber is 6, the run finishes,
                            // and bRet turns back to true.
                            this.m_SuperMultiData.InspectionData[this.m_nExeNum++].nMode = MODE_SKIP;
                            this.m_SuperMultiData.InspectionData[this.m_nExeNum].strTime = this.GetCurrentTime();
                            this.m_SuperMultiData.InspectionData[this.m_nExeNum++].nMode = MODE_SKIP;
                            if (this.m_nExeNum >= this.m_SuperMultiData.InspectionHeader.nRegistNumber)
                            {
                                this.m_strToolStrip1Text = Properties.Resources.ids_Finish_Start;
                                this.m_bSFThreadLoop = false;
                                this.m_bSFExeThreadLoop = false;
                                this.dGV96PatInspect.Invalidate();
                                this.dataGridViewRegist.Invalidate();
                                Application.DoEvents();
                                this.m_bPrepareMakeLogFile = true;
                                bRet = true;
                            }
                            this.dGV96PatInspect.Invalidate();
                            this.dataGridViewRegist.Invalidate();
                            Application.DoEvents();
                            break;
                        }
                        // NACK with the matching id is handled exactly like status 0x16, only with
                        // a different message.
                        if ((((rbuff[0] == STX) && (rbuff[3] == 0x21)) && ((rbuff[4] == ((byte) (this.m_nSFIdCount & 0xff))) && (rbuff[5] == NACK))) && (rbuff[6] == ETX))
                        {
                            if ((this.m_nExeNum > 0) && (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == MODE_EXHAUST))
                            {
                                int nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressX;
                                int nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressY;
                                if (this.CheckPaletteAddress(nAddressX, nAddressY))
                                {
                                    this.m_nInspect[nAddressX, nAddressY] = EXE_END;
                                }
                                this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nSpeed = this.m_nPipettySpeedSel;
                                this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].strTime = this.GetCurrentTime();
                            }
                            MessageBox.Show(Properties.Resources.ids_InvalidDispenseValue, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            bRet = false;
                            this.m_nExeDispNum++;
                            this.m_SuperMultiData.InspectionData[this.m_nExeNum].strTime = this.GetCurrentTime();
                            this.m_SuperMultiData.InspectionData[this.m_nExeNum++].nMode = MODE_SKIP;
                            this.m_SuperMultiData.InspectionData[this.m_nExeNum].strTime = this.GetCurrentTime();
                            this.m_SuperMultiData.InspectionData[this.m_nExeNum++].nMode = MODE_SKIP;
                            if (this.m_nExeNum >= this.m_SuperMultiData.InspectionHeader.nRegistNumber)
                            {
                                this.m_strToolStrip1Text = Properties.Resources.ids_Finish_Start;
                                this.m_bSFThreadLoop = false;
                                this.m_bSFExeThreadLoop = false;
                                this.dGV96PatInspect.Invalidate();
                                this.dataGridViewRegist.Invalidate();
                                Application.DoEvents();
                                this.m_bPrepareMakeLogFile = true;
                                bRet = true;
                            }
                            this.dGV96PatInspect.Invalidate();
                            this.dataGridViewRegist.Invalidate();
                            Application.DoEvents();
                            break;
                        }
                        // Any other reply is skipped while more input is waiting. When no input is
                        // left, the call fails with the state invalid.
                        int bytesToRead = 0;
                        try
                        {
                            bytesToRead = this.m_SerialPort.BytesToRead;
                        }
                        catch (InvalidOperationException)
                        {
                            bytesToRead = 0;
                        }
                        if (0 == bytesToRead)
                        {
                            this.m_uPptSMStatus = P_SM_INVALID;
                            bRet = false;
                            break;
                        }
                    }
                }
                catch (Exception ex) when (ex is TimeoutException || ex is IOException || ex is InvalidOperationException)
                {
                    this.m_uPptSMStatus = P_SM_INVALID;
                    bRet = false;
                }
                this.m_SMMutex.ReleaseMutex();
            }
            catch (AbandonedMutexException)
            {
                this.m_SMMutex.ReleaseMutex();
                this.m_uPptSMStatus = P_SM_INVALID;
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Sends command 0x22 with the same id used by the preceding 0x21. The id is advanced only
        /// on a matching ACK, so each absorb and its exhaust permit share one id. On ACK the
        /// current cell becomes EXE_EXHAUST, the previous row is closed out, and m_nExeNum
        /// advances, while m_nExeDispNum and the list grid are left alone.
        /// </summary>
        private bool SFExhaustPermitProc()
        {
            byte[] sbuff = new byte[32];
            byte[] rbuff = new byte[32];
            bool bRet = true;
            int nCounter = 0;
            sbuff[nCounter++] = STX;
            sbuff[nCounter++] = 3;
            sbuff[nCounter++] = 0;
            sbuff[nCounter++] = 0x22;
            sbuff[nCounter++] = (byte) (this.m_nSFIdCount & 0xff);
            sbuff[nCounter++] = ETX;
            try
            {
                this.m_SMMutex.WaitOne();
                try
                {
                    this.ClearSerialBuffermsec(ref this.m_SerialPort, CLEAR_R_BUFF_TIME3);
                    this.m_SerialPort.Write(sbuff, 0, nCounter);
                    while (true)
                    {
                        this.GetSerialSTXPacket(ref this.m_SerialPort, ref rbuff, 7, 500);
                        // Acceptance requires the echoed command 0x22, the id echo at byte 4, ACK
                        // at byte 5 and ETX at byte 6.
                        if ((((rbuff[0] == STX) && (rbuff[3] == 0x22)) && ((rbuff[4] == ((byte) (this.m_nSFIdCount & 0xff))) && (rbuff[5] == ACK))) && (rbuff[6] == ETX))
                        {
                            // Advancing here makes the next 0x21 use a new id. After 255 the low
                            // byte goes back to 0.
                            this.m_nSFIdCount++;
                            bRet = true;
                            int nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum].nAddressX;
                            int nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum].nAddressY;
                            if (this.CheckPaletteAddress(nAddressX, nAddressY))
                            {
                                this.m_nInspect[nAddressX, nAddressY] = EXE_EXHAUST;
                            }
                            if (this.m_nExeNum > 0)
                            {
                                if (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == MODE_EXHAUST)
                                {
                                    nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressX;
                                    nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressY;
                                    if (this.CheckPaletteAddress(nAddressX, nAddressY))
                                    {
                                        this.m_nInspect[nAddressX, nAddressY] = EXE_END;
                                    }
                                    this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nSpeed = this.m_nPipettySpeedSel;
                                    this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].strTime = this.GetCurrentTime();
                                }
                                // A previous absorb row only receives speed and time, because its
                                // cell state was set by SFStartFunc.
                                if (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == MODE_ABSORB)
                                {
                                    this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nSpeed = this.m_nPipettySpeedSel;
                                    this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].strTime = this.GetCurrentTime();
                                }
                            }
                            this.dGV96PatInspect.Invalidate();
                            this.m_nExeNum++;
                            break;
                        }
                        int bytesToRead = 0;
                        try
                        {
                            bytesToRead = this.m_SerialPort.BytesToRead;
                        }
                        catch (InvalidOperationException)
                        {
                            bytesToRead = 0;
                        }
                        if (0 == bytesToRead)
                        {
                            this.m_uPptSMStatus = P_SM_INVALID;
                            bRet = false;
                            break;
                        }
                    }
                }
                catch (Exception ex) when (ex is TimeoutException || ex is IOException || ex is InvalidOperationException)
                {
                    this.m_uPptSMStatus = P_SM_INVALID;
                    bRet = false;
                }
                this.m_SMMutex.ReleaseMutex();
            }
            catch (AbandonedMutexException)
            {
                this.m_SMMutex.ReleaseMutex();
                this.m_uPptSMStatus = P_SM_INVALID;
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Only sets the status text while waiting for the exhaust. Both branches set the same
        /// text, and the method always returns true without any serial traffic.
        /// </summary>
        private bool SFExhaustProc()
        {
            bool bRet = true;
            if (this.m_SuperMultiData.InspectionData[this.m_nExeNum].nMode == MODE_EXHAUST)
            {
                this.m_strToolStrip1Text = Properties.Resources.ids_WaitDispense;
            }
            else
            {
                this.m_strToolStrip1Text = Properties.Resources.ids_WaitDispense;
            }
            return bRet;
        }

        /// <summary>
        /// Sends command 0x23 with the mixing value of the previous row, or 0 when there is no
        /// previous row or its value is not positive. It returns true on ACK. A 0x16 status resends
        /// the same frame with the value bytes zeroed and keeps reading.
        /// </summary>
        private bool SFMixingProc()
        {
            byte[] sbuff = new byte[32];
            byte[] rbuff = new byte[32];
            ushort nValue = 0;
            bool bRet = true;
            // For example, a previous row with nMixingVal 120 sends bytes 0x78 and 0x00, while a
            // first row always sends zero.
            if ((this.m_nExeNum > 0) && (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMixingVal > 0))
            {
                nValue = (ushort) this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMixingVal;
            }
            int nCounter = 0;
            sbuff[nCounter++] = STX;
            sbuff[nCounter++] = 4;
            sbuff[nCounter++] = 0;
            sbuff[nCounter++] = 0x23;
            sbuff[nCounter++] = (byte) (nValue & 0xff);
            sbuff[nCounter++] = (byte) ((nValue >> 8) & 0xff);
            sbuff[nCounter++] = ETX;
            try
            {
                this.m_SMMutex.WaitOne();
                try
                {
                    this.ClearSerialBuffermsec(ref this.m_SerialPort, CLEAR_R_BUFF_TIME3);
                    this.m_SerialPort.Write(sbuff, 0, nCounter);
                    while (true)
                    {
                        this.GetSerialSTXPacket(ref this.m_SerialPort, ref rbuff, 6, 500);
                        if (((rbuff[0] == STX) && (rbuff[3] == 0x23)) && ((rbuff[4] == ACK) && (rbuff[5] == ETX)))
                        {
                            bRet = true;
                            break;
                        }
                        // After the message is shown, the value bytes at positions 4 and 5 are
                        // zeroed and the frame is written again. The loop then reads the new
                        // reply. The port mutex stays held while the dialog is open.
                        if (((rbuff[0] == STX) && (rbuff[3] == 0x23)) && ((rbuff[4] == 0x16) && (rbuff[5] == ETX)))
                        {
                            MessageBox.Show(Properties.Resources.ids_FailAbsorbValue, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            sbuff[4] = 0;
                            sbuff[5] = 0;
                            this.ClearSerialBuffermsec(ref this.m_SerialPort, CLEAR_R_BUFF_TIME3);
                            this.m_SerialPort.Write(sbuff, 0, nCounter);
                        }
                        else
                        {
                            // Other replies are skipped while input remains. When it runs out, the
                            // call fails with the state invalid.
                            int bytesToRead = 0;
                            try
                            {
                                bytesToRead = this.m_SerialPort.BytesToRead;
                            }
                            catch (InvalidOperationException)
                            {
                                bytesToRead = 0;
                            }
                            if (0 == bytesToRead)
                            {
                                this.m_uPptSMStatus = P_SM_INVALID;
                                bRet = false;
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex) when (ex is TimeoutException || ex is IOException || ex is InvalidOperationException)
                {
                    this.m_uPptSMStatus = P_SM_INVALID;
                    bRet = false;
                }
                this.m_SMMutex.ReleaseMutex();
            }
            catch (AbandonedMutexException)
            {
                this.m_SMMutex.ReleaseMutex();
                this.m_uPptSMStatus = P_SM_INVALID;
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Ends an SF run without serial traffic. It sets the finish text, clears both SF loop
        /// flags, requests the log file and repaints the form.
        /// </summary>
        private void SFAbortProc()
        {
            this.m_strToolStrip1Text = Properties.Resources.ids_Finish_Start;
            this.m_bSFThreadLoop = false;
            this.m_bSFExeThreadLoop = false;
            this.m_bPrepareMakeLogFile = true;
            this.Invalidate();
        }

        private void backgroundSMExeWorker_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// Returns true when the port is open. If it is closed, the user is asked to retry or
        /// cancel. Retry attempts ReConnectionBT and succeeds only if the port is open afterwards.
        /// Cancel sets bCancel and returns false.
        /// </summary>
        private bool CheckSerialPort(ref bool bCancel)
        {
            bool bRet = true;
            bCancel = false;
            // The busy state and text are set before the dialog, so they stay set whichever button
            // is chosen.
            if (!this.m_SerialPort.IsOpen)
            {
                this.m_strToolStrip1Text = Properties.Resources.ids_PipettyBusy;
                this.m_uPptSMStatus = P_SM_BUSY;
                DialogResult result = MessageBox.Show(Properties.Resources.ids_ClosePort_r, Properties.Resources.ids_AplTitle, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                if (result == DialogResult.Retry)
                {
                    this.m_bXoffMode = false;
                    this.m_bCtsOff = false;
                    // The XOFF and CTS tracking is reset before reconnecting, so stale
                    // flow-control state is not carried into the new connection.
                    bRet = this.ReConnectionBT(ref this.m_SerialPort, true);
                    if (bRet && !this.m_SerialPort.IsOpen)
                    {
                        bRet = false;
                    }
                    return bRet;
                }
                bCancel = true;
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Tracks XON/XOFF flow control across calls. It returns false while the device has paused
        /// sending with XOFF, and true otherwise. An XOFF pause ends on XON, or when more than
        /// XOFF_TIMEOUT ticks have passed since the XOFF.
        /// </summary>
        private bool CheckXonXoffStatus()
        {
            bool bRet = true;
            if (this.m_bXoffMode)
            {
                if (this.CheckXonReceive())
                {
                    this.m_bXoffMode = false;
                    bRet = true;
                    return bRet;
                }
                bRet = false;
                // Masking with Int32.MaxValue keeps the tick count between 0 and Int32.MaxValue.
                // For example, with the start at 1000, the call still returns false at 1000 +
                // XOFF_TIMEOUT, and returns true one tick later.
                int nTimeNow = Environment.TickCount & Int32.MaxValue;
                if ((nTimeNow - this.m_nXoffStartTime) <= XOFF_TIMEOUT)
                {
                    return bRet;
                }
                this.m_bXoffMode = false;
                bRet = true;
                return bRet;
            }
            // A newly received XOFF starts the pause and records its start time, so the timeout
            // above is measured from this call.
            if (this.CheckXoffReceive())
            {
                this.m_bXoffMode = true;
                bRet = false;
                this.m_nXoffStartTime = Environment.TickCount & Int32.MaxValue;
                return bRet;
            }
            bRet = true;
            return bRet;
        }

        /// <summary>
        /// Tracks the CTS line across calls. It returns true while CTS is high. A low CTS returns
        /// false until it has stayed low for more than CTSOFF_TIMEOUT ticks, and then the user is
        /// offered a reconnect. bCancel is set only when Cancel is chosen; otherwise the caller's
        /// value is kept.
        /// </summary>
        private bool CheckSerialCts(ref bool bCancel)
        {
            bool bRet = true;
            try
            {
                if (this.m_SerialPort.CtsHolding)
                {
                    bRet = true;
                }
                else
                {
                    bRet = false;
                }
                // m_bCtsOff means a low CTS is already being timed. A high CTS ends the timing,
                // and a low one is compared against the recorded start.
                if (this.m_bCtsOff)
                {
                    if (bRet)
                    {
                        this.m_bCtsOff = false;
                    }
                    else
                    {
                        // Within the timeout the method returns false without a dialog. Past it,
                        // the busy state is set and Retry or Cancel is offered. Retry succeeds
                        // only if the port is open after reconnecting.
                        int nTimeNow = Environment.TickCount & Int32.MaxValue;
                        if ((nTimeNow - this.m_nCtsOffStartTime) > CTSOFF_TIMEOUT)
                        {
                            this.m_strToolStrip1Text = Properties.Resources.ids_PipettyBusy;
                            this.m_uPptSMStatus = P_SM_BUSY;
                            DialogResult result = MessageBox.Show(Properties.Resources.ids_ClosePort_r, Properties.Resources.ids_AplTitle, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                            if (result == DialogResult.Retry)
                            {
                                this.m_bXoffMode = false;
                                this.m_bCtsOff = false;
                                bRet = this.ReConnectionBT(ref this.m_SerialPort, true);
                                if (bRet && !this.m_SerialPort.IsOpen)
                                {
                                    bRet = false;
                                }
                            }
                            else
                            {
                                bCancel = true;
                                bRet = false;
                            }
                        }
                    }
                }
                else if (!bRet)
                {
                    // The first low CTS only starts the timer and returns false. The dialog can
                    // appear only on a later call.
                    this.m_bCtsOff = true;
                    bRet = false;
                    this.m_nCtsOffStartTime = Environment.TickCount & Int32.MaxValue;
                }
                return bRet;
            }
            catch (IOException)
            {
                // CtsHolding raised IOException. Retry reconnects and returns the result of
                // ReConnectionBT directly. Unlike the timeout path, it neither clears the
                // flow-control flags nor checks the port's open state again.
                this.m_strToolStrip1Text = Properties.Resources.ids_PipettyBusy;
                this.m_uPptSMStatus = P_SM_BUSY;
                DialogResult result = MessageBox.Show(Properties.Resources.ids_InvalidPort_r, Properties.Resources.ids_AplTitle, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                if (result == DialogResult.Retry)
                {
                    bRet = this.ReConnectionBT(ref this.m_SerialPort, true);
                }
                else
                {
                    bRet = false;
                    bCancel = true;
                }
            }
            catch (InvalidOperationException)
            {
                // CtsHolding raised InvalidOperationException, which SerialPort raises when the
                // port is not open. The same Retry or Cancel handling applies, with the
                // closed-port message.
                this.m_strToolStrip1Text = Properties.Resources.ids_PipettyBusy;
                this.m_uPptSMStatus = P_SM_BUSY;
                DialogResult result = MessageBox.Show(Properties.Resources.ids_ClosePort_r, Properties.Resources.ids_AplTitle, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                if (result == DialogResult.Retry)
                {
                    bRet = this.ReConnectionBT(ref this.m_SerialPort, true);
                }
                else
                {
                    bCancel = true;
                    bRet = false;
                }
            }
            return bRet;
        }
    }
}
