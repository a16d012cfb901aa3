namespace SuperMultiMode
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    public partial class SuperMultiInspectionForm : Form
    {
        private bool SMAbsorbProc()
        {
            byte[] target = new byte[0x20];
            byte[] buffer = new byte[0x20];
            bool flag = true;
            ushort nValue = (ushort) this.m_SuperMultiData.InspectionData[this.m_nExeNum].nValue;
            ushort readCount = (ushort) this.m_SuperMultiData.InspectionData[this.m_nExeNum].nAddressX;
            int num3 = 0;
            target[num3++] = 2;
            target[num3++] = 5;
            target[num3++] = 0;
            target[num3++] = 0x11;
            target[num3++] = (byte) (nValue & 0xff);
            target[num3++] = (byte) ((nValue >> 8) & 0xff);
            target[num3++] = (byte) (readCount & 0xff);
            target[num3++] = 3;
            try
            {
                this.m_SMMutex.WaitOne();
                try
                {
                    this.ClearSerialBuffermsec(ref this.m_SerialPort, CLEAR_R_BUFF_TIME3);
                    this.m_SerialPort.Write(target, 0, num3);
                    while (true)
                    {
                        this.GetSerialSTXPacket(ref this.m_SerialPort, ref buffer, 6, 0x1f4);
                        if (((buffer[0] == 2) && (buffer[3] == 0x11)) && ((buffer[4] == 6) && (buffer[5] == 3)))
                        {
                            int num4;
                            if ((this.m_nExeNum > 0) && (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == 0))
                            {
                                int nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressX;
                                int nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressY;
                                if (this.CheckPaletteAddress(nAddressX, nAddressY))
                                {
                                    this.m_nInspect[nAddressX, nAddressY] = 0x110;
                                }
                                this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nSpeed = this.m_nPipettySpeedSel;
                                this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].strTime = this.GetCurrentTime();
                            }
                            int rowIndex = this.m_nExeNum + 1;
                            for (num4 = 0; num4 < readCount; num4++)
                            {
                                if (this.m_SuperMultiData.InspectionData[rowIndex + num4].nMode != 0)
                                {
                                    break;
                                }
                                int nAddressX = this.m_SuperMultiData.InspectionData[rowIndex + num4].nAddressX;
                                int nAddressY = this.m_SuperMultiData.InspectionData[rowIndex + num4].nAddressY;
                                if (!this.CheckPaletteAddress(nAddressX, nAddressY))
                                {
                                    break;
                                }
                                this.m_nInspect[nAddressX, nAddressY] = 0x108;
                            }
                            if ((this.m_nExeNum > 0) && ((this.m_nAbsorbStart >= 0) && (this.m_nAbsorbEnd >= 0)))
                            {
                                for (num4 = this.m_nAbsorbStart; num4 < this.m_nAbsorbEnd; num4++)
                                {
                                    DataGridViewRow row = this.dataGridViewRegist.Rows[num4];
                                    row.DefaultCellStyle.BackColor = this.m_defaultCellStyle.BackColor;
                                }
                            }
                            rowIndex = this.m_nExeDispNum;
                            this.m_nAbsorbStart = rowIndex;
                            this.m_nAbsorbEnd = this.m_nAbsorbStart + readCount;
                            for (num4 = 0; num4 < readCount; num4++)
                            {
                                DataGridViewRow row = this.dataGridViewRegist.Rows[rowIndex + num4];
                                row.DefaultCellStyle.BackColor = this.m_absorbeCellStyle.BackColor;
                            }
                            this.m_nExeDispNum++;
                            this.dGV96PatInspect.Invalidate();
                            this.dataGridViewRegist.Invalidate();
                            this.m_nExeNum++;
                            this.m_bAbsorbWait = true;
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
                            this.m_uPptSMStatus = uint.MaxValue;
                            flag = false;
                            break;
                        }
                    }
                }
                catch (Exception ex) when (ex is TimeoutException || ex is IOException || ex is InvalidOperationException)
                {
                    this.m_uPptSMStatus = uint.MaxValue;
                    flag = false;
                }
                this.m_SMMutex.ReleaseMutex();
            }
            catch (AbandonedMutexException)
            {
                this.m_SMMutex.ReleaseMutex();
                flag = false;
            }
            return flag;
        }

        private bool CheckMultiAbsorbValue(int nValue)
        {
            byte[] target = new byte[0x20];
            byte[] buffer = new byte[0x20];
            bool flag = false;
            int num3 = 0;
            target[num3++] = 2;
            target[num3++] = 4;
            target[num3++] = 0;
            target[num3++] = 0x17;
            target[num3++] = (byte) (nValue & 0xff);
            target[num3++] = (byte) ((nValue >> 8) & 0xff);
            target[num3++] = 3;
            try
            {
                this.m_SMMutex.WaitOne();
                try
                {
                    this.ClearSerialBuffermsec(ref this.m_SerialPort, CLEAR_R_BUFF_TIME3);
                    this.m_SerialPort.Write(target, 0, num3);
                    if (this.GetSerialSTXPacket(ref this.m_SerialPort, ref buffer, 6, 0x1f4) && (buffer[3] == 0x17) && (buffer[4] == ACK))
                    {
                        flag = true;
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
            return flag;
        }

        private bool SMExhaustProc()
        {
            byte[] target = new byte[0x20];
            byte[] buffer = new byte[0x20];
            bool flag = false;
            if (this.m_bMessageFlag)
            {
                this.m_MessageFrm.m_strMessage = "";
                this.m_MessageFrm.Close();
                this.m_MessageFrm.Dispose();
                this.m_bMessageFlag = false;
            }
            if (this.m_SuperMultiData.InspectionData[this.m_nExeNum].nMode == 0)
            {
                this.m_strToolStrip1Text = Properties.Resources.ids_WaitDispenseCommand;
                ushort nValue = (ushort) this.m_SuperMultiData.InspectionData[this.m_nExeNum].nValue;
                ushort num2;
                if ((this.m_nExeNum > 0) && (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == 0))
                {
                    num2 = (ushort) ((this.m_nStartOffs + this.m_nExeDispNum) + 1);
                }
                else
                {
                    num2 = (ushort) (this.m_nStartOffs + this.m_nExeDispNum);
                }
                int num3 = 0;
                target[num3++] = 2;
                target[num3++] = 5;
                target[num3++] = 0;
                target[num3++] = 0x12;
                target[num3++] = (byte) (nValue & 0xff);
                target[num3++] = (byte) ((nValue >> 8) & 0xff);
                target[num3++] = (byte) (num2 & 0xff);
                target[num3++] = 3;
                try
                {
                    this.m_SMMutex.WaitOne();
                    try
                    {
                        this.ClearSerialBuffermsec(ref this.m_SerialPort, CLEAR_R_BUFF_TIME3);
                        this.m_SerialPort.Write(target, 0, num3);
                        while (true)
                        {
                            this.GetSerialSTXPacket(ref this.m_SerialPort, ref buffer, 6, 0x1f4);
                            if (((buffer[0] == 2) && (buffer[3] == 0x12)) && ((buffer[4] == 6) && (buffer[5] == 3)))
                            {
                                int nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum].nAddressX;
                                int nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum].nAddressY;
                                if (this.CheckPaletteAddress(nAddressX, nAddressY))
                                {
                                    this.m_nInspect[nAddressX, nAddressY] = 0x10c;
                                }
                                if (this.m_nExeNum > 0)
                                {
                                    if (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == 0)
                                    {
                                        nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressX;
                                        nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressY;
                                        if (this.CheckPaletteAddress(nAddressX, nAddressY))
                                        {
                                            this.m_nInspect[nAddressX, nAddressY] = 0x110;
                                        }
                                        this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nSpeed = this.m_nPipettySpeedSel;
                                        this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].strTime = this.GetCurrentTime();
                                    }
                                    if (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == 1)
                                    {
                                        this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nSpeed = this.m_nPipettySpeedSel;
                                        this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].strTime = this.GetCurrentTime();
                                        this.dGV96PatInspect.Invalidate();
                                    }
                                }
                                this.dGV96PatInspect.Invalidate();
                                if ((this.m_nExeNum > 0) && (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == 0))
                                {
                                    this.m_nExeDispNum++;
                                }
                                this.dataGridViewRegist.Invalidate();
                                this.m_nExeNum++;
                                flag = true;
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
                                this.m_uPptSMStatus = uint.MaxValue;
                                break;
                            }
                        }
                    }
                    catch (Exception ex) when (ex is TimeoutException || ex is IOException || ex is InvalidOperationException)
                    {
                        this.m_uPptSMStatus = uint.MaxValue;
                    }
                    this.m_SMMutex.ReleaseMutex();
                }
                catch (AbandonedMutexException)
                {
                    this.m_SMMutex.ReleaseMutex();
                    this.m_uPptSMStatus = uint.MaxValue;
                }
            }
            else
            {
                this.m_uPptSMStatus = uint.MaxValue;
            }
            if (this.m_bAbsorbWait)
            {
                this.m_nAbsorbExeNum++;
                this.m_bAbsorbWait = false;
            }
            return flag;
        }

        private bool SMStartProc()
        {
            bool flag = true;
            if (this.m_bMessageFlag)
            {
                this.m_MessageFrm.m_strMessage = "";
                this.m_MessageFrm.Close();
                this.m_MessageFrm.Dispose();
                this.m_bMessageFlag = false;
            }
            if (this.m_SuperMultiData.InspectionData[this.m_nExeNum].nMode == 0)
            {
                this.m_strToolStrip1Text = Properties.Resources.ids_WaitAbsorbValue;
                return flag;
            }
            if (this.m_SuperMultiData.InspectionData[this.m_nExeNum].nMode == 1)
            {
                this.m_strToolStrip1Text = Properties.Resources.ids_WaitAbsorbValue;
                flag = this.SMAbsorbProc();
                return flag;
            }
            this.m_strToolStrip1Text = Properties.Resources.ids_WaitAbsorbValue;
            return flag;
        }

        private bool SMReStartProc()
        {
            bool flag = true;
            if (this.m_bMessageFlag)
            {
                this.m_MessageFrm.m_strMessage = "";
                this.m_MessageFrm.Close();
                this.m_MessageFrm.Dispose();
                this.m_bMessageFlag = false;
            }
            if (this.m_bAbortFlag)
            {
                this.m_strToolStrip1Text = Properties.Resources.ids_Finish_Start;
                if (0 != this.m_nExeNum)
                {
                    if (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == 0)
                    {
                        int nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressX;
                        int nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressY;
                        if (this.CheckPaletteAddress(nAddressX, nAddressY))
                        {
                            this.m_nInspect[nAddressX, nAddressY] = 0x110;
                        }
                        this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nSpeed = this.m_nPipettySpeedSel;
                        this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].strTime = this.GetCurrentTime();
                        this.dGV96PatInspect.Invalidate();
                    }
                    this.m_bSMThreadLoop = false;
                    this.m_bSMExeThreadLoop = false;
                    this.m_bPrepareMakeLogFile = true;
                    this.dataGridViewRegist.Invalidate();
                }
                this.m_bAbortFlag = false;
                return flag;
            }
            if (this.m_SuperMultiData.InspectionData[this.m_nExeNum].nMode == 1)
            {
                this.m_strToolStrip1Text = Properties.Resources.ids_WaitAbsorbValue2;
                flag = this.SMAbsorbProc();
                return flag;
            }
            this.m_strToolStrip1Text = Properties.Resources.ids_Finish_Start;
            if (0 != this.m_nExeNum)
            {
                if (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == 0)
                {
                    int nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressX;
                    int nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressY;
                    if (this.CheckPaletteAddress(nAddressX, nAddressY))
                    {
                        this.m_nInspect[nAddressX, nAddressY] = 0x110;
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
            return flag;
        }

        private bool SFStartFunc()
        {
            byte[] target = new byte[0x20];
            byte[] buffer = new byte[0x20];
            bool flag = true;
            if (this.m_SuperMultiData.InspectionData[this.m_nExeNum].nMode == 0)
            {
                this.m_strToolStrip1Text = Properties.Resources.ids_WaitAbsorbValue;
                return flag;
            }
            if (this.m_SuperMultiData.InspectionData[this.m_nExeNum].nMode != 1)
            {
                if (this.m_nExeNum >= this.m_SuperMultiData.InspectionHeader.nRegistNumber)
                {
                    this.m_strToolStrip1Text = Properties.Resources.ids_Finish_Start;
                    this.m_bSFThreadLoop = false;
                    this.m_bSFExeThreadLoop = false;
                    if (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == 0)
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
                return flag;
            }
            this.m_strToolStrip1Text = Properties.Resources.ids_WaitAbsorbValue;
            ushort nValue = (ushort) this.m_SuperMultiData.InspectionData[this.m_nExeNum].nValue;
            int num2 = 0;
            target[num2++] = 2;
            target[num2++] = 5;
            target[num2++] = 0;
            target[num2++] = 0x21;
            target[num2++] = (byte) (nValue & 0xff);
            target[num2++] = (byte) ((nValue >> 8) & 0xff);
            target[num2++] = (byte) (this.m_nSFIdCount & 0xff);
            target[num2++] = 3;
            try
            {
                this.m_SMMutex.WaitOne();
                try
                {
                    this.ClearSerialBuffermsec(ref this.m_SerialPort, CLEAR_R_BUFF_TIME3);
                    this.m_SerialPort.Write(target, 0, num2);
                    while (true)
                    {
                        this.GetSerialSTXPacket(ref this.m_SerialPort, ref buffer, 7, 0x1f4);
                        if ((((buffer[0] == 2) && (buffer[3] == 0x21)) && (buffer[5] == 6)) && (buffer[6] == 3))
                        {
                            int nAddressX;
                            int nAddressY;
                            if ((this.m_nExeNum > 0) && (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == 0))
                            {
                                nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressX;
                                nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressY;
                                if (this.CheckPaletteAddress(nAddressX, nAddressY))
                                {
                                    this.m_nInspect[nAddressX, nAddressY] = 0x110;
                                }
                                this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nSpeed = this.m_nPipettySpeedSel;
                                this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].strTime = this.GetCurrentTime();
                            }
                            if ((this.m_nPaletteSel != 7) && (this.m_SuperMultiData.InspectionData[this.m_nExeNum].nMode == 1))
                            {
                                nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum].nAddressX;
                                nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum].nAddressY;
                                if (this.CheckPaletteAddress(nAddressX, nAddressY))
                                {
                                    this.m_nInspect[nAddressX, nAddressY] = 0x108;
                                }
                            }
                            this.dGV96PatInspect.Invalidate();
                            this.m_nExeDispNum++;
                            this.m_nExeNum++;
                            this.dataGridViewRegist.Invalidate();
                            Application.DoEvents();
                            break;
                        }
                        if ((((buffer[0] == 2) && (buffer[3] == 0x21)) && ((buffer[4] == ((byte) (this.m_nSFIdCount & 0xff))) && (buffer[5] == 0x16))) && (buffer[6] == 3))
                        {
                            if ((this.m_nExeNum > 0) && (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == 0))
                            {
                                int nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressX;
                                int nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressY;
                                if (this.CheckPaletteAddress(nAddressX, nAddressY))
                                {
                                    this.m_nInspect[nAddressX, nAddressY] = 0x110;
                                }
                                this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nSpeed = this.m_nPipettySpeedSel;
                                this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].strTime = this.GetCurrentTime();
                            }
                            MessageBox.Show(Properties.Resources.ids_FailAbsorbValue, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            flag = false;
                            this.m_nExeDispNum++;
                            this.m_SuperMultiData.InspectionData[this.m_nExeNum].strTime = this.GetCurrentTime();
                            this.m_SuperMultiData.InspectionData[this.m_nExeNum++].nMode = 240;
                            this.m_SuperMultiData.InspectionData[this.m_nExeNum].strTime = this.GetCurrentTime();
                            this.m_SuperMultiData.InspectionData[this.m_nExeNum++].nMode = 240;
                            if (this.m_nExeNum >= this.m_SuperMultiData.InspectionHeader.nRegistNumber)
                            {
                                this.m_strToolStrip1Text = Properties.Resources.ids_Finish_Start;
                                this.m_bSFThreadLoop = false;
                                this.m_bSFExeThreadLoop = false;
                                this.dGV96PatInspect.Invalidate();
                                this.dataGridViewRegist.Invalidate();
                                Application.DoEvents();
                                this.m_bPrepareMakeLogFile = true;
                                flag = true;
                            }
                            this.dGV96PatInspect.Invalidate();
                            this.dataGridViewRegist.Invalidate();
                            Application.DoEvents();
                            break;
                        }
                        if ((((buffer[0] == 2) && (buffer[3] == 0x21)) && ((buffer[4] == ((byte) (this.m_nSFIdCount & 0xff))) && (buffer[5] == 0x15))) && (buffer[6] == 3))
                        {
                            if ((this.m_nExeNum > 0) && (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == 0))
                            {
                                int nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressX;
                                int nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressY;
                                if (this.CheckPaletteAddress(nAddressX, nAddressY))
                                {
                                    this.m_nInspect[nAddressX, nAddressY] = 0x110;
                                }
                                this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nSpeed = this.m_nPipettySpeedSel;
                                this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].strTime = this.GetCurrentTime();
                            }
                            MessageBox.Show(Properties.Resources.ids_InvalidDispenseValue, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            flag = false;
                            this.m_nExeDispNum++;
                            this.m_SuperMultiData.InspectionData[this.m_nExeNum].strTime = this.GetCurrentTime();
                            this.m_SuperMultiData.InspectionData[this.m_nExeNum++].nMode = 240;
                            this.m_SuperMultiData.InspectionData[this.m_nExeNum].strTime = this.GetCurrentTime();
                            this.m_SuperMultiData.InspectionData[this.m_nExeNum++].nMode = 240;
                            if (this.m_nExeNum >= this.m_SuperMultiData.InspectionHeader.nRegistNumber)
                            {
                                this.m_strToolStrip1Text = Properties.Resources.ids_Finish_Start;
                                this.m_bSFThreadLoop = false;
                                this.m_bSFExeThreadLoop = false;
                                this.dGV96PatInspect.Invalidate();
                                this.dataGridViewRegist.Invalidate();
                                Application.DoEvents();
                                this.m_bPrepareMakeLogFile = true;
                                flag = true;
                            }
                            this.dGV96PatInspect.Invalidate();
                            this.dataGridViewRegist.Invalidate();
                            Application.DoEvents();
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
                            this.m_uPptSMStatus = uint.MaxValue;
                            flag = false;
                            break;
                        }
                    }
                }
                catch (Exception ex) when (ex is TimeoutException || ex is IOException || ex is InvalidOperationException)
                {
                    this.m_uPptSMStatus = uint.MaxValue;
                    flag = false;
                }
                this.m_SMMutex.ReleaseMutex();
            }
            catch (AbandonedMutexException)
            {
                this.m_SMMutex.ReleaseMutex();
                this.m_uPptSMStatus = uint.MaxValue;
                flag = false;
            }
            return flag;
        }

        private bool SFExhaustPermitProc()
        {
            byte[] target = new byte[0x20];
            byte[] buffer = new byte[0x20];
            bool flag = true;
            int num = 0;
            target[num++] = 2;
            target[num++] = 3;
            target[num++] = 0;
            target[num++] = 0x22;
            target[num++] = (byte) (this.m_nSFIdCount & 0xff);
            target[num++] = 3;
            try
            {
                this.m_SMMutex.WaitOne();
                try
                {
                    this.ClearSerialBuffermsec(ref this.m_SerialPort, CLEAR_R_BUFF_TIME3);
                    this.m_SerialPort.Write(target, 0, num);
                    while (true)
                    {
                        this.GetSerialSTXPacket(ref this.m_SerialPort, ref buffer, 7, 0x1f4);
                        if ((((buffer[0] == 2) && (buffer[3] == 0x22)) && ((buffer[4] == ((byte) (this.m_nSFIdCount & 0xff))) && (buffer[5] == 6))) && (buffer[6] == 3))
                        {
                            this.m_nSFIdCount++;
                            flag = true;
                            int nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum].nAddressX;
                            int nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum].nAddressY;
                            if (this.CheckPaletteAddress(nAddressX, nAddressY))
                            {
                                this.m_nInspect[nAddressX, nAddressY] = 0x10c;
                            }
                            if (this.m_nExeNum > 0)
                            {
                                if (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == 0)
                                {
                                    nAddressX = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressX;
                                    nAddressY = this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nAddressY;
                                    if (this.CheckPaletteAddress(nAddressX, nAddressY))
                                    {
                                        this.m_nInspect[nAddressX, nAddressY] = 0x110;
                                    }
                                    this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nSpeed = this.m_nPipettySpeedSel;
                                    this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].strTime = this.GetCurrentTime();
                                }
                                if (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMode == 1)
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
                            this.m_uPptSMStatus = uint.MaxValue;
                            flag = false;
                            break;
                        }
                    }
                }
                catch (Exception ex) when (ex is TimeoutException || ex is IOException || ex is InvalidOperationException)
                {
                    this.m_uPptSMStatus = uint.MaxValue;
                    flag = false;
                }
                this.m_SMMutex.ReleaseMutex();
            }
            catch (AbandonedMutexException)
            {
                this.m_SMMutex.ReleaseMutex();
                this.m_uPptSMStatus = uint.MaxValue;
                flag = false;
            }
            return flag;
        }

        private bool SFExhaustProc()
        {
            bool flag = true;
            if (this.m_SuperMultiData.InspectionData[this.m_nExeNum].nMode == 0)
            {
                this.m_strToolStrip1Text = Properties.Resources.ids_WaitDispense;
            }
            else
            {
                this.m_strToolStrip1Text = Properties.Resources.ids_WaitDispense;
            }
            return flag;
        }

        private bool SFMixingProc()
        {
            byte[] target = new byte[0x20];
            byte[] buffer = new byte[0x20];
            ushort nValue = 0;
            bool flag = true;
            if ((this.m_nExeNum > 0) && (this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMixingVal > 0))
            {
                nValue = (ushort) this.m_SuperMultiData.InspectionData[this.m_nExeNum - 1].nMixingVal;
            }
            int num2 = 0;
            target[num2++] = 2;
            target[num2++] = 4;
            target[num2++] = 0;
            target[num2++] = 0x23;
            target[num2++] = (byte) (nValue & 0xff);
            target[num2++] = (byte) ((nValue >> 8) & 0xff);
            target[num2++] = 3;
            try
            {
                this.m_SMMutex.WaitOne();
                try
                {
                    this.ClearSerialBuffermsec(ref this.m_SerialPort, CLEAR_R_BUFF_TIME3);
                    this.m_SerialPort.Write(target, 0, num2);
                    while (true)
                    {
                        this.GetSerialSTXPacket(ref this.m_SerialPort, ref buffer, 6, 0x1f4);
                        if (((buffer[0] == 2) && (buffer[3] == 0x23)) && ((buffer[4] == 6) && (buffer[5] == 3)))
                        {
                            flag = true;
                            break;
                        }
                        if (((buffer[0] == 2) && (buffer[3] == 0x23)) && ((buffer[4] == 0x16) && (buffer[5] == 3)))
                        {
                            MessageBox.Show(Properties.Resources.ids_FailAbsorbValue, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            target[4] = 0;
                            target[5] = 0;
                            this.ClearSerialBuffermsec(ref this.m_SerialPort, CLEAR_R_BUFF_TIME3);
                            this.m_SerialPort.Write(target, 0, num2);
                        }
                        else
                        {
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
                                this.m_uPptSMStatus = uint.MaxValue;
                                flag = false;
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex) when (ex is TimeoutException || ex is IOException || ex is InvalidOperationException)
                {
                    this.m_uPptSMStatus = uint.MaxValue;
                    flag = false;
                }
                this.m_SMMutex.ReleaseMutex();
            }
            catch (AbandonedMutexException)
            {
                this.m_SMMutex.ReleaseMutex();
                this.m_uPptSMStatus = uint.MaxValue;
                flag = false;
            }
            return flag;
        }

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

        private bool CheckSerialPort(ref bool bCancel)
        {
            bool flag = true;
            bCancel = false;
            if (!this.m_SerialPort.IsOpen)
            {
                this.m_strToolStrip1Text = Properties.Resources.ids_PipettyBusy;
                this.m_uPptSMStatus = 0x3f000;
                DialogResult result = MessageBox.Show(Properties.Resources.ids_ClosePort_r, Properties.Resources.ids_AplTitle, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                if (result == DialogResult.Retry)
                {
                    this.m_bXoffMode = false;
                    this.m_bCtsOff = false;
                    flag = this.ReConnectionBT(ref this.m_SerialPort, true);
                    if (flag && !this.m_SerialPort.IsOpen)
                    {
                        flag = false;
                    }
                    return flag;
                }
                bCancel = true;
                flag = false;
            }
            return flag;
        }

        private bool CheckXonXoffStatus()
        {
            bool flag = true;
            if (this.m_bXoffMode)
            {
                if (this.CheckXonReceive())
                {
                    this.m_bXoffMode = false;
                    flag = true;
                    return flag;
                }
                flag = false;
                int num = Environment.TickCount & 0x7fffffff;
                if ((num - this.m_nXoffStartTime) <= 10000)
                {
                    return flag;
                }
                this.m_bXoffMode = false;
                flag = true;
                return flag;
            }
            if (this.CheckXoffReceive())
            {
                this.m_bXoffMode = true;
                flag = false;
                this.m_nXoffStartTime = Environment.TickCount & 0x7fffffff;
                return flag;
            }
            flag = true;
            return flag;
        }

        private bool CheckSerialCts(ref bool bCancel)
        {
            bool flag = true;
            try
            {
                if (this.m_SerialPort.CtsHolding)
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                }
                if (this.m_bCtsOff)
                {
                    if (flag)
                    {
                        this.m_bCtsOff = false;
                    }
                    else
                    {
                        int num = Environment.TickCount & 0x7fffffff;
                        if ((num - this.m_nCtsOffStartTime) > 10000)
                        {
                            this.m_strToolStrip1Text = Properties.Resources.ids_PipettyBusy;
                            this.m_uPptSMStatus = 0x3f000;
                            DialogResult result = MessageBox.Show(Properties.Resources.ids_ClosePort_r, Properties.Resources.ids_AplTitle, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                            if (result == DialogResult.Retry)
                            {
                                this.m_bXoffMode = false;
                                this.m_bCtsOff = false;
                                flag = this.ReConnectionBT(ref this.m_SerialPort, true);
                                if (flag && !this.m_SerialPort.IsOpen)
                                {
                                    flag = false;
                                }
                            }
                            else
                            {
                                bCancel = true;
                                flag = false;
                            }
                        }
                    }
                }
                else if (!flag)
                {
                    this.m_bCtsOff = true;
                    flag = false;
                    this.m_nCtsOffStartTime = Environment.TickCount & 0x7fffffff;
                }
                return flag;
            }
            catch (IOException)
            {
                this.m_strToolStrip1Text = Properties.Resources.ids_PipettyBusy;
                this.m_uPptSMStatus = 0x3f000;
                DialogResult result = MessageBox.Show(Properties.Resources.ids_InvalidPort_r, Properties.Resources.ids_AplTitle, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                if (result == DialogResult.Retry)
                {
                    flag = this.ReConnectionBT(ref this.m_SerialPort, true);
                }
                else
                {
                    flag = false;
                    bCancel = true;
                }
            }
            catch (InvalidOperationException)
            {
                this.m_strToolStrip1Text = Properties.Resources.ids_PipettyBusy;
                this.m_uPptSMStatus = 0x3f000;
                DialogResult result = MessageBox.Show(Properties.Resources.ids_ClosePort_r, Properties.Resources.ids_AplTitle, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                if (result == DialogResult.Retry)
                {
                    flag = this.ReConnectionBT(ref this.m_SerialPort, true);
                }
                else
                {
                    bCancel = true;
                    flag = false;
                }
            }
            return flag;
        }
    }
}
