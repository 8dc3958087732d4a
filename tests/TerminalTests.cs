using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PSoC1term.Tests
{
    public class TerminalTests
    {
        private const string Greeting = "PSoC1\r\n";

        [Fact]
        public void TextIsSentKeyByKeyAndEchoed()
        {
            using (Session s = new Session())
            {
                s.StartBoard("COM3");
                s.Open();
                TextBox sending = s.Get<TextBox>("textBoxTerm");
                TextBox receiving = s.Get<TextBox>("textBoxTermR");

                s.Get<Button>("buttonTerm").PerformClick();
                Assert.Equal("Terminal Open", s.Get<Label>("labelConnectStatus").Text);
                Assert.Equal("Term Close", s.Get<Button>("buttonTerm").Text);
                s.WaitFor(() => Greeting == receiving.Text);
                Assert.True(s.BoardSaid("open at 9600 baud"));

                Session.Type(sending, 'h');
                Session.Type(sending, 'i');
                s.WaitFor(() => Greeting + "hi" == receiving.Text);

                // Shift and Backspace type no character, so they send none.
                Session.Release(sending, Keys.ShiftKey);
                Session.Type(sending, '\b');
                // The sending box now reads "h!", but the receiving box shows only the echo, which
                // is "hi!".
                Session.Type(sending, '!');
                s.WaitFor(() => Greeting + "hi!" == receiving.Text);

                s.Get<Button>("buttonTerm").PerformClick();
                Assert.Equal("Disconnected", s.Get<Label>("labelConnectStatus").Text);
                s.WaitFor(() => s.BoardSaid("closed"));
            }
        }

        [Fact]
        public void BinarySendsHexPairsAndShowsHex()
        {
            using (Session s = new Session())
            {
                s.StartBoard("COM3");
                s.Open();
                CheckBox binary = s.Get<CheckBox>("checkBoxTermBinary");
                TextBox send = s.Get<TextBox>("textBoxTermBinarySend");
                TextBox receiving = s.Get<TextBox>("textBoxTermR");
                binary.Checked = true;
                try
                {
                    s.Get<Button>("buttonTerm").PerformClick();
                    // The greeting "PSoC1\r\n" appears as hex pairs, each followed by a space.
                    s.WaitFor(() => "50 53 6F 43 31 0D 0A " == receiving.Text);

                    // Odd length padded with "0"; a pair that is not hex goes as 00.
                    send.Text = "41zz4";
                    s.Get<Button>("buttonTermBinarySend").PerformClick();
                    // The pairs are "41", "zz" and "40", so the sending box shows the bytes that
                    // went out.
                    Assert.Equal("41 00 40 ", s.Get<TextBox>("textBoxTerm").Text);

                    // Enter sends too; the 16th byte received ends the line.
                    send.Text = "000102030405060708";
                    // Enter is raised directly because Session.Type would also append the
                    // character to the box.
                    typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(send, new object[] { new KeyPressEventArgs('\r') });
                    // By now 7 + 3 + 9 = 19 bytes have been received; the 16th is 05, so a line
                    // break follows it and 06 07 08 start the next line.
                    s.WaitFor(() => "50 53 6F 43 31 0D 0A 41 00 40 00 01 02 03 04 05 \r\n06 07 08 " == receiving.Text);
                }
                finally
                {
                    // Form1 keeps the mode in a static field.
                    binary.Checked = false;
                }
            }
        }

        [Fact]
        public void PortThatCannotOpenShowsItsErrorAndDisablesTheButtons()
        {
            using (Session s = new Session())
            {
                s.Link("COM3", "/nowhere");
                s.Open();
                // The only entry is chosen by default.
                Assert.Equal("COM3 : /nowhere", s.Get<ComboBox>("comboBoxCOMport").Text);

                s.Get<Button>("buttonTerm").PerformClick();
                // The session's timer notes the error box and closes it.
                s.WaitFor(() => 0 < s.Messages.Count);

                // After the failed open, the buttons that need the port are disabled.
                Assert.False(s.Get<Button>("buttonTerm").Enabled);
                Assert.False(s.Get<Button>("buttonOpenFile").Enabled);
                Assert.False(s.Get<Button>("buttonTermBinarySend").Enabled);
                Assert.Equal("Disconnected", s.Get<Label>("labelConnectStatus").Text);
            }
        }

        [Fact]
        public void ClearEmptiesBothBoxesAndQuitClosesThePort()
        {
            using (Session s = new Session())
            {
                s.StartBoard("COM3");
                s.Open();
                TextBox receiving = s.Get<TextBox>("textBoxTermR");
                s.Get<Button>("buttonTerm").PerformClick();
                // 'x' is not 'O' either, so it is echoed.
                Session.Type(s.Get<TextBox>("textBoxTerm"), 'x');
                s.WaitFor(() => receiving.Text.EndsWith("x"));

                s.Get<Button>("buttonTermClear").PerformClick();
                Assert.Equal("", s.Get<TextBox>("textBoxTerm").Text);
                Assert.Equal("", receiving.Text);

                s.Get<Button>("buttonQuit").PerformClick();
                // Quit must close the port and dispose the form.
                s.WaitFor(() => s.BoardSaid("closed"));
                Assert.True(s.Form.IsDisposed);
            }
        }
    }
}
