using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using log4net.Appender;
using log4net.Config;
using Xunit;

// Form1 keeps static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace quariTra.Tests
{
    /// <summary>
    /// The real Form1, shown as the program shows it; its controls are found by name.
    /// </summary>
    sealed class Shown : IDisposable
    {
        public static readonly MemoryAppender Log = new MemoryAppender();

        static Shown()
        {
            BasicConfigurator.Configure(Log);
        }

        public readonly Form1 Form = new Form1();

        public Shown()
        {
            Form.Show();
            Application.DoEvents();
        }

        public T Get<T>(string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public string Status => Get<ToolStripStatusLabel>("toolStripStatusLabel1").Text;

        public static bool Logged(string message) => Log.GetEvents().Any(e => e.RenderedMessage.Contains(message));

        /// <summary>Opens the button's tab, as a person would, and presses it.</summary>
        public void Click(string name)
        {
            Button button = Get<Button>(name);
            if (button.Parent is TabPage page)
            {
                ((TabControl)page.Parent).SelectedTab = page;
            }
            button.PerformClick();
        }

        /// <summary>Runs the program's events until the condition holds.</summary>
        public void Until(Func<bool> condition, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Connect(string port, string address = "42")
        {
            Get<ComboBox>("cbPort").Text = port;
            Get<ComboBox>("cbMBid").Text = address;
            Click("btnConnect");
        }

        /// <summary>Types into the text box and presses Enter.</summary>
        public void Type(string textBox, string text)
        {
            TextBox box = Get<TextBox>(textBox);
            box.Focus();
            box.Text = text;
            // Mono's SendKeys does not reach a window under Xvfb: the key is raised as the box raises it.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyPressEventArgs('\r') });
        }

        /// <summary>
        /// Answers the next file dialog as a person would: types the file name and presses Open,
        /// or, with null, presses Cancel.
        /// </summary>
        public static void AnswerFileDialog(string fileName)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is Form1));
                if (dialog == null)
                {
                    return;
                }
                timer.Dispose();
                List<Control> controls = All(dialog).ToList();
                if (fileName != null)
                {
                    controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                }
                controls.OfType<Button>().First(b => b.Text.Replace("&", "") == (fileName == null ? "Cancel" : "Open")).PerformClick();
            };
            timer.Start();
        }

        static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        public void Dispose()
        {
            if (Get<Button>("btnConnect").Text != "Connect")
            {
                Click("btnConnect");
            }
            Form.Close();
            Application.DoEvents();
        }
    }

    /// <summary>
    /// The i-captor stand-in, stubs/icaptor.py, on a pseudo-terminal linked at Port.
    /// </summary>
    sealed class Unit : IDisposable
    {
        public const int SIGTERM = 15, SIGCONT = 18, SIGSTOP = 19;

        [DllImport("libc")]
        static extern int kill(int pid, int sig);

        public readonly string Port;
        public readonly List<string> Output = new List<string>();
        readonly Process process;

        public Unit(string port = "/dev/ttyUSB0")
        {
            Port = port;
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/icaptor.py");
            process = Process.Start(new ProcessStartInfo("python3", script + " " + port) { UseShellExecute = false, RedirectStandardOutput = true });
            process.OutputDataReceived += (s, e) => { lock (Output) { Output.Add(e.Data); } };
            process.BeginOutputReadLine();
            while (!File.Exists(port))
            {
                Thread.Sleep(10);
            }
        }

        public bool Printed(string line)
        {
            lock (Output)
            {
                return Output.Contains(line);
            }
        }

        public void Signal(int sig) => kill(process.Id, sig);

        public void Dispose()
        {
            Signal(SIGCONT);
            Signal(SIGTERM);
            process.WaitForExit();
        }
    }
}
