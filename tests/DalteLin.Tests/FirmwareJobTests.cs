using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DalteLin.Tests
{
    /// <summary>
    /// The Download tab: firmware update of one device and of a list of devices against the stand-in.
    /// </summary>
    public class FirmwareJobTests
    {
        /// <summary>
        /// Mono's file dialog falls back to the desktop folder when its last folder (kept in
        /// ~/.mono/mwf_config) is gone, and refuses every name while that folder is missing.
        /// </summary>
        static FirmwareJobTests()
        {
            // Without this folder every name typed into Mono's dialog is refused and the tests
            // hang on it.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
        }

        static byte[] Random(int length, int seed)
        {
            byte[] bytes = new byte[length];
            new Random(seed).NextBytes(bytes);
            return bytes;
        }

        /// <summary>Writes fw.bin and fw_prop.bin and picks them with "...", the image held open for reading if told.</summary>
        static void PickFiles(Session s, byte[] image, byte[] info, bool imageHeldOpen = false)
        {
            string path = Path.Combine(s.Folder, "fw.bin");
            File.WriteAllBytes(path, image);
            File.WriteAllBytes(Path.Combine(s.Folder, "fw_prop.bin"), info);
            // A null resource is allowed in using; nothing is disposed then.
            using (imageHeldOpen ? File.OpenRead(path) : null)
            {
                s.Ui(() => s.Field<TabControl>("tabControl").SelectedTab = s.Field<TabPage>("tabDownload"));
                s.Click("btnOpenBinaryFile");
                s.Answer(path);
                s.Wait(() => s.Field<Button>("btnFWUpdate").Enabled, "the update button to enable");
            }
        }

        [Fact]
        public void UpdateSendsInfoFileAndImageToTheDevice()
        {
            using (Session s = new Session(true))
            {
                byte[] image = Random(3000, 1), info = Random(100, 2);
                s.Connect(2);
                // Another program (a viewer, a copy) reading the image does not keep it from being picked.
                PickFiles(s, image, info, true);
                // The label text has two spaces before "байт".
                Assert.Equal("3000  байт", s.Text("lblSizeBinaryFileValue"));
                Assert.Equal("100  байт", s.Text("lblSizeInfoFileValue"));
                // The CRC is shown as 8 lowercase hex digits, zero-padded.
                Assert.Equal("0x" + Controller.Device.Crc32(image).ToString("x8"), s.Text("lblCRC32BinaryFileValue"));
                Assert.Equal("0x" + Controller.Device.Crc32(info).ToString("x8"), s.Text("lblCRC32InfoFileValue"));
                s.Ui(() => s.Field<DomainUpDown>("udnDataBlockSize").SelectedIndex = 12);   // 100
                s.Click("btnFWUpdate");
                s.Message(DialogResult.Yes);
                // Sending 3000 bytes in 100-byte blocks can take long, so the timeout is 60 s.
                s.Wait(() => s.Field<RichTextBox>("rtfLog").Text.Contains("Обновление прошивки успешно завершено"), "the success message", 60000);
                s.Idle();
                Assert.Equal(image, s.Device.FirmwareImage);
                Assert.Equal(info, s.Device.InfoFile);
                // The device restarts once after the update.
                Assert.Equal(1, s.Device.Restarts);
            }
        }

        static string[] States(Session s)
        {
            return s.Field<DataTable>("update_table").Rows.Cast<DataRow>().Select(r => (string)r["colState"]).ToArray();
        }

        /// <summary>
        /// Writes a list file and loads it with Открыть список. Each file has a new name: Mono's dialog
        /// hangs when the typed name picks an entry of its own recent-file list.
        /// </summary>
        static void OpenList(Session s, params string[] lines)
        {
            // A fresh 32-digit name per list keeps the dialog from matching a recent entry.
            string path = Path.Combine(s.Folder, Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(path, lines);
            s.Click("btnOpenListUpdate");
            s.Answer(path);
        }

        static int FreePort()
        {
            // Port 0 lets the system choose a port; after Stop nothing listens there, so a
            // connection to it fails.
            System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void GroupUpdateRunsEachChosenDeviceInTurn()
        {
            using (Session s = new Session(true))
            {
                Controller.Device second = new Controller.Device(Path.Combine(s.Folder, "sd2"));
                try
                {
                    byte[] image = Random(3000, 3), info = Random(100, 4);
                    s.Connect(2);
                    PickFiles(s, image, info);
                    const string serial = ";000004294967295";
                    // Rows: the main device, a port with no listener, the main device again
                    // (unchecked below) and the second device.
                    OpenList(s, "127.0.0.1;" + s.Port + serial, "127.0.0.1;" + FreePort() + serial, "127.0.0.1;" + s.Port + serial, "127.0.0.1;" + second.Listen(0, true) + serial);
                    s.Wait(() => s.Field<DataTable>("update_table").Rows.Count == 4, "the list in the grid");
                    // Loading a list checks every row.
                    Assert.True(s.Ui(() => s.Field<CheckBox>("chkSelectAllDevices").Checked));
                    s.Ui(() => s.Field<CheckBox>("chkSelectAllDevices").Checked = false);
                    Assert.Equal(0, s.Ui(() => s.Field<DataTable>("update_table").Select("colRun = true").Length));
                    s.Ui(() => s.Field<CheckBox>("chkSelectAllDevices").Checked = true);
                    // Unchecking any single row clears the select-all box.
                    s.Ui(() => s.Field<DataGridView>("gridGroupUpdate").Rows[2].Cells["colRun"].Value = false);
                    Assert.False(s.Ui(() => s.Field<CheckBox>("chkSelectAllDevices").Checked));
                    s.Wait(() => s.Field<Button>("btnFWUpdateGroup").Enabled, "the group update button to enable");
                    s.Click("btnFWUpdateGroup");
                    s.Message(DialogResult.Yes);
                    // The device that cannot be reached is reported, counts as failed, and the group goes on.
                    Assert.Equal("Не удалось подключиться к устройству", s.Message(DialogResult.OK, 60000));
                    // Each device runs in turn, so the last row settles last; 120 s covers all of
                    // them.
                    s.Wait(() => States(s)[3] != "waiting" && States(s)[3] != "in progress...", "the last device", 120000);
                    // The unchecked row ends as "missing", not "failed".
                    Assert.Equal(new[] { "successful", "failed", "missing", "successful" }, s.Ui(() => States(s)));
                    Assert.Equal(image, s.Device.FirmwareImage);
                    Assert.Equal(info, second.InfoFile);
                    Assert.Equal(image, second.FirmwareImage);
                    // The group is over: a later session's fault is shown again.
                    s.Idle();
                    s.Wait(() => s.Field<ToolStripItem>("toolStripConnect").Enabled, "the last session to close");
                    // A port with no listener makes this connection fail.
                    s.Ui(() => s.Field<ComboBox>("cboServerPort").Text = FreePort().ToString());
                    s.Click("toolStripConnect");
                    Assert.Equal("Не удалось подключиться к устройству", s.Message());
                    // ...and the next connection is made.
                    int connections = s.Device.Connections;
                    s.Connect(2);
                    Assert.Equal(connections + 1, s.Device.Connections);
                }
                finally { second.Stop(); }
            }
        }

        [Fact]
        public void ListLoadRefusesAMalformedLine()
        {
            using (Session s = new Session(true))
            {
                s.Connect(2);
                s.Ui(() => s.Field<TabControl>("tabControl").SelectedTab = s.Field<TabPage>("tabDownload"));
                const string good = "127.0.0.1;5000;000004294967295";
                // A line with two fields is malformed; the grid keeps one row after it.
                OpenList(s, good, "127.0.0.1;5000");
                Assert.Equal("Некорректный формат файла списка для обновления прошивки", s.Message());
                Assert.Equal(1, s.Ui(() => s.Field<DataTable>("update_table").Rows.Count));
                // 300 is out of range for an address part.
                OpenList(s, "127.0.0.300;5000;000004294967295");
                Assert.Equal("Некорректный IP адрес в файле списка для обновления прошивки", s.Message());
                // 70000 is above the largest TCP port, 65535.
                OpenList(s, "127.0.0.1;70000;000004294967295");
                Assert.Equal("Некорректный IP порт в файле списка для обновления прошивки", s.Message());
                // The serial is refused without its leading zeros; the lists above use 15 digits.
                OpenList(s, "127.0.0.1;5000;4294967295");
                Assert.Equal("Некорректный серийный номер устройства в файле списка для обновления прошивки", s.Message());
                Assert.Equal(0, s.Ui(() => s.Field<DataTable>("update_table").Rows.Count));
            }
        }

        [Fact]
        public void UpdateRefusesAMissingInfoFileAndABadBlockSize()
        {
            using (Session s = new Session(true))
            {
                s.Connect(2);
                s.Ui(() => s.Field<TabControl>("tabControl").SelectedTab = s.Field<TabPage>("tabDownload"));
                string lone = Path.Combine(s.Folder, "lone.bin");
                File.WriteAllBytes(lone, Random(10, 5));
                s.Click("btnOpenBinaryFile");
                s.Answer(lone);
                // The info file's name comes from the image's: lone.bin needs lone_prop.bin, as
                // fw.bin pairs with fw_prop.bin.
                Assert.Equal("Файл lone_prop.bin не найден", s.Message());
                PickFiles(s, Random(3000, 6), Random(100, 7));
                // The typed text replaces the chosen item, so the size cannot be parsed.
                s.Ui(() => { DomainUpDown size = s.Field<DomainUpDown>("udnDataBlockSize"); size.SelectedIndex = 12; size.Text = "abc"; });
                s.Click("btnFWUpdate");
                s.Message(DialogResult.Yes);
                Assert.Equal("Неверно введено значение размера блока данных", s.Message());
                // The refused size stops the update before the info file is sent.
                Assert.Null(s.Device.InfoFile);
            }
        }

        [Fact]
        public void GroupUpdateGoesOnAfterTheUserStopsADevice()
        {
            using (Session s = new Session(true))
            {
                // This listener accepts connections but never answers, so the first device stays
                // in progress until stopped.
                System.Net.Sockets.TcpListener silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
                silent.Start();
                try
                {
                    s.Connect(2);
                    PickFiles(s, Random(3000, 8), Random(100, 9));
                    OpenList(s, "127.0.0.1;" + ((System.Net.IPEndPoint)silent.LocalEndpoint).Port + ";000004294967295", "127.0.0.1;" + s.Port + ";000004294967295");
                    s.Wait(() => s.Field<Button>("btnFWUpdateGroup").Enabled, "the group update button to enable");
                    s.Click("btnFWUpdateGroup");
                    s.Message(DialogResult.Yes);
                    s.Wait(() => States(s)[0] == "in progress...", "the silent device");
                    // Disconnecting stops only the current device; the group moves on to the next
                    // row.
                    s.Click("toolStripDisconnect");
                    s.Wait(() => States(s)[1] == "successful", "the next device", 60000);
                    Assert.Equal("failed", s.Ui(() => States(s)[0]));
                }
                finally { silent.Stop(); }
            }
        }
    }
}
