using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PSoC1term.Tests
{
    /// <summary>
    /// One test's working folder with its COM entries, its stand-in board and the real Form1. A
    /// timer answers the modal dialogs: message boxes are noted and closed, and the file dialog
    /// gets DialogPath.
    /// </summary>
    sealed class Session : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "psoc1term-" + Guid.NewGuid().ToString("N"));
        public readonly List<string> Messages = new List<string>();
        public readonly List<string> BoardLines = new List<string>();
        public string DialogPath;
        public Form1 Form;

        private readonly string home = Environment.CurrentDirectory;
        private readonly System.Windows.Forms.Timer dialogs = new System.Windows.Forms.Timer();
        private Process board;

        public Session()
        {
            Directory.CreateDirectory(Folder);
            Environment.CurrentDirectory = Folder;
            // Mono's file dialog starts on the desktop folder and fails where it does not exist.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Folder);
            dialogs.Interval = 200;
            dialogs.Tick += delegate { AnswerDialogs(); };
            dialogs.Start();
        }

        public void Link(string port, string target)
        {
            Process.Start("ln", "-s " + target + " " + port).WaitForExit();
        }

        /// <summary>Starts PSoC1Device on the port, with its record file and answer count.</summary>
        public void StartBoard(string port, params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PSoC1Device.exe");
            ProcessStartInfo info = new ProcessStartInfo("mono", exe + " " + port + " " + string.Join(" ", args));
            info.WorkingDirectory = Folder;
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            board = Process.Start(info);
            board.OutputDataReceived += (s, e) => { lock (BoardLines) { if (null != e.Data) BoardLines.Add(e.Data); } };
            board.BeginOutputReadLine();
            WaitFor(() => BoardSaid(port + " ->"));
        }

        public bool BoardSaid(string text)
        {
            lock (BoardLines)
            {
                return BoardLines.Any(l => l.StartsWith(text));
            }
        }

        public Form1 Open()
        {
            Form = new Form1();
            Form.Show();
            Application.DoEvents();
            return Form;
        }

        public T Get<T>(string name) where T : Control
        {
            return (T)Form.Controls[name];
        }

        /// <summary>Lets the form work until the condition holds, 15 s at the most.</summary>
        public void WaitFor(Func<bool> condition)
        {
            DateTime deadline = DateTime.Now.AddSeconds(15);
            while (false == condition())
            {
                Assert.True(DateTime.Now < deadline, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Types one character in a box as a user would: the key's press, the text ('\b' takes the
        /// last character away), then the key's release.
        /// </summary>
        public static void Type(TextBox box, char c)
        {
            Raise(box, "OnKeyPress", new KeyPressEventArgs(c));
            if ('\b' == c)
                box.Text = box.Text.Substring(0, box.Text.Length - 1);
            else
                box.AppendText(c.ToString());
            Release(box, '\b' == c ? Keys.Back : (Keys)char.ToUpper(c));
        }

        /// <summary>Releases a key in a box; alone, as for Shift, it types nothing.</summary>
        public static void Release(TextBox box, Keys key)
        {
            Raise(box, "OnKeyUp", new KeyEventArgs(key));
        }

        private static void Raise(TextBox box, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { e });
        }

        private void AnswerDialogs()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f is Form1)
                    continue;
                if (f.GetType().FullName.Contains("MessageBox"))
                {
                    // The message is one of the box's own string fields.
                    Messages.Add(string.Join("\n", f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                        .Where(x => typeof(string) == x.FieldType).Select(x => x.GetValue(f))));
                    f.Close();
                }
                else if (null != DialogPath)
                {
                    // Typed into the file name box, the one plain ComboBox that takes typing; Open
                    // is pressed once this tick is over, so that a message it raises is answered.
                    List<Control> all = Descendants(f).ToList();
                    all.OfType<ComboBox>().Single(c => typeof(ComboBox) == c.GetType() && ComboBoxStyle.DropDownList != c.DropDownStyle).Text = DialogPath;
                    f.BeginInvoke(new MethodInvoker(all.OfType<Button>().First(b => "Open" == b.Text).PerformClick));
                    DialogPath = null;
                }
            }
        }

        private static IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in Descendants(c))
                    yield return d;
            }
        }

        public void Dispose()
        {
            dialogs.Stop();
            if (null != Form)
                Form.Dispose();
            if (null != board && false == board.HasExited)
                board.Kill();
            Environment.CurrentDirectory = home;
            Directory.Delete(Folder, true);
        }
    }
}
