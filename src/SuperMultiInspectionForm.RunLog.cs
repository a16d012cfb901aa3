/*
 * Writes the per-run record held in m_SuperMultiData as a PDF table (iTextSharp) and as a
 * Shift_JIS CSV into the folder given by m_DataPathList.GetData(1). Each file is named SM_ or SF_
 * according to m_dwFunctionMode, plus a timestamp to the second. Both writers print the header
 * fields, copy the temperature and humidity text boxes into the header, and split the remarks box
 * into lines. Each then emits one row per step until nRegistNumber rows or the first step with an
 * empty time. The class also checks the registration grid for duplicate palette cells, converts
 * palette addresses between text and zero-based indexes, and provides serial helpers that scan for
 * XON/XOFF, receive STX to ETX packets within a time limit, and drain the receive buffer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using System.IO;
using System.Diagnostics;
using System.Management;
using System.Net.NetworkInformation;
using System.IO.Ports;
using System.Text;

//pdf-IText
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml;

namespace SuperMultiMode
{//PCP対応:ForwardModeを追加
    public partial class SuperMultiInspectionForm : Form
    {
        // 検査情報ヘッダ情報
        public struct INSPECTION_HEADER
        {
            /// <summary>
            /// Filled outside this file. The log writers print strPipettyNo, strDate, strReagent,
            /// strWorkerName and strUsedChip, and map nPipettyType 0, 1 and 2 to 20, 250 and 1000;
            /// any other value is printed as its number.
            /// </summary>
            public int nFileType;	                /* ファイル形式				*/
            public int nPipettyType;	            /* 使用ピペットまたはマウント	*/
            public int nInspectionMode;	            /* 検査モード				*/
            public string strWorkerName;            /* 作業者名				    */
            public string strDate;	                /* 日付						*/
            public string strTime;	                /* 時刻						*/
            public string strTemperative;           /* 温度                     */
            public string strHumidity;              /* 湿度                     */
            public string strPipettyNo;             /* ピペットNo               */
            public string strUsedChip;              /* 使用チップ               */
            public string strReagent;               /* 試薬                     */
            public string strNote;                  /* 備考                     */
            /// <summary>
            /// Upper bound on the step rows written by both logs. DataReset sets this and the
            /// exhaust and absorb counts to 0.
            /// </summary>
            public int nRegistNumber;               //登録数
            public int nExhaustNumber;              //排出登録数
            public int nAbsorbNumber;               //吸引登録数
            public int nPaletteSel;                 //使用パレット
        }

        // 検査データ
        public struct INSPECTION_DATA
        {
            /// <summary>
            /// The logs map nMode 0 and 1 to the ids_LogDispense and ids_LogAbsorb texts, print
            /// 0xF0 as blank and any other value as its number. Only MODE_EXHAUST steps print an
            /// address.
            /// </summary>
            public int nMode;       /* モード				*/
            /// <summary>
            /// nValue and nMixingVal are tenths and are printed divided by 10. nAddressX and
            /// nAddressY are zero-based palette indexes, and nSpeed 0..4 prints as Lo, 2, 3, 4, Hi.
            /// </summary>
            public int nValue;	    /* 吐出/吸引量			*/
            public int nAddressX;	/* X軸アドレス			*/
            public int nAddressY;	/* Y軸アドレス			*/
            public int nSpeed;      /* 速度					*/
            public int nMixingVal;  /* 撹拌量				*/
            /// <summary>
            /// An empty or null time marks an unused slot. Both log writers stop at the first such
            /// entry, even when nRegistNumber is larger.
            /// </summary>
            public string strTime;	/* 経過時間				*/
        }

        //各チップのパレットデータ格納構造体
        public struct PATTERN_DATA
        {
            public double dValue;   //吐出量
            public double dMixValue;//撹拌量
            public int nAddressX;   //X軸アドレス
            public int nAddressY;   //Y軸アドレス
        }

        // SUPERチップ検査終了報告構造体
        public struct SUPERMULTI_DATA
        {
            public INSPECTION_HEADER InspectionHeader;  //検査情報ヘッダ
            public INSPECTION_DATA[] InspectionData;    //検査データ

            /// <summary>
            /// Must run before DataReset, which indexes all 1024 entries of the array allocated
            /// here. Calling it again drops earlier steps by allocating a new array.
            /// </summary>
            public void Init()
            {
                //検査データ
                InspectionData = new INSPECTION_DATA[1024];

                DataReset();
            }
            /// <summary>
            /// Resets only the three counts and the step slots; the other header fields keep their
            /// values. Every slot gets -1 in its numeric fields and an empty time, which the log
            /// loops treat as the end of the data.
            /// </summary>
            public void DataReset()
            {
                //検査情報ヘッダ情報
                InspectionHeader.nRegistNumber = 0;
                InspectionHeader.nExhaustNumber = 0;
                InspectionHeader.nAbsorbNumber = 0;
                //検査データ
                for (int i = 0; i < 1024; i++)
                {
                    InspectionData[i].nMode = -1;
                    InspectionData[i].nValue = -1;
                    InspectionData[i].nAddressX = -1;
                    InspectionData[i].nAddressY = -1;
                    InspectionData[i].nSpeed = -1;
                    InspectionData[i].nMixingVal = -1;
                    InspectionData[i].strTime = "";
                }
            }
        }

//PCP
        void MakeLogFile2()
        {
            // ログファイル作成
            string strDataPath;
            string strFile;
            string strFull;

            DateTime now = System.DateTime.Now;
            // Timestamp to the second. Two logs started in the same second get the same name, and
            // FileMode.Create below overwrites the first.
            string strDate = now.ToString("yyyyMMdd_HHmmss");

            strDataPath = m_DataPathList.GetData(1);

            // Any mode other than SM_INSPECTION_MODE gets the SF_ prefix.
            if (m_dwFunctionMode == SM_INSPECTION_MODE)
            {
				strFile = "SM_";
				strFile += strDate;
				strFile += ".pdf";
            }
			else
            {
				strFile = "SF_";
				strFile += strDate;
				strFile += ".pdf";
            }
			// The name and m_bLogSave are set before the file is opened, so they stay set even if
			// the PDF write fails below.
			m_strCurLogFileName = strFile;

			m_bLogSave = true;

            // iTextSharp
            Document doc = new Document(PageSize.A4);
            FileStream fs = null;

            string strTitle;

            try
            {
                strDataPath += "\\";
				strDataPath += strFile;
                fs = new FileStream(strDataPath, FileMode.Create);
                PdfWriter pdf = PdfWriter.GetInstance(doc, fs);

				// Japanese CID fonts with the UniJIS-UCS2-HW-H encoding and no embedding (third
				// argument false), so resource texts and Japanese input can be drawn. font (10 pt)
				// is used for the step table and font2 (12 pt) for the header table.
				BaseFont baseFont = BaseFont.CreateFont("HeiseiMin-W3", "UniJIS-UCS2-HW-H", false);
				BaseFont baseFont2 = BaseFont.CreateFont("HeiseiKakuGo-W5", "UniJIS-UCS2-HW-H", false);

				iTextSharp.text.Font font = new iTextSharp.text.Font(baseFont, 10);
                iTextSharp.text.Font font2 = new iTextSharp.text.Font(baseFont2, 12);

                // The document must be opened after PdfWriter.GetInstance and before any Add.
                doc.Open();

                // Table を作成します。 2列
                Table table = new Table(2);
                table.Width = 100f;									// テーブル全体の幅をdocampメンバの横幅に対して100％指定
                table.Widths = new float[] { 0.5f, 0.5f };			// 横方向幅を列比率で設定（列数は宣言時に設定した数）
                table.DefaultHorizontalAlignment = Element.ALIGN_LEFT;//デフォルトが左寄せ
                table.DefaultVerticalAlignment = Element.ALIGN_MIDDLE;//縦は真ん中に
                table.Padding = 3;									// セルの内側の隙間
                table.Spacing = 0.0f;								// セルとセルの間の隙間
                table.BorderColor = new iTextSharp.text.BaseColor(0, 0, 0);

				string strHead;
				if (m_dwFunctionMode == SM_INSPECTION_MODE)
				{
					strHead = Properties.Resources.ids_LogTitleSuperMultiMode;
				}
				else
				{
					strHead = Properties.Resources.ids_LogTitleSingleFowardMode;
				}
                Cell cell = new Cell(new Phrase(strHead, font2));
                cell.Colspan = 2;
                table.AddCell(cell);

                strTitle = Properties.Resources.ids_LogTitlePipettyNo;
                strTitle += m_SuperMultiData.InspectionHeader.strPipettyNo;
                cell = new Cell(new Phrase(strTitle, font2));
                table.AddCell(cell);

                strTitle = Properties.Resources.ids_LogTitleDate;
                strTitle += m_SuperMultiData.InspectionHeader.strDate;
                cell = new Cell(new Phrase(strTitle, font2));
                table.AddCell(cell);

                strTitle = Properties.Resources.ids_LogTitleReagent;
                strTitle += m_SuperMultiData.InspectionHeader.strReagent;
                cell = new Cell(new Phrase(strTitle, font2));
                table.AddCell(cell);

                strTitle = Properties.Resources.ids_LogTitleValue;
                // Same type-to-volume mapping as the CSV log: 0 gives 20, 1 gives 250, 2 gives
                // 1000, and anything else prints its raw number, followed by the unit text.
                switch (m_SuperMultiData.InspectionHeader.nPipettyType)
                {
                    case 0:
                        strTitle += "20";
                        break;
                    case 1:
                        strTitle += "250";
                        break;
                    case 2:
                        strTitle += "1000";
                        break;
                    default:
                        strTitle += m_SuperMultiData.InspectionHeader.nPipettyType.ToString();
                        break;
                }
                strTitle += Properties.Resources.ids_UnitofValue;
                cell = new Cell(new Phrase(strTitle, font2));
                table.AddCell(cell);

                strTitle = Properties.Resources.ids_LogTitleWorker;
                strTitle += m_SuperMultiData.InspectionHeader.strWorkerName;
                cell = new Cell(new Phrase(strTitle, font2));
                table.AddCell(cell);

                strTitle = Properties.Resources.ids_LogTitleTip;
                strTitle += m_SuperMultiData.InspectionHeader.strUsedChip;
                cell = new Cell(new Phrase(strTitle, font2));
                table.AddCell(cell);


                // The current text box values are copied into the header here, so the header holds
                // whatever the boxes contained when the last log was written.
                m_SuperMultiData.InspectionHeader.strTemperative = textTemperature.Text;
                m_SuperMultiData.InspectionHeader.strHumidity = textHumidity.Text;

                strTitle = Properties.Resources.ids_LogTitleTemperature;
                strTitle += m_SuperMultiData.InspectionHeader.strTemperative;
                strTitle += Properties.Resources.ids_LogTitleTemperatureUnit;
                cell = new Cell(new Phrase(strTitle, font2));
                table.AddCell(cell);

                strTitle = Properties.Resources.ids_LogTitleHumidity;
                strTitle += m_SuperMultiData.InspectionHeader.strHumidity;
                strTitle += " %";
                cell = new Cell(new Phrase(strTitle, font2));
                table.AddCell(cell);

				// CR LF and lone CR become LF and trailing LFs are dropped, so the split yields no
				// empty trailing lines and at least one element even for empty text. For example,
				// a, CR LF, b, CR LF becomes the two lines a and b.
				string cStr = textBikou.Text;
				cStr = cStr.Replace("\r\n", "\n");
				cStr = cStr.Replace('\r', '\n');
				cStr = cStr.TrimEnd(new char[] { '\n' });

				string[] strSubStr1 = cStr.Split(new char[] { '\n' });

                strTitle = Properties.Resources.ids_LogTitleRemarks;
                strTitle += strSubStr1[0];
                cell = new Cell(new Phrase(strTitle, font2));
                cell.Colspan = 2;
                table.AddCell(cell);

                // Later remark lines get their own full-width cells, indented with spaces in place
                // of the label.
                int max = strSubStr1.Length;
                for(int i = 1; i < max;i++)
                {
                    strTitle = "            ";
                    strTitle += strSubStr1[i];
                    cell = new Cell(new Phrase(strTitle, font2));
                    cell.Colspan = 2;
                    table.AddCell(cell);
                }

                doc.Add(table);

                // Two blank 10 pt paragraphs separate the header table from the step table.
                doc.Add(new Paragraph(" ", font));
                doc.Add(new Paragraph(" ", font));


				Table table1;

				// SM_INSPECTION_MODE uses seven columns; other modes get eight, adding Mixing.
				// Each width set sums to 1.0. The cells added per row below must equal the column
				// count chosen here, which is why the Mixing header and the Mixing cells are both
				// added only under SF_INSPECTION_MODE.
				if (m_dwFunctionMode == SM_INSPECTION_MODE)
				{
					table1 = new Table(7);
					table1.Width = 100f;									// テーブル全体の幅をdocampメンバの横幅に対して100％指定
					table1.Widths = new float[] { 0.1f, 0.15f, 0.1f, 0.1f, 0.25f, 0.1f, 0.2f };			// 横方向幅を列比率で設定（列数は宣言時に設定した数）
				}
				else
				{
					table1 = new Table(8);
					table1.Width = 100f;									// テーブル全体の幅をdocampメンバの横幅に対して100％指定
					table1.Widths = new float[] { 0.08f, 0.16f, 0.08f, 0.08f, 0.18f, 0.18f, 0.08f, 0.16f };			// 横方向幅を列比率で設定（列数は宣言時に設定した数）
				}
				table1.DefaultHorizontalAlignment = Element.ALIGN_CENTER;	//デフォルトが中央
				table1.DefaultVerticalAlignment = Element.ALIGN_MIDDLE;	//縦は真ん中に
				table1.Padding = 3;										// セルの内側の隙間
				table1.Spacing = 0.0f;										// セルとセルの間の隙間
				table1.BorderColor = new iTextSharp.text.BaseColor(0, 0, 0);

				cell = new Cell(new Phrase("order", font));
				cell.GrayFill = 0.8f;
				table1.AddCell(cell);

				cell = new Cell(new Phrase(Properties.Resources.ids_LogTitleOperation, font));
				cell.GrayFill = 0.8f;
				table1.AddCell(cell);

				cell = new Cell(new Phrase("[Y]", font));
				cell.GrayFill = 0.8f;
				table1.AddCell(cell);

				cell = new Cell(new Phrase("[X]", font));
				cell.GrayFill = 0.8f;
				table1.AddCell(cell);

				cell = new Cell(new Phrase("Volume", font));
				cell.GrayFill = 0.8f;
				table1.AddCell(cell);
				if (m_dwFunctionMode == SF_INSPECTION_MODE)
				{
					cell = new Cell(new Phrase("Mixing", font));
					cell.GrayFill = 0.8f;
					table1.AddCell(cell);
				}

				cell = new Cell(new Phrase("Speed", font));
				cell.GrayFill = 0.8f;
				table1.AddCell(cell);

				cell = new Cell(new Phrase("Time", font));
				cell.GrayFill = 0.8f;
				table1.AddCell(cell);

                // One row per step, numbered from 1, until nRegistNumber rows or the first step
                // with an empty time.
                for (int i = 0; i < m_SuperMultiData.InspectionHeader.nRegistNumber; i++)
				{
					strTitle = m_SuperMultiData.InspectionData[i].strTime;
					if (string.IsNullOrEmpty(strTitle))
                        break;

					int nWork = i + 1;
					strTitle = nWork.ToString();

                    cell = new Cell(new Phrase(strTitle, font));
                    table1.AddCell(cell);

                    switch (m_SuperMultiData.InspectionData[i].nMode)
					{
						case 0:
							strTitle = Properties.Resources.ids_LogDispense;
							break;
						case 1:
							strTitle = Properties.Resources.ids_LogAbsorb;
							break;
						case 0xF0:
							strTitle = "";
							break;
						default:
							strTitle = m_SuperMultiData.InspectionData[i].nMode.ToString();
							break;
					}

                    cell = new Cell(new Phrase(strTitle, font));
                    table1.AddCell(cell);

					// Only MODE_EXHAUST steps show a palette address. With PALETTE_NONE both cells
					// show **. Otherwise Y 0..15 prints as A..P (other values as numbers) and X
					// prints one-based, so nAddressY 2 and nAddressX 4 print C and 5. Other steps
					// show - in both cells.
					if (m_SuperMultiData.InspectionData[i].nMode == MODE_EXHAUST)
					{
						if (m_nPaletteSel == PALETTE_NONE)
						{
							strTitle = "**";
						}
						else
						{
							switch (m_SuperMultiData.InspectionData[i].nAddressY)
							{
								case 0x00:
									strTitle = "A";
									break;
								case 0x01:
									strTitle = "B";
									break;
								case 0x02:
									strTitle = "C";
									break;
								case 0x03:
									strTitle = "D";
									break;
								case 0x04:
									strTitle = "E";
									break;
								case 0x05:
									strTitle = "F";
									break;
								case 0x06:
									strTitle = "G";
									break;
								case 0x07:
									strTitle = "H";
									break;
								case 0x08:
									strTitle = "I";
									break;
								case 0x09:
									strTitle = "J";
									break;
								case 0x0a:
									strTitle = "K";
									break;
								case 0x0b:
									strTitle = "L";
									break;
								case 0x0c:
									strTitle = "M";
									break;
								case 0x0d:
									strTitle = "N";
									break;
								case 0x0e:
									strTitle = "O";
									break;
								case 0x0f:
									strTitle = "P";
									break;
								default:
									strTitle = m_SuperMultiData.InspectionData[i].nAddressY.ToString();
									break;
							}
						}

                        cell = new Cell(new Phrase(strTitle, font));
                        table1.AddCell(cell);

						if (m_nPaletteSel == PALETTE_NONE)
						{
							strTitle = "**";
						}
						else
						{
							nWork = m_SuperMultiData.InspectionData[i].nAddressX + 1;
							strTitle = nWork.ToString();
						}

                        cell = new Cell(new Phrase(strTitle, font));
                        table1.AddCell(cell);

					}
					else
					{
						strTitle = "-";
                        cell = new Cell(new Phrase(strTitle, font));
                        table1.AddCell(cell);

                        cell = new Cell(new Phrase(strTitle, font));
                        table1.AddCell(cell);
					}

					// Volumes are stored in tenths: 2505 prints as 250.5, and 5 prints as 0.5
					// because the format keeps one digit before and one after the point.
					double val = m_SuperMultiData.InspectionData[i].nValue;
					val /= 10.0;
					strTitle = val.ToString("###0.0");

                    cell = new Cell(new Phrase(strTitle, font));
                    table1.AddCell(cell);

					if (m_dwFunctionMode == SF_INSPECTION_MODE)
					{
						val = m_SuperMultiData.InspectionData[i].nMixingVal;
						val /= 10.0;
						strTitle = val.ToString("###0.0");
						cell = new Cell(new Phrase(strTitle, font));
						table1.AddCell(cell);
					}

					// Speed codes 0..4 print as Lo, 2, 3, 4, Hi; other codes print as their
					// number.
					switch (m_SuperMultiData.InspectionData[i].nSpeed)
					{
						case 0:
							strTitle = "Lo";
							break;
						case 1:
							strTitle = "2";
							break;
						case 2:
							strTitle = "3";
							break;
						case 3:
							strTitle = "4";
							break;
						case 4:
							strTitle = "Hi";
							break;
						default:
							strTitle = m_SuperMultiData.InspectionData[i].nSpeed.ToString();
							break;
					}

                    cell = new Cell(new Phrase(strTitle, font));
                    table1.AddCell(cell);

					strTitle = m_SuperMultiData.InspectionData[i].strTime;
                    cell = new Cell(new Phrase(strTitle, font));
                    table1.AddCell(cell);
                }

                doc.Add(table1);

            }
            catch (Exception e)
            {
				Debug.WriteLine("---\r\n" + e.Message + "\r\n" + e.StackTrace);
                MessageBox.Show(e.Message, Properties.Resources.ids_Error);													//メッセージボックスを表示する
            }
            finally
            {
                // The document is closed first so the writer finishes the PDF before the stream is
                // closed.
                doc.Close();
                if (fs != null) fs.Close();
            }

        }



        //ダブル登録チェック
        bool CheckDoubleRegistError()
        {
			// Returns false if any two registration rows name the same palette cell. Each
			// duplicate shows its own message and the scan continues, so all of them are reported.
			// Every cell marked here is left as REGI_SELECTED in m_nInspect.
			bool bRet = true;				//戻り値

			// Runs before the PALETTE_NONE check, so it happens on every call.
			Pattern96DataInit();

			//Forwardモードではチェックしない
			if (m_nPaletteSel == PALETTE_NONE)
			{
				return true;
			}

			// Rows 0 to GetPaletteMaxNumber()-1 of dataGridViewRegist are read by index. Column 2
			// goes through GetAddressXNumber (1..24) and column 1 through GetAddressYNumber
			// (A..P).
			int max = GetPaletteMaxNumber();

			for (int i = 0; i < max; i++)
			{
				string strY = (string)dataGridViewRegist.Rows[i].Cells[2].Value;
				string strYNum = (string)dataGridViewRegist.Rows[i].Cells[1].Value;
				int x = GetAddressXNumber(strY);
				int y = GetAddressYNumber(strYNum);

				// The first row whose address does not convert ends the scan; later rows are not
				// checked.
				if ((x < 0) || (y < 0))
				{
					break;
				}

				// The first row naming a cell marks it REGI_SELECTED. A second row naming the same
				// cell finds the mark and is reported.
				if (m_nInspect[x, y] == NONE_USED)
				{
					m_nInspect[x, y] = REGI_SELECTED;
				}
				else
				{
					// Message text: the resource string, then column 1, a comma, column 2 and a
					// closing bracket.
					string strMessage = Properties.Resources.ids_DoubleRegistration;
					strMessage += strYNum;
					strMessage += ",";
					strMessage += strY;
					strMessage += "]";
					MessageBox.Show(strMessage, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					bRet = false;
				}

			}
			return bRet;
        }



        /// <summary>
        /// Anything that is not an integer in 1..24, such as 0, 25 or A, returns INVALID_ADDRESS.
        /// </summary>
        private int GetAddressXNumber(string strAddress)
        {
            int nNumber;

            //"1".."24" → 0..23
            if ((int.TryParse(strAddress, out nNumber) == true) && (nNumber >= 1) && (nNumber <= 24))
            {
                return nNumber - 1;
            }
            return INVALID_ADDRESS;
        }

        /// <summary>
        /// Spaces around the letter are trimmed and case is ignored, so a lowercase c with spaces
        /// gives 2. Null, empty, multi-character or out-of-range input returns INVALID_ADDRESS.
        /// </summary>
        private int GetAddressYNumber(string strAddress)
        {
            //"A".."P" → 0..15
            if ((strAddress == null) || (strAddress.Trim().Length != 1))
            {
                return INVALID_ADDRESS;
            }
            int nNumber = char.ToUpper(strAddress.Trim()[0]) - 'A';
            if ((nNumber >= 0) && (nNumber < 16))
            {
                return nNumber;
            }
            return INVALID_ADDRESS;
        }

        /// <summary>
        /// Inverse of GetAddressXNumber: 0..23 gives 1..24, and anything else gives an empty
        /// string.
        /// </summary>
        private string GetAddressXString(int nNumber)
        {
            if ((nNumber >= 0) && (nNumber < 24))
            {
                return (nNumber + 1).ToString();
            }
            return "";
        }

        /// <summary>
        /// Inverse of GetAddressYNumber: 0..15 gives A..P, and anything else gives an empty string.
        /// </summary>
        private string GetAddressYString(int nNumber)
        {
            if ((nNumber >= 0) && (nNumber < 16))
            {
                return ((char)('A' + nNumber)).ToString();
            }
            return "";
        }


        /// <summary>
        /// Consumes received bytes one at a time until an XON is seen or the receive buffer is
        /// empty. Bytes read before the XON, including any XOFF, are discarded, and bytes after it
        /// stay queued. A closed port counts as nothing received, so the result is false.
        /// </summary>
        private bool CheckXonReceive()
        {
            bool bRet = false;
            int nRecvNum = 0;

            byte[] bufRecv = new byte[4];
            try
            {
                nRecvNum = m_SerialPort.BytesToRead;
            }
            catch (InvalidOperationException)
            {
                nRecvNum = 0;
            }
            while (nRecvNum > 0)
            {
                m_SerialPort.Read(bufRecv, 0, 1);
                if (bufRecv[0] == XON)
                {
                    bRet = true;
                    break;
                }
                try
                {
                    nRecvNum = m_SerialPort.BytesToRead;
                }
                catch (InvalidOperationException)
                {
                    nRecvNum = 0;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Same scan as CheckXonReceive but for XOFF; an XON read on the way is discarded.
        /// </summary>
        private bool CheckXoffReceive()
        {
            bool bRet = false;
            int nRecvNum = 0;

            byte[] bufRecv = new byte[4];
            try
            {
                nRecvNum = m_SerialPort.BytesToRead;
            }
            catch (InvalidOperationException)
            {
                nRecvNum = 0;
            }
            while (nRecvNum > 0)
            {
                m_SerialPort.Read(bufRecv, 0, 1);
                if (bufRecv[0] == XOFF)
                {
                    bRet = true;
                    break;
                }
                try
                {
                    nRecvNum = m_SerialPort.BytesToRead;
                }
                catch (InvalidOperationException)
                {
                    nRecvNum = 0;
                }
            }

            return bRet;
        }

        /***
        * 関数名：GetSerialSTXPacket
        * 機能　：STX～ETXの1パケット(nLengthバイト)をbuffに受信する。
        *　　　　 先頭にXON/XOFFを受信した場合はbuff[0]に格納してfalseを返す。
        * 戻り値：true:受信完了　false:タイムアウト(buffはクリア)/XON/XOFF
        ***/
        public bool GetSerialSTXPacket(ref SerialPort SerialPort, ref byte[] buff, int nLength, int nTime)
        {
            int nCount = 0;
            // TickCount is masked to stay non-negative. The start time is never updated, so nTime
            // limits the wait for the whole packet, checked only while no bytes are pending.
            int nTimeOld = System.Environment.TickCount & Int32.MaxValue;

            try
            {
                while (nCount < nLength)
                {
                    int nRecvNum = SerialPort.BytesToRead;
                    if (nRecvNum == 0)
                    {
                        if ((System.Environment.TickCount & Int32.MaxValue) - nTimeOld >= nTime)
                        {
                            Array.Clear(buff, 0, nLength);      // 前回の応答で処理しないように
                            return false;
                        }
                        System.Threading.Thread.Sleep(1);
                        continue;
                    }
                    // Until STX arrives, bytes are read one at a time. STX starts the packet at
                    // buff[0], XON or XOFF is left in buff[0] and returns false, and any other
                    // byte is dropped.
                    if (nCount == 0)
                    {
                        SerialPort.Read(buff, 0, 1);
                        if (buff[0] == STX)
                        {
                            nCount = 1;
                        }
                        else if ((buff[0] == XON) || (buff[0] == XOFF))
                        {
                            return false;
                        }
                        continue;
                    }
                    // Reads at most what is pending and what is still missing, so bytes of a
                    // following packet are not consumed. buff must hold at least nLength bytes.
                    nCount += SerialPort.Read(buff, nCount, Math.Min(nRecvNum, nLength - nCount));
                }
                // A full packet is accepted only if its last byte is ETX; for example, nLength 8
                // needs buff[7] to be ETX. A packet ending in any other byte returns false without
                // clearing buff.
                return (buff[nLength - 1] == ETX);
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
            // Serial exceptions also return false without clearing buff.
            return false;
        }

        /***
        * 関数名：ClearSerialBuffermsec
        * 機能　：nMsecの間、受信バッファを空にする。
        * 戻り値：true:正常　false:ポート使用不可
        ***/
        public bool ClearSerialBuffermsec(ref SerialPort SerialPort, int nMsec)
        {
            // Discards both buffers once, then keeps discarding received bytes about every 10 ms
            // until nMsec has passed, so late bytes are dropped too. An nMsec of zero or less does
            // only the first discard.
            try
            {
                int nTimeOld = System.Environment.TickCount & Int32.MaxValue;
                SerialPort.DiscardOutBuffer();
                SerialPort.DiscardInBuffer();
                while ((System.Environment.TickCount & Int32.MaxValue) - nTimeOld < nMsec)
                {
                    System.Threading.Thread.Sleep(10);
                    SerialPort.DiscardInBuffer();
                }
            }
            catch (InvalidOperationException)
            {
                // A closed port or I/O error returns false, possibly after part of the wait.
                return false;
            }
            catch (IOException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the same run as a Shift_JIS CSV, named like the PDF log but with a .csv
        /// extension. The file holds a header block between Header_start and Header_end, a column
        /// caption line, then one line per step. Any exception closes the writer and shows the file
        /// name and exception text in a warning box on the default desktop.
        /// </summary>
        void MakeLogFileCsv()
        {
            StreamWriter sw = null;

            int i;
            string strBuf;

            // Row number written in the first column. It advances only with written rows, so it
            // always equals i + 1.
            int nNum = 1;

            DateTime now = System.DateTime.Now;
            string strDate = now.ToString("yyyyMMdd_HHmmss");

            double val;

            int nWork;

            string strPath = m_DataPathList.GetData(1);
            strPath += "\\";
			string strFile;
			if (m_dwFunctionMode == SM_INSPECTION_MODE)
			{
				strFile = "SM_";
				strFile += strDate;
				strFile += ".csv";
			}
			else
			{
				strFile = "SF_";
				strFile += strDate;
				strFile += ".csv";
			}

			strPath += strFile;

            try
            {
                // The false argument overwrites any existing file of the same name.
                sw = new StreamWriter(strPath, false, Encoding.GetEncoding("Shift_Jis"));

				//ヘッダ部開始
				strBuf = "Header_start,";
				sw.WriteLine(strBuf);

                //検査情報ヘッダ
                //タイトル（キャプションに登録する文字列。文字列を変更すると正しく取込まれません）
                strBuf = "Title,";
				if (m_dwFunctionMode == SM_INSPECTION_MODE)
				{
					strBuf += Properties.Resources.ids_LogTitleSuperMultiMode;
				}
				else
				{
					strBuf += Properties.Resources.ids_LogTitleSingleFowardMode;
				}
                sw.WriteLine(strBuf);

                strBuf = Properties.Resources.ids_LogTitleValue;
                strBuf += ",";
                switch (m_SuperMultiData.InspectionHeader.nPipettyType)
                {
                    case 0:
                        strBuf += "20";
                        break;
                    case 1:
                        strBuf += "250";
                        break;
                    case 2:
                        strBuf += "1000";
                        break;
                    default:
                        strBuf += m_SuperMultiData.InspectionHeader.nPipettyType.ToString();
                        break;
                }
                sw.WriteLine(strBuf);

                strBuf = Properties.Resources.ids_LogTitleWorker;
                strBuf += ",";
                strBuf += m_SuperMultiData.InspectionHeader.strWorkerName;
                sw.WriteLine(strBuf);

                strBuf = Properties.Resources.ids_LogTitleDate;
                strBuf += ",";
                strBuf += m_SuperMultiData.InspectionHeader.strDate;
                sw.WriteLine(strBuf);

                // Same copy of the text boxes into the header as in the PDF log.
                m_SuperMultiData.InspectionHeader.strTemperative = textTemperature.Text;
                m_SuperMultiData.InspectionHeader.strHumidity = textHumidity.Text;

                strBuf = Properties.Resources.ids_LogTitleTemperature;
                strBuf += ",";
                strBuf += m_SuperMultiData.InspectionHeader.strTemperative;
                sw.WriteLine(strBuf);

                strBuf = Properties.Resources.ids_LogTitleHumidity;
                strBuf += ",";
                strBuf += m_SuperMultiData.InspectionHeader.strHumidity;
                sw.WriteLine(strBuf);

                strBuf = Properties.Resources.ids_LogTitlePipettyNo;
                strBuf += ",";
                strBuf += m_SuperMultiData.InspectionHeader.strPipettyNo;
                sw.WriteLine(strBuf);

                strBuf = Properties.Resources.ids_LogTitleTip;
                strBuf += ",";
                strBuf += m_SuperMultiData.InspectionHeader.strUsedChip;
                sw.WriteLine(strBuf);

                strBuf = Properties.Resources.ids_LogTitleReagent;
                strBuf += ",";
                strBuf += m_SuperMultiData.InspectionHeader.strReagent;
                sw.WriteLine(strBuf);

				//備考
				// \r\nが混じっていたら\nに修正
				string cStr = textBikou.Text;
				cStr = cStr.Replace("\r\n", "\n");
				cStr = cStr.Replace('\r', '\n');
				cStr = cStr.TrimEnd(new char[] { '\n' });

				//文字列を\nを区切り文字にして配列化
				string[] strSubStr1 = cStr.Split(new char[] { '\n' });
				
				// The first remarks line shares the label line. Later lines start with an empty
				// field so their text stays in the second column.
				strBuf = Properties.Resources.ids_LogTitleRemarks;
				strBuf += ",";
				strBuf += strSubStr1[0];
				sw.WriteLine(strBuf);

				//２行目以降では行頭を','で始める
				int max = strSubStr1.Length;
				for (i = 1; i < max; i++)
				{
					strBuf = ",";
					strBuf += strSubStr1[i];
					sw.WriteLine(strBuf);
				}

				//ヘッダ部終了
				strBuf = "Header_end,";
				sw.WriteLine(strBuf);

                // In SF_INSPECTION_MODE the caption has one more column (mixing), matching the
                // extra field written per row below. Both captions end with three empty fields, as
                // do the rows.
                if (m_dwFunctionMode == SF_INSPECTION_MODE)
                {
                    strBuf = "No,in/out,address(Y),(X),volume,mixing,speed,time,,,";
                }
                else
                {
                    strBuf = "No,in/out,address(Y),(X),volume,speed,time,,,";
                }
                sw.WriteLine(strBuf);

                // Same stop rule as the PDF log: up to nRegistNumber steps, ending early at the
                // first empty time.
                for (i = 0; i < m_SuperMultiData.InspectionHeader.nRegistNumber; i++)
                {
					strBuf = m_SuperMultiData.InspectionData[i].strTime;
					if (string.IsNullOrEmpty(strBuf))
                        break;

					strBuf = nNum.ToString();

					strBuf += ",";
                    switch (m_SuperMultiData.InspectionData[i].nMode)
					{
						case 0:
							strBuf += Properties.Resources.ids_LogDispense;
							break;
						case 1:
							strBuf += Properties.Resources.ids_LogAbsorb;
							break;
						case 0xF0:
							strBuf += "";
							break;
						default:
							strBuf += m_SuperMultiData.InspectionData[i].nMode.ToString();
							break;
					}

					strBuf += ",";

					// Each branch adds exactly two fields after in/out so the columns stay
					// aligned. MODE_EXHAUST steps get Y and X (** under PALETTE_NONE); other steps
					// get two empty fields.
					if (m_SuperMultiData.InspectionData[i].nMode == MODE_EXHAUST)
					{
						if (m_nPaletteSel == PALETTE_NONE)
						{
							strBuf += "**";
						}
						else
						{
							switch (m_SuperMultiData.InspectionData[i].nAddressY)
							{
								case 0x00:
									strBuf += "A";
									break;
								case 0x01:
									strBuf += "B";
									break;
								case 0x02:
									strBuf += "C";
									break;
								case 0x03:
									strBuf += "D";
									break;
								case 0x04:
									strBuf += "E";
									break;
								case 0x05:
									strBuf += "F";
									break;
								case 0x06:
									strBuf += "G";
									break;
								case 0x07:
									strBuf += "H";
									break;
								// Indexes 8..15 go through GetAddressYString, giving I..P, the
								// same letters the PDF log writes.
								case 0x08: case 0x09: case 0x0a: case 0x0b:
								case 0x0c: case 0x0d: case 0x0e: case 0x0f:
									strBuf += GetAddressYString(m_SuperMultiData.InspectionData[i].nAddressY);
									break;
								default:
									strBuf += m_SuperMultiData.InspectionData[i].nAddressY.ToString();
									break;
							}
						}

						strBuf += ",";
						if (m_nPaletteSel == PALETTE_NONE)
						{
							strBuf += "**";
						}
						else
						{
							nWork = m_SuperMultiData.InspectionData[i].nAddressX + 1;
							strBuf += nWork.ToString();
						}

						strBuf += ",";
					}
					else
					{
						strBuf += ",";
						strBuf += ",";
					}

					// Volume in tenths divided by 10, so 2505 becomes 250.5.
					val = m_SuperMultiData.InspectionData[i].nValue;
					val /= 10.0;
					strBuf += val.ToString("###0.0");

					strBuf += ",";

					if (m_dwFunctionMode == SF_INSPECTION_MODE)
					{
						val = m_SuperMultiData.InspectionData[i].nMixingVal;
						val /= 10.0;
						strBuf += val.ToString("###0.0");
						strBuf += ",";
					}

					switch (m_SuperMultiData.InspectionData[i].nSpeed)
					{
						case 0:
							strBuf += "Lo";
							break;
						case 1:
							strBuf += "2";
							break;
						case 2:
							strBuf += "3";
							break;
						case 3:
							strBuf += "4";
							break;
						case 4:
							strBuf += "Hi";
							break;
						default:
							strBuf += m_SuperMultiData.InspectionData[i].nSpeed.ToString();
							break;
					}

					strBuf += ",";

					strBuf += m_SuperMultiData.InspectionData[i].strTime;

					// Three trailing commas leave three empty fields, matching the caption line.
					strBuf += ",";

					strBuf += ",";

					strBuf += ",";

					sw.WriteLine(strBuf);

                    nNum += 1;
				}

                // Closed here on success; the catch block closes it on failure.
                sw.Close();

            }
            catch (System.Exception exc)
            {
                if (sw != null) sw.Close();
                strBuf = "Fail to save file.[" + strFile + "] (";
                strBuf += exc.ToString();
                strBuf += ")";
                MessageBox.Show(strBuf, Properties.Resources.ids_AplTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
        }

	}
}
