/*
 * Exercises the start window's connection controls against the pipetty stub on COM7: opening and
 * closing the port, reading the firmware version, and writing a new pipetty No and a maximum
 * volume. OpenConnected, which LoggingTests also uses, shows a fresh SuperMultiStartForm, picks
 * COM7 and clicks Open. Each test then checks labels, the messages Ui collected and the commands
 * the pipette logged. Several tests close and reopen the port to show that a write reached the
 * pipette and was not just kept by the window.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SuperMultiMode.Tests
{
    /// <summary>Jobs 3 to 6: connect, version, pipetty No and max volume, through the start window's handlers.</summary>
    public class ConnectionTests
    {
        /// <summary>
        /// Callers create the Pipette on COM7 first; this method only shows the form, picks that
        /// port and clicks Open.
        /// </summary>
        internal static SuperMultiStartForm OpenConnected()
        {
            var form = new SuperMultiStartForm();
            form.Show();
            Ui.Pump(100);
            Ui.Get<ComboBox>(form, "cmbSerialPort").SelectedItem = "COM7";
            Ui.Click(form, "btnOpen_Click");
            return form;
        }

        private static string Label(SuperMultiStartForm form, string strName)
        {
            return Ui.Get<Label>(form, strName).Text;
        }

        [Fact]
        public void OpenShowsModelMaxVolumeAndNoThenCloseEndsRemoteMode()
        {
            Ui.Run(() =>
            {
                // In the stub, --max 200 becomes round(200 × 10) = 2000 tenths of a µL in flash
                // bytes 8 and 9. That is below model 1's 2500, so MaxVolume gives 2000, and model
                // 1's 2500 tenths is the 250 µL in the model label.
                using (var pipette = new Pipette("--port", "COM7", "--model", "1", "--max", "200", "--no", "P-0042"))
                {
                    var form = OpenConnected();
                    Assert.Empty(Ui.Messages);
                    Assert.Equal("pipetty Pro 250μL", Label(form, "lblPipetty"));
                    Assert.Equal("200", Label(form, "lblPipettyVolume"));
                    Assert.Equal("P-0042", Label(form, "lblPipettyNo"));
                    // Opening puts the pipette into remote mode with one 0x13 command, and Close
                    // ends it with one 0x14.
                    Assert.Single(pipette.Commands(0x13));

                    Ui.Click(form, "btnClose_Click");
                    Assert.Single(pipette.Commands(0x14));
                    Assert.False(Ui.Get<System.IO.Ports.SerialPort>(form, "m_serialPort").IsOpen);
                    Assert.Empty(Ui.Messages);
                    form.Close();
                }
            });
        }

        [Fact]
        public void OpenWithNoPortChosenFails()
        {
            Ui.Run(() =>
            {
                // With no Pipette and no port chosen, the only message must be ids_FailOpenPort.
                var form = new SuperMultiStartForm();
                form.Show();
                Ui.Click(form, "btnOpen_Click");
                Assert.Equal(new[] { Properties.Resources.ids_FailOpenPort }, Ui.Messages.ToArray());
                form.Close();
            });
        }

        [Fact]
        public void VersionShowsTheFirmwareText()
        {
            Ui.Run(() =>
            {
                using (new Pipette("--port", "COM7"))
                {
                    var form = OpenConnected();
                    Ui.Click(form, "btnVersion_Click");
                    // The stub answers ESC V with ESC "v1.00.00SIM", and Single also requires the
                    // version to be the only message.
                    Assert.Contains("1.00.00SIM", Ui.Messages.Single());
                    form.Close();
                }
            });
        }

        [Fact]
        public void SetPipettyNoIsReadBackByTheNextOpenAndKeptInTheMacList()
        {
            Ui.Run(() =>
            {
                using (new Pipette("--port", "COM7", "--mac", "001122334455"))
                {
                    var form = OpenConnected();
                    // The dialog is the start window's own field, so the callback can be armed on
                    // that instance before the click that shows it.
                    var dialog = Ui.Get<PipettyNoSettingForm>(form, "m_PipettyNoSettingFrm");
                    Ui.WhenShown(dialog, () =>
                    {
                        Ui.Get<TextBox>(dialog, "textPipettyNo").Text = "LAB-7";
                        Ui.Click(dialog, "btnWrite_Click");
                    });
                    Ui.Click(form, "btnSetPipettyNo_Click");
                    // After the write the program reports ids_CompleteSend and leaves the port
                    // closed.
                    Assert.Equal(new[] { Properties.Resources.ids_CompleteSend }, Ui.Messages.ToArray());
                    Assert.False(Ui.Get<System.IO.Ports.SerialPort>(form, "m_serialPort").IsOpen);
                    // The new No is stored against this pipette's spaced MAC in the Bluetooth list
                    // and is offered as the first choice of cmbSetPipettyId1.
                    Assert.Equal("LAB-7", form.m_PipettyBTList.GetData(1, form.m_PipettyBTList.Search(0, "00 11 22 33 44 55 ")));
                    Assert.Equal("LAB-7", Ui.Get<ComboBox>(form, "cmbSetPipettyId1").Items[0]);

                    // Reopening asks the pipette for its No (0x4E). The stub answers with what the
                    // 0x4F write stored, so LAB-7 here shows that the write reached the pipette.
                    Ui.Get<ComboBox>(form, "cmbSerialPort").SelectedItem = "COM7";
                    Ui.Click(form, "btnOpen_Click");
                    Assert.Equal("LAB-7", Label(form, "lblPipettyNo"));
                    form.Close();
                }
            });
        }

        [Fact]
        public void SetMaxVolumeWritesFlashAndAVolumeOverTheModelIsRefused()
        {
            Ui.Run(() =>
            {
                using (var pipette = new Pipette("--port", "COM7", "--model", "0"))
                {
                    var form = OpenConnected();
                    // Model 0 with unwritten flash (bytes 8 and 9 still 0xFF) has a maximum of 200
                    // tenths, which is shown as 20.0.
                    Assert.Equal("20.0", Label(form, "lblPipettyVolume"));
                    var dialog = Ui.Get<PipettyVolSettingForm>(form, "m_PipettyVolSettingFrm");
                    // The callback reads strVolume each time it runs, so the change to "12.5"
                    // below is what the second click writes.
                    string strVolume = "25";
                    Ui.WhenShown(dialog, () =>
                    {
                        Ui.Get<TextBox>(dialog, "textVolume").Text = strVolume;
                        Ui.Click(dialog, "btnWrite_Click");
                        // Closes the dialog only if the write left it open, so both the refused
                        // pass and the accepted pass end with it shut.
                        if (dialog.Visible) dialog.Close();
                    });
                    Ui.Click(form, "btnPipettyValue_Click");
                    // 25 µL is 250 tenths, over model 0's 200, so it is refused with
                    // ids_InvalidVolume and no flash bank is written ("esc W" is what the stub
                    // logs for a write).
                    Assert.Equal(new[] { Properties.Resources.ids_InvalidVolume }, Ui.Messages.ToArray());
                    Assert.DoesNotContain(pipette.Lines, l => l.StartsWith("esc W"));

                    strVolume = "12.5";
                    Ui.Click(form, "btnPipettyValue_Click");
                    // Last is used because the refusal message from the first pass is still in the
                    // list.
                    Assert.Equal(Properties.Resources.ids_CompleteSend, Ui.Messages.Last());
                    Assert.Equal("12.5", Label(form, "lblPipettyVolume"));

                    // After closing and reopening, 12.5 must show again, read back from the
                    // pipette's flash.
                    Ui.Click(form, "btnClose_Click");
                    Ui.Get<ComboBox>(form, "cmbSerialPort").SelectedItem = "COM7";
                    Ui.Click(form, "btnOpen_Click");
                    Assert.Equal("12.5", Label(form, "lblPipettyVolume"));
                    form.Close();
                }
            });
        }
    }
}
