/*
 * Moves state written by the background worker threads onto the window. Those threads leave status
 * text, the current execution row, measured values and the battery level in fields, and the Paint
 * handler copies them into the grid, label and battery bars. A timer notices when an inspection
 * run has ended and then re-enables buttons and resets the well states. The same timer polls the
 * battery level over the serial port under a mutex and runs any log-file steps requested by flag.
 * A background worker steps the animation phase, and other methods reconnect the serial port with
 * an ENQ/ACK check and map the palette selection to the counts every loop here uses.
 */
namespace SuperMultiMode
{
    using System;
    using System.Management;
    using System.Windows.Forms;

    public partial class SuperMultiInspectionForm : Form
    {
        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Standard dispose pattern: the designer's components container is released only on a
            // managed dispose, while the base class is disposed on every path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ウィンドウ全体を再描画する毎に呼ばれるメソッド
        /// </summary>
        private void SuperMultiInspectionForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // StartAnimation, EndAnimation and the animation worker set m_bAnimationRefresh before
            // invalidating. Such a paint draws only the animation and clears the flag, so it skips
            // the status, grid and battery updates below until a later paint.
            if (m_bAnimationRefresh)
            {
                DispAnimation();
                m_bAnimationRefresh = false;
            }
            else
            {
                // Only the SM and SF modes update the grid here; any other mode goes straight to
                // the battery display below.
                if (m_dwFunctionMode == SM_REGISTRATION_MODE || m_dwFunctionMode == SM_INSPECTION_MODE)
                {
                    // While the SM worker loop runs, only progress is shown (status text, current
                    // row, animation); when it stops, the measured results in m_DispData are
                    // written into the grid.
                    if (m_bSMThreadLoop)
                    {
                        // m_strToolStrip1Text acts as a one-shot mailbox: non-empty text is copied
                        // to labelStatus and then cleared, so each message is applied once and an
                        // empty string means nothing is pending.
                        if (m_strToolStrip1Text != "")
                        {
                            labelStatus.Text = m_strToolStrip1Text;
                            m_strToolStrip1Text = "";
                        }

                        // The row selection is rebuilt only when the execution position differs
                        // from the saved m_nExeDispNumBk, so paints with an unchanged position
                        // leave the user's view alone.
                        if (m_nExeDispNum != m_nExeDispNumBk)                // 実行スレッドの現在位置が変わった
                        {
                            dataGridViewRegist.ClearSelection();
                            // m_nExeDispNum counts from 1, and 0 leaves no row selected. The row
                            // is offset by m_nStartOffs: with offset 4 and position 3 the selected
                            // row index is 4 + 3 - 1 = 6.
                            if (m_nExeDispNum > 0)
                            {
                                dataGridViewRegist.Rows[m_nStartOffs + m_nExeDispNum - 1].Selected = true;

                                // Scrolls only when the selected cell is off screen, making its
                                // row the first visible one.
                                if (!dataGridViewRegist.SelectedCells[0].Displayed)
                                {
                                    // If setting the first displayed row throws, the catch scrolls
                                    // down by a single row instead, so the view still moves toward
                                    // the current position.
                                    try
                                    {
                                        if (dataGridViewRegist.SelectedCells.Count > 0)
                                        {
                                            dataGridViewRegist.FirstDisplayedScrollingRowIndex = dataGridViewRegist.SelectedCells[0].RowIndex;
                                        }
                                    }
                                    catch(Exception ex)
                                    {
                                        ex.ToString();
                                        dataGridViewRegist.FirstDisplayedScrollingRowIndex += 1;
                                    }
                                }
                            }
                        }

                        DispAnimation();
                    }
                    else
                    {
                        if (m_strToolStrip1Text != "")
                        {
                            labelStatus.Text = m_strToolStrip1Text;
                            m_strToolStrip1Text = "";
                        }

                        // GetPaletteMaxNumber gives one grid row per well. A row is written only
                        // when its value and both addresses are non-negative; DispDataInit sets -1
                        // everywhere, so wells without results keep whatever text the cells
                        // already had.
                        int nPaletteMaxSize = GetPaletteMaxNumber();
                        for (int i = 0; i < nPaletteMaxSize; i++)
                        {
                            if (m_DispData[i].dValue >= 0 && m_DispData[i].nAddressX >= 0 && m_DispData[i].nAddressY >= 0)
                            {
                                dataGridViewRegist.Rows[i].Cells[2].Value = GetAddressXString(m_DispData[i].nAddressX);
                                dataGridViewRegist.Rows[i].Cells[1].Value = GetAddressYString(m_DispData[i].nAddressY);

                                double dVal = m_DispData[i].dValue;
                                // Values below 20 get one decimal ("#0.0", 3.14 becomes "3.1");
                                // from 20 upward "###" rounds to a whole number (123.6 becomes
                                // "124").
                                if (dVal < 20)
                                {
                                    dataGridViewRegist.Rows[i].Cells[3].Value = dVal.ToString("#0.0");
                                }
                                else
                                {
                                    dataGridViewRegist.Rows[i].Cells[3].Value = dVal.ToString("###");
                                }

                            }
                        }

                        // m_bAnimationEnd is raised by EndAnimation or by the animation worker as
                        // it exits. This paint consumes it, hiding pictureBox1 and showing
                        // lblBikou once the animation is over.
                        if (m_bAnimationEnd)
                        {
                            m_bAnimationEnd = false;
                            pictureBox1.Enabled = false;
                            pictureBox1.Visible = false;
                            lblBikou.Enabled = true;
                            lblBikou.Visible = true;
                        }
                    }
                }
                else if (m_dwFunctionMode == SF_REGISTRATION_MODE || m_dwFunctionMode == SF_INSPECTION_MODE)
                {
                    // SF counterpart of the SM branch above, keyed on m_bSFThreadLoop; here the
                    // scroll to the current row is not wrapped in a try/catch.
                    if (m_bSFThreadLoop)
                    {
                        if (m_strToolStrip1Text != "")
                        {
                            labelStatus.Text = m_strToolStrip1Text;
                            m_strToolStrip1Text = "";
                        }

                        if (m_nExeDispNum != m_nExeDispNumBk)                // 実行スレッドの現在位置が変わった
                        {
                            dataGridViewRegist.ClearSelection();
                            if (m_nExeDispNum > 0)
                            {
                                dataGridViewRegist.Rows[m_nStartOffs + m_nExeDispNum - 1].Selected = true;

                                if (!dataGridViewRegist.SelectedCells[0].Displayed)
                                {
                                    dataGridViewRegist.FirstDisplayedScrollingRowIndex = dataGridViewRegist.SelectedCells[0].RowIndex;
                                }
                            }
                        }

                        DispAnimation();
                    }
                    else
                    {
                        if (m_strToolStrip1Text != "")
                        {
                            labelStatus.Text = m_strToolStrip1Text;
                            m_strToolStrip1Text = "";
                        }

                        // 以下、実験機能モードの処理

                        int nPaletteMaxSize = GetPaletteMaxNumber();
                        // Same row rule as the SM results, but this branch also fills column 4
                        // from dMixValue, and values of 20 or more are formatted with "####".
                        for (int i = 0; i < nPaletteMaxSize; i++)
                        {
                            if (m_DispData[i].dValue >= 0 && m_DispData[i].nAddressX >= 0 && m_DispData[i].nAddressY >= 0)
                            {
                                dataGridViewRegist.Rows[i].Cells[2].Value = GetAddressXString(m_DispData[i].nAddressX);
                                dataGridViewRegist.Rows[i].Cells[1].Value = GetAddressYString(m_DispData[i].nAddressY);

                                double dVal = m_DispData[i].dValue;
                                if (dVal >= 20)
                                {
                                    dataGridViewRegist.Rows[i].Cells[3].Value = dVal.ToString("####");
                                }
                                else
                                {
                                    dataGridViewRegist.Rows[i].Cells[3].Value = dVal.ToString("#0.0");
                                }

                                // Mixed values follow the same two formats, but anything not above
                                // 0 (including the -1 from DispDataInit) leaves column 4 blank
                                // instead of showing a number.
                                dVal = m_DispData[i].dMixValue;

                                if (dVal >= 20)
                                {
                                    dataGridViewRegist.Rows[i].Cells[4].Value = dVal.ToString("####");
                                }
                                else if (dVal > 0)
                                {
                                    dataGridViewRegist.Rows[i].Cells[4].Value = dVal.ToString("#0.0");
                                }
                                else
                                {
                                    dataGridViewRegist.Rows[i].Cells[4].Value = "";
                                }
                            }
                        }

                        if(m_bAnimationEnd)
                        {
                            m_bAnimationEnd = false;
                            pictureBox1.Enabled = false;
                            pictureBox1.Visible = false;
                            lblBikou.Enabled = true;
                            lblBikou.Visible = true;
                        }
                    }

                }

                // Maps m_nBatLevel onto three bars: level 3 fills all of them, level 2 fills bars
                // 3 and 2, and level 1 fills only bar 3. Any other level leaves the bars as they
                // are. Each bar is assigned only when its Value differs from the target.
                if (m_nBatLevel == 3)
                {
                    if (prgrsBat3.Value != 100)
                        prgrsBat3.Value = 100;

                    if (prgrsBat2.Value != 100)
                        prgrsBat2.Value = 100;

                    if (prgrsBat1.Value != 100)
                        prgrsBat1.Value = 100;
                }
                else if (m_nBatLevel == 2)
                {
                    if (prgrsBat3.Value != 100)
                        prgrsBat3.Value = 100;

                    if (prgrsBat2.Value != 100)
                        prgrsBat2.Value = 100;

                    if (prgrsBat1.Value != 0)
                        prgrsBat1.Value = 0;
                }
                else if (m_nBatLevel == 1)
                {
                    if (prgrsBat3.Value != 100)
                        prgrsBat3.Value = 100;

                    if (prgrsBat2.Value != 0)
                        prgrsBat2.Value = 0;

                    if (prgrsBat1.Value != 0)
                        prgrsBat1.Value = 0;
                }
            }
        }

        /// <summary>
        /// Validates a start/end selection and writes the execution range into the ref parameters.
        /// If either value is negative, or start is greater than end, it returns false and leaves
        /// the outputs untouched. If either value is 0, the whole palette is chosen: with 96 wells
        /// that is 0..95, and with PALETTE_NONE (max -1) the end becomes -2. Otherwise both values
        /// are copied unchanged.
        /// </summary>
        private bool CheckExeNumber(ref int nStartNo, ref int nEndNo, int nStartSel, int nEndSel)
        {
            bool bFlag = true;
            if (nStartSel < 0 || nEndSel < 0)
            {
                bFlag = false;
            }
            else if (nStartSel == 0 || nEndSel == 0)
            {
                nStartNo = 0;
                nEndNo = GetPaletteMaxNumber() - 1;
            }
            else if (nStartSel > nEndSel)
            {
                bFlag = false;
            }
            else
            {
                nStartNo = nStartSel;
                nEndNo = nEndSel;
            }

            return bFlag;
        }

        /// <summary>
        /// 実行開始位置コンボのアイテムが選択された際に呼ばれるメソッド
        /// </summary>
        private void cmbExeStart_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// 実行終了位置コンボのアイテムが選択された際に呼ばれるメソッド
        /// </summary>
        private void cmbExeEnd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Delegates to the start-combo handler, whose body is empty, so an end selection
            // triggers no extra work here.
            cmbExeStart_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// タイマーイベントで呼ばれるメソッド
        /// </summary>
        private void timerChecker_Tick(object sender, System.EventArgs e)
        {
            // A run counts as finished when the execution thread flag is false while btnExecute is
            // still disabled. Re-enabling btnExecute below makes this block run only once per run
            // instead of on every tick.
            if (m_dwFunctionMode == SM_INSPECTION_MODE) // 分析テーブル動作の時
            {
                if ((m_bSMExeThreadLoop == false) && (btnExecute.Enabled == false)) // 分析テーブル動作が終了した時
                {
                        btnPatternRegist.Enabled = true;                    // 分析テーブル登録ボタンを押下可に
                        btnPatternSelect.Enabled = true;                    // パターン選択ボタンを押下可に
                        btnDelete.Enabled = true;                           // 削除ボタンを押下可に
                        btnExecute.Enabled = true;                          // 実行ボタンを押下可に
                        
                        btnEnd.Enabled = true;                              // 終了ボタンを押下可に
                        btnStop.Enabled = false;                            // ストップボタンを押下不可に

                        int nCXnum, nCYnum;                                 // パレットサイズ
                        // The reset below runs only when some palette is selected; any selection
                        // not listed falls back to a 12 x 8 grid.
                        if (m_nPaletteSel != PALETTE_NONE)                  // 特定パレット未選択時
                        {
                            nCXnum = 12;                                    // Ｘ方向12
                            nCYnum = 8;                                     // Ｙ方向 8 ウェルで画面を表示
                            if (m_nPaletteSel == PALETTE12_12_1)            // 標準スライド選択の時
                            {
                                nCXnum = 12;                                // Ｘ方向12
                                nCYnum = 1;                                 // Ｙ方向 1 ウェルで画面を表示
                            }
                            else if (m_nPaletteSel == PALETTE8_8_1)         // 横一列8本スライド選択の時
                            {
                                nCXnum = 8;                                 // Ｘ方向 8
                                nCYnum = 1;                                 // Ｙ方向 1 ウェルで画面を表示
                            }
                            else if (m_nPaletteSel == PALETTE384_24_16)     // 384ウェルプレート選択の時
                            {
                                nCXnum = 24;                                // X 方向24
                                nCYnum = 16;                                // y 方向16 ウェルで画面を表示
                            }
                            else if (m_nPaletteSel == PALETTE24_6_4)        // 24ウェルプレート選択の時
                            {
                                nCXnum = 6;                                 // X 方向 6 
                                nCYnum = 4;                                 // y 方向 4 ウェルで画面を表示
                            }
                            else if (m_nPaletteSel == PALETTE6_3_2)         // 特殊スライド選択の時
                            {
                                nCXnum = 3;                                 // X 方向 3 
                                nCYnum = 2;                                 // y 方向 2 ウェルで画面を表示
                            }
                            else if (m_nPaletteSel == PALETTE_FREE)
                            {
                                nCXnum = m_nPaletteX;
                                nCYnum = m_nPaletteY;
                            }

                            // ここから 完了動作

                            for (int i = 0; i < nCXnum; i++)                    // X 方向エリア全体の繰り返し
                            {
                                // Walks every well of the active palette; unused wells are
                                // skipped.
                                for (int j = 0; j < nCYnum; j++)                // y 方向エリア全体の繰り返し
                                {
                                    // Wells left in one of the execution states (end, exhaust,
                                    // prepared, absorbed, or the value 256) go back to
                                    // REGI_SELECTED, so the next run starts from the registered
                                    // state. Other states are not changed.
                                    if (m_nInspect[i, j] != NONE_USED)          // アイテムが存在する時
                                    {
                                        if( m_nInspect[ i, j ] == EXE_END
                                              || m_nInspect[ i, j ] == EXE_EXHAUST
                                              || m_nInspect[ i, j ] == EXE_PREPARED
                                              || m_nInspect[ i, j ] == EXE_ABSORBED
                                              || m_nInspect[ i, j ] == 256 )
                                        {
                                            m_nInspect[ i, j ] = REGI_SELECTED ;    // 未完了の色に
                                        }
                                    }
                                }
                            }
                            // Repaints the palette view so the reset well colours appear.
                            dGV96PatInspect.Invalidate();                       // パレット画面更新
                        }

                        // Rows from m_nAbsorbStart up to, but not including, m_nAbsorbEnd get the
                        // default back colour again (start 2, end 5 resets rows 2, 3 and 4). Both
                        // fields are then set to -1 so this runs only once.
                        if (m_nAbsorbStart >= 0 && m_nAbsorbEnd >= 0)
                        {
                            for (int i = m_nAbsorbStart; i < m_nAbsorbEnd; i++)
                            {
                                DataGridViewRow dataGridViewRow = dataGridViewRegist.Rows[i];
                                dataGridViewRow.DefaultCellStyle.BackColor = m_defaultCellStyle.BackColor;
                            }

                            dataGridViewRegist.Invalidate();
                            m_nAbsorbStart = -1;
                            m_nAbsorbEnd = -1;
                        }                        
                        // Restores row-header selection in the grid once the run has ended.
                        dataGridViewRegist.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect; 

                }
            }
            else if (m_dwFunctionMode == SF_INSPECTION_MODE) // 実験機能分析テーブル動作の時
            {
                // SF version of the end-of-run handling: the same button and well reset, but
                // without the absorb-row colour restore.
                if ((m_bSFExeThreadLoop == false) && (btnExecute.Enabled == false)) // 実験機能分析テーブル動作が終了した時
                {
                    btnPatternRegist.Enabled = true;                    // 分析テーブル登録ボタンを押下可に
                    btnPatternSelect.Enabled = true;                    // パターン選択ボタンを押下可に
                    btnDelete.Enabled = true;                           // 削除ボタンを押下可に
                    btnExecute.Enabled = true;                          // 実行ボタンを押下可に

                    btnEnd.Enabled = true;                              // 終了ボタンを押下可に
                    btnStop.Enabled = false;                            // ストップボタンを押下不可に

                    int nCXnum, nCYnum;                                 // パレットサイズ
                    if (m_nPaletteSel != PALETTE_NONE)                  // 特定パレット未選択時
                    {
                        nCXnum = 12;                                    // Ｘ方向12
                        nCYnum = 8;                                     // Ｙ方向 8 ウェルで画面を表示
                        if (m_nPaletteSel == PALETTE12_12_1)            // 標準スライド選択の時
                        {
                            nCXnum = 12;                                // Ｘ方向12
                            nCYnum = 1;                                 // Ｙ方向 1 ウェルで画面を表示
                        }
                        else if (m_nPaletteSel == PALETTE8_8_1)         // 横一列8本スライド選択の時
                        {
                            nCXnum = 8;                                 // Ｘ方向 8
                            nCYnum = 1;                                 // Ｙ方向 1 ウェルで画面を表示
                        }
                        else if (m_nPaletteSel == PALETTE384_24_16)     // 384ウェルプレート選択の時
                        {
                            nCXnum = 24;                                // X 方向24
                            nCYnum = 16;                                // y 方向16 ウェルで画面を表示
                        }
                        else if (m_nPaletteSel == PALETTE24_6_4)        // 24ウェルプレート選択の時
                        {
                            nCXnum = 6;                                 // X 方向 6 
                            nCYnum = 4;                                 // y 方向 4 ウェルで画面を表示
                        }
                        else if (m_nPaletteSel == PALETTE6_3_2)         // 特殊スライド選択の時
                        {
                            nCXnum = 3;                                 // X 方向 3 
                            nCYnum = 2;                                 // y 方向 2 ウェルで画面を表示
                        }
                        else if (m_nPaletteSel == PALETTE_FREE)
                        {
                            nCXnum = m_nPaletteX;
                            nCYnum = m_nPaletteY;
                        }

                        // ここから 完了動作

                        for (int i = 0; i < nCXnum; i++)                    // X 方向エリア全体の繰り返し
                        {
                            for (int j = 0; j < nCYnum; j++)                // y 方向エリア全体の繰り返し
                            {
                                if (m_nInspect[i, j] != NONE_USED)          // アイテムが存在する時
                                {
                                    if( m_nInspect[ i, j ] == EXE_END
                                            || m_nInspect[ i, j ] == EXE_EXHAUST
                                            || m_nInspect[ i, j ] == EXE_PREPARED
                                            || m_nInspect[ i, j ] == EXE_ABSORBED
                                            || m_nInspect[ i, j ] == 256 )
                                    {
                                        m_nInspect[ i, j ] = REGI_SELECTED; // 未完了の色に
                                    }
                                }
                            }
                        }
                        dGV96PatInspect.Invalidate();                       // パレット画面更新
                    }
                    dataGridViewRegist.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect; 

                }
            }

            // Battery polling is skipped while backgroundSMWorker is busy. The counter keeps
            // counting only on idle ticks, and the query fires on the first tick where it exceeds
            // CHECK_THREAD_INTERVAL, so with an interval of 10 it fires every 11 idle ticks.
            if (!backgroundSMWorker.IsBusy)
            {
                m_nVBatCheckCount++;
                if (m_nVBatCheckCount > CHECK_THREAD_INTERVAL)
                {
                    GetVBatLevel();

                    // The bar values themselves are set from m_nBatLevel in the form's Paint
                    // handler; here the bars are only invalidated.
                    prgrsBat1.Invalidate();
                    prgrsBat2.Invalidate();
                    prgrsBat3.Invalidate();
                    m_nVBatCheckCount = 0;
                }
            }

            // Log-file steps are requested by flag and carried out here on the timer's thread.
            // Each flag is cleared after its call, so one request runs exactly once.
            if (m_bPrepareMakeLogFile)
            {
                PrepareMakeLogFile();
                m_bPrepareMakeLogFile = false;
            }

            if (m_bEndMakeLogFile)
            {
                EndMakeLogFile();
                m_bEndMakeLogFile = false;
            }
        }

        /// <summary>
        /// Marks all 384 display entries as empty with -1, the sentinel the Paint loops test before
        /// writing a grid row. 384 is the well count of the 384-well plate.
        /// </summary>
        private void DispDataInit()
        {
            for (int i = 0; i < 384; ++i)
            {
                m_DispData[i].dValue = -1;
                m_DispData[i].dMixValue = -1;
                m_DispData[i].nAddressX = -1;
                m_DispData[i].nAddressY = -1;
            }
        }

        /// <summary>
        /// Blanks columns 1 to 4 for as many rows as the palette has wells; with PALETTE_NONE the
        /// count is -1 and no row is touched.
        /// </summary>
        private void dgvRegistDispInit()
        {
            int nPaletteMaxSize = GetPaletteMaxNumber();
            for (int i = 0; i < nPaletteMaxSize; i++)
            {
                dataGridViewRegist.Rows[i].Cells[1].Value = "";
                dataGridViewRegist.Rows[i].Cells[2].Value = "";
                dataGridViewRegist.Rows[i].Cells[3].Value = "";
                dataGridViewRegist.Rows[i].Cells[4].Value = "";
            }
        }

        /// <summary>
        /// nMaxX and nMaxY are inclusive last indices, one less than the palette's width and
        /// height. Any selection not listed keeps 11 and 7, a 12 x 8 grid, and PALETTE_NONE uses -1
        /// so no well becomes usable.
        /// </summary>
        private void Pattern96DataInit()
        {
            int i, j;
            int nMaxX, nMaxY;

            nMaxX = 11; nMaxY = 7;
            if (m_nPaletteSel == PALETTE12_12_1)        // 標準スライド選択の時
            {
                nMaxX = 11;                             // Ｘ方向モード設定値
                nMaxY = 0;                              // Ｙ方向モード設定値 
            }
            else if (m_nPaletteSel == PALETTE8_8_1)     // 横一列8本スライド選択の時
            {
                nMaxX = 7;                              // Ｘ方向モード設定値
                nMaxY = 0;                              // Ｙ方向モード設定値
            }
            else if (m_nPaletteSel == PALETTE384_24_16) // 384ウェルプレート選択の時
            {
                nMaxX = 23;                             // X 方向モード設定値
                nMaxY = 15;                             // y 方向モード設定値
            }
            else if (m_nPaletteSel == PALETTE24_6_4)    // 24ウェルプレート選択の時
            {
                nMaxX = 5;                              // X 方向モード設定値
                nMaxY = 3;                              // y 方向モード設定値
            }
            else if (m_nPaletteSel == PALETTE6_3_2)     // 特殊スライド選択の時
            {
                nMaxX = 2;                              // X 方向モード設定値
                nMaxY = 1;                              // y 方向モード設定値
            }
            else if(m_nPaletteSel == PALETTE_NONE)
            {
                nMaxX = -1;
                nMaxY = -1;
            }
            else if (m_nPaletteSel == PALETTE_FREE)
            {
                nMaxX = m_nPaletteX - 1;
                nMaxY = m_nPaletteY - 1;
            }

            // First marks the full 24 x 16 extent (the 384-well plate size) as outside any
            // palette, so cells left over from a larger earlier palette are cleared.
            for (i = 0; i < 24; ++i)
            {
                for (j = 0; j < 16; ++j)
                {
                    m_nInspect[i, j] = NONE_PALETTE;
                }
            }

            // Then the active rectangle becomes NONE_USED. For the 24-well plate, indices 0..5 by
            // 0..3 give 24 cells.
            for (i = 0; i <= nMaxX; i++)                // 指定した方向エリア全体の繰り返し
            {
                for (j = 0; j <= nMaxY; j++)            // 非アクティブエリア以外はアイドル色に
                {
                    m_nInspect[i, j] = NONE_USED;
                }
            }
        }

        /// <summary>
        /// Queries the device's battery level and stores it in m_nBatLevel. It returns early,
        /// before taking the mutex, when disconnected or in XOFF mode. The request is a five-byte
        /// frame between STX and ETX, and the reply is a seven-byte packet read after the receive
        /// buffer has been cleared.
        /// </summary>
        private void GetVBatLevel()
        {
            byte[] sendData = new byte[8];
            byte[] recvData = new byte[8];
            int nSndCount = 0;

            if (m_bDisconnct)
            {
                return;
            }

            if (m_bXoffMode)
            {
                return;
            }

            sendData[nSndCount++] = STX;
            sendData[nSndCount++] = 0x02;
            sendData[nSndCount++] = 0x00;
            sendData[nSndCount++] = 0x4c;
            sendData[nSndCount++] = ETX;

            try
            {
                // m_SMMutex serialises use of the serial port with every other holder of the
                // mutex. An AbandonedMutexException still leaves the mutex owned by this thread,
                // so the query goes ahead.
                m_SMMutex.WaitOne();
            }
            catch (System.Threading.AbandonedMutexException)     // 放棄されたミューテックスも取得済み
            {
            }

            try
            {
                ClearSerialBuffermsec(ref m_SerialPort, CLEAR_R_BUFF_TIME);

                m_SerialPort.Write(sendData, 0, nSndCount);

                GetSerialSTXPacket(ref m_SerialPort, ref recvData, 7, CLEAR_R_BUFF_TIME2);

                // The reply is accepted only if it starts with STX, ends with ETX at index 6 and
                // echoes the request byte 0x4c at index 3; the level is then taken from byte 5.
                // Otherwise, and on any exception, the previous level is kept.
                if (recvData[0] == STX && recvData[3] == 0x4c && recvData[6] == ETX)
                {
                    m_nBatLevel = recvData[5];
                }

            }
            catch (Exception)
            {
            }

            // The release sits outside the try, so it runs after both a successful exchange and a
            // swallowed exception.
            m_SMMutex.ReleaseMutex();
        }

        private void dataGridViewRegist_CellClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void groupTestInput_Enter(object sender, EventArgs e)
        {

        }

        private void coToolStripMenuItem_Copy_Click(object sender, EventArgs e)
        {
            // Copies the grid's selected cells in the format DataGridView produces for the
            // clipboard.
            Clipboard.SetDataObject(dataGridViewRegist.GetClipboardContent());
        }

        /// <summary>
        /// Pastes tab-separated clipboard text into the grid, starting at the current cell, one
        /// clipboard line per grid row. It then re-derives the well addresses from columns 2 (X)
        /// and 1 (Y), updates m_nInspect and m_DispData, and refreshes both grids.
        /// </summary>
        private void coToolStripMenuItem_Paste_Click(object sender, EventArgs e)
        {
            if (dataGridViewRegist.CurrentCell == null)
            {
                return;
            }

            int nRow, nCol;

            nRow = dataGridViewRegist.CurrentCell.RowIndex;
            nCol = dataGridViewRegist.CurrentCell.ColumnIndex;
            // Column 0 is never a valid paste target; pasting there shows an error and changes
            // nothing.
            if (nCol < 1)
            {
                MessageBox.Show(SuperMultiMode.Properties.Resources.ids_InvalidCopyDest, SuperMultiMode.Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string strClipboard = Clipboard.GetText();

            if (string.IsNullOrEmpty(strClipboard))
            {
                return;
            }
            // Turns CRLF and lone CR into LF, so text from any source splits the same way.
            strClipboard = strClipboard.Replace("\r\n", "\n");
            strClipboard = strClipboard.Replace('\r', '\n');
            // Trailing newlines are removed before the split, so "a\tb\n" gives one line rather
            // than an extra empty one.
            var lines = strClipboard.TrimEnd('\n').Split('\n');

            // Rejects the whole paste if the lines would run past the last row: 3 lines at row 94
            // of 96 give 97 > 96.
            if (lines.Length + nRow > dataGridViewRegist.RowCount)
            {
                MessageBox.Show(SuperMultiMode.Properties.Resources.ids_InvalidCopyArea, SuperMultiMode.Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            foreach (var strLine in lines)
            {
                var strCells = strLine.Split('\t');

                // The width check runs line by line, so a too-wide later line stops the paste
                // after earlier lines have already been written.
                if (strCells.Length + nCol > dataGridViewRegist.ColumnCount)
                {
                    MessageBox.Show(SuperMultiMode.Properties.Resources.ids_InvalidCopyArea, SuperMultiMode.Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                DataGridViewRow currentRow = dataGridViewRegist.Rows[nRow];

                int nCurCol = nCol;
                for (int j = 0; j < strCells.Length; j++)
                {
                    currentRow.Cells[nCurCol++].Value = strCells[j];
                }

                // Addresses are read back from the cells just written; only non-negative results
                // are used below.
                int nXIndex = GetAddressXNumber((string)currentRow.Cells[2].Value);
                int nYIndex = GetAddressYNumber((string)currentRow.Cells[1].Value);
                if (nXIndex >= 0 && nYIndex >= 0)
                {
                    // The X index is compared with the grid row and the Y index with the paste
                    // column. A match marks the well REGI_SELECTING; otherwise it becomes
                    // REGI_SELECTED.
                    if (nXIndex == nRow && nYIndex == nCol)
                    {
                        m_nInspect[nXIndex, nYIndex] = REGI_SELECTING;
                    }
                    else
                    {
                        m_nInspect[nXIndex, nYIndex] = REGI_SELECTED;
                    }
                }
                
                // X and Y are stored separately, so a row with only one valid address still
                // updates that half of m_DispData.
                if (nXIndex >= 0)
                {
                    m_DispData[nRow].nAddressX = nXIndex;
                }

                if( nYIndex >= 0 )
                {
                    m_DispData[ nRow ].nAddressY = nYIndex ;
                }

                nRow++;
            }

            // ReSetGridData runs after all rows are pasted; DoEvents then lets the invalidated
            // grids repaint at once.
            ReSetGridData();
            dataGridViewRegist.Invalidate();
            dGV96PatInspect.Invalidate();
            Application.DoEvents();
        }

        private void btnSaveLog_Click(object sender, EventArgs e)
        {
            // Writes the log with MakeLogFile2 and finishes it with EndMakeLogFile, then
            // re-enables the save and registration buttons.
            MakeLogFile2();
            EndMakeLogFile();
            btnSaveLog.Enabled = true;
            btnPatternRegist.Enabled = true;
        }

        private void timerAnimation_Tick(object sender, EventArgs e)
        {
            // Advances the animation phase in a cycle: Move goes 0, Pre, Post, 0; SingleMoveDisp
            // and SFMoveDisp go 0, Movement, Dispensing, 0; Dual goes 0, Sip1, Sip2, Exhaust, 0. A
            // type or phase not listed leaves the phase unchanged. The animation worker's loop
            // uses the same transitions.
            switch (m_nAnimeType)
            {
                case (int)ANIMATION.Move:
                    switch (m_nAnimePhase)
                    {
                        case 0:
                            m_nAnimePhase = (int)ANIMATION_MOVE.Pre;
                            break;
                        case (int)ANIMATION_MOVE.Pre:
                            m_nAnimePhase = (int)ANIMATION_MOVE.Post;
                            break;
                        case (int)ANIMATION_MOVE.Post:
                            m_nAnimePhase = 0;
                            break;
                    }
                    break;
                case (int)ANIMATION.SingleMoveDisp:
                    switch (m_nAnimePhase)
                    {
                        case 0:
                            m_nAnimePhase = (int)ANIMATION_END.Movement;
                            break;
                        case (int)ANIMATION_END.Movement:
                            m_nAnimePhase = (int)ANIMATION_END.Dispensing;
                            break;
                        case (int)ANIMATION_END.Dispensing:
                            m_nAnimePhase = 0;
                            break;
                    }
                    break;
                case (int)ANIMATION.SFMoveDisp:
                    switch (m_nAnimePhase)
                    {
                        case 0:
                            m_nAnimePhase = (int)ANIMATION_END.Movement;
                            break;
                        case (int)ANIMATION_END.Movement:
                            m_nAnimePhase = (int)ANIMATION_END.Dispensing;
                            break;
                        case (int)ANIMATION_END.Dispensing:
                            m_nAnimePhase = 0;
                            break;
                    }
                    break;
                case (int)ANIMATION.Dual:
                    switch (m_nAnimePhase)
                    {
                        case 0:
                            m_nAnimePhase = (int)ANIMATION_DUAL.Sip1;
                            break;
                        case (int)ANIMATION_DUAL.Sip1:
                            m_nAnimePhase = (int)ANIMATION_DUAL.Sip2;
                            break;
                        case (int)ANIMATION_DUAL.Sip2:
                            m_nAnimePhase = (int)ANIMATION_DUAL.Exhaust;
                            break;
                        case (int)ANIMATION_DUAL.Exhaust:
                            m_nAnimePhase = 0;
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        private void StartAnimation(int nType)
        {
            // Asking again for the type already running returns at once, so repeated calls do not
            // restart the phase.
            if (nType == m_nAnimeType)
            {
                return;
            }

            // Only the four animation types are accepted; any other value changes nothing.
            if (nType == (int)ANIMATION.Move
                || nType == (int)ANIMATION.SingleMoveDisp
                || nType == (int)ANIMATION.SFMoveDisp
                || nType == (int)ANIMATION.Dual)
            {
                m_nAnimeType = nType;
                m_nAnimePhase = 0;
                m_bAnimationLoop = true;
                m_bAnimationRefresh = true;
                // The invalidate draws the first frame right away, since m_bAnimationRefresh makes
                // Paint draw only the animation.
                Invalidate();
                // If the worker is already running with another type, it is not restarted; its
                // loop reads m_nAnimeType on each pass and picks up the new type and phase.
                if (!backgroundAnimationWorker.IsBusy)
                {
                    backgroundAnimationWorker.RunWorkerAsync();
                }
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Stops the animation. If the worker is running, clearing m_bAnimationLoop lets it leave
        /// after its current sleep, and the worker then raises m_bAnimationEnd itself. Otherwise
        /// m_bAnimationEnd is set here, so the next non-animation paint hides pictureBox1.
        /// m_nAnimeType is reset to 0, so the next StartAnimation call is accepted whatever its
        /// type.
        /// </summary>
        private void EndAnimation()
        {
            if (backgroundAnimationWorker.IsBusy)
            {
                if (m_bAnimationLoop)
                {
                    m_bAnimationLoop = false;
                    m_bAnimationRefresh = true;

                    Invalidate();
                    Application.DoEvents();
                }
            }
            else
            {
                m_bAnimationEnd = true;
            }
            m_nAnimeType = 0;
        }

        /// <summary>
        /// Runs on the BackgroundWorker's thread until m_bAnimationLoop is cleared. Each pass
        /// advances the phase the same way as timerAnimation_Tick, raises m_bAnimationRefresh,
        /// invalidates the form and sleeps ANIMATION_THREAD_INTERVAL milliseconds.
        /// </summary>
        private void backgroundAnimationWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            m_bAnimationStart = true;
            while (m_bAnimationLoop == true)
            {
                switch (m_nAnimeType)
                {
                    case (int)ANIMATION.Move:
                        switch (m_nAnimePhase)
                        {
                            case 0:
                                m_nAnimePhase = (int)ANIMATION_MOVE.Pre;
                                break;
                            case (int)ANIMATION_MOVE.Pre:
                                m_nAnimePhase = (int)ANIMATION_MOVE.Post;
                                break;
                            case (int)ANIMATION_MOVE.Post:
                                m_nAnimePhase = 0;
                                break;
                        }
                        break;
                    case (int)ANIMATION.SingleMoveDisp:
                        switch (m_nAnimePhase)
                        {
                            case 0:
                                m_nAnimePhase = (int)ANIMATION_END.Movement;
                                break;
                            case (int)ANIMATION_END.Movement:
                                m_nAnimePhase = (int)ANIMATION_END.Dispensing;
                                break;
                            case (int)ANIMATION_END.Dispensing:
                                m_nAnimePhase = 0;
                                break;
                        }
                        break;
                    case (int)ANIMATION.SFMoveDisp:
                        switch (m_nAnimePhase)
                        {
                            case 0:
                                m_nAnimePhase = (int)ANIMATION_END.Movement;
                                break;
                            case (int)ANIMATION_END.Movement:
                                m_nAnimePhase = (int)ANIMATION_END.Dispensing;
                                break;
                            case (int)ANIMATION_END.Dispensing:
                                m_nAnimePhase = 0;
                                break;
                        }
                        break;
                    case (int)ANIMATION.Dual:
                        switch (m_nAnimePhase)
                        {
                            case 0:
                                m_nAnimePhase = (int)ANIMATION_DUAL.Sip1;
                                break;
                            case (int)ANIMATION_DUAL.Sip1:
                                m_nAnimePhase = (int)ANIMATION_DUAL.Sip2;
                                break;
                            case (int)ANIMATION_DUAL.Sip2:
                                m_nAnimePhase = (int)ANIMATION_DUAL.Exhaust;
                                break;
                            case (int)ANIMATION_DUAL.Exhaust:
                                m_nAnimePhase = 0;
                                break;
                        }
                        break;
                    default:
                        break;
                }
                m_bAnimationRefresh = true;
                Invalidate();
                Application.DoEvents();
                System.Threading.Thread.Sleep(ANIMATION_THREAD_INTERVAL);
            }

            // On exit the end flag is raised and both pictureBox1 and the form are invalidated, so
            // the next paint hides the animation and shows lblBikou.
            m_bAnimationEnd = true;
            pictureBox1.Invalidate(false);
            Invalidate();
            Application.DoEvents();
        }

        private void backgroundAnimationWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {

        }

        private void backgroundAnimationWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Closes and reopens the given serial port and checks the device with ENQ/ACK. It returns
        /// true only if the port opened and CheckResponseSM succeeded. The m_bReconnect flags act
        /// as a request/response handshake and are all cleared before returning.
        /// </summary>
        public bool ReConnectionBT(ref System.IO.Ports.SerialPort SerialPort, bool bThreadCall)
        {
            bool bRetVal = false;

            m_bReconnectRes = false;
            m_bReconnectReq = true;
            m_bReconnectReqLoop = true;
            m_bReconnectResLoop = false;

            // When called from the UI (bThreadCall false) in an inspection mode, it pumps messages
            // every millisecond. The wait ends when backgroundSMWorker is no longer busy or when
            // m_bReconnectRes turns true.
            if (bThreadCall == false)
            {
                if (m_dwFunctionMode == SM_INSPECTION_MODE || m_dwFunctionMode == SF_INSPECTION_MODE) // 装置動作の時
                {
                    // 装置動作用スレッドの処理を停止させる。
                    while ((m_bReconnectReqLoop == true) && backgroundSMWorker.IsBusy)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(1);
                        if (m_bReconnectRes == true)
                        {
                            m_bReconnectReqLoop = false;
                        }
                    }
                }
            }

            try
            {
                if (SerialPort.IsOpen == true)
                {
                    SerialPort.Close();
                }

                // Open is retried while m_bReconnectReq stays set. A timeout, IO or access error
                // ends the attempts with false. Other exceptions leave the flag set, so Open is
                // tried again at once.
                while (m_bReconnectReq == true)
                {

                    try
                    {
                        SerialPort.Open();
                    }
                    catch (Exception ex)
                    {
                        if (ex is TimeoutException || ex is System.IO.IOException || ex is UnauthorizedAccessException)
                        {
                            m_bReconnectRes = false;
                            m_bReconnectReq = false;
                            bRetVal = false;
                        }
                    }

                    // Once the port is open, a single ENQ/ACK exchange decides the result. On
                    // failure an error is shown and the port is closed again; in both cases the
                    // loop ends.
                    if (SerialPort.IsOpen == true) 
                    {
                        if (CheckResponseSM(ref SerialPort) == false)     // ピペティドライバ接続確認成功?
                        {
                            MessageBox.Show(SuperMultiMode.Properties.Resources.ids_PipettyNotReady, SuperMultiMode.Properties.Resources.ids_AplTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                            SerialPort.Close();
                            bRetVal = false;
                        }
                        else
                        {
                            bRetVal = true;
                        }

                        m_bReconnectReq = false;
                    }
                }
            }
            catch (System.Threading.AbandonedMutexException)
            {
                // On an abandoned mutex it reports the system as busy, pauses 500 ms and returns
                // false.
                MessageBox.Show(SuperMultiMode.Properties.Resources.ids_SystemBusy, SuperMultiMode.Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.DoEvents();
                System.Threading.Thread.Sleep(500);
                bRetVal = false;
            }

            m_bReconnectRes = false;
            m_bReconnectReq = false;

            return bRetVal;
        }


        private void btnReConnection_Click(object sender, EventArgs e)
        {
            // The button stays disabled while the reconnect runs, so it cannot be started twice.
            btnReConnection.Enabled = false;

            // Closes any open message window first. m_bMessageFlag is cleared only if Close and
            // Dispose both succeed, and exceptions from them are ignored.
            if (m_bMessageFlag)
            {
                m_MessageFrm.m_strMessage = "";

                try
                {
                    m_MessageFrm.Close();
                    m_MessageFrm.Dispose();

                    m_bMessageFlag = false;
                }
                catch
                {
                }
            }

             // The reconnect result is not used here; failures show their own message boxes inside
             // ReConnectionBT.
             ReConnectionBT(ref m_SerialPort, false);

            btnReConnection.Enabled = true;
        }

        /// <summary>
        /// Sends a single ENQ byte after discarding both port buffers. It waits up to 2000 ms for a
        /// reply byte and succeeds only if that byte is ACK. Read runs whether or not the wait saw
        /// data; a TimeoutException or IOException from it gives false.
        /// </summary>
        private bool CheckResponseSM(ref System.IO.Ports.SerialPort SerialPort)
        {
            byte[] sendData = new byte[16];
            byte[] recvData = new byte[4];
            bool bRetVal = false;
            int nCount = 0;

            sendData[nCount++] = ENQ;
        
            try
            {
                SerialPort.DiscardOutBuffer();
                SerialPort.DiscardInBuffer();

                SerialPort.Write(sendData, 0, nCount);

                WaitSerialReceiveSM(ref SerialPort, 1, 2000);
                SerialPort.Read(recvData, 0, 1);

                if (recvData[0] == ACK)        // これでなければNG
                {
                    bRetVal = true;
                }
            }
            catch (TimeoutException)
            {
                bRetVal = false;
            }
            catch (System.IO.IOException)
            {
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        /// Returns true as soon as at least nBytes are waiting in the port's buffer. nTime is an
        /// inactivity limit, not a total: each change in BytesToRead restarts the timer. With nTime
        /// 2000, a byte that arrives after 1500 ms gives another 2000 ms for the rest.
        /// </summary>
        private bool WaitSerialReceiveSM(ref System.IO.Ports.SerialPort SerialPort, int nBytes, int nTime)
        {
            int nTimeOld, nTimeNow;
            int nBytesOld, nBytesNow;

            // Masking with Int32.MaxValue keeps the tick values non-negative.
            nTimeOld = System.Environment.TickCount & Int32.MaxValue;
            nTimeNow = System.Environment.TickCount & Int32.MaxValue;
            nBytesOld = 0;
            nBytesNow = 0;
            try
            {
                while (nTimeNow - nTimeOld < nTime)
                {
                    nBytesNow = SerialPort.BytesToRead;
                    if (nBytesNow >= nBytes)
                    {
                        return true;
                    }

                    // Polls every 20 ms. An InvalidOperationException, for example from a closed
                    // port, ends the wait with false.
                    System.Threading.Thread.Sleep(20);
                    nTimeNow = System.Environment.TickCount & Int32.MaxValue;

                    if (nBytesNow != nBytesOld)
                    {
                        nBytesOld = nBytesNow;
                        nTimeOld = nTimeNow;
                    }
                }
            }
            catch (InvalidOperationException)
            {
            }
            return false;
        }

        /// <summary>
        /// Returns the number of wells in the selected palette, which is also the grid row count
        /// used elsewhere. Any selection not listed gives 96. PALETTE_NONE gives -1, so loops from
        /// 0 to this count run zero times. PALETTE_FREE gives width times height, for example 10 x
        /// 5 = 50.
        /// </summary>
        private int GetPaletteMaxNumber()
        {
            int nMax=96;
            if (m_nPaletteSel == PALETTE12_12_1) // 標準スライド選択の時
            {
                nMax = 12;
            } else if(m_nPaletteSel == PALETTE8_8_1) { // 横一列8本スライド選択の時
                nMax = 8;
            } else if (m_nPaletteSel == PALETTE384_24_16) { // 384ウェルプレート選択の時
                nMax = 384;
            } else if (m_nPaletteSel == PALETTE24_6_4) { // 24ウェルプレート選択の時
                nMax = 24;
            } else if (m_nPaletteSel == PALETTE6_3_2) { // 特殊スライド選択の時
                nMax = 6;
            } else if (m_nPaletteSel == PALETTE_NONE) {
                nMax = -1;
            } else if(m_nPaletteSel == PALETTE_FREE) {
                nMax = (m_nPaletteX * m_nPaletteY);
            }
            
            return nMax;
        }

        /// <summary>
        /// Returns the palette width: 12 for any selection not listed, -1 for PALETTE_NONE,
        /// m_nPaletteX for a free palette.
        /// </summary>
        private int GetPaletteMaxXSize()
        {
            int nMax = 12;
            if (m_nPaletteSel == PALETTE12_12_1) // 標準スライド選択の時
            {
                nMax = 12;
            }
            else if (m_nPaletteSel == PALETTE8_8_1) { // 横一列8本スライド選択の時
                nMax = 8;
            }
            else if (m_nPaletteSel == PALETTE384_24_16) { // 384ウェルプレート選択の時
                nMax = 24;
            }
            else if (m_nPaletteSel == PALETTE24_6_4) { // 24ウェルプレート選択の時
                nMax = 6;
            }
            else if (m_nPaletteSel == PALETTE6_3_2) { // 特殊スライド選択の時
                nMax = 3;
            }
            else if (m_nPaletteSel == PALETTE_NONE) {
                nMax = -1;
            }
            else if (m_nPaletteSel == PALETTE_FREE) {
                nMax = (m_nPaletteX);
            }

            return nMax;
        }

        /// <summary>
        /// Returns the palette height: 8 for any selection not listed, so with the width default
        /// the fallback is 12 x 8 = 96, matching GetPaletteMaxNumber; -1 for PALETTE_NONE,
        /// m_nPaletteY for a free palette.
        /// </summary>
        private int GetPaletteMaxYSize()
        {
            int nMax = 8;
            if (m_nPaletteSel == PALETTE12_12_1) // 標準スライド選択の時
            {
                nMax = 1;
            }
            else if (m_nPaletteSel == PALETTE8_8_1) { // 横一列8本スライド選択の時
                nMax = 1;
            }
            else if (m_nPaletteSel == PALETTE384_24_16) { // 384ウェルプレート選択の時
                nMax = 16;
            }
            else if (m_nPaletteSel == PALETTE24_6_4) { // 24ウェルプレート選択の時
                nMax = 4;
            }
            else if (m_nPaletteSel == PALETTE6_3_2) { // 特殊スライド選択の時
                nMax = 2;
            }
            else if (m_nPaletteSel == PALETTE_NONE) {
                nMax = -1;
            }
            else if (m_nPaletteSel == PALETTE_FREE) {
                nMax = (m_nPaletteY);
            }

            return nMax;
        }
    }
}
