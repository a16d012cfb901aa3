/*
 * Builds, shows, saves and loads the pipetting step list held in m_SuperMultiData, and keeps the
 * palette state array m_nInspect in step with the registration grid, whose columns are Y address
 * (1), X address (2), volume (3) and mixing volume (4). GetInspectionDispData checks grid rows
 * against the pipette limits m_dPipettyMinVal and m_dPipettyMaxVal and turns them into absorb and
 * exhaust steps stored in tenths of a unit. SetInspectionDispData goes the other way, from the
 * steps back to the grid, m_DispData and m_nInspect. SaveInspectionPattern writes the steps as a
 * comma-separated text file, and LoadInspectionPattern reads one back, validating every line
 * before it replaces the current steps. CheckPaletteAddress is the bounds guard used before any
 * m_nInspect index, and the three grid scans use it to mark which palette cells are registered or
 * selected.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using Microsoft.Win32;
using System;
using System.Management;
using System.Globalization;
using System.IO;
using System.Text;

namespace SuperMultiMode
{
    public partial class SuperMultiInspectionForm : Form
    {
        /// <summary>
        /// Validates the grid and rebuilds the step list and its header, returning false after
        /// showing a message on the first problem. When bRegist is true, the Start/End combo boxes
        /// are ignored and the whole palette range is used. SM modes group several exhaust steps
        /// behind one absorb step. SF modes write an absorb and exhaust pair for each row.
        /// </summary>
        private bool GetInspectionDispData(bool bRegist)
        {
            // Cleared first so that a failed build does not leave an old absorb count on screen;
            // only the absorb-check failure below writes a value back.
            textAbsorbNum.Text = "";

            // Nothing in the header is touched when CheckDoubleRegistError fails.
            if (!CheckDoubleRegistError())
            {
                return false;
            }
            // Both SM modes are stored as INSPECT_SM, and every other function mode as INSPECT_SF.
            // SaveInspectionPattern and LoadInspectionPattern compare against this value.
            m_SuperMultiData.InspectionHeader.nPipettyType = (int)m_dwPipettyClass;
            if ((m_dwFunctionMode == SM_REGISTRATION_MODE) || (m_dwFunctionMode == SM_INSPECTION_MODE))
            {
                m_SuperMultiData.InspectionHeader.nInspectionMode = INSPECT_SM;
            }
            else
            {
                m_SuperMultiData.InspectionHeader.nInspectionMode = INSPECT_SF;
            }

            m_SuperMultiData.InspectionHeader.strWorkerName = (string)cmbWorker.SelectedItem;
            // The date is left empty here and is not filled anywhere in this code.
            m_SuperMultiData.InspectionHeader.strDate = "";
            m_SuperMultiData.InspectionHeader.strTemperative = textTemperature.Text;
            m_SuperMultiData.InspectionHeader.strHumidity = textHumidity.Text;
            m_SuperMultiData.InspectionHeader.strPipettyNo = textPipettyNo.Text;
            m_SuperMultiData.InspectionHeader.strUsedChip = (string)cmbChip.SelectedItem;
            m_SuperMultiData.InspectionHeader.strReagent = (string)cmbReagent.SelectedItem;

            // 初期設定
            int nMaxVal;
            int nAbsorbVal = 0;
            int nRegistCount;
            // In SM modes nCount starts at 1 because slot 0 is held back for the first absorb
            // step. Its total volume and exhaust count are known only once its group is closed,
            // and nInspectionCount keeps pointing at that held slot until then.
            int nCount = 1;
            int nAbsorbCount = 0;
            int nInspectionCount = 0;
            int nDispCount = 0;
            int nMixValue = 0;
            int nDispVal;
            int iAddX, iAddY;
            double dDispVal;
            double dMixValue;
            string strX;
            string strY;
            string strDispVal;
            string strMixValue;
            int startIdx = 0;
            // By default the range covers every palette row, from 0 to GetPaletteMaxNumber() - 1.
            int endIdx = GetPaletteMaxNumber() - 1;
            int nCheckedAbsorbVal = 0;

            #region SuperMulti動作時の Start/End 番号設定
            // Combo box index 0 counts as no choice, and index k selects grid row k - 1. For
            // example, start index 3 and end index 10 give rows 2 to 9. If either box is unset or
            // at index 0, the whole range is used. With PALETTE_NONE the end is fixed at row 383.
            if (!bRegist)
            {
                // 開始、終了の番号を指定していない場合はエラー表示
                if ((this.cmbExeStart.SelectedIndex < 0) && (this.cmbExeEnd.SelectedIndex < 0))
                {
                    // Both boxes unset is an error. If only one box is unset, the code falls back
                    // to the whole range instead.
                    MessageBox.Show(Properties.Resources.ids_InvalidRunRange1, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }

                // 開始、終了のどちらかが入力されていない場合
                if ((this.cmbExeStart.SelectedIndex < 0) || (this.cmbExeEnd.SelectedIndex < 0))
                {
                    startIdx = 0;
                    endIdx = GetPaletteMaxNumber() - 1;

                    // ※SFパレットの場合は384番に固定
                    if (m_nPaletteSel == PALETTE_NONE) { endIdx = 384 - 1; }
                }
                else // 開始、終了のどちらも入力されている場合
                {
                    // 開始番号の設定
                    if (this.cmbExeStart.SelectedIndex >= 0)
                    {
                        startIdx = this.cmbExeStart.SelectedIndex;
                    }

                    // 終了番号の設定
                    if (this.cmbExeEnd.SelectedIndex >= 0)
                    {
                        endIdx = this.cmbExeEnd.SelectedIndex;
                    }
                }

                // インデックス番号がゼロの場合はデフォルトの値を設定
                if ((startIdx == 0) || (endIdx == 0))
                {
                    startIdx = 0;
                    endIdx = GetPaletteMaxNumber() - 1;

                    // ※SFパレットの場合は384番に固定
                    if (m_nPaletteSel == PALETTE_NONE) { endIdx = 384 - 1; }
                }
                else // インデックス番号から配列要素に換算し開始、終了の番号を設定
                {
                    // Turns combo indices into grid row indices. This happens only after the zero
                    // case above, so neither value can drop below 0 here.
                    startIdx--;
                    endIdx--;
                }
            }
            #endregion

            // 開始に終了の値より大きな値を指定した場合はエラー表示
            if (startIdx > endIdx)
            {
                // Also catches a range where the start is after the end, such as start index 10
                // with end index 3.
                MessageBox.Show(Properties.Resources.ids_InvalidRunRange2, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            // Volumes are compared as integers in tenths, truncated toward zero. For example, a
            // maximum of 250.0 gives 2500, and a row volume of 12.35 gives 123.
            nMaxVal = (int)(m_dPipettyMaxVal * 10);

            m_SuperMultiData.InspectionHeader.nPaletteSel = m_nPaletteSel;

            if ((m_dwFunctionMode == SM_INSPECTION_MODE) || (m_dwFunctionMode == SM_REGISTRATION_MODE))
            {
                // マルチ登録・マルチ動作
                bool bCheckAbsorb = false;

                // The absorb check is used only in SM inspection mode, and only when
                // CheckMultiAbsorbValue accepts 60. Otherwise groups are split on the pipette
                // maximum alone.
                if ((m_dwFunctionMode == SM_INSPECTION_MODE) && CheckMultiAbsorbValue(60))
                {
                    bCheckAbsorb = true;
                }
                int xMaxSize = GetPaletteMaxXSize() - 1;
                int yMaxSize = GetPaletteMaxYSize() - 1;

                for (nRegistCount = startIdx; nRegistCount < endIdx + 1; nRegistCount++)
                {
                    // データのチェック
                    strDispVal = (string)(dataGridViewRegist.Rows[nRegistCount]).Cells[3].Value;
                    // An unparseable volume ends the list once at least one row has been taken,
                    // because nDispCount and nAbsorbVal are both nonzero after any accepted row. A
                    // blank or invalid first row is an error.
                    if (!double.TryParse(strDispVal, out dDispVal))
                    {
                        if ((nDispCount != 0) && (nAbsorbVal != 0))
                        {
                            break;
                        }
                        MessageBox.Show(Properties.Resources.ids_InvalidDispenseValue, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return false;
                    }
                    // Out-of-range volumes are errors rather than list ends, so every row up to
                    // the first blank one must lie within the pipette limits.
                    if (dDispVal > m_dPipettyMaxVal)
                    {
                        MessageBox.Show(Properties.Resources.ids_OverDispenseValue, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return false;
                    }
                    if (dDispVal < m_dPipettyMinVal)
                    {
                        MessageBox.Show(Properties.Resources.ids_SmallDispenseValue, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return false;
                    }

                    nDispVal = (int)(dDispVal * 10);
                    bool bCheckDisp = false;
                    strX = "**";
                    strY = "**";

                    // PALETTE_NONE rows carry no address, and -1 is stored for both axes. With a
                    // real palette, both address cells must convert to indexes inside 0..size-1.
                    if (m_nPaletteSel == PALETTE_NONE)
                    {
                        iAddX = -1;
                        iAddY = -1;
                        bCheckDisp = true;
                    }
                    else
                    {
                        strX = (string)(dataGridViewRegist.Rows[nRegistCount]).Cells[2].Value;
                        strY = (string)(dataGridViewRegist.Rows[nRegistCount]).Cells[1].Value;
                        iAddX = GetAddressXNumber(strX);
                        iAddY = GetAddressYNumber(strY);
                        if ((iAddX >= 0) && (iAddX <= xMaxSize) && (iAddY >= 0) && (iAddY <= yMaxSize))
                        {
                            bCheckDisp = true;
                        }
                    }
                    // In SM modes, a row with an address outside the palette silently ends the
                    // list, and the rows after it are dropped. The volume part of this test always
                    // passes by this point, because the checks above already returned on
                    // out-of-range values.
                    if (!(bCheckDisp && (dDispVal >= m_dPipettyMinVal) && (dDispVal <= m_dPipettyMaxVal)))
                    {
                        break;
                    }

                    // bCheckMultiAbs means the current absorb group must be closed before this row
                    // joins. In registration mode, or without the absorb check, a group closes
                    // when its total would pass nMaxVal. For example, with a maximum of 2500, a
                    // pending 2000 and a next row of 600, the total of 2600 closes the group, and
                    // the 600 starts a new one.
                    bool bCheckMultiAbs = false;
                    if ((m_dwFunctionMode == SM_REGISTRATION_MODE) || (bCheckAbsorb == false))
                    {
                        if ((nAbsorbVal + nDispVal) > nMaxVal)
                        {
                            bCheckMultiAbs = true;
                        }
                    }
                    else
                    {						// マルチ動作
                        // nCheckedAbsorbVal holds the largest volume CheckMultiAbsorbValue has
                        // already accepted, so that call is repeated only for larger values. If a
                        // single row's volume is refused, no group can hold it, so this is a hard
                        // error that names the pipette number and address and zeroes the header
                        // counts.
                        if (m_dwFunctionMode == SM_INSPECTION_MODE)
                        {
                            if (nCheckedAbsorbVal < nDispVal)
                            {
                                if (!CheckMultiAbsorbValue(nDispVal))
                                {
                                    Int32 nPipetteNo = nRegistCount + 1;
                                    string strErrDesc = Properties.Resources.ids_FailAbsorbValueSM;
                                    strErrDesc += Environment.NewLine;
                                    string strTemp;
                                    strTemp = Properties.Resources.ids_PipetteNo + "=" + nPipetteNo.ToString();
                                    strErrDesc += " (" + strTemp + " , ";
                                    strTemp = Properties.Resources.ids_AddressY + "=" + strY;
                                    strErrDesc += strTemp + " , ";
                                    strTemp = Properties.Resources.ids_AddressX + "=" + strX;
                                    strErrDesc += strTemp + ")";
                                    MessageBox.Show(strErrDesc, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    m_SuperMultiData.InspectionHeader.nRegistNumber = 0;
                                    m_SuperMultiData.InspectionHeader.nAbsorbNumber = 0;
                                    textAbsorbNum.Text = nAbsorbCount.ToString();
                                    return false;
                                }
                                else
                                {
                                    if (nCheckedAbsorbVal < nDispVal)
                                    {
                                        nCheckedAbsorbVal = nDispVal;
                                    }
                                }
                            }
                            // The running total is checked next. Over capacity, or refused by
                            // CheckMultiAbsorbValue, it closes the group. If accepted, it becomes
                            // the new cached maximum.
                            if ((nAbsorbVal + nDispVal) > nMaxVal)
                            {
                                bCheckMultiAbs = true;
                            }
                            else if (nCheckedAbsorbVal < (nAbsorbVal + nDispVal))
                            {
                                if (!CheckMultiAbsorbValue((nAbsorbVal + nDispVal)))
                                {
                                    bCheckMultiAbs = true;
                                }
                                else if (nCheckedAbsorbVal < (nAbsorbVal + nDispVal))
                                {
                                    nCheckedAbsorbVal = (nAbsorbVal + nDispVal);
                                }
                            }
                        }
                    }

                    if (bCheckMultiAbs)
                    {
                        // 登録数アップ
                        nAbsorbCount++;

                        // Closing a group fills its held absorb slot with the group's total
                        // volume. nAddressX holds the number of exhaust steps in the group rather
                        // than an address, and nAddressY and the mixing value are -1. The next
                        // free slot is then held for the following group. Trace with a 200 maximum
                        // and rows of 100 and 150: the first exhaust goes in slot 1, slot 0
                        // becomes absorb 100 with count 1, the second exhaust goes in slot 3, and
                        // slot 2 becomes absorb 150 at the end.
                        m_SuperMultiData.InspectionData[nInspectionCount].nMode = MODE_ABSORB;
                        m_SuperMultiData.InspectionData[nInspectionCount].nValue = nAbsorbVal;
                        m_SuperMultiData.InspectionData[nInspectionCount].nAddressX = nDispCount;
                        m_SuperMultiData.InspectionData[nInspectionCount].nAddressY = -1;
                        m_SuperMultiData.InspectionData[nInspectionCount].nMixingVal = -1;
                        m_SuperMultiData.InspectionData[nInspectionCount].nSpeed = m_nPipettySpeedSel;

                        nAbsorbVal = 0;
                        nDispCount = 0;
                        nInspectionCount = nCount;
                        nCount++;
                    }
                    // The row's volume is always added to the open group after any close above, so
                    // a new group starts with this row.
                    nAbsorbVal = nAbsorbVal + nDispVal;
                    nDispCount++;

                    m_SuperMultiData.InspectionData[nCount].nMode = MODE_EXHAUST;
                    m_SuperMultiData.InspectionData[nCount].nValue = nDispVal;
                    m_SuperMultiData.InspectionData[nCount].nAddressX = iAddX;
                    m_SuperMultiData.InspectionData[nCount].nAddressY = iAddY;
                    m_SuperMultiData.InspectionData[nCount].nSpeed = m_nPipettySpeedSel;
                    nCount++;
                }
                if (nAbsorbVal > 0)
                {
                    // ターン数をアップ
                    nAbsorbCount++;

                    // Closes the last open group. This is skipped only when no row was taken.
                    m_SuperMultiData.InspectionData[nInspectionCount].nMode = MODE_ABSORB;
                    m_SuperMultiData.InspectionData[nInspectionCount].nValue = nAbsorbVal;
                    m_SuperMultiData.InspectionData[nInspectionCount].nAddressX = nDispCount;
                    m_SuperMultiData.InspectionData[nInspectionCount].nAddressY = -1;
                    m_SuperMultiData.InspectionData[nInspectionCount].nSpeed = m_nPipettySpeedSel;

                    nAbsorbVal = 0;
                    nDispCount = 0;
                }
            }
            else if ((m_dwFunctionMode == SF_INSPECTION_MODE) || (m_dwFunctionMode == SF_REGISTRATION_MODE))
            {
                // シングル
                int xMaxSize = GetPaletteMaxXSize() - 1;
                int yMaxSize = GetPaletteMaxYSize() - 1;
                // SF modes hold no slot, so numbering starts at 0, and each accepted row writes
                // exactly two steps.
                nCount = 0;

                for (nRegistCount = startIdx; nRegistCount < endIdx + 1; nRegistCount++)
                {
                    // データのチェック
                    strDispVal = (string)(dataGridViewRegist.Rows[nRegistCount]).Cells[3].Value;
                    // The mixing cell is read together with the volume. It is used only in SF
                    // modes.
                    strMixValue = (string)(dataGridViewRegist.Rows[nRegistCount]).Cells[4].Value;
                    if (!double.TryParse(strDispVal, out dDispVal))
                    {
                        // As in SM, a blank volume ends the list once a pair has been written, and
                        // is an error on the first row.
                        if (nCount != 0)
                        {
                            break;
                        }
                        MessageBox.Show(Properties.Resources.ids_InvalidDispenseValue, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return false;
                    }

                    if (dDispVal > m_dPipettyMaxVal)
                    {
                        MessageBox.Show(Properties.Resources.ids_OverDispenseValue, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return false;
                    }
                    if (dDispVal < m_dPipettyMinVal)
                    {
                        MessageBox.Show(Properties.Resources.ids_SmallDispenseValue, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return false;
                    }

                    nDispVal = (int)(dDispVal * 10);
                    bool bCheckDisp = false;

                    if (m_nPaletteSel == PALETTE_NONE)
                    {
                        iAddX = -1;
                        iAddY = -1;
                        bCheckDisp = true;
                    }
                    else
                    {
                        strX = (string)(dataGridViewRegist.Rows[nRegistCount]).Cells[2].Value;
                        strY = (string)(dataGridViewRegist.Rows[nRegistCount]).Cells[1].Value;
                        iAddX = GetAddressXNumber(strX);
                        iAddY = GetAddressYNumber(strY);
                        if ((iAddX >= 0) && (iAddX <= xMaxSize) && (iAddY >= 0) && (iAddY <= yMaxSize))
                        {
                            bCheckDisp = true;
                        }
                    }
                    // When the mixing cell does not parse, TryParse leaves dMixValue at 0. It then
                    // passes both range checks and gives nMixValue 0, which means mixing is off. A
                    // value such as 3.25 becomes 32.
                    if (!double.TryParse(strMixValue, out dMixValue))
                    {
                        nMixValue = 0; // ミキシングOFF
                    }
                    if (dMixValue > m_dPipettyMaxVal)
                    {
                        MessageBox.Show(Properties.Resources.ids_OverMixingValue, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return false;
                    }
                    if (dMixValue < 0)
                    {
                        MessageBox.Show(Properties.Resources.ids_InvalidMixingValue, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return false;
                    }
                    nMixValue = (int)(dMixValue * 10);
                    if (nMixValue < 0)
                    {
                        nMixValue = 0;
                    }
                    // Unlike SM, an SF row with an out-of-palette address is skipped, and scanning
                    // goes on to the next row.
                    if ((bCheckDisp == true) && (dDispVal >= m_dPipettyMinVal) && (dDispVal <= m_dPipettyMaxVal))
                    {
                        // 吸引
                        nAbsorbCount++;
                        // The absorb and exhaust steps for a row share the same volume, address,
                        // speed and mixing value. nAbsorbCount counts the pairs.
                        m_SuperMultiData.InspectionData[nCount].nMode = MODE_ABSORB;
                        m_SuperMultiData.InspectionData[nCount].nValue = nDispVal;
                        m_SuperMultiData.InspectionData[nCount].nAddressX = iAddX;
                        m_SuperMultiData.InspectionData[nCount].nAddressY = iAddY;
                        m_SuperMultiData.InspectionData[nCount].nSpeed = this.m_nPipettySpeedSel;
                        m_SuperMultiData.InspectionData[nCount].nMixingVal = nMixValue;
                        nCount++;

                        // 吐出
                        m_SuperMultiData.InspectionData[nCount].nMode = MODE_EXHAUST;
                        m_SuperMultiData.InspectionData[nCount].nValue = nDispVal;
                        m_SuperMultiData.InspectionData[nCount].nAddressX = iAddX;
                        m_SuperMultiData.InspectionData[nCount].nAddressY = iAddY;
                        m_SuperMultiData.InspectionData[nCount].nSpeed = this.m_nPipettySpeedSel;
                        m_SuperMultiData.InspectionData[nCount].nMixingVal = nMixValue;
                        nCount++;
                    }
                }
            }
            // nRegistNumber is the number of step slots used, including any held absorb slots.
            // nAbsorbNumber is the number of SM groups or SF pairs.
            m_SuperMultiData.InspectionHeader.nRegistNumber = nCount;
            m_SuperMultiData.InspectionHeader.nAbsorbNumber = nAbsorbCount;
            textAbsorbNum.Text = nAbsorbCount.ToString();

            return true;
        }

        /// <summary>
        /// Fills the grid, m_DispData and m_nInspect from the step list in m_SuperMultiData, then
        /// selects the first row's cell on the pattern view.
        /// </summary>
        private void SetInspectionDispData()
        {
            int nCount;
            int nRegistCount = 0;
            double dDispVal;
            double dMixValue;

            #region ピペット区分の設定
            // In SM registration mode, the pipette limits are set from the class. Class 0 gives
            // 0.1 to 20, class 1 gives 1 to 250, and class 2 gives 5 to 1000. Any other class
            // leaves no selection and 0 for both limits. LoadInspectionPattern uses the same
            // table.
            if (m_dwFunctionMode == SM_REGISTRATION_MODE)
            {
                switch (m_dwPipettyClass)
                {
                    case 0:
                        cmbPipetty.SelectedIndex = 0;
                        m_dPipettyMaxVal = 20.0d;
                        m_dPipettyMinVal = 0.1d;
                        break;
                    case 1:
                        cmbPipetty.SelectedIndex = 1;
                        m_dPipettyMaxVal = 250.0d;
                        m_dPipettyMinVal = 1.0d;
                        break;
                    case 2:
                        cmbPipetty.SelectedIndex = 2;
                        m_dPipettyMaxVal = 1000.0d;
                        m_dPipettyMinVal = 5.0d;
                        break;
                    default:
                        cmbPipetty.SelectedIndex = -1;
                        m_dPipettyMaxVal = 0.0d;
                        m_dPipettyMinVal = 0.0d;
                        break;
                }
            }
            #endregion

            /* 96PatrenInspection Init */
            Pattern96DataInit();
            // The grid and display data are reset before filling, so rows left over from an
            // earlier pattern do not remain.
            dgvRegistDispInit();

            DispDataInit();

            #region 設定値の反映
            // In SM modes, only exhaust steps become grid rows, because absorb steps are rebuilt
            // from the rows by GetInspectionDispData. In SF modes, every stored step becomes its
            // own row.
            for (nCount = 0; nCount < m_SuperMultiData.InspectionHeader.nRegistNumber; nCount++)
            {
                if ((m_dwFunctionMode == SM_INSPECTION_MODE) || (m_dwFunctionMode == SM_REGISTRATION_MODE))
                {
                    if (m_SuperMultiData.InspectionData[nCount].nMode == MODE_EXHAUST)
                    {
                        dataGridViewRegist.Rows[nRegistCount].Cells[2].Value =
                            GetAddressXString(m_SuperMultiData.InspectionData[nCount].nAddressX);
                        dataGridViewRegist.Rows[nRegistCount].Cells[1].Value =
                            GetAddressYString(m_SuperMultiData.InspectionData[nCount].nAddressY);
                        // Tenths go back to units. The "#.#" format drops a leading zero and a
                        // zero decimal, so 5 tenths show as ".5" and 120 tenths show as "12".
                        dDispVal = m_SuperMultiData.InspectionData[nCount].nValue / 10.0;
                        dataGridViewRegist.Rows[nRegistCount].Cells[3].Value =
                            (dDispVal).ToString("#.#");
                        var row = dataGridViewRegist.Rows[nRegistCount];
                        // DataBoundItem is null when the grid row is not bound to a DataRowView.
                        // When it is bound, AcceptChanges marks the row as unchanged after these
                        // programmatic edits.
                        var drv = ((System.Data.DataRowView)row.DataBoundItem);
                        if (drv != null)//追加時の場合がある
                        {
                            var dr = drv.Row;
                            if (dr != null)//追加時の場合がある
                            {
                                dr.AcceptChanges();
                            }
                        }
                        // Pumps pending window messages so the grid repaints while rows fill,
                        // which means other event handlers can run at this point.
                        System.Windows.Forms.Application.DoEvents();

                        int nDispAddX = m_SuperMultiData.InspectionData[nCount].nAddressX;
                        int nDispAddY = m_SuperMultiData.InspectionData[nCount].nAddressY;
                        // Addresses outside the palette, including the -1 addresses used with
                        // PALETTE_NONE, are not marked in m_nInspect.
                        if (CheckPaletteAddress(nDispAddX, nDispAddY))
                        {
                            m_nInspect[nDispAddX, nDispAddY] = (int)PATTERN_STATE.STATE_LOT_INSP;
                        }

                        m_DispData[nRegistCount].dValue = dDispVal;
                        m_DispData[nRegistCount].nAddressX = m_SuperMultiData.InspectionData[nCount].nAddressX;
                        m_DispData[nRegistCount].nAddressY =m_SuperMultiData.InspectionData[nCount].nAddressY;
                        nRegistCount++;
                    }
                }
                else if ((m_dwFunctionMode == SF_INSPECTION_MODE) || (m_dwFunctionMode == SF_REGISTRATION_MODE))
                {
                    dataGridViewRegist.Rows[nRegistCount].Cells[2].Value = GetAddressXString(m_SuperMultiData.InspectionData[nCount].nAddressX);
                    dataGridViewRegist.Rows[nRegistCount].Cells[1].Value = GetAddressYString(m_SuperMultiData.InspectionData[nCount].nAddressY);
                    dDispVal = m_SuperMultiData.InspectionData[nCount].nValue / 10.0;
                    // From 20 up, the SF volume is shown as a whole number, for example 250.0 as
                    // "250". Below 20, it is shown with one decimal, for example 5 tenths as
                    // "0.5".
                    if (dDispVal >= 20)
                    {
						dataGridViewRegist.Rows[nRegistCount].Cells[3].Value = (dDispVal).ToString("####");
					}
                    else
                    {
						dataGridViewRegist.Rows[nRegistCount].Cells[3].Value = (dDispVal).ToString("#0.0");
					}
                    // A stored mixing value of 0 or less, which includes -1 from loaded files,
                    // shows as an empty cell, and -1 is kept in m_DispData.
                    if (m_SuperMultiData.InspectionData[nCount].nMixingVal > 0)
                    {
                        dMixValue = m_SuperMultiData.InspectionData[nCount].nMixingVal / 10.0;
                        if (dMixValue >= 20)
                        {
							dataGridViewRegist.Rows[nRegistCount].Cells[4].Value = (dMixValue).ToString("####");
						}
                        else if(dMixValue > 0)
                        {
							dataGridViewRegist.Rows[nRegistCount].Cells[4].Value = (dMixValue).ToString("#0.0");
						}
                        else
                        {
							dataGridViewRegist.Rows[nRegistCount].Cells[4].Value = "";
                        }
                    }
                    else
                    {
                        dMixValue = -1;
                        dataGridViewRegist.Rows[nRegistCount].Cells[4].Value = "";
                    }
                    System.Windows.Forms.Application.DoEvents();

                    int nDispAddX = m_SuperMultiData.InspectionData[nCount].nAddressX;
                    int nDispAddY = m_SuperMultiData.InspectionData[nCount].nAddressY;
                    if (CheckPaletteAddress(nDispAddX, nDispAddY))
                    {
                        m_nInspect[nDispAddX, nDispAddY] = (int)PATTERN_STATE.STATE_LOT_INSP;
                    }

                    m_DispData[nRegistCount].dValue = dDispVal;
                    m_DispData[nRegistCount].dMixValue = dMixValue;
                    m_DispData[nRegistCount].nAddressX = m_SuperMultiData.InspectionData[nCount].nAddressX;
                    m_DispData[nRegistCount].nAddressY = m_SuperMultiData.InspectionData[nCount].nAddressY;
                    nRegistCount++;
                }
            }
            #endregion

            // The first row's cell becomes the selected cell and m_ptSelected, but only if its
            // address lies inside the palette.
            if (CheckPaletteAddress(m_DispData[0].nAddressX, m_DispData[0].nAddressY))
            {
                m_nInspect[m_DispData[0].nAddressX, m_DispData[0].nAddressY] = (int)PATTERN_STATE.STATE_SELECT_WAIT;
                m_ptSelected.X = m_DispData[0].nAddressX;
                m_ptSelected.Y = m_DispData[0].nAddressY;
            }
            dGV96PatInspect.Invalidate();

            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// 登録パターンをファイルに保存する（MakeLogFileCsvと同じ列順）
        /// </summary>
        private void SaveInspectionPattern()
        {
            // The dialog opens in the first entry of m_DataPathList.
            saveFileDialog1.InitialDirectory = m_DataPathList.GetData(0);
            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            try
            {
                // Encoding.UTF8 writes a byte order mark. File.ReadAllLines in
                // LoadInspectionPattern drops it, so the first line still compares equal to
                // "Header_start,".
                using (StreamWriter sw = new StreamWriter(saveFileDialog1.FileName, false, Encoding.UTF8))
                {
                    //ヘッダ部
                    sw.WriteLine("Header_start,");
                    // LoadInspectionPattern reads back only FileType, Mode and Pipetty. It looks
                    // for the header end by the exact text "Header_end,", so these markers must
                    // keep their trailing commas.
                    sw.WriteLine("FileType," + PATTERN_FILE_TYPE.ToString());
                    sw.WriteLine("Mode," + m_SuperMultiData.InspectionHeader.nInspectionMode.ToString());
                    sw.WriteLine("Pipetty," + m_SuperMultiData.InspectionHeader.nPipettyType.ToString());
                    // The palette line carries the selection and the free-palette sizes. The
                    // loader does not read these values back.
                    sw.WriteLine("Palette," + m_SuperMultiData.InspectionHeader.nPaletteSel.ToString() + "," + m_nPaletteX.ToString() + "," + m_nPaletteY.ToString());
                    sw.WriteLine("RegistNumber," + m_SuperMultiData.InspectionHeader.nRegistNumber.ToString());
                    sw.WriteLine("AbsorbNumber," + m_SuperMultiData.InspectionHeader.nAbsorbNumber.ToString());
                    sw.WriteLine("Header_end,");

                    //データ部（No,吸引/吐出,アドレス(Y),(X),量,撹拌量）
                    sw.WriteLine("No,Mode,AddressY,AddressX,Value,Mixing");
                    // Each step gives one line: a 1-based number, the mode, the Y and X address,
                    // the volume and the mixing volume. The loader expects these six fields in
                    // this order.
                    for (int nCount = 0; nCount < m_SuperMultiData.InspectionHeader.nRegistNumber; nCount++)
                    {
                        INSPECTION_DATA data = m_SuperMultiData.InspectionData[nCount];
                        string strY = "";
                        string strX = "";
                        string strMix = "";
                        // Addresses are written only for exhaust steps. Absorb steps leave both
                        // fields empty, because their nAddressX holds an exhaust count.
                        if (data.nMode == MODE_EXHAUST)
                        {
                            strY = GetAddressYString(data.nAddressY);
                            strX = GetAddressXString(data.nAddressX);
                        }
                        // Mixing is written only for SF patterns with a positive value, so the
                        // last field is empty otherwise.
                        if ((m_SuperMultiData.InspectionHeader.nInspectionMode == INSPECT_SF) && (data.nMixingVal > 0))
                        {
                            strMix = (data.nMixingVal / 10.0).ToString("0.0", CultureInfo.InvariantCulture);
                        }
                        // The invariant culture keeps "." as the decimal mark so that the comma
                        // separator stays unambiguous. For example, an exhaust step with nValue
                        // 123 and no mixing ends in ",12.3,".
                        sw.WriteLine((nCount + 1).ToString() + "," + data.nMode.ToString() + "," + strY + "," + strX + ","
                            + (data.nValue / 10.0).ToString("0.0", CultureInfo.InvariantCulture) + "," + strMix);
                    }
                }
                // The file name is remembered only when writing succeeded. Any exception shows a
                // message and leaves m_strPatternFile unchanged.
                m_strPatternFile = saveFileDialog1.FileName;
            }
            catch (Exception)
            {
                MessageBox.Show(Properties.Resources.ids_FailOpenFile, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 登録パターンをファイルから読込む（SFは表示行ごとに1データ）
        /// </summary>
        private bool LoadInspectionPattern()
        {
            // Returns true only when a whole file passed validation and m_SuperMultiData was
            // replaced. Cancelling the dialog or hitting any error leaves the current pattern
            // untouched.
            openFileDialog1.InitialDirectory = m_DataPathList.GetData(0);
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            string[] strLines;
            try
            {
                // The whole file is read at once, and a read failure ends the load with a message.
                strLines = File.ReadAllLines(openFileDialog1.FileName, Encoding.UTF8);
            }
            catch (Exception)
            {
                MessageBox.Show(Properties.Resources.ids_FailOpenFile, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            //ヘッダ部
            int nFileType = -1;
            // These stay at -1 when their header line is missing, and -1 then fails the checks
            // below.
            int nMode = -1;
            int nType = -1;
            int nLine;
            // The scan starts after the "Header_start," line and stops on "Header_end,". If that
            // marker is never found, nLine ends equal to the line count, which is rejected below.
            // Header lines whose second field is not an integer are ignored.
            for (nLine = 1; (nLine < strLines.Length) && (strLines[nLine] != "Header_end,"); nLine++)
            {
                string[] strItem = strLines[nLine].Split(',');
                int nValue;
                if ((strItem.Length >= 2) && int.TryParse(strItem[1], out nValue))
                {
                    if (strItem[0] == "FileType") nFileType = nValue;
                    if (strItem[0] == "Mode") nMode = nValue;
                    if (strItem[0] == "Pipetty") nType = nValue;
                }
            }

            string strError = null;
            // The function mode is tested here as bit flags, whereas GetInspectionDispData
            // compares it for equality.
            bool bRegist = ((m_dwFunctionMode & SM_REGISTRATION_MODE) != 0);
            int nRunMode = ((m_dwFunctionMode & SF_INSPECTION_MODE) != 0) ? INSPECT_SF : INSPECT_SM;
            double dMaxVal = m_dPipettyMaxVal;
            double dMinVal = m_dPipettyMinVal;
            // The file is rejected when the start marker, the end marker, the file type, a pipette
            // type of 0 to 2, or a mode of SM or SF is missing or wrong.
            if ((strLines.Length == 0) || (strLines[0] != "Header_start,") || (nLine >= strLines.Length)
                || (nFileType != PATTERN_FILE_TYPE) || (nType < 0) || (nType > 2) || ((nMode != INSPECT_SM) && (nMode != INSPECT_SF)))
            {
                strError = Properties.Resources.ids_InvalidFile;
            }
            else if (nMode != nRunMode)
            {
                // A pattern can be loaded only in a function mode of the same kind, SM or SF, as
                // the file.
                strError = Properties.Resources.ids_DifferentRunMode;
            }
            else if (bRegist)
            {
                // 登録モードではファイルのピペット区分を使う
                dMaxVal = (nType == 0) ? 20.0 : ((nType == 1) ? 250.0 : 1000.0);
                // In registration mode, the file's pipette type decides the volume limits, using
                // the same table as SetInspectionDispData. In other modes, the type must match the
                // current pipette class.
                dMinVal = (nType == 0) ? 0.1 : ((nType == 1) ? 1.0 : 5.0);
            }
            else if (nType != m_dwPipettyClass)
            {
                strError = Properties.Resources.ids_DifferentType;
            }

            //データ部
            INSPECTION_DATA[] data = new INSPECTION_DATA[m_SuperMultiData.InspectionData.Length];
            // Parsed steps go into a separate array, so a failure partway through leaves
            // m_SuperMultiData as it was.
            int nRegist = 0;
            int nDispRows = 0;
            int nAbsorbNumber = 0;
            int nAbsorbIndex = 0;
            // Adding 2 skips the "Header_end," line and the column title line. Parsing stops at
            // the first error, and is skipped entirely when the header already failed.
            for (nLine += 2; (strError == null) && (nLine < strLines.Length); nLine++)
            {
                // Blank lines are ignored, so a trailing newline or empty line does not count as a
                // step.
                if (strLines[nLine].Trim() == "")
                {
                    continue;
                }
                string[] strItem = strLines[nLine].Split(',');
                int nOrder;
                int nRowMode;
                double dValue;
                double dMixValue = 0;
                int nX = INVALID_ADDRESS;
                int nY = INVALID_ADDRESS;
                if (strItem.Length < 6)
                {
                    strError = Properties.Resources.ids_InvalidFile;
                    break;
                }
                // There can be no more steps than m_SuperMultiData.InspectionData has slots.
                if (nRegist >= data.Length)
                {
                    strError = Properties.Resources.ids_InvalidRunData;
                    break;
                }
                if (!int.TryParse(strItem[1], out nRowMode) || ((nRowMode != MODE_ABSORB) && (nRowMode != MODE_EXHAUST)))
                {
                    strError = Properties.Resources.ids_InvalidFileMode;
                    break;
                }
                // SMは吸引から、SFは吸引・吐出の交互
                if (!int.TryParse(strItem[0], out nOrder) || (nOrder != nRegist + 1)
                    || ((nRegist == 0) && (nRowMode != MODE_ABSORB))
                    || ((nMode == INSPECT_SF) && (nRowMode != ((nRegist % 2 == 0) ? MODE_ABSORB : MODE_EXHAUST))))
                {
                    // Step numbers must run 1, 2, 3 and so on without gaps, and the first step
                    // must be an absorb. SF files must also alternate absorb and exhaust, so even
                    // positions from 0 are absorb steps.
                    strError = Properties.Resources.ids_InvalidFileOrder;
                    break;
                }
                // Exhaust addresses are checked against the palette size. With PALETTE_NONE, or on
                // absorb rows, the address fields are not read and INVALID_ADDRESS is stored.
                if ((nRowMode == MODE_EXHAUST) && (m_nPaletteSel != PALETTE_NONE))
                {
                    nY = GetAddressYNumber(strItem[2]);
                    if ((nY < 0) || (nY >= GetPaletteMaxYSize()))
                    {
                        strError = Properties.Resources.ids_InvalidFileAddressY;
                        break;
                    }
                    nX = GetAddressXNumber(strItem[3]);
                    if ((nX < 0) || (nX >= GetPaletteMaxXSize()))
                    {
                        strError = Properties.Resources.ids_InvalidFileAddressX;
                        break;
                    }
                }
                // Volumes use the invariant culture to match the writer. They must lie within the
                // limits chosen above, and that includes absorb totals.
                if (!double.TryParse(strItem[4], NumberStyles.Float, CultureInfo.InvariantCulture, out dValue) || (dValue < dMinVal) || (dValue > dMaxVal))
                {
                    strError = Properties.Resources.ids_InvalidFileVolume;
                    break;
                }
                // An empty mixing field is allowed and leaves dMixValue at 0. Otherwise the value
                // must be between 0 and the pipette maximum.
                if ((strItem[5] != "") && (!double.TryParse(strItem[5], NumberStyles.Float, CultureInfo.InvariantCulture, out dMixValue) || (dMixValue < 0) || (dMixValue > dMaxVal)))
                {
                    strError = Properties.Resources.ids_InvalidFileMixing;
                    break;
                }
                data[nRegist].nMode = nRowMode;
                // Here volumes are rounded to tenths rather than truncated as in
                // GetInspectionDispData. For example, 12.3 is stored as 123.
                data[nRegist].nValue = (int)Math.Round(dValue * 10);
                data[nRegist].nAddressX = nX;
                data[nRegist].nAddressY = nY;
                data[nRegist].nSpeed = m_nPipettySpeedSel;
                // Mixing of 0 or less is stored as -1, which the display shows as an empty cell.
                data[nRegist].nMixingVal = (dMixValue > 0) ? (int)Math.Round(dMixValue * 10) : -1;
                // An absorb row becomes the current group head. Its address fields are reset to
                // the same form that GetInspectionDispData writes: an exhaust count starting at 0,
                // and Y of -1.
                if (nRowMode == MODE_ABSORB)
                {
                    // SMの吸引行は続く吐出数を持つ
                    nAbsorbNumber++;
                    nAbsorbIndex = nRegist;
                    data[nRegist].nAddressX = 0;
                    data[nRegist].nAddressY = -1;
                }
                else
                {
                    nDispRows++;
                    // In SM, each exhaust adds one to the count of its group head. In SF, the
                    // count stays 0. The absorb volume is taken from the file and is not
                    // recomputed from its exhausts.
                    data[nAbsorbIndex].nAddressX += (nMode == INSPECT_SM) ? 1 : 0;
                }
                nRegist++;
            }
            // At least one exhaust is required, and there can be no more exhausts than there are
            // grid rows and m_DispData entries, because each exhaust becomes one displayed row.
            if ((strError == null) && ((nDispRows == 0) || (nDispRows > Math.Min(dataGridViewRegist.Rows.Count, m_DispData.Length))))
            {
                strError = Properties.Resources.ids_InvalidRunData;
            }
            if (strError != null)
            {
                MessageBox.Show(strError, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            // The stored pattern is replaced only after every line passed.
            m_SuperMultiData.DataReset();
            m_SuperMultiData.InspectionHeader.nPipettyType = nType;
            m_SuperMultiData.InspectionHeader.nInspectionMode = nMode;
            m_SuperMultiData.InspectionHeader.nPaletteSel = m_nPaletteSel;
            m_SuperMultiData.InspectionHeader.nAbsorbNumber = nAbsorbNumber;
            int nCount = 0;
            for (int i = 0; i < nRegist; i++)
            {
                // SM keeps every step. SF keeps only the exhaust steps, so each stored step maps
                // to one grid row in SetInspectionDispData. For example, an SF file with three
                // pairs gives nRegistNumber 3 and nAbsorbNumber 3.
                if ((nMode == INSPECT_SM) || (data[i].nMode == MODE_EXHAUST))
                {
                    m_SuperMultiData.InspectionData[nCount++] = data[i];
                }
            }
            m_SuperMultiData.InspectionHeader.nRegistNumber = nCount;
            // In registration mode, the pipette combo box follows the type read from the file.
            if (bRegist)
            {
                cmbPipetty.SelectedIndex = nType;
            }
            m_strPatternFile = openFileDialog1.FileName;
            return true;
        }

        /// <summary>
        /// Returns true when (nX, nY) is a valid index for the current palette and so can be used
        /// with m_nInspect.
        /// </summary>
        private bool CheckPaletteAddress(int nX, int nY)
        {
            bool bRtn = false;
            int nXMax = 11;
            int nYMax = 7;

            nXMax = 11;
            nYMax = 7;
            // Each palette maps to inclusive maximum indexes. For example, PALETTE384_24_16 allows
            // X from 0 to 23 and Y from 0 to 15. Any palette not listed keeps the default of 0 to
            // 11 by 0 to 7.
            if (m_nPaletteSel == PALETTE12_12_1)
            {
                nXMax = 11;
                nYMax = 0;
            }
            else if (m_nPaletteSel == PALETTE8_8_1)
            {
                nXMax = 7;
                nYMax = 0;
            }
            else if (m_nPaletteSel == PALETTE384_24_16)
            {
                nXMax = 23;
                nYMax = 15;
            }
            else if (m_nPaletteSel == PALETTE24_6_4)
            {
                nXMax = 5;
                nYMax = 3;
            }
            else if (m_nPaletteSel == PALETTE6_3_2)
            {
                nXMax = 2;
                nYMax = 1;
            }
            else if (m_nPaletteSel == PALETTE_NONE)
            {
                // With PALETTE_NONE, both maximums are -1, so no address passes.
                nXMax = -1;
                nYMax = -1;
            }
            else if (m_nPaletteSel == PALETTE_FREE)
            {
                // A free palette takes its size from m_nPaletteX and m_nPaletteY. For example, 5
                // by 3 allows X from 0 to 4 and Y from 0 to 2.
                nXMax = m_nPaletteX - 1;
                nYMax = m_nPaletteY - 1;
            }
            if (nX >= 0 && nX <= nXMax && nY >= 0 && nY <= nYMax)
            {
                bRtn = true;
            }
            return bRtn;
        }

        /// <summary>
        /// Scans the grid from the top and marks cells in m_nInspect. A row with a volume at or
        /// above the minimum is marked as selected if it is the current row, and as registered
        /// otherwise. Only cells still in STATE_UNINSPECT are changed.
        /// </summary>
        private void CheckGridData()
        {
            // 初期設定
            int nCount, nAddX, nAddY;
            double dDispVal;
            DataGridViewTextBoxCell cellX;
            DataGridViewTextBoxCell cellY;
            string strAddX;
            string strAddY;
            string strDispVal;

            // Scans up to GetPaletteMaxNumber rows, which assumes the grid has at least that many
            // rows.
            int maxCount = GetPaletteMaxNumber();

            for (nCount = 0; nCount < maxCount; nCount++)
            {
                cellX = ((DataGridViewTextBoxCell)dataGridViewRegist.Rows[nCount].Cells[2]);
                cellY = ((DataGridViewTextBoxCell)dataGridViewRegist.Rows[nCount].Cells[1]);
                strDispVal = (string)dataGridViewRegist.Rows[nCount].Cells[3].Value;

                strAddX = (string)cellX.Value;
                strAddY = (string)cellY.Value;
                nAddX = GetAddressXNumber(strAddX);
                nAddY = GetAddressYNumber(strAddY);
                // At the first row without a parseable volume, scanning stops. If that row is the
                // current row and has a valid address, its cell is marked as waiting for selection
                // first.
                if (!double.TryParse(strDispVal, out dDispVal))
                {
                    if (!CheckPaletteAddress(nAddX, nAddY))
                    {
                        break;
                    }

                    // Current and scanned rows are compared through their cell objects, which
                    // shows whether the scanned row is the grid's current row.
                    var selCellX = (DataGridViewTextBoxCell)dataGridViewRegist.CurrentRow.Cells[2];
                    var selCellY = (DataGridViewTextBoxCell)dataGridViewRegist.CurrentRow.Cells[1];

                    if ((cellX != selCellX) || (cellY != selCellY))
                    {
                        break;
                    }
                    m_nInspect[nAddX, nAddY] = (int)PATTERN_STATE.STATE_SELECT_WAIT;
                    return;
                }
                // Invalid addresses are skipped, and this check also keeps the m_nInspect index in
                // range.
                if (CheckPaletteAddress(nAddX, nAddY))
                {
                    if (dDispVal >= m_dPipettyMinVal)
                    {
                        // Cells already marked keep their state, so this scan only adds marks and
                        // never clears them.
                        if (m_nInspect[nAddX, nAddY] == (int)PATTERN_STATE.STATE_UNINSPECT)
                        {
                            var selCellX = (DataGridViewTextBoxCell)dataGridViewRegist.CurrentRow.Cells[2];
                            var selCellY = (DataGridViewTextBoxCell)dataGridViewRegist.CurrentRow.Cells[1];
                            if ((cellX == selCellX) && (cellY == selCellY))
                            {
                                m_nInspect[nAddX, nAddY] = (int)PATTERN_STATE.STATE_SELECT_WAIT;
                            }
                            else
                            {
                                m_nInspect[nAddX, nAddY] = (int)PATTERN_STATE.STATE_LOT_INSP;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like CheckGridData, but marks nothing at the first row without a volume and simply
        /// stops there. When the current row is marked as selected, its address is also stored in
        /// m_ptSelected.
        /// </summary>
        private void CheckGridDataDel()
        {
            // 初期設定
            int nCount, nAddX, nAddY;
            double dDispVal;
            DataGridViewTextBoxCell cellX;
            DataGridViewTextBoxCell cellY;
            string strAddX;
            string strAddY;
            string strDispVal;

            int maxCount = GetPaletteMaxNumber();
            int maxX = GetPaletteMaxXSize() - 1;
            int maxY = GetPaletteMaxYSize() - 1;

            for (nCount = 0; nCount < maxCount; nCount++)
            {
                cellX = ((DataGridViewTextBoxCell)dataGridViewRegist.Rows[nCount].Cells[2]);
                cellY = ((DataGridViewTextBoxCell)dataGridViewRegist.Rows[nCount].Cells[1]);
                strDispVal = (string)dataGridViewRegist.Rows[nCount].Cells[3].Value;

                strAddX = (string)cellX.Value;
                strAddY = (string)cellY.Value;
                nAddX = GetAddressXNumber(strAddX);
                nAddY = GetAddressYNumber(strAddY);
                // A row without a parseable volume always ends the scan, whether or not its
                // address is inside the palette.
                if (!double.TryParse(strDispVal, out dDispVal))
                {
                    if ((nAddX < 0) || (nAddX > maxX) || (nAddY < 0) || (nAddY > maxY))
                    {
                        break;
                    }

                    var selCellX = (DataGridViewTextBoxCell)dataGridViewRegist.CurrentRow.Cells[2];
                    var selCellY = (DataGridViewTextBoxCell)dataGridViewRegist.CurrentRow.Cells[1];

                    break;
                }
                // Same marking rule as CheckGridData: valid address, volume at or above the
                // minimum, and a cell still in STATE_UNINSPECT.
                if (CheckPaletteAddress(nAddX, nAddY))
                {
                    if (dDispVal >= m_dPipettyMinVal)
                    {
                        if (m_nInspect[nAddX, nAddY] == (int)PATTERN_STATE.STATE_UNINSPECT)
                        {
                            var selCellX = (DataGridViewTextBoxCell)dataGridViewRegist.CurrentRow.Cells[2];
                            var selCellY = (DataGridViewTextBoxCell)dataGridViewRegist.CurrentRow.Cells[1];
                            if ((cellX == selCellX) && (cellY == selCellY))
                            {
                                m_nInspect[nAddX, nAddY] = (int)PATTERN_STATE.STATE_SELECT_WAIT;
                                // m_ptSelected follows the selected cell, as it does in
                                // SetInspectionDispData.
                                m_ptSelected.X = nAddX;
                                m_ptSelected.Y = nAddY;
                            }
                            else
                            {
                                m_nInspect[nAddX, nAddY] = (int)PATTERN_STATE.STATE_LOT_INSP;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Marks cells for every row up to GetPaletteMaxNumber without stopping at blank volumes. A
        /// row without a volume is marked whenever its address is valid, overwriting any existing
        /// state.
        /// </summary>
        private void ReSetGridData()
        {
            // 初期設定
            int nCount, nAddX, nAddY;
            double dDispVal;
            DataGridViewTextBoxCell cellX;
            DataGridViewTextBoxCell cellY;
            string strAddX;
            string strAddY;
            string strDispVal;

            int maxCount = GetPaletteMaxNumber();
            // The current row is read once, before the loop, and every row is compared against it.
            var selCellX = (DataGridViewTextBoxCell)dataGridViewRegist.CurrentRow.Cells[2];
            var selCellY = (DataGridViewTextBoxCell)dataGridViewRegist.CurrentRow.Cells[1];
            for (nCount = 0; nCount < maxCount; nCount++)
            {
                cellX = ((DataGridViewTextBoxCell)dataGridViewRegist.Rows[nCount].Cells[2]);
                cellY = ((DataGridViewTextBoxCell)dataGridViewRegist.Rows[nCount].Cells[1]);
                strDispVal = (string)dataGridViewRegist.Rows[nCount].Cells[3].Value;

                strAddX = (string)cellX.Value;
                strAddY = (string)cellY.Value;
                nAddX = GetAddressXNumber(strAddX);
                nAddY = GetAddressYNumber(strAddY);
                // Rows without a volume still get their cell marked if their address is valid, as
                // selected for the current row and registered otherwise. Scanning then goes on.
                if (!double.TryParse(strDispVal, out dDispVal))
                {
                    if (CheckPaletteAddress(nAddX, nAddY))
                    {
                        if ((cellX == selCellX) && (cellY == selCellY))
                        {
                            m_nInspect[nAddX, nAddY] = (int)PATTERN_STATE.STATE_SELECT_WAIT;
                        }
                        else
                        {
                            m_nInspect[nAddX, nAddY] = (int)PATTERN_STATE.STATE_LOT_INSP;
                        }
                    }
                    continue;
                }
                // Rows with a volume follow the same rule as CheckGridData and change only cells
                // still in STATE_UNINSPECT.
                if (CheckPaletteAddress(nAddX, nAddY))
                {
                    if (dDispVal >= m_dPipettyMinVal)
                    {
                        if (m_nInspect[nAddX, nAddY] == (int)PATTERN_STATE.STATE_UNINSPECT)
                        {
                            if ((cellX == selCellX) && (cellY == selCellY))
                            {
                                m_nInspect[nAddX, nAddY] = (int)PATTERN_STATE.STATE_SELECT_WAIT;
                            }
                            else
                            {
                                m_nInspect[nAddX, nAddY] = (int)PATTERN_STATE.STATE_LOT_INSP;
                            }
                        }
                    }
                }
            }
        }

        #region

        public string GetCurrentDate()
        {
            // In a custom format, "/" is replaced by the current culture's date separator, so the
            // text can differ between machines.
            DateTime dt = DateTime.Now;
            // フォーマットを指定して表示
            string str = dt.ToString("yyyy/MM/dd");
            return str;
        }

        public string GetCurrentTime()
        {
            // ":" is likewise replaced by the culture's time separator, and HH gives a 24-hour
            // clock.
            DateTime dt = DateTime.Now;
            // フォーマットを指定して表示
            string str = dt.ToString("HH:mm:ss");
            return str;
        }

        /// <summary>
        /// Clears the log-saving flag and the current log file name.
        /// </summary>
        private void PrepareMakeLogFile()
        {
            m_bLogSave = false;
            m_strCurLogFileName = "";
        }

        /// <summary>
        /// Sets the log-saving flag and clears the current log file name again.
        /// </summary>
        private void EndMakeLogFile()
        {
            m_bLogSave = true;
            m_strCurLogFileName = "";
        }


        #endregion
    }
}
