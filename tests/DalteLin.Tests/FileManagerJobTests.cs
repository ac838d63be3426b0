using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DalteLin.Tests
{
    /// <summary>
    /// The Files tab: local drives, and the device's SD card (the stand-in's sd folder, drive M:).
    /// </summary>
    public class FileManagerJobTests
    {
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
            s.Ui(() => { TabPage page = s.Field<TabPage>("tabFiles"); ((TabControl)page.Parent).SelectedTab = page; });
        }

        private static ListView List(Session s) { return s.Field<ListView>("ListViewFilesFolders"); }

        private static string[] Names(Session s) { return s.Ui(() => List(s).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()); }

        private static ListViewItem Item(Session s, string name) { return List(s).Items.Cast<ListViewItem>().Single(i => i.Text == name); }

        private static void Select(Session s, string name)
        {
            s.Ui(() => { List(s).SelectedItems.Clear(); Item(s, name).Selected = true; });
        }

        /// <summary>Raises one of the list's own events (item activation, a key, a drop) as the control does.</summary>
        private static void Raise(Session s, string method, EventArgs e)
        {
            s.Form.BeginInvoke(new Action(() => typeof(ListView).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(List(s), new object[] { e })));
        }

        private static void Open(Session s, string name)
        {
            Select(s, name);
            Raise(s, "OnItemActivate", EventArgs.Empty);
        }

        private static T Dialog<T>(Session s) where T : Form
        {
            T form = null;
            s.Wait(() => (form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null, typeof(T).Name);
            return form;
        }

        private static T Ctl<T>(Form form, string name) where T : Control { return (T)form.Controls.Find(name, true).Single(); }

        /// <summary>Presses the first button (OK / Yes) of the next message box and returns its text.</summary>
        private static string Confirm(Session s)
        {
            Form box = null;
            s.Wait(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")) != null, "a message box");
            return s.Ui(() =>
            {
                string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                ((Button)box.Controls.Cast<Control>().OfType<Button>().OrderBy(b => b.Left).First()).PerformClick();
                return text;
            });
        }

        private static void ConnectSd(Session s, int accessLevel)
        {
            FilesTab(s);
            s.TcpSession(accessLevel);
            s.Click("toolStripBtnSDConnect");
            s.Wait(() => s.Field<ComboBox>("cboFolderPath").Text == "M:" && List(s).Items.Count > 0, "the SD card listing");
            s.Idle();
        }

        private static void WaitListed(Session s, string name, bool listed = true)
        {
            s.Wait(() => List(s).Items.Cast<ListViewItem>().Any(i => i.Text == name) == listed, (listed ? "" : "no ") + name + " in the list");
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
                foreach (string name in local.Substring(path.Length).Split(Path.DirectorySeparatorChar))
                {
                    Open(s, name);
                    path = Path.Combine(path, name);
                    s.Wait(() => s.Text("cboFolderPath") == path, "folder " + path);
                }
                Assert.Equal(new[] { "inner", "a.txt" }, Names(s));
                Assert.Equal(new[] { 0, 1 }, s.Ui(() => List(s).Items.Cast<ListViewItem>().Select(i => i.ImageIndex).ToArray()));

                Open(s, "inner");
                s.Wait(() => s.Text("cboFolderPath") == Path.Combine(local, "inner"), "the inner folder");
                s.Click("btnFolderUp");
                s.Wait(() => s.Text("cboFolderPath") == local && Names(s).Contains("a.txt"), "the up button");
                Open(s, "inner");
                s.Wait(() => s.Text("cboFolderPath") == Path.Combine(local, "inner"), "the inner folder");
                Raise(s, "OnKeyDown", new KeyEventArgs(Keys.Back));
                s.Wait(() => s.Text("cboFolderPath") == local && Names(s).Contains("a.txt"), "Backspace");

                // A file is handed to the system (Process.Start); Mono here runs it as a program, and the
                // refusal reaches the user as the code's message box.
                Open(s, "a.txt");
                Assert.Equal("Access denied", s.Message());
                Assert.Equal(local, s.Text("cboFolderPath"));
            }
        }
    }
}
