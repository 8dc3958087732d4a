/*
 * Drives a serial-attached device in two modes that share one SerialPort and one set of static
 * flags. In terminal mode, received bytes pass from serialPort_DataReceived to ReceiveByte, which
 * shows them as text or hex in the Receiving box. Typed characters and hex strings are sent from
 * the Sending side. In write mode, buttonWrite_Click takes the port over and does a fixed
 * handshake. It then streams lines of the chosen HEX file as framed blocks, and closes the port
 * when done. A file must be picked first, because Write is enabled only by buttonOpenFile_Click.
 * fWriting keeps the receive handler from taking bytes while a write is running.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Windows.Forms;

namespace PSoC1term
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Path picked in buttonOpenFile_Click and opened by buttonWrite_Click.
        /// </summary>
        private static string fname = null;
        private static StreamReader sr = null;
        /// <summary>
        /// Count of HEX lines sent as blocks, and the progress bar maximum: 0xD7 = 215 for
        /// CY8C27443 and 0x1CF = 463 for CY8C29466, chosen by radio button when each write starts.
        /// </summary>
        private static int LastBlock = 0xD7;	// default: CY8C27443
        /// <summary>
        /// Mirrors checkBoxTermBinary so ReceiveByte can pick text or hex display.
        /// </summary>
        private static bool fTermBinary = false;
        /// <summary>
        /// True from the handshake until the write ends, so serialPort_DataReceived leaves incoming
        /// bytes in the buffer for the ReadByte calls in buttonWrite_Click.
        /// </summary>
        private static bool fWriting = false;
        /// <summary>
        /// Hex bytes shown on the current Receiving line; it wraps at 16 and is reset whenever the
        /// terminal opens.
        /// </summary>
        private static int nb = 0;
        /// <summary>
        /// Keys typed in Sending whose release has not yet sent the box's last character.
        /// </summary>
        private static int nTyped = 0;

        public Form1()
        {
            InitializeComponent();

            // Mono never raises DataReceived on Linux, so a timer polls the port instead.
            if (null != Type.GetType("Mono.Runtime"))
            {
                Timer timerReceive = new Timer(components);
                timerReceive.Tick += delegate
                {
                    // The handler is called with null event args, which it never reads, and only
                    // when bytes are waiting.
                    if (true == serialPort.IsOpen && 0 < serialPort.BytesToRead)
                        serialPort_DataReceived(serialPort, null);
                };
                timerReceive.Enabled = true;
            }

            // Terminal controls stay disabled until buttonTerm_Click opens the port.
            labelConnectStatus.Text = "Disconnected";
            textBoxTerm.Enabled     = false;
            textBoxTermR.Enabled    = false;
            buttonTermBinarySend.Enabled = false;

            comboBoxBaudTerm.Items.Add("9600");
            comboBoxBaudTerm.Items.Add("19200");
            comboBoxBaudTerm.Items.Add("38400");
            comboBoxBaudTerm.Items.Add("57600");
            comboBoxBaudTerm.Items.Add("115200");
            // Terminal defaults to 9600 (index 0) and write to 115200 (index 4); the items are
            // parsed by serialOpen, so they must stay numeric.
            comboBoxBaudTerm.SelectedIndex = 0;

            comboBoxBaudWrite.Items.Add("9600");
            comboBoxBaudWrite.Items.Add("19200");
            comboBoxBaudWrite.Items.Add("38400");
            comboBoxBaudWrite.Items.Add("57600");
            comboBoxBaudWrite.Items.Add("115200");
            comboBoxBaudWrite.SelectedIndex = 4;

            // Keyed by COM number so the combo lists ports in ascending order; a repeated number
            // would make Add throw.
            SortedList<int, string> portNames = new SortedList<int, string>();

            ManagementClass pnpEntity = new ManagementClass("Win32_PnPEntity");

            foreach (ManagementObject obj in pnpEntity.GetInstances())
            {
                string desc = (string)obj.GetPropertyValue("Name");
                if (null != desc)
                {
                    // Example: Name "USB Serial Port (COM3)" gives i = 16, str "3" and num 3;
                    // Substring(0, i - 1) also drops the space, leaving "USB Serial Port". The
                    // number must end the Name, or int.Parse fails.
                    if (-1 < desc.IndexOf("(COM"))
                    {
                        int i = desc.IndexOf("(COM");
                        if (1 < i)
                        {
                            string str = desc.Substring(i);

                            str = str.Replace("(COM", "");
                            str = str.Replace(")", "");

                            int num = int.Parse(str);
                            string device=(string)obj.GetPropertyValue("DeviceID");
                            // For FTDI devices, the DeviceID left after the fixed prefix and
                            // suffix are removed is shown in parentheses; other devices show only
                            // their name.
                            if (-1 < device.IndexOf("FTDIBUS"))
                            {
                                device = device.Replace("FTDIBUS\\VID_0403+PID_6001+", "");
                                device = device.Replace("A\\0000", "");
                            }
                            else
                                device = "";
                            if (0 < device.Length)
                               desc = desc.Substring(0, i - 1) + "(" + device + ")";
                            else
                               desc = desc.Substring(0, i - 1);
                            
                            
                            portNames.Add(num, desc);
                        }
                    }
                }
            }

            comboBoxCOMport.Items.Clear();

            foreach (KeyValuePair<int, string> kvp in portNames)
            {
                // comboBoxCOMport_SelectedIndexChanged takes the text before the first space as
                // the port name, so each item must start with "COMn ".
                comboBoxCOMport.Items.Add("COM" + kvp.Key + " : " + kvp.Value);
            }


            if (0 == comboBoxCOMport.Items.Count)
            {
                MessageBox.Show("No COM ports available.");
            }
            else
            {
                // Selecting an item raises SelectedIndexChanged, which sets serialPort.PortName
                // before any open.
                comboBoxCOMport.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Reopens the port at the baud rate given as decimal text. Callers check IsOpen
        /// afterwards, because failures are reported only by a message box. On failure the port
        /// controls are disabled, and the finally block re-enables Term and HEX File only when the
        /// port did open.
        /// </summary>
        private void serialOpen(string s)
        {
            int bps = Convert.ToInt32(s);
            
            try
            {
                if (true == serialPort.IsOpen)
                    serialPort.Close();

                serialPort.BaudRate = bps;

                // With no port chosen, the port stays closed and no exception is raised.
                if (serialPort.PortName != "")
                    serialPort.Open();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);

                buttonOpenFile.Enabled       = false;
                buttonWrite.Enabled          = false;
                buttonTerm.Enabled           = false;
                textBoxTermBinarySend.Enabled= false;
                buttonTermBinarySend.Enabled = false;
            }
            finally
            {
                if (true == serialPort.IsOpen)
                {
                    buttonTerm.Enabled     = true;
                    buttonOpenFile.Enabled = true;
                }
            }
        }

        private void buttonQuit_Click(object sender, EventArgs e)
        {
            if (serialPort.IsOpen)
                serialPort.Close();

            Close();
        }

        private void buttonTerm_Click(object sender, EventArgs e)
        {
            // textBoxTerm.Enabled is the terminal-open flag: it is set only after a successful
            // open here and cleared on every close.
            if (true == textBoxTerm.Enabled)
            {
                serialPort.Close();

                textBoxTerm.Enabled      = false;
                textBoxTermR.Enabled     = false;
                buttonTerm.Text          = "Term Open";
                labelConnectStatus.Text  = "Disconnected";
                buttonTermBinarySend.Enabled = false;
                textBoxTermBinarySend.Enabled= false;
                
            }
            else
            {
                serialOpen(comboBoxBaudTerm.SelectedItem.ToString());

                if (true == serialPort.IsOpen)
                {
                    textBoxTerm.Enabled = true;
                    textBoxTermR.Enabled = true;
                    buttonTerm.Text = "Term Close";
                    textBoxTerm.ForeColor = Color.Black;
                    textBoxTerm.Text = "";
                    labelConnectStatus.Text = "Terminal Open";

                    if (true == checkBoxTermBinary.Checked)
                        buttonTermBinarySend.Enabled = true;
                    else
                        buttonTermBinarySend.Enabled = false;

                    // Starts hex display on a fresh 16-byte row.
                    nb = 0;

                    if (true == checkBoxTermBinary.Checked)
                    {
                        buttonTermBinarySend.Enabled = true;
                        textBoxTermBinarySend.Enabled = true;

                        textBoxTermBinarySend.Focus();
                    }
                }
            }
        }

        private void buttonOpenFile_Click(object sender, EventArgs e)
        {
            openFileDialog.Filter = "Intel Hex(*.hex)|*.hex|All files(*.*)|*.*";

            if (DialogResult.OK != openFileDialog.ShowDialog())
                return;

            fname = openFileDialog.FileName;

            labelHexFilename.Text = fname;
            buttonWrite.Enabled = true;
        }

        private void buttonWrite_Click(object sender, EventArgs e)
        {
            // buttonTerm is enabled whenever serialOpen has succeeded, so any open terminal is
            // shut down before writing.
            if (true == buttonTerm.Enabled)
            {
                serialPort.Close();

                textBoxTerm.Enabled = false;
                textBoxTermR.Enabled = false;
                buttonTerm.Text = "Term Open";
                labelConnectStatus.Text = "Disconnected";
                buttonTermBinarySend.Enabled = false;
                textBoxTermBinarySend.Enabled = false;
            }
            
            if (true == radioButton27443.Checked)
                LastBlock = 0xD7;	// CY8C27443
            else
                LastBlock = 0x1CF;	// CY8C29466

            // Keeps the terminal from being opened mid-write; serialOpen turns it back on if the
            // port opens.
            buttonTerm.Enabled = false;

            if (true == serialPort.IsOpen)
                serialPort.Close();

            serialOpen(comboBoxBaudWrite.SelectedItem.ToString());

            // Blocks are sent only after a full handshake on an open port.
            bool fGood = false;

            if (true == serialPort.IsOpen)
            {
                // Set before the first ReadByte so the receive handler cannot take the handshake
                // bytes.
                fWriting = true;

                int n;
                try
                {
                    // Handshake: seven bytes of any value, then "OK!", then three more bytes. Each
                    // read waits up to the 1000 ms ReadTimeout, and any timeout leaves fGood false
                    // so no block is sent.
                    for (n = 0; n < 7; n++)
                    {
                        serialPort.ReadByte();
                    }
                    fGood = true;
                }
                catch (TimeoutException te)
                {
                    MessageBox.Show(te.ToString());
                    fGood = false;
                }

                if (true == fGood)
                {
                    serialPort.Write("OK!");

                    try
                    {
                        for (n = 0; n < 3; n++)
                        {
                            serialPort.ReadByte();
                        }
                        fGood = true;
                    }
                    catch (TimeoutException te)
                    {
                        MessageBox.Show(te.ToString());
                        fGood = false;
                    }

                    if (true == fGood)
                    {
                        labelConnectStatus.Text = "Connected";
                        buttonOpenFile.Enabled  = true;
                    }
                }
            }

            // The file is opened and its first line skipped even after a failed handshake; the
            // loop then runs zero times.
            sr = new StreamReader(fname);

            /* skip dummy line */
            sr.ReadLine();

            progressBarWrite.Maximum = LastBlock;
            labelConnectStatus.Text  = "Writing";

            // Block i is the i-th line after the skipped one.
            for (int i = 1; true == fGood && i <= LastBlock; i++)
            {
                progressBarWrite.Value = i;

                string s = sr.ReadLine();

                // A missing or short line stops the write before its block is begun.
                if (null == s || s.Length < 2 * 0x44 + 1)
                {
                    MessageBox.Show("Failed to download. The HEX file has no full line for block " + i + ".");
                    break;
                }

                // Frame: 'S', then 0x44 = 68 raw bytes from the hex digits after the leading ':',
                // then 'F'. For an Intel HEX record with 64 data bytes, that is the count, two
                // address bytes, the type and the data; anything after is not sent.
                serialPort.Write("S");

                s = s.ToLower();

                for (int n = 1; n < 2 * 0x44 + 1; n += 2)
                {
                    byte[] byte1 = new byte[1];
                    byte1[0] = (byte)Convert.ToInt16(s.Substring(n, 2), 16);
                    serialPort.Write(byte1, 0, 1);
                }

                serialPort.Write("F");

				try
				{
					// Two reply bytes are awaited per block; their values are not checked.
					serialPort.ReadByte();
					serialPort.ReadByte();
				}
				catch (TimeoutException te)
				{
					MessageBox.Show("Failed to download. Please retry, or use MiniProg.\n\n" + te.ToString());
					// Jumping i to LastBlock makes the loop's increment end it, so no further
					// blocks are sent.
					i = LastBlock;
				}

            }

            sr.Close();

            // Reopening at the terminal baud and closing again leaves the port closed at that
            // rate, and lets serialOpen re-enable the Term and HEX File buttons.
            serialOpen(comboBoxBaudTerm.SelectedItem.ToString());

            serialPort.Close();

            labelConnectStatus.Text = "Disconnected";

            fWriting = false;
        }

        /// <summary>
        /// DataReceived runs on a worker thread, so the call is posted to the UI thread before
        /// touching the text boxes; waiting for it there would hang a Close on the UI thread.
        /// </summary>
        private void ReceiveByte(byte[] buf, int n)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new Action<byte[], int>(ReceiveByte), new object[] { buf, n });
                return;
            }

            // Bytes that arrive while the terminal is closed are dropped.
            if (true == textBoxTerm.Enabled)
            {
                for (int i = 0; i < n; i++)
                {
                    // In text mode each byte becomes one char of the same code value, with no
                    // decoding.
                    char c = (char)buf[i];

                    if (false == fTermBinary)
                        textBoxTermR.AppendText(c.ToString());
                    else
                    {
                        // Example: byte 0x0A is shown as "0A "; after every 16th byte a line break
                        // is added.
                        string s = String.Format("{0:X2}", buf[i]);

                        textBoxTermR.AppendText(s + " ");
    
                        nb++;
                        if (16 == nb)
                        {
                            nb = 0;
                            textBoxTermR.AppendText("\r\n");
                        }
                    }
                }
            }
        }

        private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            byte[] buf = new byte[4096];

            int n = serialPort.BytesToRead;
           
            // While writing, nothing is read here, so the bytes wait for the handshake's ReadByte.
            if (false == fWriting)
            {
                serialPort.Read(buf, 0, n);
                ReceiveByte(buf, n);
            }
        }

        private void textBoxTerm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter and printable keys type a character; Shift, arrows and Backspace do not.
            if ('\r' == e.KeyChar || false == char.IsControl(e.KeyChar))
                nTyped++;
        }

        private void textBoxTerm_KeyUp(object sender, KeyEventArgs e)
        {
            // Sends only the last character of the box on the release of a key that typed one.
            if (0 < nTyped && 0 < textBoxTerm.Text.Length)
            {
                nTyped--;
                serialPort.Write(textBoxTerm.Text.Substring(textBoxTerm.Text.Length - 1, 1));
            }
        }

        private void comboBoxCOMport_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (true == serialPort.IsOpen)
                serialPort.Close();

            // Example: "COM3 : USB Serial Port" gives "COM3". The port is closed first because
            // SerialPort refuses a PortName change while open.
            serialPort.PortName = comboBoxCOMport.Text.Substring(0, comboBoxCOMport.Text.IndexOf(" "));
        }

        private void checkBoxTermBinary_CheckedChanged(object sender, EventArgs e)
        {
            // Send controls turn on only if the terminal is already open; otherwise
            // buttonTerm_Click enables them on open.
            fTermBinary = checkBoxTermBinary.Checked;

            if (true == fTermBinary)
            {
                if (true == textBoxTerm.Enabled)
                {
                    buttonTermBinarySend.Enabled = true;
                    textBoxTermBinarySend.Enabled = true;

                    textBoxTermBinarySend.Focus();
                }
            }
            else
            {
                buttonTermBinarySend.Enabled = false;
                textBoxTermBinarySend.Enabled = false;
            }
        }

        private void buttonTermBinarySend_Click(object sender, EventArgs e)
        {
            string s = textBoxTermBinarySend.Text;
            int n;
            // k keeps the length from before padding. Example: "ABC" becomes "ABC0", and the loop
            // sends 0xAB and 0xC0, so a lone final digit becomes the high nibble. Empty input
            // sends nothing.
            int k = s.Length;

            if (1 == k % 2)
                s += "0";

            for (n = 0; n < k; n += 2)
            {
                int i = 0;

                try
                {
                    // A pair that is not hex, such as "1g", is sent as 0x00 and echoed as "00".
                    i = Convert.ToInt32(s.Substring(n, 2), 16);
                }
                catch (Exception)
                {
                    i = 0;
                }

                string s2 = String.Format("{0:X2}", i);

                // Each sent byte is echoed in the Sending box as two hex digits and a space.
                textBoxTerm.AppendText(s2 + " ");

                byte[] byte1 = new byte[1];
                byte1[0] = (byte)i;

                serialPort.Write(byte1, 0, 1);
            }
            textBoxTermBinarySend.Text = "";
            textBoxTermBinarySend.Focus();
        }

        private void comboBoxBaudWrite_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void comboBoxBaudTerm_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void textBoxTermBinarySend_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the hex box sends it like the Send button.
            if (e.KeyChar == (char)Keys.Enter)
                buttonTermBinarySend_Click(sender, e);
        }

        private void buttonTermClear_Click(object sender, EventArgs e)
        {
            textBoxTerm.Clear();
            textBoxTermR.Clear();
        }
    }
}
