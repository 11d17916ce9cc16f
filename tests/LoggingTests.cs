/*
 * Checks the data-log grid that grows on each live tick. Its Col1 label tags the following lines
 * and resets the steady-line count, and the Next Sample button is offered at 25 steady lines.
 * Writes to the averaging-reset register are seen in the unit's printed output. Logging to a file,
 * a cancelled browse, Save and Clear are checked as well. File names come from a fresh GUID in the
 * temp folder, so runs do not collide.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace quariTra.Tests
{
    public class LoggingTests
    {
        static string TempCsv() => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");

        [Fact]
        public void Each_new_tick_appends_a_line_to_the_grid()
        {
            using (Unit unit = new Unit())
            using (Shown shown = new Shown())
            {
                shown.Connect(unit.Port);
                DataGridView log = shown.Get<DataGridView>("dgvLog");
                shown.Until(() => log.Rows.Count > 3);
                // Col1 is followed by one column per live value.
                Assert.Equal(new[] { "Col1", "Temp", "Level", "Status", "Count" }, log.Columns.Cast<DataGridViewColumn>().Take(5).Select(c => c.HeaderText));
                // Rows.Count includes the placeholder row when users may add rows, so it is
                // subtracted before comparing with the label.
                int lines = log.Rows.Count - (log.AllowUserToAddRows ? 1 : 0);
                Assert.Equal(string.Format("Lines: {0} / 50000", lines), shown.Get<Label>("lblLines").Text);
                Assert.StartsWith("Steady State Lines:", shown.Get<Label>("lblSSLines").Text);
                // First and last Temp differ, so each tick appends a new reading rather than
                // repeating one.
                Assert.NotEqual(log.Rows[0].Cells[1].Value, log.Rows[lines - 1].Cells[1].Value);
            }
        }

        [Fact]
        public void A_label_entered_in_Col1_tags_the_following_lines()
        {
            using (Unit unit = new Unit())
            using (Shown shown = new Shown())
            {
                shown.Connect(unit.Port);
                DataGridView log = shown.Get<DataGridView>("dgvLog");
                Label steady = shown.Get<Label>("lblSSLines");
                shown.Until(() => log.Rows.Count > 3);
                // Type raises Enter on tbCol1, which at once resets the steady count to 0.
                shown.Type("tbCol1", "run 1");
                Assert.Equal("Steady State Lines:0", steady.Text);
                shown.Until(() => steady.Text == "Steady State Lines:2");
                // The last data row, just above the placeholder, carries the new label in Col1.
                Assert.Equal("run 1", log.Rows[log.Rows.Count - 2].Cells[0].Value);
            }
        }

        [Fact]
        public void Next_Sample_is_offered_after_25_steady_lines_and_resets_averaging()
        {
            using (Unit unit = new Unit())
            using (Shown shown = new Shown())
            {
                shown.Connect(unit.Port);
                Button next = shown.Get<Button>("btnNext");
                Label steady = shown.Get<Label>("lblSSLines");
                shown.Type("tbCol1", "A");
                // Reaching 25 steady lines turns btnNext into a light-green "Next Sample".
                shown.Until(() => steady.Text == "Steady State Lines:25", 30);
                Assert.Equal("Next Sample", next.Text);
                Assert.Equal(Color.LightGreen, next.BackColor);

                shown.Get<TextBox>("tbAvgReset").Text = "7";
                // Next Sample puts "...moving..." into Col1 and writes tbAvgReset to the unit
                // (printed as "write 115 = 7"). The count keeps running, but the button shows
                // "Please Wait...".
                shown.Click("btnNext");
                Assert.Equal("...moving...", shown.Get<TextBox>("tbCol1").Text);
                shown.Until(() => unit.Printed("write 115 = 7"));
                shown.Until(() => steady.Text == "Steady State Lines:26", 30);
                Assert.Equal("Please Wait...", next.Text);

                // A new label restarts the count: at 24 the button still waits, and at 25 it is
                // offered again.
                shown.Type("tbCol1", "B");
                shown.Until(() => steady.Text == "Steady State Lines:24", 30);
                Assert.Equal("Please Wait...", next.Text);
                shown.Until(() => steady.Text == "Steady State Lines:25");
                Assert.Equal("Next Sample", next.Text);
            }
        }

        [Fact]
        public void ResetAvg_writes_the_reset_register()
        {
            using (Unit unit = new Unit())
            using (Shown shown = new Shown())
            {
                shown.Connect(unit.Port);
                // A negative value reaches the unit unchanged.
                shown.Get<TextBox>("tbAvgReset").Text = "-5";
                shown.Click("btnAvgReset");
                shown.Until(() => unit.Printed("write 115 = -5"));
            }
        }

        [Fact]
        public void Logging_writes_headers_and_a_row_per_line_and_a_cancelled_browse_turns_it_off()
        {
            using (Unit unit = new Unit())
            using (Shown shown = new Shown())
            {
                shown.Connect(unit.Port);
                CheckBox logger = shown.Get<CheckBox>("cbLogger");
                Timer timer = shown.Get<Timer>("tmrLiveData");
                // Cancel is armed before checking, so the browse dialog it opens is dismissed, the
                // box unchecks itself and live polling goes on.
                Shown.AnswerFileDialog(null);
                logger.Checked = true;
                Assert.False(logger.Checked);
                Assert.True(timer.Enabled);

                Label steady = shown.Get<Label>("lblSSLines");
                // The comma and the quotes test CSV quoting: a, "b" is written as "a, ""b""".
                shown.Type("tbCol1", "a, \"b\"");
                shown.Until(() => steady.Text == "Steady State Lines:1");
                string path = TempCsv();
                shown.Get<TextBox>("tbLogFileName").Text = path;
                logger.Checked = true;
                shown.Until(() => steady.Text == "Steady State Lines:3");
                logger.Checked = false;

                string[] lines = File.ReadAllLines(path);
                Assert.Equal("40123 - Lab 3", lines[0]);
                // The logged file leads with Timestamp, so its units line starts with two blanks,
                // each written as a space.
                Assert.StartsWith(" , ,degC,mm, ,pulses", lines[1]);
                Assert.StartsWith("Timestamp,Col1,Temp,Level,Status,Count", lines[2]);
                // Six lines are three header lines (serial and location, units, names) and three
                // data rows.
                Assert.Equal(6, lines.Length);
                Assert.All(lines.Skip(3), line => Assert.Contains(",\"a, \"\"b\"\"\",", line));
            }
        }

        [Fact]
        public void Save_writes_the_grid_and_Clear_empties_it()
        {
            using (Unit unit = new Unit())
            using (Shown shown = new Shown())
            {
                shown.Connect(unit.Port);
                DataGridView log = shown.Get<DataGridView>("dgvLog");
                shown.Until(() => log.Rows.Count > 3);
                // Disconnecting first stops the grid growing, so its row count still matches the
                // saved file.
                shown.Click("btnConnect");

                string path = TempCsv();
                Shown.AnswerFileDialog(path);
                shown.Click("btnSave");
                string[] lines = File.ReadAllLines(path);
                Assert.Equal("40123 - Lab 3", lines[0]);
                // Save has no Timestamp column, so its units line has one leading blank fewer than
                // the logged file.
                Assert.StartsWith(" ,degC,mm, ,pulses", lines[1]);
                Assert.StartsWith("Col1,Temp,Level,Status,Count", lines[2]);
                Assert.Equal(log.Rows.Count, lines.Length - 3);
                // An empty cell is written as a single space.
                Assert.Equal(string.Join(",", log.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value ?? " ")), lines[3]);

                shown.Click("btnClear");
                // After Clear, at most the placeholder row remains.
                Assert.All(log.Rows.Cast<DataGridViewRow>(), row => Assert.True(row.IsNewRow));
            }
        }
    }
}
