using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SuperMultiMode.Tests
{
    /// <summary>Jobs 12, 13 and 16: runs of a saved pattern on the pipette stand-in, from the start window.</summary>
    public class RunTests
    {
        /// <summary>
        /// The rows follow the header in the column order No, Mode, AddressY, AddressX, Value,
        /// Mixing, and the file is named after the mode, for example run0.csv.
        /// </summary>
        private static string Pattern(int nMode, params string[] rows)
        {
            string strFile = Path.Combine(Ui.Dir, "run" + nMode + ".csv");
            File.WriteAllLines(strFile, new[] { "Header_start,", "FileType,1", "Mode," + nMode, "Pipetty,1", "Palette,0,12,8",
                "Header_end,", "No,Mode,AddressY,AddressX,Value,Mixing" }.Concat(rows));
            return strFile;
        }

        /// <summary>Opens the run form through strHandler, loads the pattern, runs body while the form is shown, then closes it.</summary>
        private static void Run(string strHandler, string strPattern, Action<SuperMultiInspectionForm> body)
        {
            // The remembered palette is set to 0, the value the Palette line of Pattern's header
            // carries.
            Properties.Settings.Default.m_nLastPalette = 0;
            var start = ConnectionTests.OpenConnected();
            var form = Ui.Get<SuperMultiInspectionForm>(start, "m_SuperMultiInspectionFrm");
            // WhenShown runs the body after the form becomes visible; if it throws, Ui.Run reports
            // the error, and the finally still closes the form.
            Ui.WhenShown(form, () =>
            {
                try
                {
                    Ui.Answer(Ui.Get<OpenFileDialog>(form, "openFileDialog1"), strPattern);
                    Ui.Click(form, "btnPatternSelect_Click");
                    body(form);
                }
                finally { form.Close(); }
            });
            Ui.Click(start, strHandler);
            start.Close();
        }

        private static bool Running(SuperMultiInspectionForm form)
        {
            return Ui.Get<BackgroundWorker>(form, "backgroundSMWorker").IsBusy;
        }

        [Fact]
        public void SuperMultiRunOfTwoCyclesDispensesEachWellAndWritesThePdfLog()
        {
            Ui.Run(() =>
            {
                using (var pipette = new Pipette("--port", "COM7", "--model", "1"))
                {
                    // This pattern has two mode-1 rows and three mode-0 rows, which gives the two
                    // cycles the test name refers to.
                    string strPattern = Pattern(0, "1,1,,,250.0,", "2,0,A,1,150.0,", "3,1,,,200.0,", "4,0,A,2,150.0,", "5,0,B,1,50.0,");
                    int[,] nInspect = null;
                    Run("btnInspection_Click", strPattern, form =>
                    {
                        Ui.Click(form, "btnExecute_Click");
                        Assert.True(Ui.Until(() => !Running(form), 60000));
                        nInspect = Ui.Get<int[,]>(form, "m_nInspect");
                    });
                    // One 0x11 command is expected for each of the two mode-1 rows.
                    Assert.Equal(2, pipette.Commands(0x11).Length);
                    // Read little-endian, DC-05 is 0x05DC = 1500, ten times the 150.0 of rows 2
                    // and 4, and F4-01 is 500 for row 5's 50.0; the last byte counts 01, 02, 03.
                    Assert.Equal(new[] { "cmd 12-DC-05-01", "cmd 12-DC-05-02", "cmd 12-F4-01-03" }, pipette.Commands(0x12));
                    Assert.Single(pipette.Commands(0x1F));
                    Assert.Empty(Ui.Messages);
                    // The three wells the pattern dispenses into (A1, A2, B1) must each hold 0x110
                    // in the form's result array.
                    Assert.Equal(0x110, nInspect[0, 0]);
                    Assert.Equal(0x110, nInspect[1, 0]);
                    Assert.Equal(0x110, nInspect[0, 1]);
                    // Ui.Run deletes the program's data folder before each test, so exactly one
                    // SM_ PDF shows that this run wrote its log.
                    Assert.Single(Directory.GetFiles(Ui.LogDir, "SM_*.pdf"));
                }
            });
        }

        [Fact]
        public void SingleForwardRunSendsTheMixingVolumeAndWritesThePdfLog()
        {
            Ui.Run(() =>
            {
                using (var pipette = new Pipette("--port", "COM7", "--model", "1"))
                {
                    string strPattern = Pattern(1, "1,1,,,100.0,50.0", "2,0,A,1,100.0,50.0", "3,1,,,30.0,", "4,0,B,2,30.0,");
                    bool bButtonsBack = false;
                    Run("btnSFInspection_Click", strPattern, form =>
                    {
                        Ui.Click(form, "btnExecute_Click");
                        Assert.True(Ui.Until(() => !Running(form), 60000));
                        // The execute button is polled for up to 3 seconds, because it can be
                        // enabled again a little after the worker reports it is no longer busy.
                        bButtonsBack = Ui.Until(() => Ui.Get<Button>(form, "btnExecute").Enabled, 3000);
                    });
                    // E8-03 is 1000 for the 100.0 volume and 2C-01 is 300 for 30.0, one 0x21
                    // command for each mode-1 row.
                    Assert.Equal(new[] { "cmd 21-E8-03-00", "cmd 21-2C-01-01" }, pipette.Commands(0x21));
                    Assert.Equal(2, pipette.Commands(0x22).Length);
                    // F4-01 (500) carries the 50.0 mixing of the first group, and 00-00 is sent
                    // for the group whose mixing is empty.
                    Assert.Equal(new[] { "cmd 23-F4-01", "cmd 23-00-00" }, pipette.Commands(0x23));
                    Assert.Single(pipette.Commands(0x2F));
                    Assert.True(bButtonsBack);
                    Assert.Empty(Ui.Messages);
                    Assert.Single(Directory.GetFiles(Ui.LogDir, "SF_*.pdf"));
                }
            });
        }

        [Fact]
        public void StopEndsASuperMultiRunWithoutFurtherDispenses()
        {
            Ui.Run(() =>
            {
                using (var pipette = new Pipette("--port", "COM7", "--model", "1"))
                {
                    string strPattern = Pattern(0, "1,1,,,40.0,", "2,0,A,1,10.0,", "3,0,A,2,10.0,", "4,0,A,3,10.0,", "5,0,A,4,10.0,");
                    Run("btnInspection_Click", strPattern, form =>
                    {
                        Ui.Click(form, "btnExecute_Click");
                        // Waits for the first dispense, so the stop arrives in the middle of the
                        // run.
                        Assert.True(Ui.Until(() => pipette.Commands(0x12).Length == 1, 30000));
                        Ui.Click(form, "btnStop_Click");
                        Assert.True(Ui.Until(() => !Running(form), 30000));
                    });
                    Assert.Single(pipette.Commands(0x1E));
                    // A full run would send four 0x12 commands, so any count below four shows the
                    // stop cut the run short.
                    Assert.True(pipette.Commands(0x12).Length < 4);
                    Assert.Empty(Ui.Messages);
                }
            });
        }

        [Fact]
        public void ReconnectionReopensThePortAndTheStandInAnswersEnq()
        {
            Ui.Run(() =>
            {
                using (var pipette = new Pipette("--port", "COM7", "--model", "1"))
                {
                    string strPattern = Pattern(0, "1,1,,,40.0,", "2,0,A,1,10.0,", "3,0,A,2,10.0,", "4,0,A,3,10.0,", "5,0,A,4,10.0,");
                    bool bOpen = false;
                    Run("btnInspection_Click", strPattern, form =>
                    {
                        // The first reconnection happens before any run, and the port state is
                        // read right after it.
                        Ui.Click(form, "btnReConnection_Click");
                        bOpen = Ui.Get<System.IO.Ports.SerialPort>(form, "m_SerialPort").IsOpen;
                        // while a run polls the pipette, reconnection waits for the poll thread and the run goes on
                        Ui.Click(form, "btnExecute_Click");
                        // Reconnects after the first, second and third dispense, while the worker
                        // is still polling.
                        for (int n = 1; n <= 3; n++)
                        {
                            Assert.True(Ui.Until(() => pipette.Commands(0x12).Length >= n, 30000));
                            Ui.Click(form, "btnReConnection_Click");
                        }
                        Assert.True(Ui.Until(() => !Running(form), 60000));
                    });
                    Assert.True(bOpen);
                    // Four "enq" lines are expected, one for each of the four reconnection clicks,
                    // and all four dispenses must still go out.
                    Assert.Equal(4, pipette.Lines.Count(l => l == "enq"));
                    Assert.Equal(4, pipette.Commands(0x12).Length);
                    Assert.Empty(Ui.Messages);
                }
            });
        }

        [Fact]
        public void RunRefusesAPatternOfAnotherPipetteClass()
        {
            Ui.Run(() =>
            {
                using (var pipette = new Pipette("--port", "COM7", "--model", "2"))
                {
                    // The refused load leaves the first row's volume empty, and the only message
                    // shown is the pipette-type error.
                    Run("btnInspection_Click", Pattern(0, "1,1,,,10.0,", "2,0,A,1,10.0,"), form =>
                        Assert.True(string.IsNullOrEmpty((string)Ui.Get<DataGridView>(form, "dataGridViewRegist").Rows[0].Cells[3].Value)));
                    Assert.Equal(new[] { Properties.Resources.ids_DifferentType }, Ui.Messages.ToArray());
                }
            });
        }
    }
}
