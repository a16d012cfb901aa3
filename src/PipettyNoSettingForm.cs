/*
 * Writes a pipette number to the device on the serial port with command 0x4F and, once the device
 * acknowledges it, records the MAC-to-number pair in a REGIST_LIST_2. Before showing the dialog,
 * the caller hands in the port, the list, the MAC address and the starting number through the Set
 * methods. It also passes the inspection form, whose serial helpers clear the buffer and read the
 * reply. The OK button builds one fixed 35-byte packet, sends it and checks the reply. On success
 * it updates the list, sets m_bWritten and closes; a failure shows an error and leaves the dialog
 * open.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;

namespace SuperMultiMode {
    /// <summary>
    /// pipettyNo設定ダイアログ（0x4Fで書込み、MAC→IDリストを更新）
    /// </summary>
    public class PipettyNoSettingForm : Form {
        /// <summary>
        /// Set only after the device acknowledged the write; the caller reads this flag because OK
        /// sets no DialogResult.
        /// </summary>
        public bool m_bWritten;                 //!< pipettyNoを書込んだ

        private SerialPort m_SerialPort;
        private string m_strMacAddress;
        private REGIST_LIST_2 m_PipettyBTList;
        private SuperMultiInspectionForm m_SuperMultiInspectionFrm;
        private TextBox textPipettyNo;
        private Button btnWrite;
        private Button btnCancel;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PipettyNoSettingForm() {
            Label label = new Label();
            label.Text = Properties.Resources.ids_PipetteNo;
            label.SetBounds(12, 15, 80, 20);
            this.textPipettyNo = new TextBox();
            // Matches the 30-byte number field of the packet, bytes 4 to 33.
            this.textPipettyNo.MaxLength = 30;
            this.textPipettyNo.SetBounds(96, 12, 240, 22);
            this.btnWrite = new Button();
            this.btnWrite.Text = "OK";
            this.btnWrite.SetBounds(154, 48, 88, 28);
            this.btnWrite.Click += new EventHandler(this.btnWrite_Click);
            this.btnCancel = new Button();
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.SetBounds(248, 48, 88, 28);
            this.Controls.AddRange(new Control[] { label, this.textPipettyNo, this.btnWrite, this.btnCancel });
            this.AcceptButton = this.btnWrite;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(348, 88);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Properties.Resources.ids_AplTitle;
        }

        public void SetSerialPort(ref SerialPort SerialPort) {
            m_SerialPort = SerialPort;
        }

        public void SetPipettyNo(ref string strPipettyNo) {
            textPipettyNo.Text = strPipettyNo;
        }

        public void SetPipettyMacAddress(string strMacAddress) {
            m_strMacAddress = strMacAddress;
        }

        public void SetPipettyBTList(ref REGIST_LIST_2 PipettyBTList) {
            m_PipettyBTList = PipettyBTList;
        }

        public void SetSuperMultiInspectionForm(ref SuperMultiInspectionForm SuperMultiInspectionFrm) {
            m_SuperMultiInspectionFrm = SuperMultiInspectionFrm;
        }

        /// <summary>
        /// 書込みボタンクリック時処理
        /// </summary>
        private void btnWrite_Click(object sender, EventArgs e) {
            string strPipettyNo = textPipettyNo.Text.Trim();
            if (strPipettyNo == "") {
                MessageBox.Show(Properties.Resources.ids_Invalidate, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // STX, データ長L, データ長H, CmdCode, pipettyNo(30バイト), ETX
            byte[] sendData = new byte[35];
            // Filled through GetSerialSTXPacket; only bytes 3 and 4 are checked below.
            byte[] recvData = new byte[8];
            sendData[0] = 0x02;
            sendData[1] = 0x20;
            sendData[2] = 0x00;
            sendData[3] = 0x4F;
            // The array starts zeroed, so a number shorter than 30 characters leaves the rest of
            // the field as zero bytes, and characters outside ASCII are encoded as '?'.
            Encoding.ASCII.GetBytes(strPipettyNo, 0, strPipettyNo.Length, sendData, 4);
            sendData[34] = 0x03;

            bool bAck = false;
            try {
                // If ClearSerialBuffermsec does not return true, nothing is sent and bAck stays
                // false.
                if (m_SuperMultiInspectionFrm.ClearSerialBuffermsec(ref m_SerialPort, 100) == true) {
                    m_SerialPort.Write(sendData, 0, sendData.Length);
                    // A reply counts as an acknowledgement only if the helper returns true, byte 3
                    // echoes command 0x4F and byte 4 carries 0x06.
                    bAck = m_SuperMultiInspectionFrm.GetSerialSTXPacket(ref m_SerialPort, ref recvData, 6, 500)
                        && (recvData[3] == 0x4F) && (recvData[4] == 0x06);
                }
            }
            catch (TimeoutException) {
            }
            catch (InvalidOperationException) {
            }
            catch (IOException) {
            }
            // Timeout, invalid-operation and I/O exceptions are caught above and end here with
            // bAck false, so the list is not touched.
            if (bAck == false) {
                MessageBox.Show(Properties.Resources.ids_FailTransmit, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // MAC→IDリストを更新
            if (string.IsNullOrEmpty(m_strMacAddress) == false) {
                // SaveData runs only when AddRegist returns true; with no MAC address the list is
                // skipped, but the write still counts as done.
                if (m_PipettyBTList.AddRegist(m_strMacAddress, strPipettyNo)) {
                    m_PipettyBTList.SaveData();
                }
            }
            m_bWritten = true;
            MessageBox.Show(Properties.Resources.ids_CompleteSend, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.Close();
        }
    }
}
