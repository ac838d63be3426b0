using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DalteLin.Tests
{
    /// <summary>
    /// The Files tab: local drives, and the device's SD card (the stand-in's sd folder, drive M:).
    /// </summary>
    public class FileManagerJobTests
    {
        /// <summary>
        /// Free space is expected as Capacity minus the bytes Fill writes: 268,435,456 - (5 + 6) =
        /// 268,435,445.
        /// </summary>
        private const long Capacity = 256L * 1024 * 1024;

        /// <summary>Two folders (one with a nested folder) and two files (one nested) on the card.</summary>
        private static string Fill(Session s)
        {
            string sd = s.Device.SdFolder;
            Directory.CreateDirectory(Path.Combine(sd, "Docs", "Sub"));
            Directory.CreateDirectory(Path.Combine(sd, "Logs"));
            File.WriteAllText(Path.Combine(sd, "readme.txt"), "hello");
            File.WriteAllText(Path.Combine(sd, "Docs", "notes.txt"), "nested");
            return sd;
        }

        /// <summary>The Files tab, as a user opens it (the list's selection lives in its window).</summary>
        private static void FilesTab(Session s)
        {
            // The tab is chosen through its parent TabControl, so the tab's own selection handlers
            // run as they would for a user's click.
            s.Ui(() => { TabPage page = s.Field<TabPage>("tabFiles"); ((TabControl)page.Parent).SelectedTab = page; });
        }

        private static ListView List(Session s) { return s.Field<ListView>("ListViewFilesFolders"); }

        // Listed and At read the controls directly: for conditions of s.Wait, which run on the UI thread.
        private static string[] Listed(Session s) { return List(s).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray(); }

        private static string At(Session s) { return s.Field<ComboBox>("cboFolderPath").Text; }

        /// <summary>
        /// Names moves Listed onto the UI thread for the test thread's asserts; Listed and At
        /// assume they already run there.
        /// </summary>
        private static string[] Names(Session s) { return s.Ui(() => Listed(s)); }

        /// <summary>
        /// Single throws when no item or more than one item has the name, so a duplicate in the
        /// list fails the test here.
        /// </summary>
        private static ListViewItem Item(Session s, string name) { return List(s).Items.Cast<ListViewItem>().Single(i => i.Text == name); }

        private static void Select(Session s, string name)
        {
            // The selection is cleared first so that exactly one item is selected.
            s.Ui(() => { List(s).SelectedItems.Clear(); Item(s, name).Selected = true; });
        }

        /// <summary>Raises one of the list's own events (item activation, a key, a drop) as the control does.</summary>
        private static void Raise(Session s, string method, EventArgs e)
        {
            // BeginInvoke rather than Invoke: a message box the handler opens would otherwise
            // block the test thread before s.Message could read it. The On* methods are protected,
            // so they are called through reflection.
            s.Form.BeginInvoke(new Action(() => typeof(ListView).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(List(s), new object[] { e })));
        }

        private static void Open(Session s, string name)
        {
            Select(s, name);
            Raise(s, "OnItemActivate", EventArgs.Empty);
        }

        /// <summary>Local files dropped onto the list.</summary>
        private static void Drop(Session s, params string[] files)
        {
            // The list only sees a FileDrop with Copy allowed and chosen, as a drag from a file
            // manager gives.
            Raise(s, "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        private static T Dialog<T>(Session s) where T : Form
        {
            T form = null;
            // Only a visible form counts, so a hidden form of the same type left from earlier is
            // skipped.
            s.Wait(() => (form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null, typeof(T).Name);
            return form;
        }

        /// <summary>
        /// The search covers nested containers; Single fails on a missing or repeated name.
        /// </summary>
        private static T Ctl<T>(Form form, string name) where T : Control { return (T)form.Controls.Find(name, true).Single(); }

        private static void ConnectSd(Session s, int accessLevel)
        {
            FilesTab(s);
            s.TcpSession(accessLevel);
            s.Click("toolStripBtnSDConnect");
            // Both are needed: "M:" appears before the card's items arrive.
            s.Wait(() => At(s) == "M:" && Listed(s).Length > 0, "the SD card listing");
            s.Idle();
        }

        private static void WaitListed(Session s, string name, bool listed = true)
        {
            // With listed false this waits for the name to be gone.
            s.Wait(() => Listed(s).Contains(name) == listed, (listed ? "" : "no ") + name + " in the list");
            s.Idle();
        }

        [Fact]
        public void LocalDrivesListFoldersAndFilesOpenFoldersAndGoBack()
        {
            using (Session s = new Session())
            {
                FilesTab(s);
                string local = Path.Combine(s.Folder, "local");
                Directory.CreateDirectory(Path.Combine(local, "inner"));
                File.WriteAllText(Path.Combine(local, "a.txt"), "a");
                Assert.Contains(Path.GetPathRoot(local), s.Ui(() => s.Field<ComboBox>("cboFolderPath").Items.Cast<object>().Select(o => o.ToString()).ToArray()));

                // From the drive's root down to the folder, as a user opens them one by one.
                string path = Path.GetPathRoot(local);
                // The root is stripped and the rest opened one segment at a time, so path rebuilt
                // by Path.Combine must equal the combo's text at each step.
                foreach (string name in local.Substring(path.Length).Split(Path.DirectorySeparatorChar))
                {
                    Open(s, name);
                    path = Path.Combine(path, name);
                    s.Wait(() => At(s) == path, "folder " + path);
                }
                // Folders come before files: "inner" is listed ahead of "a.txt".
                Assert.Equal(new[] { "inner", "a.txt" }, Names(s));
                // Image 0 marks a folder and image 1 a file.
                Assert.Equal(new[] { 0, 1 }, s.Ui(() => List(s).Items.Cast<ListViewItem>().Select(i => i.ImageIndex).ToArray()));

                Open(s, "inner");
                s.Wait(() => At(s) == Path.Combine(local, "inner"), "the inner folder");
                s.Click("btnFolderUp");
                s.Wait(() => At(s) == local && Listed(s).Contains("a.txt"), "the up button");
                Open(s, "inner");
                s.Wait(() => At(s) == Path.Combine(local, "inner"), "the inner folder");
                // Backspace goes up a folder like btnFolderUp.
                Raise(s, "OnKeyDown", new KeyEventArgs(Keys.Back));
                s.Wait(() => At(s) == local && Listed(s).Contains("a.txt"), "Backspace");

                // A file is handed to the system (Process.Start); Mono here runs it as a program, and the
                // refusal reaches the user as the code's message box.
                Open(s, "a.txt");
                Assert.Equal("Access denied", s.Message());
                // The refused file leaves the current folder unchanged.
                Assert.Equal(local, s.Text("cboFolderPath"));
            }
        }

        [Fact]
        public void SdCardConnectsRefreshesAndDisconnects()
        {
            using (Session s = new Session())
            {
                string sd = Fill(s);
                ConnectSd(s, 1);
                // The card's listing shows folders first, and Docs/Sub is not shown at the root.
                Assert.Equal(new[] { "Docs", "Logs", "readme.txt" }, Names(s));
                Assert.Equal(new[] { 0, 0, 1 }, s.Ui(() => List(s).Items.Cast<ListViewItem>().Select(i => i.ImageIndex).ToArray()));
                Assert.Equal("Свободно: " + (Capacity - 11).ToString("N0") + " байт", s.Text("lblFreeDiskSpace"));

                // The watcher asks for the listing every 5 s: one whose counts stayed is not painted again
                // (the selection stays), one whose counts changed is shown.
                Select(s, "Logs");
                File.Move(Path.Combine(sd, "readme.txt"), Path.Combine(sd, "renamed.txt"));
                // Longer than the 5 s period, so at least one watch has run.
                Thread.Sleep(6000);
                // The selection surviving shows the list was not painted again.
                Assert.Equal(new[] { "Logs" }, s.Ui(() => List(s).SelectedItems.Cast<ListViewItem>().Select(i => i.Text).ToArray()));
                // The rename keeps the counts, so the old name is still shown.
                Assert.Contains("readme.txt", Names(s));
                s.Wait(() => s.Field<ToolStripButton>("toolStripBtnDeleteFolder").Enabled && s.Field<ToolStripButton>("toolStripBtnRefreshList").Enabled, "the folder's toolbar after a quiet watch", 2000);
                File.WriteAllText(Path.Combine(sd, "added.csv"), "1,2");
                // A new file changes the counts, so the watcher repaints.
                WaitListed(s, "added.csv");
                // renamed.txt precedes added.csv, so files are not expected in alphabetical order.
                Assert.Equal(new[] { "Docs", "Logs", "renamed.txt", "added.csv" }, Names(s));

                // Обновить shows what the watcher leaves alone.
                File.Move(Path.Combine(sd, "added.csv"), Path.Combine(sd, "other.csv"));
                s.Click("toolStripBtnRefreshList");
                WaitListed(s, "other.csv");

                s.Click("toolStripBtnDisconnect");
                s.Wait(() => At(s) == Path.GetPathRoot(sd), "the local drive");
                // Disconnecting removes the card's drive from the path list.
                Assert.DoesNotContain("M:", s.Ui(() => s.Field<ComboBox>("cboFolderPath").Items.Cast<object>().Select(o => o.ToString()).ToArray()));
                Assert.DoesNotContain("readme.txt", Names(s));
            }
        }

        [Fact]
        public void SdCardFoldersAreCreatedGivenAttributesAndDeleted()
        {
            // Level 2 is the level that enables the write and change buttons; level 0 leaves only
            // read and refresh.
            using (Session s = new Session(developer: true))
            {
                string sd = Fill(s);
                ConnectSd(s, 2);

                // Item properties that name a day the month lacks (31 April 2024) list the item on the
                // month's first day.
                byte[] item = { 1, (byte)Interface.FExt.TXT, 0, 0, 0, 0, 0x20, 5, 0, 0, 0, 0, 0, 0, 0, 10, 0, 0, 31, 4, 0xE8, 0x07 };
                // The byte after 1 is item.Length + 10: 22 item bytes plus the 10 ASCII bytes of
                // "readme.txt", so 32.
                s.Receive(new byte[] { 0x82, 0x14, 49, 1, (byte)(item.Length + 10), 0 }.Concat(item).Concat(System.Text.Encoding.ASCII.GetBytes("readme.txt")).ToArray());
                s.Wait(() => Item(s, "readme.txt").SubItems[1].Text == new DateTime(2024, 4, 1, 10, 0, 0).ToString(), "the item's date");

                s.Click("toolStripBtnCreateFolder");
                CreateFolder create = Dialog<CreateFolder>(s);
                s.Ui(() =>
                {
                    // OK stays disabled while the name is empty.
                    Assert.False(Ctl<Button>(create, "btnOK").Enabled);
                    // Digits, Latin letters and a dot are typed; a backslash, an underscore or a comma is not.
                    MethodInfo press = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
                    // Handled is true for a refused character, so a, 1 and the dot give false and
                    // the other three true.
                    Assert.Equal(new[] { false, false, false, true, true, true }, "a1.\\_,".Select(c =>
                    {
                        KeyPressEventArgs key = new KeyPressEventArgs(c);
                        press.Invoke(Ctl<TextBox>(create, "txtFolderName"), new object[] { key });
                        return key.Handled;
                    }).ToArray());
                    Ctl<TextBox>(create, "txtFolderName").Text = "New";
                    Ctl<Button>(create, "btnOK").PerformClick();
                });
                WaitListed(s, "New");
                Assert.True(Directory.Exists(Path.Combine(sd, "New")));

                Select(s, "Logs");
                s.Click("toolStripBtnChangeAttrFolder");
                FilesProperties props = Dialog<FilesProperties>(s);
                s.Ui(() =>
                {
                    Assert.Equal("Logs", Ctl<TextBox>(props, "txtName").Text);
                    Ctl<CheckBox>(props, "chkReadOnly").Checked = true;
                    Ctl<Button>(props, "btnOK").PerformClick();
                });
                // Column 4 holds the attributes text.
                s.Wait(() => Item(s, "Logs").SubItems[4].Text == "-ro-dir", "Logs read-only");

                Select(s, "New");
                s.Click("toolStripBtnDeleteFolder");
                // This is the confirmation shown before the folder is removed.
                Assert.Equal("Папка New будет удалена. Продолжить?", s.Message());
                WaitListed(s, "New", false);
                Assert.False(Directory.Exists(Path.Combine(sd, "New")));
            }
        }

        [Fact]
        public void SdCardFilesAreWrittenReadBackGivenAttributesDeletedAndDropped()
        {
            using (Session s = new Session(developer: true))
            {
                string sd = Fill(s);
                byte[] content = new byte[1234];
                new Random(7).NextBytes(content);
                string local = Path.Combine(s.Folder, "up.bin");
                File.WriteAllBytes(local, content);
                ConnectSd(s, 2);
                Open(s, "Docs");
                // The card path uses a backslash even where the local separator differs.
                s.Wait(() => At(s) == @"M:\Docs" && Listed(s).Contains("notes.txt"), "the Docs folder");
                s.Idle();

                // Written in sectors of the device's size (the last one shorter), the CRC-32 checked by the device.
                s.Click("toolStripBtnWriteFile");
                s.Answer(local);
                WaitListed(s, "up.bin");
                Assert.Equal(content, File.ReadAllBytes(Path.Combine(sd, "Docs", "up.bin")));

                string back = Path.Combine(s.Folder, "back.bin");
                Select(s, "up.bin");
                s.Click("toolStripBtnReadFile");
                s.Answer(back);
                // The length check waits until the whole file is on disk before its bytes are
                // compared.
                s.Wait(() => File.Exists(back) && new FileInfo(back).Length == content.Length, "the file read back");
                Assert.Equal(content, File.ReadAllBytes(back));
                s.Idle();

                Select(s, "notes.txt");
                s.Click("toolStripBtnChangeAttrFile");
                FilesProperties props = Dialog<FilesProperties>(s);
                s.Ui(() =>
                {
                    Assert.True(Ctl<CheckBox>(props, "chkArchive").Checked);
                    Ctl<CheckBox>(props, "chkReadOnly").Checked = true;
                    Ctl<Button>(props, "btnOK").PerformClick();
                });
                // The read-only flag is added to the archive flag that was already set.
                s.Wait(() => Item(s, "notes.txt").SubItems[4].Text == "-ro-ar", "notes.txt read-only");
                s.Idle();

                Select(s, "up.bin");
                s.Click("toolStripBtnDeleteFile");
                Assert.Equal("Файл up.bin будет удален. Продолжить?", s.Message());
                WaitListed(s, "up.bin", false);
                Assert.False(File.Exists(Path.Combine(sd, "Docs", "up.bin")));

                // A local file dropped onto the card's list is written as by the button.
                Drop(s, local);
                WaitListed(s, "up.bin");
                Assert.Equal(content, File.ReadAllBytes(Path.Combine(sd, "Docs", "up.bin")));
            }
        }

        [Fact]
        public void DeviceErrorsReachTheUserAsTheCodesMessages()
        {
            using (Session s = new Session())
            {
                string sd = Fill(s);
                ConnectSd(s, 1);

                Select(s, "Docs");
                s.Click("toolStripBtnDeleteFolder");
                // The first message is the delete confirmation; the device's refusal follows it.
                s.Message();
                Assert.Equal("Выполнение прекращено: Папка не пустая", s.Message());
                Assert.True(Directory.Exists(Path.Combine(sd, "Docs")));

                // Renamed on the card behind the list's back: the counts stay, so the watcher leaves the list.
                File.Move(Path.Combine(sd, "readme.txt"), Path.Combine(sd, "other.txt"));
                // The list still shows readme.txt, so the device is asked about a name it no
                // longer has.
                Select(s, "readme.txt");
                s.Click("toolStripBtnDeleteFile");
                // Again the confirmation comes first, then the device's error.
                s.Message();
                Assert.Equal("Выполнение прекращено: Папка(файл) не существует", s.Message());
            }
        }

        [Fact]
        public void DropTakesOneFileWithALatinNameAndNoFolder()
        {
            using (Session s = new Session())
            {
                string sd = Fill(s);
                string a = Path.Combine(s.Folder, "a.txt"), russian = Path.Combine(s.Folder, "файл.txt");
                File.WriteAllText(a, "a");
                File.WriteAllText(russian, "b");
                ConnectSd(s, 1);

                // Two files at once are refused before either name is looked at.
                Drop(s, a, russian);
                Assert.Equal("В этой версии конфигуратора можно копировать в устройство только по одному файлу", s.Message());
                Drop(s, russian);
                Assert.Equal("Имя загружаемого файла не должно содержать русских букв", s.Message());
                Drop(s, s.Folder);
                Assert.Equal("Для создания папки выберите кнопку 'Создать папку'", s.Message());
                s.Idle();
                // Ordinal sort makes the comparison independent of culture; none of the refused
                // drops reached the card.
                Assert.Equal(new[] { "Docs", "Logs", "readme.txt" }, Directory.GetFileSystemEntries(sd).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray());
            }
        }

        [Fact]
        public void UserLevelMayOnlyReadAndRefreshTheCard()
        {
            using (Session s = new Session())
            {
                Fill(s);
                ConnectSd(s, 0);
                string[] buttons = { "toolStripBtnCreateFolder", "toolStripBtnDeleteFolder", "toolStripBtnChangeAttrFolder", "toolStripBtnRefreshList",
                    "toolStripBtnWriteFile", "toolStripBtnReadFile", "toolStripBtnDeleteFile", "toolStripBtnChangeAttrFile" };
                Func<string[]> enabled = () => s.Ui(() => buttons.Where(b => s.Field<ToolStripItem>(b).Enabled).ToArray());
                Select(s, "Docs");
                // A folder selected at level 0 leaves only Обновить enabled.
                Assert.Equal(new[] { "toolStripBtnRefreshList" }, enabled());
                Select(s, "readme.txt");
                // A selected file adds only reading it.
                Assert.Equal(new[] { "toolStripBtnRefreshList", "toolStripBtnReadFile" }, enabled());
            }
        }
    }
}
