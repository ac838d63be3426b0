using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DalteLin.Controller;
using Xunit;

namespace DalteLin.Tests
{
    /// <summary>
    /// The clock tab, the address table tab and a session over a COM port (a pseudo terminal bridged
    /// to the stand-in by socat), run from the form.
    /// </summary>
    public class ClockTableComJobTests
    {
        [Fact]
        public void ClockTabWritesTheChosenTimeAndReadsItBack()
        {
            using (Session s = new Session())
            {
                s.Connect(1);
                s.Ui(() => { s.Field<TabControl>("tabControl").SelectedTab = s.Field<TabPage>("tabRTC"); });
                DateTimePicker picker = s.Field<DateTimePicker>("cboHostTime");
                DateTime host = s.Ui(() => picker.Value);
                string device = s.Text("txtDeviceTime");
                // Both the picker and the device box must change once, so the timers that move
                // them are known to be running before the time is chosen.
                s.Wait(() => picker.Value != host && s.Field<Control>("txtDeviceTime").Text != device, "both clocks to tick");

                DateTime chosen = new DateTime(2030, 1, 2, 3, 4, 5);
                s.Ui(() => { picker.Checked = true; picker.Value = chosen; });
                s.Click("btnWriteDateTime");
                s.Done(() => s.Device.Clock.Year == 2030, "the clock write");
                // The device clock keeps running after the write, so it is checked within ten
                // seconds after the chosen time rather than for equality.
                Assert.InRange(s.Device.Clock, chosen, chosen.AddSeconds(10));

                s.Type("txtDeviceTime", "");                   // the timer leaves an empty box alone: only the read fills it
                s.Click("btnReadDateTime");
                s.Wait(() => s.Field<Control>("txtDeviceTime").Text != "", "the clock read");
                // Only the tens digit of the minute is checked, since the clock runs on: from
                // 03:04:05 the prefix "03:0" holds until 03:09:59.
                Assert.StartsWith("02.01.2030 03:0", s.Text("txtDeviceTime"));
                // The chosen time lies in 2030, ahead of the host clock, so the shown difference
                // begins with a plus sign.
                Assert.StartsWith("+", s.Text("txtTimeDifference"));
            }
        }

        [Fact]
        public void AddressTableReadsWritesClearsExportsAndImports()
        {
            using (Session s = new Session())
            {
                s.Device.SetValue(2, 7, new byte[] { 1 });      // PLC: use the address table
                s.Connect(0);
                s.Ui(() => { s.Field<TabControl>("tabControl").SelectedTab = s.Field<TabPage>("tabAddresses"); });
                Assert.Equal("tabAddresses", s.Ui(() => s.Field<TabControl>("tabControl").SelectedTab.Name));

                DataGridView grid = s.Field<DataGridView>("gridAddressTable");
                s.Click("btnATBLReadTable");
                s.Idle();
                Assert.Equal("100002", s.Ui(() => grid.Rows[1].Cells[1].Value));

                s.Ui(() => { grid.Rows[2].Cells[1].Value = "777"; });
                s.Click("btnATBLWriteTable");
                s.Idle();
                // Grid row 2 is table row 3, because grid rows count from 0 and device rows count
                // from 1.
                Assert.Equal(BitConverter.GetBytes(777u), s.Device.AddressRow(3));

                string file = Path.Combine(s.Folder, "atbl.csv");
                s.Click("btnATBLExport");
                s.Answer(file);
                s.Wait(() => File.Exists(file), "the export");
                // Row 4 was never given a value, so it is exported with nothing after the
                // separator.
                Assert.Equal(new[] { "1;100001", "2;100002", "3;777", "4;" }, File.ReadAllLines(file).Take(4));

                s.Click("btnATBLClearTable");
                s.Wait(() => grid.Rows[0].Cells[1].Value.ToString() == "", "the table to clear");
                // The import names only rows 5 and 255, with the largest uint; every other row
                // keeps the cleared value.
                File.WriteAllLines(file, new[] { "5;555", "255;4294967295" });
                s.Click("btnATBLImport");
                s.Answer(file);
                s.Wait(() => grid.Rows[4].Cells[1].Value.ToString() == "555", "the import");
                s.Click("btnATBLWriteTable");
                s.Idle();
                // Row 1 was cleared and is absent from the import, so four zero bytes are written
                // for it.
                Assert.Equal(new byte[4], s.Device.AddressRow(1));
                Assert.Equal(BitConverter.GetBytes(555u), s.Device.AddressRow(5));
                Assert.Equal(BitConverter.GetBytes(uint.MaxValue), s.Device.AddressRow(255));
            }
        }

        [Fact]
        public void AddressTableRefusesABadFileAndABadCell()
        {
            using (Session s = new Session())
            {
                s.Device.SetValue(2, 7, new byte[] { 1 });
                s.Connect(0);
                s.Ui(() => { s.Field<TabControl>("tabControl").SelectedTab = s.Field<TabPage>("tabAddresses"); });
                DataGridView grid = s.Field<DataGridView>("gridAddressTable");
                s.Ui(() => { grid.Rows[0].Cells[1].Value = "12"; });
                string file = Path.Combine(s.Folder, "bad.csv");
                // Each of these lines breaks a rule: rows 0 and 256 lie outside 1..255, -1 is not
                // unsigned, and a line without ';' has no value.
                foreach (string line in new[] { "0;5", "256;5", "3;-1", "3" })
                {
                    // A valid line comes first, so the asserts after the loop show that one bad
                    // line rejects the whole file.
                    File.WriteAllText(file, "4;44\n" + line + "\n");
                    s.Click("btnATBLImport");
                    s.Answer(file);
                    Assert.Equal("Некорректный формат файла таблицы адресов", s.Message());
                    // The next click must not land while the modal box is still open.
                    s.Wait(() => !Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm"), "the message box to close");
                }
                // Row 1 keeps its typed 12 and row 4 stays empty, so not even the valid "4;44" was
                // applied.
                Assert.Equal("12", s.Ui(() => grid.Rows[0].Cells[1].Value));
                Assert.Equal("", s.Ui(() => grid.Rows[3].Cells[1].Value));

                // BeginInvoke returns at once; the edit raises a modal message box, and a call
                // that waited for the edit would not get past that box.
                s.Form.BeginInvoke(new Action(() => { grid.Rows[1].Cells[1].Value = "abc"; }));
                Assert.Equal("Строка '2' заполнено неверно", s.Message());
                // The cell turns pink once the message box has closed.
                s.Wait(() => grid.Rows[1].Cells[1].Style.BackColor == System.Drawing.Color.Pink, "the cell marked pink", 5000);
            }
        }

        [Fact]
        public void ComPortSessionFillsEveryTab()
        {
            using (Session s = new Session())
            using (ComDevice com = new ComDevice(Path.Combine(s.Folder, "com-sd")))
            {
                Device device = com.Device;
                // Replies that reach the tool with nothing queued: a late one, and one whose error code
                // has no text (it ends the session and leaves its abort behind). Neither stops the
                // next session.
                s.Receive(0x82, 1, 1, 1, 4, (byte)'5', (byte)'.', (byte)'9', (byte)'9');
                s.Receive(0x8C, 1, 1, 1, 0);
                ComSession(s, com.Tty);
                s.Click("toolStripConnect");
                s.Wait(() => s.Field<TextBox>("txtDeviceVersion").Text == "6.00", "the data tab to fill over COM", 60000);
                s.Idle();
                Assert.Equal("DL-STANDIN", s.Text("txtDeviceModel"));
                Assert.Equal("115000", s.Text("numUpDownHighFreq"));
                Assert.Equal("internet", s.Ui(() => s.Field<System.Data.DataTable>("gsm_table").Rows[(int)GSMTableRows.APN_NAME]["GSMValue"]));
                Assert.Equal("9600", s.Ui(() => s.Field<System.Data.DataTable>("rs485_table").Rows[(int)RS485TableRows.COM_SPEED]["RS485Value"]));
                Assert.Equal("192.168.0.10", s.Ui(() => s.Field<System.Data.DataTable>("ethernet_table").Rows[(int)EthernetTableRows.ETH_CUR_IP]["EthernetValue"]));
                Assert.Equal("1.50", s.Text("txtRFVersion"));
                // Only the date is compared, since the time moves on between the read and this
                // check.
                Assert.StartsWith(device.Clock.ToString("dd.MM.yyyy"), s.Text("txtDeviceTime"));
            }
        }

        [Fact]
        public void ComPortThatCannotOpenIsReported()
        {
            using (Session s = new Session())
            {
                ComSession(s, "/tmp/no-such-tty");
                s.Click("toolStripConnect");
                // This text is the platform's error for a missing path, so the assertion depends
                // on that message.
                Assert.Equal("No such file or directory", s.Message());
            }
        }

        private static void ComSession(Session s, string tty)
        {
            s.TcpSession(1);
            s.Ui(() =>
            {
                s.Field<ComboBox>("cboConnectionType").SelectedIndex = 0;
                // The port is set as text, not picked from the list, so any path can be given,
                // including the pseudo terminal link or a missing one.
                s.Field<ComboBox>("cboCOMPort").Text = tty;
            });
        }

        /// <summary>A stand-in with no identification frame, reached through a pseudo terminal that socat
        /// bridges to its TCP port; socat is killed and the stand-in stopped on dispose.</summary>
        private sealed class ComDevice : IDisposable
        {
            public readonly Device Device;
            /// <summary>
            /// A new GUID for each instance keeps tests that run side by side from sharing one link
            /// path.
            /// </summary>
            public readonly string Tty = Path.Combine(Path.GetTempPath(), "dltest-tty-" + Guid.NewGuid().ToString("N"));
            private readonly Process socat;

            public ComDevice(string sdFolder)
            {
                Device = new Device(sdFolder);
                // Port 0 lets the system pick a free port; the bound port that comes back is the
                // one socat connects to.
                int port = Device.Listen(0, false);
                // raw and echo=0 stop the terminal from changing or echoing the binary frames.
                socat = Process.Start(new ProcessStartInfo("socat", $"PTY,link={Tty},raw,echo=0 TCP:127.0.0.1:{port}") { UseShellExecute = false });
                // socat creates the link some time after it starts; this waits up to 5 s (100 × 50
                // ms), and if the link never appears the test fails when it opens the port.
                for (int i = 0; i < 100 && !File.Exists(Tty); i++) Thread.Sleep(50);
            }

            public void Dispose()
            {
                // Checked first, because Kill can throw once the process has exited.
                if (!socat.HasExited) socat.Kill();
                socat.WaitForExit();
                Device.Stop();
            }
        }
    }
}
