/*
 * Checks Form1 from opening to closing. The title carries the assembly version, the port list
 * matches SerialPort.GetPortNames, the baud defaults to 115200 and the live grid holds one row per
 * map entry. The menu's Clear empties the status. A port appearing or going away, seen by the port
 * watcher, both refreshes the port list and shows the same status message.
 */
using System.Data;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace quariTra.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_opens_the_window_binds_the_map_and_closes()
        {
            // Shown is disposed by hand so that the "AppClosed" log line can be checked after the
            // form closes.
            Shown shown = new Shown();
            Assert.Equal("i-captor Logger+ " + typeof(Form1).Assembly.GetName().Version, shown.Form.Text);
            Assert.Equal(SerialPort.GetPortNames(), shown.Get<ComboBox>("cbPort").Items.Cast<string>());
            Assert.True(Shown.Logged("Init: Serial Ports [" + string.Join(", ", SerialPort.GetPortNames()) + "]"));
            Assert.Equal("115200", shown.Get<ComboBox>("cbBaud").Text);
            DataGridView grid = shown.Get<DataGridView>("dgvCurrent");
            // The grid lists the map's Curvalues names in the same order.
            Assert.Equal(MBDataset.Instance.Curvalues().Rows.Cast<DataRow>().Select(r => r["Name"]),
                grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells["Name"].Value));
            // Mono's DisplayIndex setter swaps Name and Val; these three still come first.
            Assert.Equal(new[] { 0, 1, 2 }, new[] { "Name", "Val", "Unit" }.Select(c => grid.Columns[c].DisplayIndex).OrderBy(i => i));
            // Auto-refresh stays disabled until a unit is connected.
            Assert.False(shown.Get<CheckBox>("cbAutoRefresh").Enabled);
            shown.Dispose();
            Assert.True(Shown.Logged("AppClosed"));
        }

        [Fact]
        public void Clear_empties_the_status()
        {
            using (Shown shown = new Shown())
            {
                // No Unit is started for /dev/ttyUSB9, so the port cannot open.
                shown.Connect("/dev/ttyUSB9");
                Assert.Equal("Can't open port [/dev/ttyUSB9]", shown.Status);
                shown.Get<ToolStripMenuItem>("clearToolStripMenuItem").PerformClick();
                Assert.Equal("", shown.Status);
            }
        }

        [Fact]
        public void A_port_that_appears_or_goes_away_refreshes_the_list()
        {
            using (Shown shown = new Shown())
            {
                ComboBox ports = shown.Get<ComboBox>("cbPort");
                using (Unit unit = new Unit("/dev/ttyUSB5"))
                {
                    shown.Until(() => shown.Status == "Device ID [/dev/ttyUSB5] detected.");
                    Assert.Contains("/dev/ttyUSB5", ports.Items.Cast<string>());
                    // Clearing first proves that the matching status after removal is a new
                    // message.
                    shown.Get<ToolStripMenuItem>("clearToolStripMenuItem").PerformClick();
                    Assert.Equal("", shown.Status);
                }
                shown.Until(() => shown.Status == "Device ID [/dev/ttyUSB5] detected.");
                // Removal repeats the "detected" text, but the port is gone from the list.
                Assert.DoesNotContain("/dev/ttyUSB5", ports.Items.Cast<string>());
            }
        }
    }
}
