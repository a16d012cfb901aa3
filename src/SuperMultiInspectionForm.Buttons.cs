/*
 * Validates edits in the registration grid and handles the form's buttons, keeping the grid text,
 * the m_DispData rows and the m_nInspect well map in step. CellValidating parses each edit,
 * updates m_DispData and the map, and leaves normalized text in m_strValidateCk and
 * m_strValidateMixCk. CellValidated writes that text back after the edit commits, so the two
 * handlers must run in that order. Execute, End and Stop talk to the device by sending short
 * STX…ETX frames over m_SerialPort while holding m_SMMutex, and Execute also starts
 * backgroundSMWorker. DispAnimation swaps pictureBox1 frames according to m_nAnimeType and
 * m_nAnimePhase.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;
using System.IO;
using System.Management;
using System.IO.Ports;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace SuperMultiMode
{
    public partial class SuperMultiInspectionForm : Form
    {
        /// <summary>
        /// Runs before an edit commits and handles columns 1 to 4 (address Y, address X, volume,
        /// mixing). An invalid value is rejected with a message, CancelEdit and e.Cancel, which
        /// restores the old text and keeps focus on the cell. A valid value updates
        /// m_DispData[nrow], and a new address also re-marks wells in m_nInspect. The grids are
        /// repainted only when something changed.
        /// </summary>
        private void dataGridViewRegist_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            int nAxisX;
            int nAxisY;
            string str;
            string strBk;
            double dVal;
            bool bInput = true;
            int rcnt = dataGridViewRegist.RowCount;
            Point ptBk = new Point(0, 0);
            Point ptNw = new Point(0, 0);
            bool bRgstUpdate = false;
            bool bInspUpdate = false;
            int nrow = e.RowIndex;
            int nMax = GetPaletteMaxNumber();
            // Both validation strings are cleared on every call, including the early return below,
            // so CellValidated never writes back text left over from an earlier edit.
            m_strValidateCk = "";
            m_strValidateMixCk = "";

            // m_nOldSelectRow keeps the row only when it falls inside the palette size from
            // GetPaletteMaxNumber(); otherwise it stays -1.
            m_nOldSelectRow = -1;
            DataGridView dgv = (DataGridView)sender;
            if ((nrow >= 0) && (nrow < nMax))
            {
                m_nOldSelectRow = nrow;
            }
            // The placeholder new row, or a cell whose text did not change, needs no checks, so
            // the method returns before anything is touched.
            if (nrow == dgv.NewRowIndex || !dgv.IsCurrentCellDirty)
            {
                return;
            }
            switch (e.ColumnIndex)
            {
                // GetAddressYNumber returns a negative number for text it cannot parse. The new
                // point keeps the row's stored X and takes the parsed Y; the old point is the
                // row's current address from m_DispData.
                case 1:  // address y
                    strBk = (string)dataGridViewRegist.Rows[nrow].Cells[1].Value;
                    str = (string)dataGridViewRegist.Rows[nrow].Cells[1].EditedFormattedValue;
                    nAxisY = GetAddressYNumber(str);
                    if (nAxisY >= 0)
                    {
                        ptBk.X = m_DispData[nrow].nAddressX;
                        ptBk.Y = m_DispData[nrow].nAddressY;
                        ptNw.X = m_DispData[nrow].nAddressX;
                        ptNw.Y = nAxisY;
                        // The map is updated only when the address really moves, so re-entering
                        // the same Y leaves both the wells and m_ptSelected alone.
                        if (ptBk != ptNw)
                        {
                            // A stored coordinate of -1 means the row had no address yet, so there
                            // is no old well to release. Otherwise the old well becomes NONE_USED
                            // when SearchDispData returns false for it with this row index, and
                            // stays REGI_SELECTED when it returns true.
                            if ((ptBk.X >= 0) && (ptBk.Y >= 0))
                            {
                                if (SearchDispData(ptBk.X, ptBk.Y, e.RowIndex) == false)
                                {
                                    m_nInspect[ptBk.X, ptBk.Y] = NONE_USED; // fixed fail ng
                                }
                                else
                                {
                                    m_nInspect[ptBk.X, ptBk.Y] = REGI_SELECTED;
                                }
                                // If the released well was the highlighted one, the selection is
                                // cleared to (-1,-1) so the code below does not demote a well this
                                // row no longer uses.
                                if (ptBk == m_ptSelected)
                                {
                                    m_ptSelected.X = -1;
                                    m_ptSelected.Y = -1;
                                }
                            }
                            // The new well is marked REGI_SELECTING, and any other well that was
                            // highlighted drops back to REGI_SELECTED. For example, a row at (2,3)
                            // changed to Y=5 turns (2,5) into REGI_SELECTING, and (2,5) becomes
                            // m_ptSelected.
                            if ((ptNw.X >= 0) && (ptNw.Y >= 0))
                            {
                                m_nInspect[ptNw.X, ptNw.Y] = REGI_SELECTING;
                                if ((m_ptSelected.X != -1) && (m_ptSelected.Y != -1) && (m_ptSelected != ptNw))
                                {
                                    m_nInspect[m_ptSelected.X, m_ptSelected.Y] = REGI_SELECTED;
                                }
                                m_ptSelected = ptNw;
                            }
                            // The new Y is stored even when X is still -1; in that case the map
                            // was not marked because the new point is incomplete.
                            m_DispData[nrow].nAddressY = ptNw.Y;
                            bRgstUpdate = true;
                            bInspUpdate = true;
                        }
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.ids_InvalidAddressY, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        dgv.CancelEdit();
                        e.Cancel = true;
                        dataGridViewRegist.Rows[nrow].Selected = true;
                    }
                    break;
                // Same steps as the Y column, with the parsed X replacing the stored X and the
                // row's Y kept.
                case 2:	// address x
                    strBk = (string)dataGridViewRegist.Rows[nrow].Cells[2].Value;
                    str = (string)dataGridViewRegist.Rows[nrow].Cells[2].EditedFormattedValue;
                    nAxisX = GetAddressXNumber(str);
                    if (nAxisX >= 0)
                    {
                        ptBk.X = m_DispData[nrow].nAddressX;
                        ptBk.Y = m_DispData[nrow].nAddressY;
                        ptNw.X = nAxisX;
                        ptNw.Y = m_DispData[nrow].nAddressY;
                        if (ptBk != ptNw)
                        {
                            if ((ptBk.X >= 0) && (ptBk.Y >= 0))
                            {
                                if (SearchDispData(ptBk.X, ptBk.Y, e.RowIndex) == false)
                                {
                                    m_nInspect[ptBk.X, ptBk.Y] = NONE_USED; // fixed fail ng
                                }
                                else
                                {
                                    m_nInspect[ptBk.X, ptBk.Y] = REGI_SELECTED;
                                }
                                if (ptBk == m_ptSelected)
                                {
                                    m_ptSelected.X = -1;
                                    m_ptSelected.Y = -1;
                                }
                            }
                            if ((ptNw.X >= 0) && (ptNw.Y >= 0))
                            {
                                m_nInspect[ptNw.X, ptNw.Y] = REGI_SELECTING;
                                if ((m_ptSelected.X >= 0) && (m_ptSelected.Y >= 0) && (m_ptSelected != ptNw))
                                {
                                    m_nInspect[m_ptSelected.X, m_ptSelected.Y] = REGI_SELECTED;
                                }
                                m_ptSelected = ptNw;
                            }
                            m_DispData[nrow].nAddressX = ptNw.X;
                            bRgstUpdate = true;
                            bInspUpdate = true;
                        }
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.ids_InvalidAddressX, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        dgv.CancelEdit();
                        e.Cancel = true;
                        dataGridViewRegist.Rows[nrow].Selected = true;
                    }
                    break;
                // Empty or null text is allowed and changes nothing. Otherwise the number must
                // parse and lie in the inclusive range m_dPipettyMinVal to m_dPipettyMaxVal, which
                // cmbPipetty_SelectedIndexChanged sets.
                case 3:  // dispensing volume
                    strBk = (string)dataGridViewRegist.Rows[nrow].Cells[3].Value;
                    str = (string)dataGridViewRegist.Rows[nrow].Cells[3].EditedFormattedValue;
                    if ((str != "") && (str != null))
                    {
                        if (double.TryParse(str, out dVal))
                        {
                            if ((dVal > m_dPipettyMaxVal) || (dVal < m_dPipettyMinVal))
                            {
                                bInput = false;
                            }
                            else
                            {
                                // m_DispData keeps the parsed value unrounded, even though the
                                // cell text is normalized below.
                                m_DispData[nrow].dValue = dVal;
                            }
                        }
                        else
                        {
                            bInput = false;
                        }
                        if (bInput == false)
                        {
                            MessageBox.Show(Properties.Resources.ids_InvalidDispenseValue, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            dgv.CancelEdit();
                            e.Cancel = true;
                            dataGridViewRegist.Rows[nrow].Selected = true;
                        }
                        else
                        {
                            // Values of 20 or more are shown as whole numbers and smaller ones
                            // with at most one decimal. For example, 125.6 gives "126", 12.34
                            // gives "12.3" and 5.0 gives "5".
                            if (dVal >= 20)
                            {
                                strBk = dVal.ToString("####");
                            }
                            else
                            {
                                strBk = dVal.ToString("#0.#");
                            }
                            // Only text that differs from its normalized form, such as "5.0"
                            // becoming "5", is queued for CellValidated. Text that already matches
                            // leaves m_strValidateCk empty.
                            if (str != strBk)
                            {
                                m_strValidateCk = strBk;
                                bRgstUpdate = true;
                            }
                        }
                    }
                    break;
                // An empty mixing cell sets dMixValue to 0. The grid is repainted only when the
                // cell had text before.
                case 4:  // mixing frequency
                    strBk = (string)dataGridViewRegist.Rows[nrow].Cells[4].Value;
                    str = (string)dataGridViewRegist.Rows[nrow].Cells[4].EditedFormattedValue;
                    if (str == "")
                    {
                        m_DispData[nrow].dMixValue = 0;
                        if (str != strBk)
                        {
                            m_strValidateMixCk = "";
                            bRgstUpdate = true;
                        }
                    }
                    else if ((str != "") && (str != null))
                    {
                        // Zero is accepted and stored even though it is below every minimum. Any
                        // other value must meet the same inclusive range as the volume column.
                        if (double.TryParse(str, out dVal))
                        {
                            if (dVal == 0)
                            {
                                m_DispData[nrow].dMixValue = dVal;
                            }
                            else if ((dVal > m_dPipettyMaxVal) || (dVal < m_dPipettyMinVal))
                            {
                                bInput = false;
                            }
                            else
                            {
                                m_DispData[nrow].dMixValue = dVal;
                            }
                        }
                        else
                        {
                            bInput = false;
                        }
                        if (bInput == false)
                        {
                            MessageBox.Show(Properties.Resources.ids_InvalidMixingValue, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            dgv.CancelEdit();
                            e.Cancel = true;
                            dataGridViewRegist.Rows[nrow].Selected = true;
                        }
                        else
                        {
                            // Values of 20 or more are shown as whole numbers, and values between
                            // 0 and 20 always with one decimal: 30 gives "30" and 5 gives "5.0".
                            // Zero gives an empty string, which CellValidated treats as nothing to
                            // write, so a typed "0" remains in the cell as entered.
                            if (dVal >= 20)
                            {
                                strBk = dVal.ToString("#0#");
                            }
                            else if ((dVal < 20) && (dVal > 0))
                            {
                                strBk = dVal.ToString("#0.0");
                            }
                            else if (dVal == 0)
                            {
                                strBk = "";
                            }
                            else
                            {
                                strBk = dVal.ToString("#");
                            }
                            if (str != strBk)
                            {
                                m_strValidateMixCk = strBk;
                                bRgstUpdate = true;
                            }
                        }
                    }
                    break;
            }
            // Each grid is invalidated only when its own data changed in this call.
            if (bRgstUpdate == true)
            {
                dataGridViewRegist.Invalidate();
            }
            if (bInspUpdate == true)
            {
                dGV96PatInspect.Invalidate();
            }
            return;
        }

        /// <summary>
        /// Runs after the edit commits. It clears the row's error text and writes the normalized
        /// volume and mixing text that CellValidating prepared. Both fields are checked whatever
        /// the column, which works because CellValidating resets them to empty on every call.
        /// </summary>
        private void dataGridViewRegist_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            int nAxisY;
            string str;

            DataGridView dgv = (DataGridView)sender;

            dgv.Rows[e.RowIndex].ErrorText = null;

            if (m_strValidateCk != "")
            {
                dgv.Rows[e.RowIndex].Cells[3].Value = m_strValidateCk;
            }
            if (m_strValidateMixCk != "")
            {
                dgv.Rows[e.RowIndex].Cells[4].Value = m_strValidateMixCk;
            }
            // For the Y column, the committed text is parsed again and replaced with
            // GetAddressYString's form of the same number, so the cell always shows the canonical
            // spelling of the address.
            if (e.ColumnIndex == 1)
            {
                int nrow = e.RowIndex;
                str = (string)dataGridViewRegist.Rows[nrow].Cells[1].Value;
                str = (string)dataGridViewRegist.Rows[nrow].Cells[1].EditedFormattedValue;
                nAxisY = GetAddressYNumber(str);
                if ((nAxisY >= 0) && (nrow >= 0))
                {
                    dataGridViewRegist.Rows[nrow].Cells[1].Value = GetAddressYString(nAxisY);
                }
            }
        }

        /// <summary>
        /// Removes the current row by shifting every later row up by one, in both the grid cells 1
        /// to 4 and m_DispData, up to the last palette row at GetPaletteMaxNumber()-1. The last row
        /// is then blanked. For example, with 96 rows, deleting row 10 moves rows 11 to 95 into 10
        /// to 94 and clears row 95. The well map is rebuilt afterwards rather than patched.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            int ii;

            int nrow = dataGridViewRegist.CurrentCell.RowIndex;
            Point ptDel = new Point(0, 0);
            int nPplNum = GetPaletteMaxNumber() - 1;

            // The deleted row's address is read before the shift overwrites it, so it can be
            // compared with m_ptSelected below.
            ptDel.X = GetAddressXNumber((string)dataGridViewRegist.Rows[nrow].Cells[2].Value);
            ptDel.Y = GetAddressYNumber((string)dataGridViewRegist.Rows[nrow].Cells[1].Value);

            for (ii = nrow; ii < nPplNum; ii++)
            {
                dataGridViewRegist.Rows[ii].Cells[1].Value = dataGridViewRegist.Rows[ii + 1].Cells[1].Value;
                dataGridViewRegist.Rows[ii].Cells[2].Value = dataGridViewRegist.Rows[ii + 1].Cells[2].Value;
                dataGridViewRegist.Rows[ii].Cells[3].Value = dataGridViewRegist.Rows[ii + 1].Cells[3].Value;
                dataGridViewRegist.Rows[ii].Cells[4].Value = dataGridViewRegist.Rows[ii + 1].Cells[4].Value;
                m_DispData[ii].dValue = m_DispData[ii + 1].dValue;
                m_DispData[ii].dMixValue = m_DispData[ii + 1].dMixValue;
                m_DispData[ii].nAddressX = m_DispData[ii + 1].nAddressX;
                m_DispData[ii].nAddressY = m_DispData[ii + 1].nAddressY;
            }
            // The freed last row gets empty text and -1 in every field, which the validation code
            // treats as "no address".
            dataGridViewRegist.Rows[nPplNum].Cells[1].Value = "";
            dataGridViewRegist.Rows[nPplNum].Cells[2].Value = "";
            dataGridViewRegist.Rows[nPplNum].Cells[3].Value = "";
            dataGridViewRegist.Rows[nPplNum].Cells[4].Value = "";
            m_DispData[nPplNum].dValue = -1;
            m_DispData[nPplNum].dMixValue = -1;
            m_DispData[nPplNum].nAddressX = -1;
            m_DispData[nPplNum].nAddressY = -1;

            // If the deleted row held the highlighted well, the selection is cleared so it does
            // not point at a well that no row uses.
            if (ptDel == m_ptSelected)
            {
                m_ptSelected.X = -1;
                m_ptSelected.Y = -1;
            }
            // Pattern96DataInit and CheckGridDataDel rebuild the map from the shifted data.
            // DoEvents lets both grids repaint before the handler returns.
            Pattern96DataInit();
            CheckGridDataDel();
            dataGridViewRegist.Invalidate();
            dGV96PatInspect.Invalidate();
            Application.DoEvents();
        }

        /// <summary>
        /// Starts a run. It refuses while backgroundSMWorker is busy, saves any unsaved log from
        /// the previous run, and resets m_SuperMultiData. It proceeds only if
        /// GetInspectionDispData(false) succeeds and the mode is one of the two inspection modes.
        /// It then prepares the grids, locks the buttons and starts the worker. Finally it reads
        /// the speed setting from the device.
        /// </summary>
        private void btnExecute_Click(object sender, EventArgs e)
        {
            int nCounter;
            byte[] sbuff = new byte[32];
            byte[] rbuff = new byte[32];

            if (backgroundSMWorker.IsBusy)
            {
                MessageBox.Show(Properties.Resources.ids_Running, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // A previous run whose first record has a time stamp but was never saved (m_bLogSave
            // false) is written by MakeLogFile2 before EndMakeLogFile closes logging.
            if (m_bLogSave == false)
            {
                string strTmp = m_SuperMultiData.InspectionData[0].strTime;
                if (!String.IsNullOrEmpty(strTmp))
                {
                    MakeLogFile2();
                }
            }
            EndMakeLogFile();

            m_bAbortFlag = false;
            m_SuperMultiData.DataReset();

            if (GetInspectionDispData(false) == true)
            {
                if (m_dwFunctionMode == SM_INSPECTION_MODE)
                {
                    m_uPptSMStatus = P_SM_IDLE;
                }
                else if (m_dwFunctionMode == SF_INSPECTION_MODE)
                {
                    m_uPptSFStatus = P_SF_IDLE;
                }
                else
                {
                    // Any mode other than the two inspection modes returns here, after the data
                    // reset, without starting anything.
                    return;
                }
                dataGridViewRegist.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

                int jj, nAxisX, nAxisY;
                // Selections 0 and 1 both start at offset 0, and a higher index n gives n-1. For
                // example, index 5 gives offset 4, and the grid scrolls so row 4 is the first row
                // shown.
                int nSlctd = cmbExeStart.SelectedIndex;
                if (nSlctd != 0)
                {
                    m_nStartOffs = nSlctd - 1;
                }
                else
                {
                    m_nStartOffs = 0;
                }
                dataGridViewRegist.FirstDisplayedScrollingRowIndex = m_nStartOffs;
                m_nExeDispNum = -1;
                m_nExeDispNumBk = -1;

                dataGridViewRegist.Invalidate();	// 更新
                Pattern96DataInit();

                // When a palette is chosen, every registered record whose nMode is MODE_EXHAUST
                // marks its well EXE_PREPARED, over the first nRegistNumber records.
                if (m_nPaletteSel != PALETTE_NONE)
                {
                    for (jj = 0; jj < m_SuperMultiData.InspectionHeader.nRegistNumber; jj++)
                    {
                        if (m_SuperMultiData.InspectionData[jj].nMode == MODE_EXHAUST)
                        {
                            nAxisX = m_SuperMultiData.InspectionData[jj].nAddressX;
                            nAxisY = m_SuperMultiData.InspectionData[jj].nAddressY;
                            m_nInspect[nAxisX, nAxisY] = EXE_PREPARED;
                        }
                    }
                    dGV96PatInspect.Invalidate();
                }
                // While a run is active, only Stop stays enabled, which prevents re-entry into
                // registration, deletion or another start.
                btnPatternRegist.Enabled = false;
                btnPatternSelect.Enabled = false;
                btnDelete.Enabled = false;
                btnExecute.Enabled = false;
                btnEnd.Enabled = false;
                btnStop.Enabled = true;

                // The date and time written into the header are taken at start, and nFileType is
                // set to 0 for this run.
                textDate.Text = GetCurrentDate();

                m_SuperMultiData.InspectionHeader.strDate = textDate.Text;
                m_SuperMultiData.InspectionHeader.strTime = GetCurrentTime();
                m_SuperMultiData.InspectionHeader.nFileType = 0;

                // The current UI culture name of this thread is kept in m_strCulture.
                m_strCulture = Thread.CurrentThread.CurrentUICulture.Name;

                // Both modes set their own pair of loop flags before starting the same
                // backgroundSMWorker.
                if (m_dwFunctionMode == SM_INSPECTION_MODE)
                {
                    m_bSMThreadLoop = true;
                    m_bSMExeThreadLoop = true;
                    backgroundSMWorker.RunWorkerAsync();
                }
                else if (m_dwFunctionMode == SF_INSPECTION_MODE)
                {
                    m_bSFThreadLoop = true;
                    m_bSFExeThreadLoop = true;
                    backgroundSMWorker.RunWorkerAsync();
                }
                // The new run is marked unsaved, so the next Execute or End writes its log.
                m_bLogSave = false;

                // The request is five bytes: STX, two fixed bytes, command 0x1a and ETX. nCounter
                // ends at 5, the byte count sent.
                nCounter = 0;
                sbuff[nCounter++] = STX;
                sbuff[nCounter++] = 0x02;
                sbuff[nCounter++] = 0x00;
                sbuff[nCounter++] = 0x1a;   // 26
                sbuff[nCounter++] = ETX;

                try
                {
                    // m_SMMutex serializes use of the serial port with any other code that takes
                    // the same mutex. The read buffer is flushed first so a stale reply is not
                    // mistaken for this one.
                    m_SMMutex.WaitOne();
                    try
                    {
                        ClearSerialBuffermsec(ref m_SerialPort, CLEAR_R_BUFF_TIME);
                        m_SerialPort.Write(sbuff, 0, nCounter);
                        GetSerialSTXPacket(ref m_SerialPort, ref rbuff, 8, CLEAR_R_BUFF_TIME2);
                        // An 8-byte reply is accepted only if it starts with STX, echoes 0x1a at
                        // index 3 and ends with ETX. Bytes 4 and 5 form a little-endian 16-bit
                        // value: 0x10 and 0x27 give 16 + (0x27 << 8) = 10000. A reply that does
                        // not match leaves both speed fields unchanged.
                        if ((rbuff[0] == STX) &&
                             (rbuff[3] == 0x1a) && // 26
                             (rbuff[7] == ETX))
                        {
                            m_nPipettySpeedSel = rbuff[6];
                            m_nPipettySpeedPps = rbuff[4] + (rbuff[5] << 8);
                        }
                    }
                    catch (Exception ex) when (ex is TimeoutException || ex is IOException || ex is InvalidOperationException)
                    {
                        // Timeouts, I/O errors and port-state errors set both speed fields to -1.
                        m_nPipettySpeedSel = -1;
                        m_nPipettySpeedPps = -1;
                    }
                    m_SMMutex.ReleaseMutex();
                }
                catch (AbandonedMutexException)
                {
                    m_SMMutex.ReleaseMutex();
                    m_nPipettySpeedSel = -1;
                    m_nPipettySpeedPps = -1;
                }
            }
        }

        /// <summary>
        /// Closes the form. It first stops the reconnect loops. When the current inspection mode's
        /// status is P_NOT_SM_MODE or P_NOT_SF_MODE, it sends that mode's command and expects a
        /// 6-byte ACK reply. A failed exchange only shows a message; logging is still finished and
        /// the form still closes.
        /// </summary>
        private void btnEnd_Click(object sender, EventArgs e)
        {
            byte[] sbuff = new byte[32];
            byte[] rbuff = new byte[32];
            int nCounter;
            bool bResult;

            bResult = false;

            m_bReconnectResLoop = false;
            m_bReconnectReqLoop = false;

            // The request carries command 0x1f, and the reply must echo it at index 3 and carry
            // ACK at index 4.
            if ((m_dwFunctionMode == SM_INSPECTION_MODE) && (m_uPptSMStatus == P_NOT_SM_MODE))
            {
                nCounter = 0;
                sbuff[nCounter++] = STX;
                sbuff[nCounter++] = 0x02;
                sbuff[nCounter++] = 0x00;
                sbuff[nCounter++] = 0x1f;   // 31
                sbuff[nCounter++] = ETX;

                try
                {
                    m_SMMutex.WaitOne();
                    try
                    {
                        ClearSerialBuffermsec(ref m_SerialPort, CLEAR_R_BUFF_TIME2);
                        m_SerialPort.Write(sbuff, 0, nCounter);
                        GetSerialSTXPacket(ref m_SerialPort, ref rbuff, 6, CLEAR_R_BUFF_TIME2);
                        if ((rbuff[0] == STX) &&
                             (rbuff[3] == 0x1f) && // 31
                             (rbuff[4] == ACK) &&
                             (rbuff[5] == ETX))
                        {
                            bResult = true;
                        }
                    }
                    catch (Exception ex) when (ex is TimeoutException || ex is IOException || ex is InvalidOperationException)
                    {
                        bResult = false;
                    }
                    m_SMMutex.ReleaseMutex();
                }
                catch (AbandonedMutexException)
                {
                    m_SMMutex.ReleaseMutex();
                    bResult = false;
                }
                if (bResult == false)
                {
                    MessageBox.Show(Properties.Resources.ids_FailOffSuperMulti, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if ((m_dwFunctionMode == SF_INSPECTION_MODE) && (m_uPptSFStatus == P_NOT_SF_MODE))
            {
                nCounter = 0;
                sbuff[nCounter++] = STX;
                sbuff[nCounter++] = 0x02;
                sbuff[nCounter++] = 0x00;
                sbuff[nCounter++] = 0x2f;   // 47
                sbuff[nCounter++] = ETX;

                try
                {
                    m_SMMutex.WaitOne();
                    try
                    {
                        ClearSerialBuffermsec(ref m_SerialPort, CLEAR_R_BUFF_TIME2);
                        m_SerialPort.Write(sbuff, 0, nCounter);
                        GetSerialSTXPacket(ref m_SerialPort, ref rbuff, 6, CLEAR_R_BUFF_TIME2);
                        if ((rbuff[0] == STX) &&
                             (rbuff[3] == 0x2f) && // 47
                             (rbuff[4] == ACK) &&
                             (rbuff[5] == ETX))
                        {
                            bResult = true;
                        }
                    }
                    catch (Exception ex) when (ex is TimeoutException || ex is IOException || ex is InvalidOperationException)
                    {
                        bResult = false;
                    }
                    m_SMMutex.ReleaseMutex();
                }
                catch (AbandonedMutexException)
                {
                    m_SMMutex.ReleaseMutex();
                    bResult = false;
                }
                if (bResult == false)
                {
                    MessageBox.Show(Properties.Resources.ids_FailOffSuperSingle, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // An unsaved run that has a time stamp is logged before EndMakeLogFile, as in Execute.
            if (m_bLogSave == false)
            {
                string strTmp = m_SuperMultiData.InspectionData[0].strTime;
                if (!String.IsNullOrEmpty(strTmp))
                {
                    MakeLogFile2();
                }
            }
            EndMakeLogFile();
            btnPatternRegist.Enabled = true;
            textAbsorbNum.Text = "";
            Close();

        }

        /// <summary>
        /// Stops a run in the current inspection mode. It returns at once when the status is
        /// P_NOT_SM_MODE or P_NOT_SF_MODE. When m_bDisconnct is set, it marks the mode idle and
        /// raises m_bAbortFlag without contacting the device. Otherwise it sends the stop command,
        /// and on success sets the status to idle.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            byte[] sbuff = new byte[32];
            byte[] rbuff = new byte[32];
            int nCounter;
            bool bResult;

            bResult = false;

            m_bReconnectResLoop = false;
            m_bReconnectReqLoop = false;

            if (m_dwFunctionMode == SM_INSPECTION_MODE)
            {
                if (m_uPptSMStatus == P_NOT_SM_MODE)
                {
                    return;
                }
                if (m_bDisconnct == true)
                {
                    bResult = true;
                    m_uPptSMStatus = P_SM_IDLE;
                    m_bAbortFlag = true;
                    return;
                }

                // Stop request for multi mode, command 0x1e. The reply is 6 bytes with the echoed
                // command at index 3 and ACK or NACK at index 4.
                nCounter = 0;
                sbuff[nCounter++] = STX;
                sbuff[nCounter++] = 0x02;
                sbuff[nCounter++] = 0x00;
                sbuff[nCounter++] = 0x1e;    // 30
                sbuff[nCounter++] = ETX;

                try
                {
                    m_SMMutex.WaitOne();
                    try
                    {
                        ClearSerialBuffermsec(ref m_SerialPort, CLEAR_R_BUFF_TIME2);
                        m_SerialPort.Write(sbuff, 0, nCounter);
                        GetSerialSTXPacket(ref m_SerialPort, ref rbuff, 6, CLEAR_R_BUFF_TIME2);
                        // ACK sets the status idle and raises m_bAbortFlag. NACK counts as success
                        // only when m_bAbortFlag is already set, and then it only sets the status
                        // idle.
                        if ((rbuff[0] == STX) &&
                             (rbuff[3] == 0x1e) && // 30
                             (rbuff[4] == ACK) &&
                             (rbuff[5] == ETX))
                        {
                            bResult = true;
                            m_uPptSMStatus = P_SM_IDLE;
                            m_bAbortFlag = true;
                        }
                        else if ((rbuff[0] == STX) &&
                                 (rbuff[3] == 0x1e) && // 30
                                 (rbuff[4] == NACK) &&
                                 (rbuff[5] == ETX) &&
                                 (m_bAbortFlag == true))
                        {
                            bResult = true;
                            m_uPptSMStatus = P_SM_IDLE;
                        }
                    }
                    catch (Exception ee)
                    {
                        if (ee is TimeoutException || ee is IOException)
                        {
                            bResult = false;
                        }
                    }
                    m_SMMutex.ReleaseMutex();
                }
                catch (AbandonedMutexException)
                {
                    m_SMMutex.ReleaseMutex();
                    bResult = false;
                }
                // On failure the handler returns with the status unchanged and m_bAbortFlag
                // untouched.
                if (bResult == false)
                {
                    MessageBox.Show(Properties.Resources.ids_FailOffSuperMulti, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else if (m_dwFunctionMode == SF_INSPECTION_MODE) // SuperSingle
            {
                if (m_uPptSFStatus == P_NOT_SF_MODE)
                {
                    return;
                }
                if (m_bDisconnct == true)
                {
                    bResult = true;
                    m_uPptSFStatus = P_SF_IDLE;
                    m_bAbortFlag = true;
                    return;
                }

                // Single-mode stop request, command 0x2e, handled the same way. This catch only
                // takes timeouts, I/O errors and port-state errors.
                nCounter = 0;
                sbuff[nCounter++] = STX;
                sbuff[nCounter++] = 0x02;
                sbuff[nCounter++] = 0x00;
                sbuff[nCounter++] = 0x2e;   // 46
                sbuff[nCounter++] = ETX;

                try
                {
                    m_SMMutex.WaitOne();
                    try
                    {
                        ClearSerialBuffermsec(ref m_SerialPort, CLEAR_R_BUFF_TIME2);
                        m_SerialPort.Write(sbuff, 0, nCounter);
                        GetSerialSTXPacket(ref m_SerialPort, ref rbuff, 6, CLEAR_R_BUFF_TIME2);
                        if ((rbuff[0] == STX) &&
                             (rbuff[3] == 0x2e) && // 46
                             (rbuff[4] == ACK) &&
                             (rbuff[5] == ETX))
                        {
                            bResult = true;
                            m_uPptSFStatus = P_SF_IDLE;
                            m_bAbortFlag = true;
                        }
                        else if ((rbuff[0] == STX) &&
                                 (rbuff[3] == 0x2e) && // 46
                                 (rbuff[4] == NACK) &&
                                 (rbuff[5] == ETX) &&
                                 (m_bAbortFlag == true))
                        {
                            bResult = true;
                            m_uPptSFStatus = P_SF_IDLE;
                        }
                    }
                    catch (Exception ex) when (ex is TimeoutException || ex is IOException || ex is InvalidOperationException)
                    {
                        bResult = false;
                    }
                    m_SMMutex.ReleaseMutex();
                }
                catch (AbandonedMutexException)
                {
                    m_SMMutex.ReleaseMutex();
                    bResult = false;
                }
                if (bResult == false)
                {
                    MessageBox.Show(Properties.Resources.ids_FailOffSuperSingle, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Left empty, so clicks on the status strip have no effect.
        /// </summary>
        private void statusStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Only in the two registration modes, the pipette choice sets m_dwPipettyClass and the
        /// inclusive range that CellValidating applies to volume and mixing values. For example,
        /// index 2 allows 5 to 1000, so "3" is rejected. Any other index leaves the previous range
        /// in place.
        /// </summary>
        private void cmbPipetty_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((m_dwFunctionMode == SF_REGISTRATION_MODE) || (m_dwFunctionMode == SM_REGISTRATION_MODE))
            {
                switch (cmbPipetty.SelectedIndex)
                {
                    case 0: // 20ul
                        m_dwPipettyClass = 0;
                        m_dPipettyMaxVal = 20;
                        m_dPipettyMinVal = 0.1;
                        break;
                    case 1: // 200ul
                        m_dwPipettyClass = 1;
                        m_dPipettyMaxVal = 250;
                        m_dPipettyMinVal = 1;
                        break;
                    case 2: // 1000ul
                        m_dwPipettyClass = 2;
                        m_dPipettyMaxVal = 1000;
                        m_dPipettyMinVal = 5;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The grid is refilled and the status reset only when LoadInspectionPattern reports
        /// success; otherwise the form is left as it was.
        /// </summary>
        private void btnPatternSelect_Click(object sender, EventArgs e)
        {
            if (LoadInspectionPattern() == true)
            {
                SetInspectionDispData();

                textAbsorbNum.Text = "";

                if (m_dwFunctionMode == SM_INSPECTION_MODE)
                {
                    labelStatus.Text = Properties.Resources.ids_Run;
                }
            }
        }

        /// <summary>
        /// The pattern is saved only when GetInspectionDispData(true) succeeds, so data that fails
        /// its checks is never written.
        /// </summary>
        private void btnPatternRegist_Click(object sender, EventArgs e)
        {
            textAbsorbNum.Text = "";
            if (GetInspectionDispData(true) == true)
            {
                SaveInspectionPattern();
            }
        }

        /// <summary>
        /// Handles one pending event or frame per call. A pending start shows the first frame for
        /// m_nAnimeType and swaps lblBikou for pictureBox1. A pending end swaps them back.
        /// Otherwise the frame is chosen from m_nAnimePhase. Each flag is cleared as it is handled,
        /// and start is checked first, so if both are set the end is handled on the next call.
        /// </summary>
        private void DispAnimation()
        {
            int nCounter;

            if (m_bAnimationStart)
            {
                m_bAnimationStart = false;

                nCounter = m_nAnimeType;

                // Each start frame equals the type's phase 0 frame, so the first phase step does
                // not jump: A1 for types 1 and 5, A3 for type 2 and B3 for type 3.
                switch (nCounter)
                {
                    case 1:
                        pictureBox1.Image = m_ImgAnime_A1;
                        break;
                    case 2:
                        pictureBox1.Image = m_ImgAnime_A3;
                        break;
                    case 3:
                        pictureBox1.Image = m_ImgAnime_B3;
                        break;
                    case 5:
                        pictureBox1.Image = m_ImgAnime_A1;
                        break;
                    default:
                        break;
                }
                lblBikou.Enabled = false;
                lblBikou.Visible = false;
                pictureBox1.Enabled = true;
                pictureBox1.Visible = true;
                return;
            }
            if (m_bAnimationEnd)
            {
                m_bAnimationEnd = false;

                pictureBox1.Enabled = false;
                pictureBox1.Visible = false;
                lblBikou.Enabled = true;
                lblBikou.Visible = true;
                return;
            }

            // Type 1 steps A1, A2, A3 over phases 0 to 2, and type 2 plays the same frames in
            // reverse.
            nCounter = m_nAnimeType;
            switch (nCounter)
            {
                case 1:
                    nCounter = m_nAnimePhase;
                    switch (nCounter)
                    {
                        case 0:
                            pictureBox1.Image = m_ImgAnime_A1;
                            break;
                        case 1:
                            pictureBox1.Image = m_ImgAnime_A2;
                            break;
                        case 2:
                            pictureBox1.Image = m_ImgAnime_A3;
                            break;
                        default:
                            break;
                    }
                    break;
                case 2:
                    nCounter = m_nAnimePhase;
                    switch (nCounter)
                    {
                        case 0:
                            pictureBox1.Image = m_ImgAnime_A3;
                            break;
                        case 1:
                            pictureBox1.Image = m_ImgAnime_A2;
                            break;
                        case 2:
                            pictureBox1.Image = m_ImgAnime_A1;
                            break;
                        default:
                            break;

                    }
                    break;
                // Type 3 plays the B frames from B3 down to B1.
                case 3:
                    nCounter = m_nAnimePhase;
                    switch (nCounter)
                    {
                        case 0:
                            pictureBox1.Image = m_ImgAnime_B3;
                            break;
                        case 1:
                            pictureBox1.Image = m_ImgAnime_B2;
                            break;
                        case 2:
                            pictureBox1.Image = m_ImgAnime_B1;
                            break;
                        default:
                            break;

                    }
                    break;
                // Type 5 has four phases, A1, A2, A3, A2, so a phase counter wrapping from 3 to 0
                // swings back and forth. Type 4, and any phase outside a type's cases, leave the
                // current image as it is.
                case 5:
                    nCounter = m_nAnimePhase;
                    switch (nCounter)
                    {
                        case 0:
                            pictureBox1.Image = m_ImgAnime_A1;
                            break;
                        case 1:
                            pictureBox1.Image = m_ImgAnime_A2;
                            break;
                        case 2:
                            pictureBox1.Image = m_ImgAnime_A3;
                            break;
                        case 3:
                            pictureBox1.Image = m_ImgAnime_A2;
                            break;
                        default:
                            break;
                    }
                    break;
                case 4:
                    break;
                default:
                    break;
            }
        }
    }
}
