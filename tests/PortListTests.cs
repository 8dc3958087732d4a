using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PSoC1term.Tests
{
    public class PortListTests
    {
        [Fact]
        public void ListsTheComEntriesInNumericOrder()
        {
            using (Session s = new Session())
            {
                // COM12 is made first and sorts first as text, yet the list must start with COM3,
                // so entries are ordered by port number.
                s.Link("COM12", "/dev/null");
                s.Link("COM3", "/dev/zero");
                s.Open();

                ComboBox ports = s.Get<ComboBox>("comboBoxCOMport");
                // Each item reads "port : target", and the first one is chosen.
                Assert.Equal(new object[] { "COM3 : /dev/zero", "COM12 : /dev/null" }, ports.Items.Cast<string>());
                Assert.Equal(0, ports.SelectedIndex);
                Assert.Equal("Disconnected", s.Get<Label>("labelConnectStatus").Text);
                Assert.Equal("9600", s.Get<ComboBox>("comboBoxBaudTerm").Text);
                Assert.Equal("115200", s.Get<ComboBox>("comboBoxBaudWrite").Text);
                Assert.True(s.Get<RadioButton>("radioButton27443").Checked);
                Assert.Empty(s.Messages);
            }
        }

        [Fact]
        public void NoComEntrySaysSo()
        {
            using (Session s = new Session())
            {
                s.Open();

                Assert.Empty(s.Get<ComboBox>("comboBoxCOMport").Items);
                Assert.Contains(s.Messages, m => m.Contains("No COM ports available."));
            }
        }

        [Fact]
        public void ChoosingAnEntryOpensThatPort()
        {
            using (Session s = new Session())
            {
                s.Link("COM3", "/nowhere");
                s.StartBoard("COM7");
                s.Open();

                s.Get<ComboBox>("comboBoxCOMport").SelectedIndex = 1;
                s.Get<Button>("buttonTerm").PerformClick();

                Assert.Equal("Terminal Open", s.Get<Label>("labelConnectStatus").Text);
                Assert.Empty(s.Messages);
            }
        }
    }
}
