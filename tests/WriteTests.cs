using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace PSoC1term.Tests
{
    public class WriteTests
    {
        /// <summary>Writes a .hex file: a first line, then blocks of 64 data bytes.</summary>
        private static string[] MakeHexFile(string path, int blocks)
        {
            string[] lines = new string[blocks + 1];
            // This is an Intel HEX extended linear address record with an upper address of zero.
            lines[0] = ":020000040000FA";
            for (int b = 0; b < blocks; b++)
            {
                // The record holds a count of 64, a two-byte big-endian address of b * 64 and a
                // zero record type. For b = 5 the address is 320 = 0x0140: 5 >> 2 gives 0x01 and
                // the low byte of 5 << 6 gives 0x40.
                byte[] record = new byte[68];
                record[0] = 0x40;
                record[1] = (byte)(b >> 2);
                record[2] = (byte)(b << 6);
                for (int j = 0; j < 64; j++)
                    record[4 + j] = (byte)(b * 7 + j);
                StringBuilder line = new StringBuilder(":");
                foreach (byte x in record)
                    line.Append(x.ToString("X2"));
                // The checksum is the two's complement of the low byte of the sum, which makes all
                // bytes of the line add up to zero modulo 256.
                line.Append(((byte)-record.Sum(x => x)).ToString("X2"));
                lines[b + 1] = line.ToString();
            }
            File.WriteAllLines(path, lines);
            return lines;
        }

        private static string[] ChooseHexFile(Session s, int blocks)
        {
            string path = Path.Combine(s.Folder, "firmware.hex");
            string[] lines = MakeHexFile(path, blocks);
            // On its next tick, the session's timer types this path into the dialog and presses
            // Open.
            s.DialogPath = path;
            s.Get<Button>("buttonOpenFile").PerformClick();
            Assert.Equal(path, s.Get<Label>("labelHexFilename").Text);
            Assert.True(s.Get<Button>("buttonWrite").Enabled);
            return lines;
        }

        private static string[] Blocks(string[] lines, int count)
        {
            return lines.Skip(1).Take(count).Select(l => l.Substring(0, 137)).ToArray();
        }

        [Fact]
        public void WriteSendsEachBlockToTheBootloader()
        {
            using (Session s = new Session())
            {
                s.StartBoard("COM3", "record.txt");
                s.Open();
                // The progress bar must end at 215, which is the full block count for the default
                // chip.
                string[] lines = ChooseHexFile(s, 215);

                s.Get<Button>("buttonWrite").PerformClick();

                Assert.Equal(Blocks(lines, 215), File.ReadAllLines(Path.Combine(s.Folder, "record.txt")));
                Assert.Equal(215, s.Get<ProgressBar>("progressBarWrite").Value);
                Assert.Equal("Disconnected", s.Get<Label>("labelConnectStatus").Text);
                // 115200 is the form's default write rate.
                Assert.True(s.BoardSaid("open at 115200 baud"));
                Assert.Empty(s.Messages);
            }
        }

        [Fact]
        public void CY8C29466WritesItsBlockCount()
        {
            using (Session s = new Session())
            {
                s.StartBoard("COM3", "record.txt");
                s.Open();
                string[] lines = ChooseHexFile(s, 463);
                // With the 29466 chip chosen, all 463 blocks must go out.
                s.Get<RadioButton>("radioButton29466").Checked = true;

                s.Get<Button>("buttonWrite").PerformClick();

                Assert.Equal(Blocks(lines, 463), File.ReadAllLines(Path.Combine(s.Folder, "record.txt")));
            }
        }

        [Fact]
        public void MissingBlockAnswerStopsTheWrite()
        {
            using (Session s = new Session())
            {
                s.StartBoard("COM3", "record.txt", "3");
                s.Open();
                string[] lines = ChooseHexFile(s, 215);

                s.Get<Button>("buttonWrite").PerformClick();

                Assert.Contains(s.Messages, m => m.StartsWith("Failed to download."));
                Assert.Equal(Blocks(lines, 4), File.ReadAllLines(Path.Combine(s.Folder, "record.txt")));
                Assert.Equal("Disconnected", s.Get<Label>("labelConnectStatus").Text);
            }
        }

        [Fact]
        public void ShortHexFileStopsTheWrite()
        {
            using (Session s = new Session())
            {
                s.StartBoard("COM3", "record.txt");
                s.Open();
                // The file has fewer blocks than the default chip takes, so all 10 are sent before
                // the write fails.
                string[] lines = ChooseHexFile(s, 10);

                s.Get<Button>("buttonWrite").PerformClick();

                Assert.Contains(s.Messages, m => m.StartsWith("Failed to download."));
                Assert.Equal(Blocks(lines, 10), File.ReadAllLines(Path.Combine(s.Folder, "record.txt")));
                Assert.Equal("Disconnected", s.Get<Label>("labelConnectStatus").Text);
            }
        }

        [Fact]
        public void PortThatCannotOpenSendsNoBlock()
        {
            using (Session s = new Session())
            {
                s.Link("COM3", "/nowhere");
                s.Open();
                ChooseHexFile(s, 215);

                s.Get<Button>("buttonWrite").PerformClick();

                // This is the error text from opening the missing /nowhere.
                Assert.Contains(s.Messages, m => m.Contains("No such file"));
                Assert.Equal("Disconnected", s.Get<Label>("labelConnectStatus").Text);
            }
        }

        [Fact]
        public void WriteClosesAnOpenTerminalFirst()
        {
            using (Session s = new Session())
            {
                s.StartBoard("COM3", "record.txt");
                s.Open();
                s.Get<Button>("buttonTerm").PerformClick();
                // The terminal is open and the greeting has arrived before Write is pressed.
                s.WaitFor(() => "PSoC1\r\n" == s.Get<TextBox>("textBoxTermR").Text);
                string[] lines = ChooseHexFile(s, 215);

                s.Get<Button>("buttonWrite").PerformClick();

                Assert.Equal("Term Open", s.Get<Button>("buttonTerm").Text);
                Assert.Equal(Blocks(lines, 215), File.ReadAllLines(Path.Combine(s.Folder, "record.txt")));
                Assert.Equal("Disconnected", s.Get<Label>("labelConnectStatus").Text);
            }
        }
    }
}
