/*
 * Dialog that writes a new maximum volume to the instrument over a serial port. The caller passes
 * in the port, the flash image array and the current, maximum and step volumes through the Set
 * methods before showing it. On OK the entry is validated, packed as tenths into a 12-byte frame
 * and sent. The write counts only when the device echoes the frame back, and only then are the
 * flash array, m_dPipettyVolume and m_bWritten updated.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

namespace SuperMultiMode {
    /// <summary>
    /// pipette容量設定ダイアログ（フラッシュのバンク1に最大容量×10を書込む）
    /// </summary>
    public class PipettyVolSettingForm : Form {
        /// <summary>
        /// Set only after a confirmed echo. The OK path closes with Close() without setting
        /// DialogResult, so callers read this flag and GetPipettyVolume to learn whether a write
        /// happened.
        /// </summary>
        public bool m_bWritten;                 //!< 最大容量を書込んだ

        private SerialPort m_SerialPort;
        private byte[] m_byFlashBuff;
        private double m_dPipettyVolume;
        private double m_dPipettyMax;
        private double m_dPipettyDiv;
        private Label lblRange;
        private TextBox textVolume;
        private Button btnWrite;
        private Button btnCancel;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PipettyVolSettingForm() {
            this.lblRange = new Label();
            this.lblRange.SetBounds(12, 15, 160, 20);
            this.textVolume = new TextBox();
            this.textVolume.SetBounds(176, 12, 100, 22);
            Label label = new Label();
            label.Text = "uL";
            label.SetBounds(282, 15, 40, 20);
            this.btnWrite = new Button();
            this.btnWrite.Text = "OK";
            this.btnWrite.SetBounds(140, 48, 88, 28);
            this.btnWrite.Click += new EventHandler(this.btnWrite_Click);
            this.btnCancel = new Button();
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.SetBounds(234, 48, 88, 28);
            this.Controls.AddRange(new Control[] { this.lblRange, this.textVolume, label, this.btnWrite, this.btnCancel });
            this.AcceptButton = this.btnWrite;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(334, 88);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Properties.Resources.ids_AplTitle;
        }

        public void SetSerialPort(ref SerialPort SerialPort) {
            m_SerialPort = SerialPort;
        }

        /// <param name="dPipettyVolume">現在の最大容量</param>
        /// <param name="dPipettyMax">機種の最大容量</param>
        /// <param name="dPipettyDiv">設定単位</param>
        public void SetPipettyVolume(double dPipettyVolume, double dPipettyMax, double dPipettyDiv) {
            m_dPipettyVolume = dPipettyVolume;
            m_dPipettyMax = dPipettyMax;
            m_dPipettyDiv = dPipettyDiv;
            lblRange.Text = dPipettyDiv.ToString() + " - " + dPipettyMax.ToString() + " uL";
            textVolume.Text = dPipettyVolume.ToString();
        }

        /// <summary>
        /// Keeps the caller's array reference, so the writes to elements 8 and 9 after a successful
        /// send change the caller's flash image. The array needs at least 16 bytes.
        /// </summary>
        public void SetFlashBuff(ref byte[] byFlashBuff) {
            m_byFlashBuff = byFlashBuff;
        }

        public double GetPipettyVolume() {
            return m_dPipettyVolume;
        }

        /// <summary>
        /// 書込みボタンクリック時処理
        /// </summary>
        private void btnWrite_Click(object sender, EventArgs e) {
            double dVolume;
            // Rejects non-numbers, a non-positive step, values outside step..max, and values that
            // are not a whole multiple of the step within 1e-6. For example, step 0.5 accepts 12.5
            // (25 steps) but rejects 12.3 (24.6 steps).
            if ((double.TryParse(textVolume.Text, out dVolume) == false) || (m_dPipettyDiv <= 0.0)
                || (dVolume < m_dPipettyDiv) || (dVolume > m_dPipettyMax)
                || (Math.Abs(dVolume / m_dPipettyDiv - Math.Round(dVolume / m_dPipettyDiv)) > 1e-6)) {
                MessageBox.Show(Properties.Resources.ids_InvalidVolume, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // ESC, 'W', バンク1, 最大容量×10(L,H), 残りはバンク1の読込値, CR
            int nValue = (int)Math.Round(dVolume * 10);
            // nValue is the volume in tenths, sent low byte first: 250.5 gives 2505 = 0x09C9, so
            // byte 3 is 0xC9 and byte 4 is 0x09.
            byte[] sendData = new byte[12];
            byte[] recvData = new byte[12];
            sendData[0] = 0x1B;
            sendData[1] = (byte)'W';
            sendData[2] = 0x01;
            // Bytes 3..10 start as flash bytes 8..15, so the six bytes after the volume are resent
            // unchanged.
            Array.Copy(m_byFlashBuff, 8, sendData, 3, 8);
            sendData[3] = (byte)(nValue & 0xFF);
            sendData[4] = (byte)((nValue >> 8) & 0xFF);
            sendData[11] = 0x0D;

            bool bEcho = false;
            try {
                m_SerialPort.DiscardOutBuffer();
                m_SerialPort.DiscardInBuffer();
                m_SerialPort.Write(sendData, 0, sendData.Length);
                int nCount = 0;
                // Read may return fewer bytes than asked, so the loop collects all 12 echo bytes.
                // A timeout throws and leaves bEcho false.
                while (nCount < recvData.Length) {
                    nCount += m_SerialPort.Read(recvData, nCount, recvData.Length - nCount);
                }
                // The echo must carry lowercase 'w', bank 0x01, the same two volume bytes and a
                // trailing CR. Bytes 5..10 are not compared.
                bEcho = (recvData[0] == 0x1B) && (recvData[1] == (byte)'w') && (recvData[2] == 0x01)
                    && (recvData[3] == sendData[3]) && (recvData[4] == sendData[4]) && (recvData[11] == 0x0D);
            }
            catch (TimeoutException) {
            }
            catch (InvalidOperationException) {
            }
            catch (IOException) {
            }
            if (bEcho == false) {
                MessageBox.Show(Properties.Resources.ids_FailTransmit, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            m_byFlashBuff[8] = sendData[3];
            m_byFlashBuff[9] = sendData[4];
            m_dPipettyVolume = nValue / 10.0;
            m_bWritten = true;
            MessageBox.Show(Properties.Resources.ids_CompleteSend, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.Close();
        }
    }
}
