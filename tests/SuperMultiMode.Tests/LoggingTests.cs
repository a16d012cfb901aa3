/*
 * Checks the logging window opened from the start window: the pipette's operations must appear in
 * the grid in the order they happen, and each one must be acknowledged. Logging connects through
 * ConnectionTests.OpenConnected, arms the test body on the start window's BTLoggingForm and clicks
 * the chosen button. The pipetty stub turns each line typed into it into a log record. While in
 * logging mode it resends the oldest record every second until that record is acknowledged, so the
 * acks it logs show whether each record was taken exactly once.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SuperMultiMode.Tests
{
    /// <summary>Jobs 14 and 15: logging the pipette's operations, from the start window.</summary>
    public class LoggingTests
    {
        /// <summary>
        /// body runs when the logging form is shown, and the finally closes the form even if an
        /// assertion throws; the start window is closed after the click returns.
        /// </summary>
        private static void Logging(string strHandler, Action<BTLoggingForm> body)
        {
            var start = ConnectionTests.OpenConnected();
            var form = Ui.Get<BTLoggingForm>(start, "m_BTLoggingFrm");
            Ui.WhenShown(form, () =>
            {
                try { body(form); }
                finally { form.Close(); }
            });
            Ui.Click(start, strHandler);
            start.Close();
        }

        [Fact]
        public void SingleModeListsEachOperationInOrderAndAcksIt()
        {
            Ui.Run(() =>
            {
                using (var pipette = new Pipette("--port", "COM7", "--model", "1"))
                {
                    string[][] rows = null;
                    Logging("btnLoggingMode_Click", form =>
                    {
                        Assert.Equal(Properties.Resources.ids_TitleLogingForm_Single, form.Text);
                        // one operation at a time, as a person works the pipette
                        var grid = Ui.Get<DataGridView>(form, "dataGridViewLogging");
                        // Each line becomes one record in the stub, numbered 1, 2 and 3. For
                        // example, "dispense 12.5" gives value 125 and id word 3 | 3 << 14 =
                        // 0xC003, sent as 02 07 00 78 03 C0 80 7D 00 03.
                        string[] operations = { "absorb 120", "dispense 50", "dispense 12.5" };
                        for (int n = 0; n < operations.Length; n++)
                        {
                            pipette.Type(operations[n]);
                            // Waits, up to the 20000 passed to Until, for row n to get its volume
                            // before the next line is typed, so each operation is shown before the
                            // next one exists.
                            Assert.True(Ui.Until(() => grid.Rows.Count > n && grid.Rows[n].Cells[1].Value != null, 20000));
                        }
                        rows = Enumerable.Range(0, 3).Select(i => new[] { (string)grid.Rows[i].Cells[0].Value, (string)grid.Rows[i].Cells[1].Value }).ToArray();
                    });
                    // Volumes are shown in µL from the tenths in the records: 1200 shows as 120
                    // and 125 as 12.5.
                    Assert.Equal(new[] { Properties.Resources.ids_LogAbsorb, "120" }, rows[0]);
                    Assert.Equal(new[] { Properties.Resources.ids_LogDispense, "50" }, rows[1]);
                    Assert.Equal(new[] { Properties.Resources.ids_LogDispense, "12.5" }, rows[2]);
                    // Each ack carries the record's id in two bytes followed by ACK (06); one ack
                    // per id, in order, means no record was taken twice.
                    Assert.Equal(new[] { "cmd 78-01-00-06", "cmd 78-02-00-06", "cmd 78-03-00-06" }, pipette.Commands(0x78));
                    // Single-mode logging is started by one 0x58 with payload byte 53, and at
                    // least one 0x59 must have been sent by the end.
                    Assert.Equal(new[] { "cmd 58-53" }, pipette.Commands(0x58));
                    Assert.NotEmpty(pipette.Commands(0x59));
                    Assert.Empty(Ui.Messages);
                    // Exactly one LOG_*.pdf must be in Ui.LogDir afterwards, and it must not be
                    // empty.
                    Assert.NotEqual(0, new FileInfo(Assert.Single(Directory.GetFiles(Ui.LogDir, "LOG_*.pdf"))).Length);
                }
            });
        }

        [Fact]
        public void MultiModeStartsMultiLoggingAndTitlesTheForm()
        {
            Ui.Run(() =>
            {
                using (var pipette = new Pipette("--port", "COM7", "--model", "1"))
                {
                    string strTitle = null;
                    Logging("btnLoggingSMMode_Click", form =>
                    {
                        strTitle = form.Text;
                        // the form's own Start switches the pipette to single-mode logging while the logger runs
                        Ui.Click(form, "btnStart_Click");
                    });
                    Assert.Equal(Properties.Resources.ids_TitleLoggingForm_Multi, strTitle);
                    // The 0x58 with 4D comes first, then the 0x58 with 53 that the form's Start
                    // sends.
                    Assert.Equal(new[] { "cmd 58-4D", "cmd 58-53" }, pipette.Commands(0x58));
                    Assert.Empty(Ui.Messages);
                }
            });
        }
    }
}
