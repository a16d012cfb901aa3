/*
 * Drives the start window's base-setting dialog and checks what it leaves behind: the worker list
 * file on disk, the saved pop-up setting, and the list of pipettes found over Bluetooth. Each test
 * opens a SuperMultiStartForm inside Ui.Run and goes through BaseSetting, which arms a callback
 * for the dialog before clicking the button that opens it. The results are read only after the
 * dialog has closed, from a freshly loaded list file, from Properties.Settings or from fields of
 * the start window.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SuperMultiMode.Tests
{
    /// <summary>Job 7: registration lists, pop-up setting and search pipetty (start window → BaseSettingForm).</summary>
    public class BaseSettingTests
    {
        /// <summary>
        /// Builds a path in the "pipetty ProNavi\data" folder under the user's Personal folder,
        /// which is where Saved reads the program's list files from.
        /// </summary>
        private static string DataFile(string strName)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "pipetty ProNavi", "data", strName);
        }

        /// <summary>
        /// Loads a new REGIST_LIST straight from the file, so the assertions see what was written
        /// to disk rather than a list that a form holds in memory.
        /// </summary>
        private static REGIST_LIST Saved(string strName)
        {
            var list = new REGIST_LIST();
            list.Init();
            list.SetFilePath(DataFile(strName));
            list.LoadData();
            return list;
        }

        private static void BaseSetting(SuperMultiStartForm start, Action<BaseSettingForm> body)
        {
            // The callback is armed before the click that opens the form, and the finally closes
            // the form even when an assertion in body throws.
            Ui.WhenOpen<BaseSettingForm>(form =>
            {
                try { body(form); }
                finally { form.Close(); }
            });
            Ui.Click(start, "btnBaseSetting_Click");
        }

        [Fact]
        public void WorkerIsRegisteredOnceAndDeletedFromTheListFile()
        {
            Ui.Run(() =>
            {
                var start = new SuperMultiStartForm();
                start.Show();
                // Starts at -1, so the check below fails both when the name is missing from the
                // file and when the dialog callback never ran.
                int nAfterRegist = -1;
                BaseSetting(start, form =>
                {
                    Ui.Get<TextBox>(form, "textWorker").Text = "Sato";
                    Ui.Click(form, "btnWorkerRegist_Click");
                    nAfterRegist = Saved("pptWorkerList.dat").m_RegistArray.IndexOf("Sato");
                    // Registering the same name a second time must produce exactly one message,
                    // ids_RegistError, and no other.
                    Ui.Click(form, "btnWorkerRegist_Click");

                    // Armed before btnWorkerList_Click below opens the list dialog; it selects the
                    // worker, deletes it and closes the dialog.
                    Ui.WhenOpen<RegistListForm>(list =>
                    {
                        var listBox = Ui.Get<ListBox>(list, "listRegistMember");
                        listBox.SelectedIndex = listBox.Items.IndexOf("Sato");
                        Ui.Click(list, "btnDeleteMember_Click");
                        Ui.Click(list, "btnClose_Click");
                    });
                    Ui.Click(form, "btnWorkerList_Click");
                });
                Assert.True(nAfterRegist >= 0);
                Assert.Equal(new[] { Properties.Resources.ids_RegistError }, Ui.Messages.ToArray());
                Assert.DoesNotContain("Sato", Saved("pptWorkerList.dat").m_RegistArray.ToArray());
                // The start window's own worker list must be empty too, which holds only if no
                // worker was registered before the test ran.
                Assert.Equal(0, start.m_WorkerList.GetRegistNum());
                start.Close();
            });
        }

        [Fact]
        public void PopupSettingIsSavedOnClose()
        {
            Ui.Run(() =>
            {
                var start = new SuperMultiStartForm();
                start.Show();
                // Starts from false, so the first pass can read true only if choosing index 0 was
                // saved when the dialog closed.
                Properties.Settings.Default.m_bPopupMessage = false;
                BaseSetting(start, form => Ui.Get<ComboBox>(form, "cmbPopupMessageSet").SelectedIndex = 0);
                // Read after BaseSetting has returned and the dialog has closed: index 0 gives
                // true and index 1 gives false.
                bool bSaved = Properties.Settings.Default.m_bPopupMessage;
                BaseSetting(start, form => Ui.Get<ComboBox>(form, "cmbPopupMessageSet").SelectedIndex = 1);
                Assert.True(bSaved);
                Assert.False(Properties.Settings.Default.m_bPopupMessage);
                start.Close();
            });
        }

        [Fact]
        public void SearchPipettyStoresEachBluetoothPipettesNo()
        {
            Ui.Run(() =>
            {
                // Bluetooth ports whose address can't be read are listed with the placeholder
                File.WriteAllLines("Win32_PnPEntity.txt", new[] {
                    "Name=Bluetooth Serial Port (COM9)\tDeviceID=BTMUSB\\DEV_0001\\5&2F3E4D5C&0&1",
                    "Name=Standard Serial over Bluetooth link (COM10)\tDeviceID=BTH\\MS_BTHPAN",
                });
                // The pipetty stub on COM7 drops only the entries that name "(COM7)" from
                // Win32_PnPEntity.txt and appends its own, so the file keeps the two entries
                // written above and adds this pipette with MAC AABBCCDDEEFF.
                using (var pipette = new Pipette("--port", "COM7", "--mac", "AABBCCDDEEFF", "--no", "P-0777"))
                {
                    var start = new SuperMultiStartForm();
                    start.Show();
                    string[] listed = null;
                    BaseSetting(start, form =>
                    {
                        Ui.Click(form, "btnSerachPipetty_Click");
                        listed = Ui.Get<ListBox>(form, "listBoxPipetty").Items.Cast<object>().Select(o => o.ToString()).ToArray();
                    });
                    // The two unreadable ports come first as placeholders, then this pipette, with
                    // its MAC shown as hex pairs that are each followed by a space.
                    Assert.Equal(new[] { "**** : ****", "**** : ****", "P-0777 : AA BB CC DD EE FF " }, listed);
                    // Column 0 of the Bluetooth list holds that spaced MAC and column 1 holds the
                    // No read from the pipette.
                    Assert.Equal("P-0777", start.m_PipettyBTList.GetData(1, start.m_PipettyBTList.Search(0, "AA BB CC DD EE FF ")));
                    // The pipette on COM7 must have been asked for its No (command 0x4E) exactly
                    // once during the search.
                    Assert.Single(pipette.Commands(0x4E));
                    start.Close();
                }
            });
        }
    }
}
