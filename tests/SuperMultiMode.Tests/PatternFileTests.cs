/*
 * Checks that a pattern typed into the inspection form's grid is saved to a CSV file and loaded
 * back into a newly opened form, and that faulty pattern files are refused. Every test goes
 * through Registration, which creates a start window, hooks the inspection form's Shown event and
 * then calls a start-window handler by reflection, so the test body runs while that form is on
 * screen. Ui answers the file dialogs queued with Ui.Answer and keeps every message-box text in
 * Ui.Messages, which the tests compare at the end. Grid, Enter and Row read and write the
 * registration grid by column index and leave column 0 alone.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SuperMultiMode.Tests
{
    /// <summary>Jobs 10 and 11: register a pattern, save it, load it back (start window → inspection form).</summary>
    public class PatternFileTests
    {
        /// <summary>Opens the inspection form through the start window's handler and runs body while it is shown.</summary>
        private static void Registration(string strHandler, Action<SuperMultiInspectionForm> body)
        {
            // Each call builds its own start window, so the inspection form taken from it is new
            // and its Shown event can still fire.
            var start = new SuperMultiStartForm();
            start.Show();
            Ui.Pump(100);
            var form = Ui.Get<SuperMultiInspectionForm>(start, "m_SuperMultiInspectionFrm");
            // The handler is attached before the click so that body runs once the handler shows
            // the form, and the finally closes the form even when an assertion in body throws.
            form.Shown += (s, e) =>
            {
                // Lets pending window messages run before body reads or changes the form.
                Ui.Pump(100);
                try { body(form); }
                finally { form.Close(); }
            };
            Ui.Click(start, strHandler);
            start.Close();
        }

        private static DataGridView Grid(SuperMultiInspectionForm form)
        {
            return Ui.Get<DataGridView>(form, "dataGridViewRegist");
        }

        private static void Enter(DataGridView grid, int nRow, string strY, string strX, string strValue, string strMix = null)
        {
            // Columns 1, 2 and 3 take AddressY, AddressX and the volume; column 4 (mixing) is
            // written only when strMix is given, so a null argument leaves it as it was.
            grid.Rows[nRow].Cells[1].Value = strY;
            grid.Rows[nRow].Cells[2].Value = strX;
            grid.Rows[nRow].Cells[3].Value = strValue;
            if (strMix != null) grid.Rows[nRow].Cells[4].Value = strMix;
        }

        /// <summary>
        /// Returns cells 1 through nCells - 1 of a row: the default of 4 gives three strings (Y, X,
        /// volume), and 5 adds the mixing column as a fourth.
        /// </summary>
        private static string[] Row(DataGridView grid, int nRow, int nCells = 4)
        {
            // One less than nCells because column 0 is skipped.
            var cells = new string[nCells - 1];
            for (int i = 1; i < nCells; i++) cells[i - 1] = (string)grid.Rows[nRow].Cells[i].Value;
            return cells;
        }

        [Fact]
        public void SuperMultiPatternIsSavedAndLoadedIntoAFreshForm()
        {
            string strFile = null;
            Ui.Run(() =>
            {
                strFile = Path.Combine(Ui.Dir, "sm.csv");
                Registration("btnPatRegiSMMode_Click", form =>
                {
                    Ui.Get<ComboBox>(form, "cmbPipetty").SelectedIndex = 0;
                    var grid = Grid(form);
                    Enter(grid, 0, "A", "1", "5");
                    Enter(grid, 1, "B", "2", "12.5");
                    Enter(grid, 2, "C", "3", "7");
                    // The answer is queued before the click, so the timer fills in the save dialog
                    // as soon as the handler opens it.
                    Ui.Answer(Ui.Get<SaveFileDialog>(form, "saveFileDialog1"), strFile);
                    Ui.Click(form, "btnPatternRegist_Click");
                });
                // By this point the first form has closed, so the file must already be on disk.
                Assert.True(File.Exists(strFile));

                Registration("btnPatRegiSMMode_Click", form =>
                {
                    Ui.Answer(Ui.Get<OpenFileDialog>(form, "openFileDialog1"), strFile);
                    Ui.Click(form, "btnPatternSelect_Click");
                    var grid = Grid(form);
                    Assert.Equal(new[] { "A", "1", "5" }, Row(grid, 0));
                    Assert.Equal(new[] { "B", "2", "12.5" }, Row(grid, 1));
                    Assert.Equal(new[] { "C", "3", "7" }, Row(grid, 2));
                    // Only the three saved rows are filled, so the fourth row's volume stays empty
                    // after the load.
                    Assert.True(string.IsNullOrEmpty((string)grid.Rows[3].Cells[3].Value));
                    Assert.Equal(0, Ui.Get<ComboBox>(form, "cmbPipetty").SelectedIndex);
                });
                // Neither the save nor the load may have shown any message box.
                Assert.Empty(Ui.Messages);
            });
        }

        [Fact]
        public void SingleForwardPatternKeepsMixingAndLoadsOneRowPerStep()
        {
            Ui.Run(() =>
            {
                string strFile = Path.Combine(Ui.Dir, "sf.csv");
                Registration("btnPatRegiSFMode_Click", form =>
                {
                    Ui.Get<ComboBox>(form, "cmbPipetty").SelectedIndex = 1;
                    var grid = Grid(form);
                    Enter(grid, 0, "A", "1", "100", "50");
                    Enter(grid, 1, "H", "12", "30", "");
                    Ui.Answer(Ui.Get<SaveFileDialog>(form, "saveFileDialog1"), strFile);
                    Ui.Click(form, "btnPatternRegist_Click");
                });
                Registration("btnPatRegiSFMode_Click", form =>
                {
                    Ui.Answer(Ui.Get<OpenFileDialog>(form, "openFileDialog1"), strFile);
                    Ui.Click(form, "btnPatternSelect_Click");
                    var grid = Grid(form);
                    Assert.Equal(new[] { "A", "1", "100", "50" }, Row(grid, 0, 5));
                    Assert.Equal(new[] { "H", "12", "30", "" }, Row(grid, 1, 5));
                    Assert.True(string.IsNullOrEmpty((string)grid.Rows[2].Cells[3].Value));
                    Assert.Equal(1, Ui.Get<ComboBox>(form, "cmbPipetty").SelectedIndex);
                });
                Assert.Empty(Ui.Messages);
            });
        }

        [Fact]
        public void FaultyPatternFilesAreRefusedAndTheGridKept()
        {
            Ui.Run(() =>
            {
                // Header shared by every faulty file: mode 0, pipette 0 and palette 0 with 12 by 8
                // wells, ending with the column line the entries follow.
                string[] header = { "Header_start,", "FileType,1", "Mode,0", "Pipetty,0", "Palette,0,12,8", "Header_end,", "No,Mode,AddressY,AddressX,Value,Mixing" };
                var files = new[]
                {
                    header.Concat(new[] { "1,1,,,5.0,", "2,0,A,13,5.0," }),                 // outside the 12x8 plate
                    header.Concat(new[] { "1,1,,,5.0,", "2,0,Q,1,5.0," }),                  // no such row
                    header.Concat(new[] { "1,1,,,25.0,", "2,0,A,1,25.0," }),                // over the 20 uL pipette
                    header.Concat(new[] { "1,1,,,5.0,", "3,0,A,1,5.0," }),                  // order skips
                    header.Concat(new[] { "1,1,,,5.0,", "2,7,A,1,5.0," }),                  // no such mode
                    header.Select(l => l == "Mode,0" ? "Mode,1" : l),                          // a single-forward file
                    header.Take(5),                                                            // no header end
                    header,                                                                    // no entries
                };
                // Sets the remembered palette to 0 before the start window is created, the same
                // value the headers give in their Palette line.
                Properties.Settings.Default.m_nLastPalette = 0;
                Registration("btnPatRegiSMMode_Click", form =>
                {
                    var grid = Grid(form);
                    // A known row is entered first, so every refused load can be checked to leave
                    // it untouched.
                    Enter(grid, 0, "D", "4", "2");
                    for (int i = 0; i < files.Length; i++)
                    {
                        // Each faulty file gets its own name, bad0.csv through bad7.csv.
                        string strFile = Path.Combine(Ui.Dir, "bad" + i + ".csv");
                        File.WriteAllLines(strFile, files[i]);
                        Ui.Answer(Ui.Get<OpenFileDialog>(form, "openFileDialog1"), strFile);
                        Ui.Click(form, "btnPatternSelect_Click");
                        // Checked after every attempt, so any single file that changed the grid
                        // fails the test at that file.
                        Assert.Equal(new[] { "D", "4", "2" }, Row(grid, 0));
                    }
                });
                // One message per file, in file order and compared in full: bad0 (column 13) must
                // give the AddressX message, bad6 (cut off before Header_end) the general
                // invalid-file message, and bad7 (no entries) the run-data message; an extra or
                // missing box fails.
                Assert.Equal(new[] {
                    Properties.Resources.ids_InvalidFileAddressX, Properties.Resources.ids_InvalidFileAddressY, Properties.Resources.ids_InvalidFileVolume,
                    Properties.Resources.ids_InvalidFileOrder, Properties.Resources.ids_InvalidFileMode, Properties.Resources.ids_DifferentRunMode,
                    Properties.Resources.ids_InvalidFile, Properties.Resources.ids_InvalidRunData }, Ui.Messages.ToArray());
            });
        }
    }
}
