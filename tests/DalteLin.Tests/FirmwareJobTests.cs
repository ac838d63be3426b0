using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace DalteLin.Tests
{
    /// <summary>
    /// The Download tab: firmware update of one device and of a list of devices against the stand-in.
    /// </summary>
    public class FirmwareJobTests
    {
        static byte[] Random(int length, int seed)
        {
            byte[] bytes = new byte[length];
            new Random(seed).NextBytes(bytes);
            return bytes;
        }

        /// <summary>Writes fw.bin and fw_prop.bin and picks them with "...".</summary>
        static void PickFiles(Session s, byte[] image, byte[] info)
        {
            string path = Path.Combine(s.Folder, "fw.bin");
            File.WriteAllBytes(path, image);
            File.WriteAllBytes(Path.Combine(s.Folder, "fw_prop.bin"), info);
            s.Ui(() => s.Field<TabControl>("tabControl").SelectedTab = s.Field<TabPage>("tabDownload"));
            s.Click("btnOpenBinaryFile");
            s.Answer(path);
            s.Wait(() => s.Field<Button>("btnFWUpdate").Enabled, "the update button to enable");
        }

        [Fact]
        public void UpdateSendsInfoFileAndImageToTheDevice()
        {
            using (Session s = new Session(true))
            {
                byte[] image = Random(3000, 1), info = Random(100, 2);
                s.Connect(2);
                PickFiles(s, image, info);
                Assert.Equal("3000  байт", s.Text("lblSizeBinaryFileValue"));
                Assert.Equal("100  байт", s.Text("lblSizeInfoFileValue"));
                Assert.Equal("0x" + Controller.Device.Crc32(image).ToString("x8"), s.Text("lblCRC32BinaryFileValue"));
                Assert.Equal("0x" + Controller.Device.Crc32(info).ToString("x8"), s.Text("lblCRC32InfoFileValue"));
                s.Ui(() => s.Field<DomainUpDown>("udnDataBlockSize").SelectedIndex = 12);   // 100
                s.Click("btnFWUpdate");
                s.Message();
                s.Wait(() => s.Field<RichTextBox>("rtfLog").Text.Contains("Обновление прошивки успешно завершено"), "the success message", 60000);
                s.Idle();
                Assert.Equal(image, s.Device.FirmwareImage);
                Assert.Equal(info, s.Device.InfoFile);
                Assert.Equal(1, s.Device.Restarts);
            }
        }
    }
}
