using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DalteLin.Tests
{
    public class FormTests
    {
        // WinForms wants an STA thread; the form is built and disposed on one made here.
        private static void RunSta(Action action)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) throw new Exception("Form thread failed", error);
        }

        [Fact]
        public void MainFormHasItsTabPages()
        {
            string[] pages = null;
            Session.ResetStatics();
            RunSta(() =>
            {
                using (frmMain form = new frmMain(new string[0]))
                {
                    TabControl tabs = (TabControl)form.Controls.Find("tabControl", true).Single();
                    pages = tabs.TabPages.Cast<TabPage>().Select(p => p.Name).ToArray();
                }
            });
            // InitializeComponent adds all eleven pages; the constructor's set_device_config(init_cfg)
            // with no module bits set keeps only the first three until a device reports its configuration.
            Assert.Equal(new[] { "tabData", "tabFiles", "tabRTC" }, pages);
        }
    }
}
