/*
 * A Windows Forms logger for i-captor units on a Modbus serial line. Discover and Scan probe
 * addresses, ports and baud rates, and Connect opens the port and reads the unit's serial number
 * and location. After that, tmrLiveData drives the work. Each tick reads a counter register, and
 * only when it has changed does it read every register listed in dgvCurrent, add a row to dgvLog,
 * count steady-state lines and append a CSV row if logging is on. WMI watchers on USB hub arrival
 * and removal refill the port list from a background thread, so the UI updates go through Invoke.
 * The static fields hold the state that these handlers share.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using System.Management;
using Modbus_Poll_CS;

namespace quariTra
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The one Modbus connection shared by every handler. Discover, Scan and Connect open it,
        /// doDisconnect and the probes close it, and the timer reads through it.
        /// </summary>
        private static modbus mb = new modbus();

        /// <summary>
        /// Unit address for every read after Connect. It is set to 42 at load, the same as the
        /// preset cbMBid entry, and is replaced by the address parsed from cbMBid on Connect.
        /// </summary>
        private static byte mbid;
        /// <summary>
        /// Set back to 0 by Enter in tbCol1 and by any toggle of cbLogger; Next Sample is offered
        /// once it reaches 25.
        /// </summary>
        private static int lctr = 0;    // steady state line counter
        /// <summary>
        /// Written into the first column of every grid row and CSV row. Enter in tbCol1 sets it,
        /// and Next sets it to "...moving...".
        /// </summary>
        private static string col1 = "";

        /// <summary>
        /// Counts every status message since the last clear, not just errors; the beep depends on
        /// it.
        /// </summary>
        private static int isinerror = 0;

        /// <summary>
        /// Serial number held when the unit stopped answering, compared with the one read on
        /// recovery.
        /// </summary>
        private static string oserial;
        /// <summary>
        /// DeviceID from the most recent USB hub event, shown in the status bar.
        /// </summary>
        private static string newdevid = null;

        /// <summary>
        /// Both watchers call DeviceEvent; they are started in Form1_Load and stopped in
        /// Form1_FormClosed.
        /// </summary>
        private static ManagementEventWatcher insertWatcher;
        private static ManagementEventWatcher removeWatcher;

        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static UInt16[] scratch = new UInt16[8];

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the title from the assembly version and fills the port list. It selects the first
        /// baud rate, 115200, binds and lays out the live-value grid, and starts the USB watchers.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            String version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            logger.DebugFormat("i-captor Logger+ {0}", version);

            Text = string.Format("i-captor Logger+ {0}", version);

            PopulateSerialPorts();
            cbBaud.SelectedIndex = 0;

            mbid = 42;

            // The rows of this source drive the polling: each row's MBReg, tag, Name and fourth
            // field (the data type) are read in tmrLiveData_Tick.
            dgvCurrent.DataSource = MBDataset.Instance.Curvalues();
            dgvCurrent.Columns["Val"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dgvCurrent.Columns["Name"].DisplayIndex = 0;
            dgvCurrent.Columns["Val"].DisplayIndex = 1;
            dgvCurrent.Columns["Unit"].DisplayIndex = 2;
            dgvCurrent.Columns["Name"].Width = 70;
            dgvCurrent.Columns["Val"].Width = 50;
            dgvCurrent.Columns["Unit"].Width = 50;
            // Auto refresh stays disabled until Connect succeeds.
            cbAutoRefresh.Enabled = false;

            try
            {
                logger.Info("Init: OEM Persona Selected");
                dgvCurrent.Height = 462;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                logger.Error(ex);
            }
            // The group box is 31 pixels taller than the grid, for example 462 + 31 = 493, which
            // leaves room for the serial and location labels above it.
            groupBox2.Height = dgvCurrent.Height + 31;

            // WITHIN 2 makes WMI check for new Win32_USBHub instances every 2 seconds.
            // EventArrived is raised on a non-UI thread, which is why DeviceEvent reaches controls
            // only through Invoke.
            string q = "SELECT * FROM __InstanceCreationEvent WITHIN 2 WHERE TargetInstance ISA 'Win32_USBHub'";

            WqlEventQuery insertQuery = new WqlEventQuery(q);
            insertWatcher = new ManagementEventWatcher(insertQuery);
            insertWatcher.EventArrived += new EventArrivedEventHandler(DeviceEvent);
            insertWatcher.Start();

            q = "SELECT * FROM __InstanceDeletionEvent WITHIN 2 WHERE TargetInstance ISA 'Win32_USBHub'";

            WqlEventQuery removeQuery = new WqlEventQuery(q);
            removeWatcher = new ManagementEventWatcher(removeQuery);
            removeWatcher.EventArrived += new EventArrivedEventHandler(DeviceEvent);
            removeWatcher.Start();

            logger.Info("Init: Done.");
        }

        /// <summary>
        /// Called from Form1_Load on the UI thread and from DeviceEvent on a WMI thread. It saves
        /// the typed port name, refills the list from SerialPort.GetPortNames and shows "[None]"
        /// when no port exists.
        /// </summary>
        private void PopulateSerialPorts()
        {
            string port = (string)this.cbPort.Invoke((Func<string>)(() => cbPort.Text));
            this.cbPort.Invoke((MethodInvoker)(() => cbPort.Items.Clear()));
            this.cbPort.Invoke((MethodInvoker)(() => cbPort.Items.AddRange(SerialPort.GetPortNames())));

            if (cbPort.Items.Count == 0)
            {
                logger.Debug("Init: No Serial Ports detected.");
                cbPort.Invoke((MethodInvoker)(() => cbPort.Text = "[None]"));
            }
            else
            {
                // Reads Items.Count and the port names off the UI thread.
                logger.DebugFormat("Init: Serial Ports [{0}]", string.Join(", ", cbPort.Items.Cast<object>()));
                // The chosen port stays selected while it is still listed; else the first is.
                cbPort.Invoke((MethodInvoker)(() => cbPort.SelectedIndex = Math.Max(0, cbPort.Items.IndexOf(port))));
            }
        }

        /// <summary>
        /// Runs for both hub creation and deletion. Whichever way the hub went, it logs every
        /// property of the hub, keeps its DeviceID and refreshes the port list.
        /// </summary>
        private void DeviceEvent(object sender, EventArrivedEventArgs e)
        {
            ManagementBaseObject o = (ManagementBaseObject)e.NewEvent["TargetInstance"];

            logger.Debug("New device inserted{");
            foreach (PropertyData v in o.Properties)
            {
                logger.Debug(v.Name + " = " + v.Value);
                if (v.Name == "DeviceID")
                {
                    newdevid = (string)v.Value;
                }

            }
            logger.Debug("}End device");

            PopulateSerialPorts();

            statusmessage(string.Format("Device ID [{0}] detected.", newdevid));
        }

        /// <summary>
        /// Sets the status text on the UI thread and repaints the strip right away, so messages
        /// show during long loops that block the UI thread. The beep check runs before the
        /// increment. After a clear sets the count to 0, the first three messages are silent and
        /// the fourth beeps if cbBeeper is checked.
        /// </summary>
        private void statusmessage(string message)
        {
            this.statusStrip1.Invoke((MethodInvoker)(() => toolStripStatusLabel1.Text = message));
            logger.Info(message);
            this.statusStrip1.Invoke((MethodInvoker)(() => statusStrip1.Refresh()));
            this.cbBeeper.Invoke((MethodInvoker)(() =>
            {
                if (cbBeeper.Checked && isinerror > 2)
                {
                    System.Media.SystemSounds.Beep.Play();
                }
            }));
            isinerror++;
        }

        /// <summary>
        /// The port is opened with the chosen port name and baud, 8 data bits, no parity and one
        /// stop bit. Found units are listed in cbMBid for Connect to parse.
        /// </summary>
        private void btnScan_Click(object sender, EventArgs e)
        {
            // is port open?

            if (!mb.Open(cbPort.Text, int.Parse(cbBaud.Text), 8, Parity.None, StopBits.One))
            {
                statusmessage(String.Format("Can't open port [{0}]", cbPort.Text));
                return;
            }


            {
                cbMBid.Items.Clear();
                int ndevices = 0;
                // Probes every address 1–254 with a 16-register string read at 950; a "No Data"
                // error is taken as an empty address and not listed, while any other answer or
                // error is listed as "other" and counted.
                for (byte id = 1; id < 255; ++id)
                {
                    try
                    {
                        statusmessage(string.Format("Trying {0}...", id));
                        string s = mb.ReadString(id, 950, 16);
                        // Only the first space-separated word is checked, so "i-captor v2" is a
                        // match and "my i-captor" is listed as "other".
                        if (s.Split(' ')[0].Contains("i-captor"))
                        {
                            statusmessage(string.Format("i-captor @ {0}...", id));
                            // The serial number is a 32-bit value at 903 and the location a
                            // 20-register string at 910. The same registers are read by Connect
                            // and Scan.
                            int sn = mb.ReadI32(id, 903);
                            string loc = mb.ReadString(id, 910, 20);
                            s = string.Format("{0} i-captor {1}:{2}", id, sn, loc);
                            cbMBid.Items.Add(s);
                            ++ndevices;
                        }
                        else
                        {
                            s = string.Format("{0} other {1}", id, s);
                            cbMBid.Items.Add(s);
                            ++ndevices;
                        }
                    }
                    catch (Exception exp)
                    {
                        if (!exp.Message.Contains("No Data"))
                        {
                            cbMBid.Items.Add(string.Format("{0} other", id));
                            ++ndevices;
                        }
                    }
                }
                statusmessage(string.Format("{0} Modbus Devices Detected.  Pick an i-captor and Connect.", ndevices));
                // The port is closed after discovery, so Connect opens it again.
                mb.Close();
                cbMBid.DroppedDown = true;
            }
        }

        /// <summary>
        /// The button text doubles as the connection state: "Connect" means not connected, and any
        /// other text makes the click disconnect.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            // if text="Connect" see this as a request to connect
            //     otherwise see this as a request to disconnect

            if (btnConnect.Text == "Connect")
            {
                statusmessage(string.Format("Trying {0} at {1} baud...", cbPort.Text, cbBaud.Text));
                // The connected unit is the address before the first space of the Discover choice
                // ("<id> i-captor <sn>:<location>", or the preset "42"); an empty box keeps mbid.
                if (cbMBid.Text.Length > 0)
                {
                    mbid = byte.Parse(cbMBid.Text.Split(' ')[0]);
                }
                if (!mb.Open(cbPort.Text, int.Parse(cbBaud.Text), 8, Parity.None, StopBits.One))
                {
                    statusmessage(string.Format("Can't open port [{0}]", cbPort.Text));
                    logger.WarnFormat("Can't open port [{0}]", cbPort.Text);
                    return;
                }

                try
                {
                    // Reading the serial number and location confirms that a unit answers at mbid.
                    // If either read fails, the port is closed and the button stays at "Connect".
                    lblSerial.Text = string.Format("{0}", mb.ReadI32(mbid, 903));
                    lblLocation.Text = mb.ReadString(mbid, 910, 20);
                }
                catch (Exception exp)
                {
                    statusmessage("Port opened, but no i-captor at that address.");
                    logger.WarnFormat("Open: Error - {0}", exp.ToString());
                    mb.Close();
                    return;
                }

                btnConnect.Text = "Connected.";
                logger.InfoFormat("Connect: Connected to SN {0} @ {1}", lblSerial.Text, lblLocation.Text);
                statusmessage(string.Format("Connect: Connected to SN {0} @ {1}", lblSerial.Text, lblLocation.Text));
                cbAutoRefresh.Enabled = true;
                // Polling starts only if auto refresh is checked, and the view switches to the
                // Datalogging tab (index 1).
                tmrLiveData.Enabled = cbAutoRefresh.Checked;
                tabCtrlSettings.SelectedIndex = 1;
            }
            else
            {
                doDisconnect();
                logger.Info("Connect: Disconnected.");
            }
        }

        /// <summary>
        /// The timer is stopped before the port closes, so no tick reads from a closed port. The
        /// button text goes back to "Connect" so that the next click connects.
        /// </summary>
        private void doDisconnect()
        {
            tmrLiveData.Enabled = false;
            cbAutoRefresh.Enabled = false;
            mb.Close();
            statusmessage("Disconnected.");
            btnConnect.Text = "Connect";
        }

        /// <summary>
        /// Last value read from register 100. It starts at 0, so a first reading of 0 counts as
        /// unchanged.
        /// </summary>
        static Int32 lasttick = 0;

        /// <summary>
        /// The timer is paused while a tick runs. It is enabled again on each return, except after
        /// a SystemException, which disconnects instead.
        /// </summary>
        private void tmrLiveData_Tick(object sender, EventArgs e)
        {
            tmrLiveData.Enabled = false;

            try
            {
                Int32 oldtick = lasttick;
                // A row is produced only when register 100 changes. If it reads 41 and then 41
                // again, the second tick returns at once; a reading of 42 goes on to read the
                // values.
                Int16 tick = mb.ReadI16(mbid, 100);
                lasttick = tick;
                if (oldtick == tick)
                {
                    tmrLiveData.Enabled = true;
                    return;
                }
            }
            catch (SystemException exsys)
            {
                statusmessage("Port closed.  Disconnecting.");
                logger.WarnFormat("Port closed; disconnecting {0}", exsys);
                doDisconnect();
                return;
            }
            catch (Exception exp)
            {
                statusmessage(string.Format("Trig: {0}", exp.ToString()));
                // Blanking lblSerial marks the unit as lost; the next successful tick sees the
                // empty label, re-reads the serial number and, if it differs from the one saved
                // here when the unit was first lost, restarts the CSV header.
                if (lblSerial.Text.Length>0)
                { 
                    logger.Warn("i-captor: No response - no further messages till reconnect.");
                    oserial = lblSerial.Text;
                }
                lblSerial.Text = "";
                tmrLiveData.Enabled = true;
                return;
            }
            if (lblSerial.Text.Length == 0)
            {
                try
                { 
                    lblSerial.Text = string.Format("{0}", mb.ReadI32(mbid, 903));
                    logger.InfoFormat("Torderia: Reconnected to {0}", lblSerial.Text);
                    // New header rows are written only when logging is on and the unit that
                    // answers now has a different serial. Calling the toggle handler with logging
                    // checked writes them and also resets lctr.
                    if (cbLogger.Checked && lblSerial.Text != oserial)
                    {
                        cbLogger_CheckedChanged(null, null);
                    }
                }
                catch (Exception exp)
                {
                    logger.WarnFormat("Torderia: Error getting s/n - {0}", exp.ToString());
                }
            }
            // live values here

            foreach (DataGridViewRow gr in dgvCurrent.Rows)
            {
                // Rows with an empty MBReg cell are not read and keep whatever Val they had.
                if (gr.Cells["MBReg"].Value != null)
                {
                    try
                    {
                        float fVal;
                        // The bound row's fourth field selects the read. 0 is a float shown with
                        // three decimals, 1 is a 16-bit integer and 2 is a 32-bit value cast to
                        // unsigned. The short-to-UInt16 cast keeps the bit pattern, so a stored
                        // register of -1 addresses 65535.
                        int dtype = (int)((DataRowView)gr.DataBoundItem)[3];

                        switch (dtype)
                        {
                            case 0: fVal = mb.ReadFloat(mbid, (UInt16)(short)gr.Cells["MBReg"].Value);
                                    gr.Cells["Val"].Value = string.Format("{0:0.000}", fVal);
                                    break;
                            case 1: fVal = mb.ReadI16(mbid, (UInt16)(short)gr.Cells["MBReg"].Value);
                                    gr.Cells["Val"].Value = string.Format("{0:0}", fVal);
                                    break;
                            case 2: fVal = (UInt32)mb.ReadI32(mbid, (UInt16)(short)gr.Cells["MBReg"].Value);
                                    gr.Cells["Val"].Value = string.Format("{0:0}", fVal);
                                    break;
                            // Caught just below: the message goes to the status bar and the
                            // remaining rows are still read.
                            default: throw new InvalidOperationException("Invalid Data Type");
                        }
                        // tag, when not DBNull, is the register of a 6-register unit string, which
                        // is read again on every tick.
                        if (gr.Cells["tag"].Value != System.DBNull.Value)
                        {
                            gr.Cells["Unit"].Value = mb.ReadString(mbid, (UInt16)(short)gr.Cells["tag"].Value, 6);
                        }
                        logger.InfoFormat("Torderia: [{3}] {0}:{1} {2}",gr.Cells[0].Value, gr.Cells[1].Value, gr.Cells[2].Value, lblSerial.Text);

                    }
                    catch (Exception exp)
                    {
                        statusmessage(exp.Message);
                        logger.Error(exp);
                    }
                }
            }

            // log/show it?
            if (dgvLog.ColumnCount == 0)
            {
                int ctr = 1;

                dgvLog.Columns.Add("0", "Col1");
                foreach (DataGridViewRow gr in dgvCurrent.Rows)
                {
                    dgvLog.Columns.Add(string.Format("{0}", ctr++), (string)gr.Cells["Name"].Value ?? " ");
                }
            }

            int newrow = dgvLog.Rows.Add(1);
            int newcol = 1;
            dgvLog.Rows[newrow].Cells[0].Value = col1 ?? "";

            foreach (DataGridViewRow gr in dgvCurrent.Rows)
            {
                // The values go in dgvCurrent row order, which matches the column order built
                // above.
                dgvLog.Rows[newrow].Cells[newcol++].Value = gr.Cells["Val"].Value;
            }

            // Past 50000 rows, each tick removes one row, so the grid stops growing.
            if (newrow > 50000)
                dgvLog.Rows.RemoveAt(1);

            // Keeps the newest row in view. At newrow 20, the first row shown is 14.
            if (newrow > 12)
                dgvLog.FirstDisplayedScrollingRowIndex = newrow-6;

            lblLines.Text = string.Format("Lines: {0} / 50000", newrow+1);   


            // With col1 "...moving..." the button stays gray whatever the count. Next does not
            // reset lctr, but the Enter that sets a new Col1 does, so 25 more lines are needed
            // before "Next Sample" shows again.
            ++lctr;

            lblSSLines.Text = string.Format("Steady State Lines:{0}", lctr);

                       
            if (lctr >= 25 && col1.CompareTo("...moving...") != 0)
            {
                btnNext.BackColor = Color.LightGreen;
                btnNext.Text = "Next Sample";
            }
            else
            {
                btnNext.BackColor = Color.Gray;
                btnNext.Text = "Please Wait...";
            }


            // The file is opened in append mode and closed on each tick. The row holds the time in
            // long time format, col1 and every Val, matching the "Timestamp, Col1, names" header
            // that cbLogger_CheckedChanged writes.
            if (cbLogger.Checked)
            {
                using (StreamWriter sw = new StreamWriter(tbLogFileName.Text, true))
                {
                    using (CsvFile.CsvFileWriter writer = new CsvFile.CsvFileWriter(sw))
                    {
                        List<string> csvrow = new List<string>();
                        csvrow.Add(DateTime.Now.ToString("T"));
                        csvrow.Add(col1 ?? " ");
                        foreach (DataGridViewRow gr in dgvCurrent.Rows)
                        {
                            csvrow.Add((string)gr.Cells["Val"].Value ?? " ");
                        }
                        writer.WriteRow(csvrow);
                    }
                }
            } 
            tmrLiveData.Enabled = true;
        }

        /// <summary>
        /// Has no effect on the timer unless the Modbus port reports open.
        /// </summary>
        private void cbAutoRefresh_CheckedChanged(object sender, EventArgs e)
        {
            if (mb.IsOpen())
            {
                tmrLiveData.Enabled = cbAutoRefresh.Checked;
            }
        }

        /// <summary>
        /// The cleared message also increments isinerror, so the counter is set to 0 after it.
        /// </summary>
        private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
        {
            statusmessage("");
            isinerror = 0;
        }

        /// <summary>
        /// Stops both USB watchers started in Form1_Load.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            insertWatcher.Stop();
            removeWatcher.Stop();
            logger.Info("AppClosed");
        }

        /// <summary>
        /// CheckFileExists is off, so a new log file name can be typed. ".csv" is added when the
        /// name has no extension.
        /// </summary>
        private void btnLogBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.CheckFileExists = false;
            openFileDialog1.DefaultExt = ".csv";
            openFileDialog1.AddExtension = true;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                tbLogFileName.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Any toggle resets the steady-state count; when turned on, the timer is paused so no data
        /// line is appended before the unit and name header rows, and runs again only if it ran.
        /// </summary>
        private void cbLogger_CheckedChanged(object sender, EventArgs e)
        {
            lctr = 0;
            lblSSLines.Text = string.Format("Steady State Lines:{0}", lctr);
            
            if (cbLogger.Checked)
            {
                bool polling = tmrLiveData.Enabled;
                tmrLiveData.Enabled = false; 

                // An empty file name opens the browse dialog; if it is still empty after that,
                // logging is switched back off and polling resumes if it ran.
                if (tbLogFileName.Text.Length == 0)
                {
                    btnLogBrowse_Click(null, null);
                }

                if (tbLogFileName.Text.Length == 0)
                {
                    cbLogger.Checked = false;
                    tmrLiveData.Enabled = polling;
                    return;
                }

                // Appends a header block: a "serial - location" line, a unit row under two blank
                // cells for the timestamp and Col1, and a name row. Each time logging is turned
                // on, another block is appended to the same file.
                using (StreamWriter sw = new StreamWriter(tbLogFileName.Text, true))
                {
                    sw.WriteLine(string.Format("{0} - {1}",lblSerial.Text, lblLocation.Text));
                    using (CsvFile.CsvFileWriter writer = new CsvFile.CsvFileWriter(sw))
                    {
                        List<string> csvrow = new List<string>();
                        csvrow.Add(" ");
                        csvrow.Add(" ");
                        foreach (DataGridViewRow gr in dgvCurrent.Rows)
                        {
                            csvrow.Add((string)gr.Cells["Unit"].Value??" ");
                        }
                        writer.WriteRow(csvrow);
                        csvrow.Clear();
                        csvrow.Add("Timestamp");
                        csvrow.Add("Col1");
                        foreach (DataGridViewRow gr in dgvCurrent.Rows)
                        {
                            csvrow.Add((string)gr.Cells["Name"].Value??" ");
                        }
                        writer.WriteRow(csvrow);
                    }
                }
                tmrLiveData.Enabled = polling;
            }
        }

        private void tbCol1_Validated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Enter commits tbCol1. Validate raises the Validated events, Handled keeps the key from
        /// reaching the text box, and the new col1 restarts the steady-state count. The text is
        /// left selected so the next value replaces it.
        /// </summary>
        private void enter_validates_handler(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') {
                this.Validate();
                e.Handled = true;
                lctr = 0;
                lblSSLines.Text = string.Format("Steady State Lines:{0}", lctr);
                col1 = ((TextBox)sender).Text;
                ((TextBox)sender).SelectAll();
            }
        }

        private void btnAvgReset_Click(object sender, EventArgs e)
        {
            // The text must parse as an Int16 (-32768..32767), or Parse throws. The value is
            // written to register 115 of the connected unit.
            Int16 reset = Int16.Parse(tbAvgReset.Text);
            mb.WriteI16(mbid, 115, reset);
        }

        /// <summary>
        /// Appends the whole grid to the chosen file, under a units row and a names row. These
        /// headers have no timestamp column because grid rows do not carry one.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.CheckFileExists = false;
            openFileDialog1.DefaultExt = ".csv";
            openFileDialog1.AddExtension = true;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                using (StreamWriter sw = new StreamWriter(openFileDialog1.FileName, true))
                {
                    sw.WriteLine(string.Format("{0} - {1}", lblSerial.Text, lblLocation.Text));
                    using (CsvFile.CsvFileWriter writer = new CsvFile.CsvFileWriter(sw))
                    {
                        List<string> csvrow = new List<string>();
                        csvrow.Add(" ");
                        foreach (DataGridViewRow gr in dgvCurrent.Rows)
                        {
                            csvrow.Add((string)gr.Cells["Unit"].Value ?? " ");
                        }
                        writer.WriteRow(csvrow);
                        csvrow.Clear();
                        csvrow.Add("Col1");
                        foreach (DataGridViewRow gr in dgvCurrent.Rows)
                        {
                            csvrow.Add((string)gr.Cells["Name"].Value ?? " ");
                        }
                        writer.WriteRow(csvrow);


                        foreach (DataGridViewRow gr in dgvLog.Rows)
                        {
                            List<string> data = new List<string>();
                            foreach (DataGridViewCell c in gr.Cells)
                            {
                                // Each cell holds a string, or nothing, in which case a single
                                // space is written.
                                data.Add((string)(c.Value ?? " "));
                            }
                            writer.WriteRow(data);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only rows are cleared; the line label catches up on the next tick.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            dgvLog.Rows.Clear();
        }

        private void tbComment_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Marks the sample as moving and sends the average reset with the current tbAvgReset
        /// value. It focuses tbCol1 so the next Col1 can be typed and confirmed with Enter.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            tbCol1.Text = "...moving...";
            col1 = "...moving...";
            btnAvgReset_Click(null, null);
            tbCol1.Focus();
            tbCol1.SelectAll();
        }

        private void btnScanSerial_Click(object sender, EventArgs e)
        {
            bool found = false;
 
            // Tries each listed port at every baud rate, at address mbid only; the first port and
            // baud that return a serial and location are selected and the baud loop stops, though
            // later ports are still tried. A copy of the list is gone through, as a port that
            // appears or goes away meanwhile refills cbPort.
            foreach (String port in cbPort.Items.Cast<String>().ToArray())
            {
                // Stays true unless a read fails with something other than "No Data" or the unit
                // is found. It is still true after the baud loop when every open failed or every
                // read reported "No Data".
                bool wasopen = true;
                
                   
                // A pause of half a second before each port is tried.
                System.Threading.Thread.Sleep(500);
                foreach (string baud in cbBaud.Items)
                {
 
                     statusmessage(string.Format("Trying {0} at {1} baud...", port, baud));

                    // Lets the form repaint and handle input between attempts, since the whole
                    // scan runs on the UI thread.
                    Application.DoEvents();
                    if (!mb.Open(port, int.Parse(baud), 8, Parity.None, StopBits.One))
                    {
                        statusmessage(string.Format("Can't open port [{0}]", port));
                        logger.WarnFormat("Can't open port [{0}]", port);
                    }
                    else
                    {
                        try
                        {
                            lblSerial.Text = string.Format("{0}", mb.ReadI32(mbid, 903));
                            lblLocation.Text = mb.ReadString(mbid, 910, 20);
                            // The port is closed after a successful probe, so Connect opens it
                            // again with the selected settings.
                            mb.Close();
                         }
                        catch (Exception exp)
                        {
                            if (!exp.Message.Contains("No Data"))
                            {
                                statusmessage(string.Format("Port opened, but didn't work {0}", exp.Message));
                                logger.WarnFormat("Open: Error - {0}", exp.ToString());
                                wasopen = false;
                            }
                            mb.Close();
                            continue;
                        }

                        // Selects the port and baud that answered, so a later Connect uses them.
                        cbPort.SelectedIndex = cbPort.FindString(port);
                        cbBaud.SelectedIndex = cbBaud.FindString(baud);
                        found = true;
                        wasopen = false;
                        statusmessage(string.Format("i-captor {2} [{3}] found on {0} @ {1} baud.", port, baud, lblSerial.Text, lblLocation.Text));
                        break;
                    }

                       
                 }
                 // Waits two seconds before the next port after showing the message.
                 if (wasopen)
                {
                    statusmessage(string.Format("{0} Appears to be open...", port));
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(2000);
                }
            }

            if (!found)
            {
                statusmessage("No i-captors found");
                logger.Warn("No i-captors found.");
            }
        }
    }
}
