// Stand-in for the PSoC1 board and its USB serial link, for machines without one. Run with mono:
//   mono PSoC1Device.exe COM3 [record file] [blocks answered]
// It makes a pseudo-terminal, links COM3 in the working folder to its slave and runs until it is
// killed. Each open of the port (DTR) resets the board: after a 7-byte greeting it is the bootloader
// when the first 3 bytes it receives are "OK!", else the firmware, which echoes every byte.
// The bootloader appends each block ("S", 68 bytes, "F") to the record file as ":" and 136 hex
// digits and answers 2 bytes, until it has answered the given number of blocks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace PSoC1Device
{
    static class Program
    {
        const uint IN_CLOSE_WRITE = 0x08, IN_CLOSE_NOWRITE = 0x10, IN_OPEN = 0x20;
        const short POLLIN = 0x01;
        const int TCIFLUSH = 0;

        [StructLayout(LayoutKind.Sequential)]
        struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc", SetLastError = true)]
        static extern int openpty(out int master, out int slave, byte[] name, IntPtr termp, IntPtr winp);
        [DllImport("libc")]
        static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")]
        static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")]
        static extern int tcsetattr(int fd, int actions, byte[] termios);
        [DllImport("libc")]
        static extern uint cfgetospeed(byte[] termios);
        [DllImport("libc")]
        static extern int tcflush(int fd, int queue);
        [DllImport("libc")]
        static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")]
        static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")]
        static extern int symlink(string target, string linkpath);
        [DllImport("libc")]
        static extern int inotify_init();
        [DllImport("libc")]
        static extern int inotify_add_watch(int fd, string path, uint mask);
        [DllImport("libc")]
        static extern int poll(PollFd[] fds, uint nfds, int timeout);

        static readonly byte[] Greeting = Encoding.ASCII.GetBytes("PSoC1\r\n");
        static readonly byte[] Hello = Encoding.ASCII.GetBytes("OK!");
        static readonly byte[] HelloAnswer = Encoding.ASCII.GetBytes("BL\n");
        static readonly byte[] BlockAnswer = Encoding.ASCII.GetBytes("OK");

        static int master;
        static string slavePath;
        static string recordFile;
        static int blocksLeft = int.MaxValue;

        // Per open of the port: bytes held while they may still be "OK!", whether it is the
        // bootloader, and the block being received.
        static List<byte> held = new List<byte>();
        static bool fFirmware;
        static bool fBootloader;
        static List<byte> block = new List<byte>();

        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: mono PSoC1Device.exe COMn [record file] [blocks answered]");
                return 2;
            }
            if (1 < args.Length)
                recordFile = Path.GetFullPath(args[1]);
            if (2 < args.Length)
                blocksLeft = int.Parse(args[2]);

            int slave;
            byte[] name = new byte[4096];
            byte[] termios = new byte[256];
            if (0 != openpty(out master, out slave, name, IntPtr.Zero, IntPtr.Zero))
            {
                Console.Error.WriteLine("openpty failed: " + Marshal.GetLastWin32Error());
                return 1;
            }
            tcgetattr(slave, termios);
            cfmakeraw(termios);
            tcsetattr(slave, 0, termios);
            slavePath = Encoding.ASCII.GetString(name, 0, Array.IndexOf(name, (byte)0));

            File.Delete(args[0]);
            symlink(slavePath, args[0]);

            int inotify = inotify_init();
            inotify_add_watch(inotify, slavePath, IN_OPEN | IN_CLOSE_WRITE | IN_CLOSE_NOWRITE);
            Console.WriteLine(args[0] + " -> " + slavePath);

            int opens = 0;
            PollFd[] fds = new PollFd[2];
            byte[] buf = new byte[4096];
            while (true)
            {
                fds[0].fd = inotify;
                fds[0].events = POLLIN;
                fds[1].fd = (0 < opens) ? master : -1;
                fds[1].events = POLLIN;
                poll(fds, 2, -1);

                if (0 != (fds[0].revents & POLLIN))
                {
                    int n = (int)read(inotify, buf, (IntPtr)buf.Length);
                    for (int i = 0; i < n; i += 16 + BitConverter.ToInt32(buf, i + 12))
                    {
                        uint mask = BitConverter.ToUInt32(buf, i + 4);
                        if (0 != (mask & IN_OPEN))
                        {
                            if (1 == ++opens)
                                Reset(inotify);
                        }
                        else if (0 == --opens)
                        {
                            Console.WriteLine("closed");
                            // Drops what either side has not read, through the slave that this
                            // program keeps open, so that its own opens raise no events.
                            tcflush(master, TCIFLUSH);
                            tcflush(slave, TCIFLUSH);
                        }
                    }
                    continue;
                }

                if (0 < opens && 0 != (fds[1].revents & POLLIN))
                {
                    int n = (int)read(master, buf, (IntPtr)buf.Length);
                    for (int i = 0; i < n; i++)
                        Receive(buf[i]);
                }
            }
        }

        /// <summary>
        /// An open raises DTR and resets the board: after about 100 ms it greets, unless the port
        /// was closed again by then.
        /// </summary>
        static void Reset(int inotify)
        {
            held.Clear();
            block.Clear();
            fFirmware = false;
            fBootloader = false;

            Thread.Sleep(100);
            byte[] termios = new byte[256];
            tcgetattr(master, termios);
            Console.WriteLine("open at " + Baud(cfgetospeed(termios)) + " baud");

            PollFd[] fds = new PollFd[1];
            fds[0].fd = inotify;
            fds[0].events = POLLIN;
            if (0 == poll(fds, 1, 0))
                Send(Greeting);
        }

        static string Baud(uint code)
        {
            switch (code)
            {
                case 13: return "9600";
                case 14: return "19200";
                case 15: return "38400";
                case 0x1001: return "57600";
                case 0x1002: return "115200";
            }
            return "speed code " + code;
        }

        static void Receive(byte b)
        {
            if (true == fBootloader)
            {
                // A block starts with "S"; anything before it is passed over.
                if (0 == block.Count && 'S' != b)
                    return;
                block.Add(b);
                if (2 + 68 == block.Count)
                {
                    if ('F' == block[69])
                        Record(block.GetRange(1, 68));
                    block.Clear();
                }
            }
            else if (true == fFirmware)
            {
                Send(new byte[] { b });
            }
            else
            {
                // The first bytes after the greeting decide: "OK!" starts the bootloader.
                held.Add(b);
                if (b != Hello[held.Count - 1])
                {
                    fFirmware = true;
                    Send(held.ToArray());
                }
                else if (Hello.Length == held.Count)
                {
                    fBootloader = true;
                    Send(HelloAnswer);
                }
            }
        }

        static void Record(List<byte> data)
        {
            if (null != recordFile)
            {
                StringBuilder line = new StringBuilder(":");
                foreach (byte d in data)
                    line.Append(d.ToString("X2"));
                File.AppendAllText(recordFile, line + "\n");
            }
            if (0 < blocksLeft)
            {
                blocksLeft--;
                Send(BlockAnswer);
            }
        }

        static void Send(byte[] data)
        {
            write(master, data, (IntPtr)data.Length);
        }
    }
}
