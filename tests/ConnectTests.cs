/*
 * Drives the shown Form1 against a unit on a pseudo-terminal. Connecting reads the serial and
 * location, switches to the second settings tab and starts the live timer, and a second btnConnect
 * click disconnects. A wrong address, a port that cannot open, a bus scan and a port-and-baud scan
 * each end in a checked status text. The last test calls the modbus class directly to tell a fault
 * reply from silence. In each test Unit is outside Shown, so the form is disposed, and
 * disconnected if still connected, before the unit process is stopped.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Modbus_Poll_CS;
using Xunit;

namespace quariTra.Tests
{
    public class ConnectTests
    {
        [Fact]
        public void Connect_reads_the_unit_and_starts_polling_then_disconnects()
        {
            using (Unit unit = new Unit())
            using (Shown shown = new Shown())
            {
                shown.Connect(unit.Port);
                Assert.Equal("40123", shown.Get<Label>("lblSerial").Text);
                Assert.Equal("Lab 3", shown.Get<Label>("lblLocation").Text);
                Assert.Equal("Connect: Connected to SN 40123 @ Lab 3", shown.Status);
                Assert.True(shown.Get<CheckBox>("cbAutoRefresh").Enabled);
                Assert.True(shown.Get<Timer>("tmrLiveData").Enabled);
                // Connecting moves tabCtrlSettings from its first tab to index 1.
                Assert.Equal(1, shown.Get<TabControl>("tabCtrlSettings").SelectedIndex);
                // btnConnect toggles: pressed while connected it disconnects, stops tmrLiveData
                // and takes back its "Connect" text.
                shown.Click("btnConnect");
                Assert.Equal("Disconnected.", shown.Status);
                Assert.Equal("Connect", shown.Get<Button>("btnConnect").Text);
                Assert.False(shown.Get<Timer>("tmrLiveData").Enabled);
            }
        }

        [Fact]
        public void Connect_refuses_an_empty_address_and_a_port_that_cannot_open()
        {
            using (Unit unit = new Unit())
            using (Shown shown = new Shown())
            {
                // The port opens, but address 9 gets no i-captor answer, so the status differs
                // from an unopenable port.
                shown.Connect(unit.Port, "9");
                Assert.Equal("Port opened, but no i-captor at that address.", shown.Status);
                shown.Connect("/dev/ttyUSB9");
                Assert.Equal("Can't open port [/dev/ttyUSB9]", shown.Status);
                Assert.Equal("Connect", shown.Get<Button>("btnConnect").Text);
            }
        }

        [Fact]
        public void Discover_lists_the_units_and_the_pick_is_connected()
        {
            using (Unit unit = new Unit())
            using (Shown shown = new Shown())
            {
                shown.Get<ComboBox>("cbPort").Text = unit.Port;
                shown.Click("btnScan");
                ComboBox ids = shown.Get<ComboBox>("cbMBid");
                // The bus scan lists each answering address with its description, only the
                // i-captor entry carrying serial and location, and picking an entry fills the
                // address that btnConnect uses.
                Assert.Equal(new[] { "7 other PowerMeter PM-10", "42 i-captor 40123:Lab 3" }, ids.Items.Cast<string>());
                Assert.EndsWith(" Modbus Devices Detected.  Pick an i-captor and Connect.", shown.Status);
                // Entry 0 is address 7, which answers but is no i-captor, so connecting to it
                // fails with the address message.
                ids.SelectedIndex = 0;
                shown.Click("btnConnect");
                Assert.Equal("Port opened, but no i-captor at that address.", shown.Status);
                ids.SelectedIndex = 1;
                shown.Click("btnConnect");
                Assert.Equal("Connect: Connected to SN 40123 @ Lab 3", shown.Status);
            }
        }

        [Fact]
        public void Scan_selects_the_port_and_baud_where_the_unit_answers()
        {
            using (Unit unit = new Unit())
            using (Shown shown = new Shown())
            {
                // Starting from a baud index other than the unit's, the scan still settles on
                // 115200, so it tries bauds rather than keeping the current one.
                shown.Get<ComboBox>("cbBaud").SelectedIndex = 3;
                shown.Click("btnScanSerial");
                Assert.True(Shown.Logged("i-captor 40123 [Lab 3] found on " + unit.Port + " @ 115200 baud."));
                Assert.Equal(unit.Port, shown.Get<ComboBox>("cbPort").Text);
                Assert.Equal("115200", shown.Get<ComboBox>("cbBaud").Text);
                // SIGSTOP freezes the unit's process, so the second scan finds no answer on its
                // port.
                unit.Signal(Unit.SIGSTOP);
                // A port that appears during the scan refills the port list it goes through.
                using (new Unit("/dev/ttyUSB5"))
                {
                    shown.Click("btnScanSerial");
                }
                Assert.Equal("No i-captors found", shown.Status);
            }
        }

        [Fact]
        public void Live_values_fill_while_connected_and_survive_an_outage()
        {
            using (Unit unit = new Unit())
            using (Shown shown = new Shown())
            {
                shown.Connect(unit.Port);
                // The placeholder new row has no register, so it is left out before waiting on
                // Val.
                DataGridViewRow[] rows = shown.Get<DataGridView>("dgvCurrent").Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToArray();
                shown.Until(() => rows.All(r => r.Cells["Val"].Value != null));
                // Row 0 is shown with three decimals and its unit text, row 2 as an integer with
                // no unit.
                Assert.Matches(@"^\d+\.\d{3}$", (string)rows[0].Cells["Val"].Value);
                Assert.Equal("degC", rows[0].Cells["Unit"].Value);
                Assert.Matches(@"^\d+$", (string)rows[2].Cells["Val"].Value);
                Assert.Null(rows[2].Cells["Unit"].Value);
                // A value above int.MaxValue (2147483647) could never come from a signed Int32
                // reading.
                Assert.True(double.Parse((string)rows[3].Cells["Val"].Value) > int.MaxValue);
                Assert.Equal("pulses", rows[3].Cells["Unit"].Value);
                string status = (string)rows[2].Cells["Val"].Value;
                // Waiting for row 2 to change proves the timer keeps polling rather than reading
                // once.
                shown.Until(() => (string)rows[2].Cells["Val"].Value != status);

                Label serial = shown.Get<Label>("lblSerial");
                Timer timer = shown.Get<Timer>("tmrLiveData");
                // While the unit is frozen the serial label empties but the timer stays on, so
                // polling resumes by itself after SIGCONT.
                unit.Signal(Unit.SIGSTOP);
                shown.Until(() => serial.Text == "");
                Assert.True(timer.Enabled);
                unit.Signal(Unit.SIGCONT);
                shown.Until(() => serial.Text == "40123");

                CheckBox autoRefresh = shown.Get<CheckBox>("cbAutoRefresh");
                autoRefresh.Checked = false;
                // cbAutoRefresh switches tmrLiveData directly, both off and back on.
                Assert.False(timer.Enabled);
                autoRefresh.Checked = true;
                Assert.True(timer.Enabled);

                // Killing the unit removes its port, and the form must notice this, log it and
                // return to the disconnected state.
                unit.Dispose();
                shown.Until(() => shown.Get<Button>("btnConnect").Text == "Connect");
                Assert.True(Shown.Logged("Port closed.  Disconnecting."));
            }
        }

        [Fact]
        public void A_fault_reply_and_no_reply_throw_as_the_callers_read_them()
        {
            using (Unit unit = new Unit())
            {
                modbus mb = new modbus();
                Assert.True(mb.Open(unit.Port, 9600, 8, Parity.None, StopBits.One));
                // Address 42 with register 999 draws a fault reply, while address 9 draws none.
                Exception fault = Assert.ThrowsAny<Exception>(() => mb.ReadI16(42, 999));
                Exception none = Assert.ThrowsAny<Exception>(() => mb.ReadI16(9, 100));
                mb.Close();
                // Neither exception derives from SystemException, and only the silent case carries
                // "No Data", which is how the two are told apart.
                Assert.False(fault is SystemException || fault.Message.Contains("No Data"));
                Assert.False(none is SystemException);
                Assert.Contains("No Data", none.Message);
            }
        }
    }
}
