using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DalteLin.Controller;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DalteLin.Tests
{
    /// <summary>
    /// The program as a user runs it: frmMain on its own UI thread with a message loop, and the stand-in
    /// controller listening on 127.0.0.1. Controls are reached by their field names and clicked as a user
    /// clicks them; message boxes are read and closed.
    /// </summary>
    sealed class Session : IDisposable
    {
        public readonly Device Device;
        public readonly int Port;
        public readonly string Folder;
        public frmMain Form;
        private readonly Thread ui;

        public Session(bool developer = false)
        {
            ResetStatics();
            Environment.SetEnvironmentVariable("MONO_IOMAP", "all");
            Folder = Path.Combine(Path.GetTempPath(), "dltest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Device = new Device(Path.Combine(Folder, "sd"));
            Port = Device.Listen(0, true);
            ManualResetEvent shown = new ManualResetEvent(false);
            Exception failed = null;
            ui = new Thread(() =>
            {
                try
                {
                    Form = new frmMain(developer ? new[] { "/developer" } : new string[0]);
                    Form.Shown += (s, e) => shown.Set();
                    Application.Run(Form);
                }
                catch (Exception e) { failed = e; shown.Set(); }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            if (!shown.WaitOne(30000)) throw new TimeoutException("the main form did not show");
            if (failed != null) throw new Exception("the main form failed", failed);
        }

        /// <summary>
        /// The object tables and the session state of Interface are static: a form made before this one
        /// left its handlers on the objects and may have left a session open. The form's mode is put back
        /// to the value a new process starts with.
        /// </summary>
        public static void ResetStatics()
        {
            BindingFlags any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static;
            typeof(frmMain).GetField("g_Mode", any).SetValue(null, "GSM");
            FieldInfo change = typeof(IfaceObj).GetField("Change", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (FieldInfo table in typeof(Interface).GetFields(any).Where(f => f.FieldType == typeof(IfaceObj[])))
                foreach (IfaceObj obj in (IfaceObj[])table.GetValue(null))
                    change.SetValue(obj, null);
            typeof(Interface).GetField("state", any).SetValue(null, (byte)0);
        }

        public T Ui<T>(Func<T> func)
        {
            IAsyncResult call = Form.BeginInvoke(func);
            if (!call.AsyncWaitHandle.WaitOne(30000)) throw new TimeoutException("the UI thread does not answer");
            return (T)Form.EndInvoke(call);
        }

        public void Ui(Action action) { Ui(() => { action(); return true; }); }

        /// <summary>A private field of the form (its controls and state).</summary>
        public T Field<T>(string name)
        {
            return (T)typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(Form);
        }

        public void SetField(string name, object value)
        {
            typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Form, value);
        }

        public string Text(string control) { return Ui(() => Field<Control>(control).Text); }

        public void Type(string control, string text) { Ui(() => { Field<Control>(control).Text = text; }); }

        /// <summary>Clicks a button or tool strip button without waiting for its handler, which may open a dialog.</summary>
        public void Click(string control)
        {
            Form.BeginInvoke(new Action(() =>
            {
                object c = Field<object>(control);
                if (c is ToolStripItem) { ((ToolStripItem)c).PerformClick(); return; }
                // A button on a tab page that is not in front ignores the click, as it does for a user.
                for (Control page = (Button)c; page != null; page = page.Parent)
                    if (page is TabPage) Field<TabControl>("tabControl").SelectedTab = (TabPage)page;
                ((Button)c).PerformClick();
            }));
        }

        public void Wait(Func<bool> condition, string what, int ms = 20000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!Ui(condition))
            {
                if (watch.ElapsedMilliseconds > ms) throw new TimeoutException("waited for " + what);
                Thread.Sleep(50);
            }
        }

        /// <summary>The interface queue is empty and no message box is open.</summary>
        public void Idle()
        {
            Thread.Sleep(200);
            Wait(() => Field<Interface>("device_interface").GetQueueCount() == 0, "the queue to empty", 60000);
        }

        /// <summary>Waits for a message box, returns its text and answers it as a user does (OK unless told).</summary>
        public string Message(DialogResult answer = DialogResult.OK, int ms = 20000)
        {
            Form box = null;
            Wait(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")) != null, "a message box", ms);
            return Ui(() =>
            {
                string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.DialogResult = answer;
                return text;
            });
        }

        /// <summary>Waits for a file dialog, types path into its file name box and presses Open or Save.</summary>
        public void Answer(string path)
        {
            BindingFlags own = BindingFlags.NonPublic | BindingFlags.Instance;
            Form box = null;
            Wait(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible)) != null, "a file dialog");
            Ui(() =>
            {
                FileDialog dialog = (FileDialog)box.GetType().GetField("owner", own).GetValue(box);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", own).GetValue(dialog)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", own).GetValue(dialog)).PerformClick();
            });
        }

        public bool MessageOpen()
        {
            return Ui(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm"));
        }

        /// <summary>
        /// Hands the interface a reply frame (address FFFFFFFF) as either transport does when the
        /// device's bytes arrive, on this thread as on a receive thread.
        /// </summary>
        public void Receive(params byte[] body)
        {
            typeof(Interface).GetMethod("received_data_handler", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Field<Interface>("device_interface"), new object[] { new List<byte>(Device.MakeFrame(0xFFFFFFFF, body)), false });
        }

        /// <summary>Fills the session box for a TCP connection to the stand-in.</summary>
        public void TcpSession(int accessLevel = 0)
        {
            Ui(() =>
            {
                Field<ComboBox>("cboConnectionType").SelectedIndex = 1;
                Field<ComboBox>("cboServerIP").Text = "127.0.0.1";
                Field<ComboBox>("cboServerPort").Text = Port.ToString();
                Field<TextBox>("txtConnectionTimeout").Text = "1";
                Field<ComboBox>("cboDeviceSerialNumber").Text = "000004294967295";
                Field<ComboBox>("cboAccessLevel").SelectedIndex = accessLevel;
                Field<MaskedTextBox>("txtPassword").Text = "255.255.255.255.255.255";
            });
        }

        /// <summary>Connects over TCP (toolbar Подключить) and waits until every tab is filled.</summary>
        public void Connect(int accessLevel = 0)
        {
            TcpSession(accessLevel);
            Click("toolStripConnect");
            Wait(() => Field<TextBox>("txtDeviceVersion").Text == "6.00", "the data tab to fill", 60000);
            Done();
        }

        /// <summary>Waits until the device shows what a click sent it, then for the session to close.</summary>
        public void Done(Func<bool> device = null, string what = "the device")
        {
            if (device != null)
            {
                Stopwatch watch = Stopwatch.StartNew();
                while (!device())
                {
                    if (watch.ElapsedMilliseconds > 20000) throw new TimeoutException("waited for " + what);
                    Thread.Sleep(50);
                }
            }
            Idle();
            Wait(() => Field<ToolStripButton>("toolStripConnect").Enabled, "the session to close");
        }

        public void Dispose()
        {
            // The session is closed first and the interface's events are let go, so nothing of this
            // form's interface reaches the form once it is gone.
            try
            {
                Interface device = Field<Interface>("device_interface");
                Ui(() => device.interface_disconnect("", false));
                Thread.Sleep(1500);
                foreach (object owner in new object[] { device, device.interface_logger })
                    foreach (FieldInfo e in owner.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
                        e.SetValue(owner, null);
            }
            catch (Exception) { }
            // A message box that a timer of this form's interface opened is answered too.
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                try { box.Invoke(new Action(() => box.DialogResult = DialogResult.OK)); } catch (Exception) { }
            try { Form.BeginInvoke(new Action(() => { Form.Dispose(); Application.ExitThread(); })); } catch (Exception) { }
            ui.Join(5000);
            Device.Stop();
            try { Directory.Delete(Folder, true); } catch (Exception) { }
        }
    }
}
