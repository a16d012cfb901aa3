/*
 * Event handlers for the inspection form set up its two grids, react to clicks and cell entry,
 * paint the palette map, and shut the device mode down when the form closes. On Shown,
 * dataGridViewRegist gets one row per palette position. dGV96PatInspect is sized to one of four
 * standard layouts, and the palette selection decides whether positions can be edited. During
 * registration, clicking a map cell gives that position to the current list row, and entering a
 * list row highlights its position. Both steps work on the shared m_nInspect state array, the
 * per-row m_DispData addresses and the m_ptSelected highlight, and CellFormatting turns each state
 * into an image. WinForms raises FormClosing before FormClosed, so the loop flags and timer are
 * cleared first; then an unsaved log is written and a command taking the device out of its SM or
 * SF mode is sent over the serial port under m_SMMutex.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.IO;
using System.IO.Ports;

using System.Management;

namespace SuperMultiMode
{
    public partial class SuperMultiInspectionForm : Form
    {
        /// <summary>
        /// Runs when the form is first displayed and builds both grids from the current mode and
        /// palette settings, so those must already be set when the form is shown.
        /// </summary>
        private void SuperMultiInspectionForm_Shown(object sender, EventArgs e)
        {
            // Sixteen row labels, one for each row of the largest 24x16 layout; the row loop below
            // indexes this array up to nPaletteMaxYSize - 1, which is at most 15 after the layout
            // snapping.
            String[] ALetter = { "A", "B", "C", "D", "E", "F", "G", "H", "I","J", "K", "L", "M", "N", "O", "P" };
            int i, j, k;
            // True in the SM registration and inspection modes, where column 4 is hidden and is
            // therefore not filled in the row loop.
            bool bComboEditSel = false;
            
            int nPaletteMax;
			
            nPaletteMax = GetPaletteMaxNumber();

            // These two modes show four wider columns; every other mode shows a fifth column and
            // narrows the rest so the total stays close.
            if( m_dwFunctionMode == SM_REGISTRATION_MODE || m_dwFunctionMode == SM_INSPECTION_MODE ) 
            {
                bComboEditSel = true;
                dataGridViewRegist.Columns[0].MinimumWidth = 98;
                dataGridViewRegist.Columns[0].Width = 98;
                dataGridViewRegist.Columns[1].MinimumWidth = 113;
                dataGridViewRegist.Columns[1].Width = 113;
                dataGridViewRegist.Columns[2].MinimumWidth = 113;
                dataGridViewRegist.Columns[2].Width = 113;
                dataGridViewRegist.Columns[3].MinimumWidth = 120;
                dataGridViewRegist.Columns[3].Width = 120;
                dataGridViewRegist.Columns[4].Visible = false;
            }
            else
            {
                bComboEditSel = false;
                dataGridViewRegist.Columns[0].MinimumWidth = 90;
                dataGridViewRegist.Columns[0].Width = 90;
                dataGridViewRegist.Columns[1].MinimumWidth = 93;
                dataGridViewRegist.Columns[1].Width = 93;
                dataGridViewRegist.Columns[2].MinimumWidth = 93;
                dataGridViewRegist.Columns[2].Width = 93;
                dataGridViewRegist.Columns[3].MinimumWidth = 90;
                dataGridViewRegist.Columns[3].Width = 90;
                dataGridViewRegist.Columns[4].MinimumWidth = 80;
                dataGridViewRegist.Columns[4].Width = 80;
                dataGridViewRegist.Columns[4].Visible = true;
            }

            // The list is rebuilt from scratch each time, so rows from an earlier layout never
            // remain.
            dataGridViewRegist.Rows.Clear();

            // A negative count from GetPaletteMaxNumber is treated as unknown and replaced by
            // MAX_DISPENSE_NUMBER.
            if( nPaletteMax < 0 )
            {
                nPaletteMax = MAX_DISPENSE_NUMBER;
            }


            // k always equals i - 1, the index of the row just appended by Rows.Add. Column 0
            // holds the 1-based position number and is read-only; the other cells start as empty
            // strings.
            j = 0;
            for (i = 1; i <= nPaletteMax; i++) {
                k = j;

                dataGridViewRegist.Rows.Add();
                dataGridViewRegist.Rows[k].Cells[0].Value = i.ToString();
                dataGridViewRegist.Rows[k].Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dataGridViewRegist.Rows[k].Cells[0].ReadOnly = true;
                dataGridViewRegist.Rows[k].Cells[1].Value = "";
                dataGridViewRegist.Rows[k].Cells[2].Value = "";
                dataGridViewRegist.Rows[k].Cells[3].Value = "";
                if (!bComboEditSel)
                {
                    dataGridViewRegist.Rows[k].Cells[4].Value = "";
                }
                j++;
            }
            dataGridViewRegist.FirstDisplayedScrollingRowIndex = 0;


            // Called only after every row exists, so it works on the freshly built list.
            DispDataInit();

            dataGridViewRegist.ClearSelection();
            dataGridViewRegist.Invalidate();

            // The new instance is replaced at once, so m_defaultCellStyle ends up referring to the
            // grid's own DefaultCellStyle object, not a copy; the yellow style is kept for later
            // use.
            m_defaultCellStyle = new DataGridViewCellStyle();
            m_defaultCellStyle = dataGridViewRegist.DefaultCellStyle;

            m_absorbeCellStyle = new DataGridViewCellStyle();
            m_absorbeCellStyle.BackColor = Color.Yellow;



            int nPaletteMaxXSize;
            int nPaletteMaxYSize;
            int nColumnWidth;
            int nColumnHeight;

            nPaletteMaxXSize  = GetPaletteMaxXSize();
            nPaletteMaxYSize  = GetPaletteMaxYSize();
            nColumnWidth  = 40;
            nColumnHeight = 40;

            // Negative sizes fall back to the 12x8 layout.
            if( nPaletteMaxXSize < 0 )
            {
                nPaletteMaxXSize = 12;
            }
            if( nPaletteMaxYSize < 0 )
            {
                nPaletteMaxYSize = 8;
            }

            // Snaps the palette to the smallest of four layouts that holds it: 24x16 at 20 px,
            // 12x8 at 40 px, 6x4 at 80 px or 3x2 at 160 px. Each step halves the counts and
            // doubles the cell size, so the map stays 480x320 px. Example: 8x5 fails the first
            // test, then 8 > 6 gives 12x8 at 40 px; 4x2 passes 4 > 3 and gives 6x4 at 80 px.
            if( nPaletteMaxXSize > 12 || nPaletteMaxYSize > 8 )
            {
                nPaletteMaxXSize = 24;
                nPaletteMaxYSize = 16;
                nColumnWidth  = 20;
                nColumnHeight = 20;
            }
            else if( nPaletteMaxXSize > 6 || nPaletteMaxYSize > 4 )
            {
                nPaletteMaxXSize = 12;
                nPaletteMaxYSize = 8;
                nColumnWidth  = 40;
                nColumnHeight = 40;
            }
            else if( nPaletteMaxXSize > 3 || nPaletteMaxYSize > 2 )
            {
                nPaletteMaxXSize = 6;
                nPaletteMaxYSize = 4;
                nColumnWidth  = 80;
                nColumnHeight = 80;
            }
            else
            {
                nPaletteMaxXSize = 3;
                nPaletteMaxYSize = 2;
                nColumnWidth  = 160;
                nColumnHeight = 160;
            }


            // Column 0 is the letter label column and keeps its designer width. Columns 1 to 24
            // are X positions, and only those up to nPaletteMaxXSize stay visible; with 12,
            // columns 0 to 12 are shown.
            dGV96PatInspect.Rows.Clear();
            for( i=0; i<=24; i++ )
            {
                if( i != 0 )
                {
                    dGV96PatInspect.Columns[i].MinimumWidth = nColumnWidth;
                    dGV96PatInspect.Columns[i].Width = nColumnWidth;
                }

                if( i <= nPaletteMaxXSize )
                {
                    dGV96PatInspect.Columns[i].Visible = true;
                }
                else
                {
                    dGV96PatInspect.Columns[i].Visible = false;
                }
            }


            // One row per Y position, with the height set equal to the column width so cells are
            // square, labelled A, B, C and so on.
            for (i = 0; i < nPaletteMaxYSize; i++) {

                dGV96PatInspect.Rows.Add();
                dGV96PatInspect.Rows[i].Height = nColumnHeight;
                dGV96PatInspect.Rows[i].Cells[0].Value = ALetter[i];

            }



            Pattern96DataInit();
			
            dGV96PatInspect.Invalidate();

            // Clearing CurrentCell leaves no cell looking selected on the map when it first
            // appears.
            dGV96PatInspect.CurrentCell = null;


            // Setting None before Vertical makes the grid apply the vertical scroll bar again,
            // because assigning the same value twice would change nothing.
            dataGridViewRegist.ScrollBars = ScrollBars.None;
            dataGridViewRegist.ScrollBars = ScrollBars.Vertical;


            // Without a palette, the map is disabled, and the Y and X address columns (1 and 2)
            // are hidden and made read-only, so no position can be assigned.
            if( m_nPaletteSel != PALETTE_NONE )
            {
                dGV96PatInspect.Enabled = true;
                dataGridViewRegist.Columns[1].ReadOnly = false;
                dataGridViewRegist.Columns[1].Visible = true;
                dataGridViewRegist.Columns[2].ReadOnly = false;
                dataGridViewRegist.Columns[2].Visible = true;
            }
            else
            {
                dGV96PatInspect.Enabled = false;
                dataGridViewRegist.Columns[1].ReadOnly = true;
                dataGridViewRegist.Columns[1].Visible = false;
                dataGridViewRegist.Columns[2].ReadOnly = true;
                dataGridViewRegist.Columns[2].Visible = false;
            }
        }

        /// <summary>
        /// Registration mode leaves at once. Otherwise an unsaved log is written, and in SM or SF
        /// inspection mode a five-byte command is sent whose six-byte reply must echo the command
        /// byte followed by ACK and ETX.
        /// </summary>
        private void SuperMultiInspectionForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            byte[] snd_data = new byte[32];
            byte[] rcv_data = new byte[32];
            int ptr;
            bool bflg;

            if (m_dwFunctionMode == SM_REGISTRATION_MODE)
            {
                return;
            }

            if (!m_bLogSave)
            {
                string strWorkTime;

                // A null or empty time in the first inspection record means nothing was inspected,
                // so no log file is made. MakeLogFile2 and EndMakeLogFile are called in that
                // order.
                strWorkTime = m_SuperMultiData.InspectionData[0].strTime;

                if (strWorkTime != null && strWorkTime != "")
                {
                    MakeLogFile2();
                    EndMakeLogFile();
                }
            }

            if (m_dwFunctionMode == SM_INSPECTION_MODE)
            {
                // If the device is not in SM mode, there is nothing to switch off and no command
                // is sent.
                if( m_uPptSMStatus == P_NOT_SM_MODE )
                {
                    return;
                }
                bflg = false;
                ptr = 0;
                // Frame layout is STX, 0x02, 0x00, command byte, ETX; ptr ends at 5, which is the
                // byte count passed to Write.
                snd_data[ptr++] = STX;
                snd_data[ptr++] = 0x02;
                snd_data[ptr++] = 0x00;
                snd_data[ptr++] = 0x1F;
                snd_data[ptr++] = ETX;

                try {
                    // Holding m_SMMutex across the flush, write and read keeps this request and
                    // its reply paired against any other code that takes the same mutex.
                    m_SMMutex.WaitOne();
                    try {

                        // Stale bytes are cleared from the input first, so the packet read next is
                        // the answer to this command.
                        ClearSerialBuffermsec( ref m_SerialPort, CLEAR_R_BUFF_TIME);
                        m_SerialPort.Write(snd_data, 0, ptr);
                        // Reads a six-byte packet starting at STX into rcv_data. The check below
                        // needs byte 3 to echo the 0x1F just sent, byte 4 to be ACK and byte 5 to
                        // be ETX.
                        GetSerialSTXPacket(ref m_SerialPort, ref rcv_data, 6, CLEAR_R_BUFF_TIME2);

                        if (rcv_data[0] == STX && rcv_data[3] == 0x1F && rcv_data[4] == ACK && rcv_data[5] == ETX)
                        {
                            bflg = true;
                            // Only a matching reply marks the device idle; any other reply leaves
                            // m_uPptSMStatus unchanged.
                            m_uPptSMStatus = P_SM_IDLE;
                        }
                    }
                    catch (Exception ex)
                    {
                        if ((ex is TimeoutException) || (ex is IOException) || (ex is InvalidOperationException))
                        {
                            bflg = false;
                        }
                    }
                    // Reached whether or not the exchange threw, because the inner catch takes
                    // every exception, so the mutex is released on each path.
                    m_SMMutex.ReleaseMutex();
                }
                catch (AbandonedMutexException ed) {
                    m_SMMutex.ReleaseMutex();
                    bflg = false;
                }

                // The message box is shown only after the mutex is released, so other users of the
                // port are not blocked while it waits for the user.
                if( bflg != true )
                {
                    MessageBox.Show(Properties.Resources.ids_FailOffSuperMulti, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            else if (m_dwFunctionMode == SF_INSPECTION_MODE)
            {
                // Same exchange as the SM branch, but with command byte 0x2F, the SF status field
                // and the SF failure message.
                if (m_uPptSFStatus == P_NOT_SF_MODE)
                {
                    return;
                }
                bflg = false;
                ptr = 0;
                snd_data[ptr++] = STX;
                snd_data[ptr++] = 0x02;
                snd_data[ptr++] = 0x00;
                snd_data[ptr++] = 0x2F;
                snd_data[ptr++] = ETX;
                
                try {
                    m_SMMutex.WaitOne();
                    try {

                        ClearSerialBuffermsec(ref m_SerialPort, CLEAR_R_BUFF_TIME);
                        m_SerialPort.Write(snd_data, 0, ptr);
                        GetSerialSTXPacket(ref m_SerialPort, ref rcv_data, 6, CLEAR_R_BUFF_TIME2);

                        // The reply must echo 0x2F at byte 3, followed by ACK and ETX, before the
                        // SF status is set to idle.
                        if (rcv_data[0] == STX && rcv_data[3] == 0x2F && rcv_data[4] == ACK && rcv_data[5] == ETX)
                        {
                            bflg = true;
                            m_uPptSFStatus = P_SF_IDLE;
                        }
                    }
                    catch (Exception ex)
                    {
                        if ((ex is TimeoutException) || (ex is IOException) || (ex is InvalidOperationException))
                        {
                            bflg = false;
                        }
                    }
                    m_SMMutex.ReleaseMutex();
                }
                catch (AbandonedMutexException ed) {
                    m_SMMutex.ReleaseMutex();
                    bflg = false;
                }

                if (bflg != true)
                {
                    MessageBox.Show(Properties.Resources.ids_FailOffSuperSingle, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
        }

        /// <summary>
        /// Clears all four thread loop flags and stops timerChecker. The handler does not wait for
        /// any thread to finish before FormClosed runs.
        /// </summary>
        private void SuperMultiInspectionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_bSMThreadLoop)
            {
                m_bSMThreadLoop = false;
            }
            if (m_bSMExeThreadLoop)
            {
                m_bSMExeThreadLoop = false;
            }

            if (m_bSFThreadLoop)
            {
                m_bSFThreadLoop = false;
            }
            if (m_bSFExeThreadLoop)
            {
                m_bSFExeThreadLoop = false;
            }
            if (timerChecker.Enabled)
                timerChecker.Enabled = false;
        }

        /// <summary>
        /// Works only while registration is possible (btnPatternRegist enabled). It turns the
        /// clicked map cell into a zero-based (X, Y) position and assigns it to the current row of
        /// the list.
        /// </summary>
        private void dGV96PatInspect_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (btnPatternRegist.Enabled)
            {
                DataGridView dgv = (DataGridView)sender;

                int nPosX = -1;
                int nPosY = -1;
                bool bChk = false;
                int nMaxX;
                int nMaxY;

                // nMaxX and nMaxY are the highest allowed zero-based indexes, defaulting to 12x8.
                // Example: PALETTE24_6_4 gives 5 and 3, so only ColX1 to ColX6 in rows 0 to 3 are
                // accepted. PALETTE_NONE gives -1, which rejects every click.
                nMaxX = 11;
                nMaxY = 7;

                if (m_nPaletteSel == PALETTE12_12_1)
                {
                    nMaxX = 11;
                    nMaxY = 0;
                }
                else if (m_nPaletteSel == PALETTE8_8_1)
                {
                    nMaxX = 7;
                    nMaxY = 0;
                }
                else if (m_nPaletteSel == PALETTE384_24_16)
                {
                    nMaxX = 23;
                    nMaxY = 15;
                }
                else if (m_nPaletteSel == PALETTE24_6_4)
                {
                    nMaxX = 5;
                    nMaxY = 3;
                }
                else if (m_nPaletteSel == PALETTE6_3_2)
                {
                    nMaxX = 2;
                    nMaxY = 1;
                }
                else if (m_nPaletteSel == PALETTE_NONE)
                {
                    nMaxX = -1;
                    nMaxY = -1;
                }
                else if (m_nPaletteSel == PALETTE_FREE)
                {
                    // A free palette takes its size from m_nPaletteX and m_nPaletteY, so 5 by 3
                    // gives indexes up to 4 and 2.
                    nMaxX = m_nPaletteX - 1;
                    nMaxY = m_nPaletteY - 1;
                }

                // Column ColXn maps to nPosX = n - 1, and the row must lie in 0..nMaxY. The letter
                // label column matches no case, so clicks there are ignored.
                switch (dgv.Columns[e.ColumnIndex].Name)
                {
                    case "ColX1":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 0;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX2":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 1;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX3":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 2;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX4":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 3;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX5":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 4;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX6":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 5;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX7":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 6;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX8":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 7;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX9":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 8;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX10":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 9;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX11":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 10;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX12":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 11;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX13":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 12;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX14":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 13;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX15":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 14;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX16":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 15;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX17":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 16;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX18":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 17;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX19":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 18;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX20":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 19;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX21":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 20;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX22":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 21;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX23":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 22;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX24":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 23;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                }
                // The row was already bounded in the switch; this also rejects columns past nMaxX,
                // such as ColX9 when the palette is 8 wide.
                if (bChk)
                {
                    if (nPosX > nMaxX || nPosY > nMaxY)
                    {
                        bChk = false;
                    }
                }

                if (bChk)
                {
                    // Free or previously assigned cells become the current selection. Cells in any
                    // other state keep their state, but the row still receives the address below.
                    if (m_nInspect[nPosX, nPosY] == NONE_USED)
                    {
                        m_nInspect[nPosX, nPosY] = REGI_SELECTING;
                        m_ptSelected.X = nPosX;
                        m_ptSelected.Y = nPosY;
                    }
                    else if (m_nInspect[nPosX, nPosY] == REGI_SELECTED)
                    {
                        m_nInspect[nPosX, nPosY] = REGI_SELECTING;
                        m_ptSelected.X = nPosX;
                        m_ptSelected.Y = nPosY;
                    }
                    int nSelect;
                    int nSelectX, nSelectY;

                    // The clicked position is assigned to whatever row is current in the list. The
                    // row's old X (cell 2) and Y (cell 1) are read before being overwritten, so
                    // the old map cell can be released.
                    nSelect = dataGridViewRegist.CurrentRow.Index;

                    nSelectX = GetAddressXNumber((string)dataGridViewRegist.CurrentRow.Cells[2].Value);
                    nSelectY = GetAddressYNumber((string)dataGridViewRegist.CurrentRow.Cells[1].Value);

                    dataGridViewRegist.CurrentRow.Cells[2].Value = GetAddressXString(nPosX);
                    dataGridViewRegist.CurrentRow.Cells[1].Value = GetAddressYString(nPosY);

                    // The old cell returns to NONE_USED only when its address lies within 0..11
                    // and 0..7 and differs from the newly clicked one; clicking the same cell
                    // again keeps it selected.
                    if (nSelectX >= 0 && nSelectX <= 11 && nSelectY >= 0 && nSelectY <= 7)
                    {
                        if (nSelectX != nPosX || nSelectY != nPosY)
                        {
                            m_nInspect[nSelectX, nSelectY] = NONE_USED;
                            dgv.Invalidate();
                        }
                    }

                    // Storing the address in m_DispData lets CellEnter and SearchDispData find
                    // this row's position later.
                    m_DispData[nSelect].nAddressX = nPosX;
                    m_DispData[nSelect].nAddressY = nPosY;



					
                    // Both grids are rebuilt and invalidated, and DoEvents lets the repaint happen
                    // before the handler returns.
                    Pattern96DataInit();
                    ReSetGridData();

                    dataGridViewRegist.Invalidate();
                    dGV96PatInspect.Invalidate();
                    Application.DoEvents();

                }
            }
        }

        /// <summary>
        /// In the four SM and SF modes, replaces each map cell's value with an image chosen from
        /// its m_nInspect state. Other modes leave cell values untouched.
        /// </summary>
        private void dGV96PatInspect_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (m_dwFunctionMode == SM_INSPECTION_MODE || m_dwFunctionMode == SM_REGISTRATION_MODE || m_dwFunctionMode == SF_INSPECTION_MODE || m_dwFunctionMode == SF_REGISTRATION_MODE)
            {
                DataGridView dgv = (DataGridView)sender;

                int nPosX = -1;
                int nPosY = -1;
                bool bChk = false;
                int nMaxX;
                int nMaxY;

                nMaxX = -1;
                nMaxY = -1;

                // A free palette uses its own size; any other palette asks the getters. The size
                // is then snapped to the same four layouts as in the Shown handler, so nMaxY is a
                // row count. Example: 5x3 becomes 6x4, which allows rows 0 to 4.
                if (m_nPaletteSel == PALETTE_FREE)
                {
                    nMaxX = m_nPaletteX;
                    nMaxY = m_nPaletteY;
                }
                else
                {
                    nMaxX = GetPaletteMaxXSize();
                    nMaxY = GetPaletteMaxYSize();
                }

                if (nMaxX > 12 || nMaxY > 8)
                {
                    nMaxX = 24;
                    nMaxY = 16;
                }
                else if (nMaxX > 6 || nMaxY > 4)
                {
                    nMaxX = 12;
                    nMaxY = 8;
                }
                else if (nMaxX > 3 || nMaxY > 2)
                {
                    nMaxX = 6;
                    nMaxY = 4;
                }
                else
                {
                    nMaxX = 3;
                    nMaxY = 2;
                }
				
                // Same ColXn to nPosX = n - 1 mapping as the click handler, with the row bounded
                // by the snapped nMaxY.
                switch (dgv.Columns[e.ColumnIndex].Name)
                {
                    case "ColX1":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 0;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX2":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 1;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX3":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 2;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX4":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 3;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX5":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 4;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX6":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 5;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX7":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 6;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX8":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 7;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX9":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 8;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX10":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 9;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX11":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 10;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX12":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 11;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX13":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 12;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX14":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 13;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX15":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 14;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX16":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 15;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX17":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 16;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX18":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 17;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX19":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 18;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX20":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 19;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX21":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 20;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX22":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 21;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX23":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 22;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                    case "ColX24":
                        if (e.RowIndex >= 0 && e.RowIndex <= nMaxY)
                        {
                            nPosX = 23;
                            nPosY = e.RowIndex;
                            bChk = true;
                        }
                        break;
                }
                if (bChk)
                {
                    // REGI_SELECTING and EXE_END both draw orange, and REGI_SELECTED and the
                    // literal state 256 both draw blue. A state not listed here leaves e.Value as
                    // the grid supplied it.
                    switch (m_nInspect[nPosX,nPosY])
                    {
                        case NONE_PALETTE:
                            e.Value = m_ImgWhite;
                            break;
                        case NONE_USED:
                            e.Value = m_ImgGray;
                            break;
                        case REGI_SELECTING:
                            e.Value = m_ImgOrange;
                            break;
                        case REGI_SELECTED:						
                            e.Value = m_ImgBlue;
                            break;
                        case 256:						
                            e.Value = m_ImgBlue;
                            break;
                        case EXE_PREPARED:
                            e.Value = m_ImgGreen;
                            break;
                        case EXE_ABSORBED:
                            e.Value = m_ImgYellow;
                            break;
                        case EXE_EXHAUST:
                            e.Value = m_ImgBlue2;
                            break;
                        case EXE_END:
                            e.Value = m_ImgOrange;
                            break;
                        case EXE_ALERT:
                            e.Value = m_ImgRed;
                            break;
                    }
                }
            }


        }

        /// <summary>
        /// Entering one of the four named text box columns sends F4, which makes the grid start
        /// editing the cell without another key press. During registration the map highlight then
        /// follows the entered row.
        /// </summary>
        private void dataGridViewRegist_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;

            if (dgv.Columns[e.ColumnIndex].Name == "ColAddressX" && dgv.Columns[e.ColumnIndex] is DataGridViewTextBoxColumn)
            {
                SendKeys.Send("{F4}");
            }
            else if (dgv.Columns[e.ColumnIndex].Name == "ColAddressY" && dgv.Columns[e.ColumnIndex] is DataGridViewTextBoxColumn)
            {
                SendKeys.Send("{F4}");
            }
            else if (dgv.Columns[e.ColumnIndex].Name == "ColValue" && dgv.Columns[e.ColumnIndex] is DataGridViewTextBoxColumn)
            {
                SendKeys.Send("{F4}");
            }
            else if (dgv.Columns[e.ColumnIndex].Name == "ColNumber" && dgv.Columns[e.ColumnIndex] is DataGridViewTextBoxColumn)
            {
                SendKeys.Send("{F4}");
            }

            if (btnPatternRegist.Enabled)
            {
                int nX, nY;
                int nRow = e.RowIndex;
                bool bLabelDisp = false;
                Point ptPos = new Point(-1, -1);

                // Rows at or beyond the palette's position count are not looked up in m_DispData.
                int nMax = GetPaletteMaxNumber();



                // Copied before the old-row step can reset m_ptSelected to -1, so the previous
                // highlight can still be demoted further down.
                ptPos = m_ptSelected;

                // The row recorded in m_nOldSelectRow returns from REGI_SELECTING to REGI_SELECTED
                // if its cell is still highlighted. A negative X or Y means that row has no
                // position yet.
                if (m_nOldSelectRow >= 0 && m_nOldSelectRow < nMax)
                {
                    nX = m_DispData[m_nOldSelectRow].nAddressX;
                    nY = m_DispData[m_nOldSelectRow].nAddressY;
                    if (nX >= 0 && nY >= 0 && m_nInspect[nX, nY] == REGI_SELECTING )
                    {
                        m_nInspect[nX, nY] = REGI_SELECTED;
                        m_ptSelected.X = -1;
                        m_ptSelected.Y = -1;
                        bLabelDisp = true;
                    }
                }
                // Example: the highlight is at (3,1) and row 5 holds (0,0). Cell (0,0) becomes
                // REGI_SELECTING; ptPos (3,1) differs, so it becomes REGI_SELECTED; m_ptSelected
                // becomes (0,0). A row without an address changes nothing here.
                if (nRow >= 0 && nRow < nMax)
                {
                    nX = m_DispData[nRow].nAddressX;
                    nY = m_DispData[nRow].nAddressY;
                    if (nX >= 0 && nY >= 0)
                    {
                        m_nInspect[nX, nY] = REGI_SELECTING;

                        if (ptPos.X != -1 && ptPos.Y != -1)
                        {
                            if (ptPos.X != nX || ptPos.Y != nY)
                            {
                                m_nInspect[ptPos.X, ptPos.Y] = REGI_SELECTED;
                            }
                        }
                        m_ptSelected.X = nX;
                        m_ptSelected.Y = nY;

                        bLabelDisp = true;
                    }
                }
                // The map is repainted only if a highlight actually moved, which avoids redrawing
                // on every cell entry.
                if (bLabelDisp)
                {
                    dGV96PatInspect.Invalidate();
                }

            }
        }
        /// <summary>
        /// Returns true when any row other than nInvalidNo holds position (nX, nY). Rows with a
        /// negative address or a negative dValue are skipped, so they never count as occupying a
        /// cell. Passing a row's own index lets a caller check for clashes without that row
        /// matching itself; for example, with rows 0 and 3 both at (2,1), nInvalidNo 3 still finds
        /// row 0.
        /// </summary>
        private bool SearchDispData( int nX, int nY, int nInvalidNo )
        {
            bool bRet = false;
            int i;
            int nMaxNumber;

            nMaxNumber = GetPaletteMaxNumber();
            // Only the first GetPaletteMaxNumber rows are searched, and the loop stops at the
            // first match.
            for( i=0; i<nMaxNumber; i++ )
            {
                if( m_DispData[i].nAddressX >= 0 && m_DispData[i].nAddressY >= 0 && m_DispData[i].dValue >= 0.0 )
                {
                    if (m_DispData[i].nAddressX == nX && m_DispData[i].nAddressY == nY && i != nInvalidNo )
                    {
                        bRet = true;
                        break;
                    }
                }
            }
            return bRet;
        }
    }
}
