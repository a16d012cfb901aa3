/*
 * Checks the start window as the program opens it. It covers the palette restored from settings
 * and the Free setting remembered across two opens, the refusal of a second instance by
 * Program.Main, the serial port list built from a Win32_PnPEntity.txt in the working directory,
 * and the two folders set in the path dialog being read again on the next open. Open creates and
 * shows a start window and pumps for 100 ms before returning it. ComboItems copies a combo box's
 * items into an array so whole lists can be compared.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SuperMultiMode.Tests
{
    /// <summary>Jobs 1, 2, 8, 9: the start window as Program opens it.</summary>
    public class StartWindowTests
    {
        private static SuperMultiStartForm Open()
        {
            var form = new SuperMultiStartForm();
            form.Show();
            Ui.Pump(100);
            return form;
        }

        [Fact]
        public void StartRestoresPaletteAndFreeSettingIsRememberedAcrossRuns()
        {
            Ui.Run(() =>
            {
                // Set before Open, so the new window must select palette index 3 when it starts.
                Properties.Settings.Default.m_nLastPalette = 3;
                var form = Open();
                Assert.Contains("Version", form.Text);
                // nothing is connected: what needs a pipette starts disabled
                foreach (string strName in new[] { "btnClose", "btnVersion", "groupInspection", "groupLogMode" })
                    Assert.False(Ui.Get<Control>(form, strName).Enabled, strName);
                var cmbPalette = Ui.Get<ComboBox>(form, "cmbPalette");
                Assert.Equal(3, cmbPalette.SelectedIndex);
                // The X and Y count boxes are disabled unless the palette is set to Free setting.
                Assert.False(Ui.Get<ComboBox>(form, "cmbPalXNum").Enabled);

                // Choosing Free setting enables both count boxes, and index 4 is picked for X.
                cmbPalette.SelectedItem = "Free setting";
                Ui.Get<ComboBox>(form, "cmbPalXNum").SelectedIndex = 4;
                Assert.True(Ui.Get<ComboBox>(form, "cmbPalXNum").Enabled);
                Assert.True(Ui.Get<ComboBox>(form, "cmbPalYNum").Enabled);
                form.Close();

                // Only Close runs between the two opens, so the Free setting and X index 4 must
                // have been stored no later than closing.
                form = Open();
                Assert.Equal("Free setting", Ui.Get<ComboBox>(form, "cmbPalette").SelectedItem);
                Assert.Equal(4, Ui.Get<ComboBox>(form, "cmbPalXNum").SelectedIndex);
                Assert.True(Ui.Get<ComboBox>(form, "cmbPalXNum").Enabled);
                form.Close();
            });
        }

        [Fact]
        public void ASecondInstanceIsRefused()
        {
            Ui.Run(() =>
            {
                // the first instance holds the program's mutex
                var held = new System.Threading.ManualResetEvent(false);
                var done = new System.Threading.ManualResetEvent(false);
                // This thread plays the first instance: it holds a mutex named after the
                // assembly's product until done is set.
                var first = new System.Threading.Thread(() =>
                {
                    string strProduct = ((System.Reflection.AssemblyProductAttribute)System.Attribute.GetCustomAttribute(typeof(SuperMultiStartForm).Assembly, typeof(System.Reflection.AssemblyProductAttribute))).Product;
                    var mutex = new System.Threading.Mutex(false, strProduct);
                    mutex.WaitOne();
                    held.Set();
                    done.WaitOne();
                    mutex.ReleaseMutex();
                });
                first.Start();
                // Waits until the mutex is held, so Main cannot be the first to take it.
                held.WaitOne();
                // Main is a static non-public method, so it is found and called by reflection on
                // the UI thread.
                var main = typeof(SuperMultiStartForm).Assembly.GetType("SuperMultiMode.Program").GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
                main.Invoke(null, new object[] { new string[0] });
                // Releases the first instance and joins its thread before checking that the only
                // message was the start error.
                done.Set();
                first.Join();
                Assert.Equal(new[] { Properties.Resources.ids_StartError }, Ui.Messages.ToArray());
            });
        }

        [Fact]
        public void ReSearchListsBluetoothPortsWithMacAndId()
        {
            Ui.Run(() =>
            {
                // Written to the working directory that Ui.Run has just made, with two Bluetooth
                // ports, one USB port and one Bluetooth port whose device ID ends without an
                // address.
                File.WriteAllLines("Win32_PnPEntity.txt", new[] {
                    "Name=Standard Serial over Bluetooth link (COM7)\tDeviceID=BTHENUM\\{00001101-0000-1000-8000-00805F9B34FB}_LOCALMFG&0002\\7&1A2B3C4D&0&001122334455_C00000000",
                    "Name=Standard Serial over Bluetooth link (COM8)\tDeviceID=BTHENUM\\{00001101-0000-1000-8000-00805F9B34FB}_LOCALMFG&0002\\7&1A2B3C4D&0&0011223344AA_C00000000",
                    "Name=USB Serial Port (COM3)\tDeviceID=USB\\VID_0403&PID_6001\\A1B2C3",
                    // a Bluetooth adapter whose address is not in the registry keeps the placeholder
                    "Name=Bluetooth Serial Port (COM9)\tDeviceID=BTMUSB\\DEV_0001\\5&2F3E4D5C&0&1",
                });
                Properties.Settings.Default.m_strLastPort = "COM8";
                var form = Open();
                Assert.Equal("COM8", Ui.Get<ComboBox>(form, "cmbSerialPort").SelectedItem);
                // Registers an ID for COM8's address before the search, so that port gets the
                // stored ID.
                form.m_PipettyBTList.AddRegist("00 11 22 33 44 AA ", "P-0815");
                Ui.Click(form, "btnReSearch_Click");

                var cmbPort = Ui.Get<ComboBox>(form, "cmbSerialPort");
                // COM3, the USB port, is left out of the list; the three Bluetooth ports stay in
                // the file's order.
                Assert.Equal(new object[] { "COM7", "COM8", "COM9" }, cmbPort.Items.Cast());
                // The address is the last twelve hex digits of the device ID, split into byte
                // pairs each followed by a space; COM9 gets "****".
                Assert.Equal(new object[] { "00 11 22 33 44 55 ", "00 11 22 33 44 AA ", "****" }, Ui.Get<ComboBox>(form, "cmbSetMacAddress1").Items.Cast());
                // COM7 is not registered, so its ID is the last six hex digits of its address,
                // 334455, while COM8 shows the registered P-0815.
                Assert.Equal(new object[] { "334455", "P-0815", "****" }, Ui.Get<ComboBox>(form, "cmbSetPipettyId1").Items.Cast());
                form.Close();
            });
        }

        [Fact]
        public void PathSettingStoresBothFoldersAndTheNextStartReadsThem()
        {
            Ui.Run(() =>
            {
                var form = Open();
                string strPattern = Path.Combine(Ui.Dir, "patterns");
                string strLog = Path.Combine(Ui.Dir, "logs");
                var dialog = Ui.Get<PathSettingForm>(form, "m_PathSettingFrm");
                Ui.WhenShown(dialog, () =>
                {
                    // The dialog's two text boxes hold the pattern folder (index 0) and the log
                    // folder (index 1).
                    var texts = Ui.Get<TextBox[]>(dialog, "m_textPath");
                    texts[0].Text = strPattern;
                    texts[1].Text = strLog;
                    Ui.Click(dialog, "btnOK_Click");
                });
                Ui.Click(form, "btnPathSetting_Click");
                // Both folders must exist after OK, even though the test never creates them.
                Assert.True(Directory.Exists(strPattern));
                Assert.True(Directory.Exists(strLog));
                form.Close();

                form = Open();
                // A new start window reads the folders back as entries 0 and 1 of its path list.
                Assert.Equal(strPattern, form.m_DataPathList.GetData(0));
                Assert.Equal(strLog, form.m_DataPathList.GetData(1));
                form.Close();
            });
        }
    }

    internal static class ComboItems
    {
        /// <summary>
        /// With no type argument, a call such as Items.Cast() binds to this method and not to
        /// LINQ's generic Cast&lt;T&gt;; it returns the items in their order in the combo box.
        /// </summary>
        public static object[] Cast(this ComboBox.ObjectCollection items)
        {
            var result = new object[items.Count];
            items.CopyTo(result, 0);
            return result;
        }
    }
}
