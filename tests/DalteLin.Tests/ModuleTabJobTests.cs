using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DalteLin.Tests
{
    /// <summary>
    /// Each test connects, brings one module tab forward and drives its buttons; the device's
    /// objects are checked by class and number, as in Device.Value(2, 4).
    /// </summary>
    public class ModuleTabJobTests
    {
        /// <summary>Brings a tab forward: a button on a hidden tab cannot be clicked.</summary>
        static void Tab(Session s, string page)
        {
            // WinForms controls may only be touched on the thread that made them, so every read
            // and write of a control goes through Ui.
            s.Ui(() => s.Field<TabControl>("tabControl").SelectedTab = s.Field<TabPage>(page));
        }

        /// <summary>Clicks a button and waits for its exchange; a message box it opens fails the test.</summary>
        static void Run(Session s, string button)
        {
            s.Click(button);
            s.Idle();
            // The box's text becomes the test's failure message, so a refused write reports its
            // reason.
            if (s.MessageOpen()) throw new Exception(s.Message());
        }

        /// <summary>
        /// Trailing NULs are dropped so that a device value compares with plain text.
        /// </summary>
        static string Ascii(byte[] b) { return Encoding.ASCII.GetString(b).TrimEnd('\0'); }

        /// <summary>
        /// Reads the form's DataTable behind a grid on the form thread; the value may not be a
        /// string, so callers compare or convert it.
        /// </summary>
        static object Cell(Session s, string table, int row, string col)
        {
            return s.Ui(() => s.Field<DataTable>(table).Rows[row][col]);
        }

        // Прочитать and Записать, one module tab a test: a changed value reaches the device, and a value
        // changed on the device comes back into the tab.
        [Fact]
        public void PlcTabWritesAndReadsBack()
        {
            using (Session s = new Session())
            {
                s.Connect(1);
                Tab(s, "tabPLC");
                s.Ui(() => { s.Field<ComboBox>("cboPLCModulation").SelectedIndex = 1; s.Field<CheckBox>("chkPLCRetranslateEnable").Checked = false; });
                Run(s, "btnPLCWrite");
                // Only the first byte of each PLC object is compared.
                Assert.Equal(new byte[] { 0, 1 }, new[] { s.Device.Value(2, 4)[0], s.Device.Value(2, 5)[0] });
                // The upper value (object 8) arrives before the lower one: both show as the device holds them.
                s.Device.SetValue(2, 8, BitConverter.GetBytes(60000u));
                s.Device.SetValue(2, 9, BitConverter.GetBytes(45000u));
                Run(s, "btnPLCRead");
                // The lower box shows 45000 and the upper one 60000 even though the lower value
                // was set last.
                Assert.Equal(new[] { "45000", "60000" }, new[] { s.Text("numUpDownLowFreq"), s.Text("numUpDownHighFreq") });
                // An edit of a box still keeps the lower value below the upper one.
                s.Ui(() => s.Field<NumericUpDown>("numUpDownLowFreq").Value = 70000);
                // Setting 70000 against an upper value of 60000 leaves 60000 - 1 = 59999 in the
                // lower box.
                Assert.Equal("59999", s.Text("numUpDownLowFreq"));
            }
        }

        // The stand-in holds 0 in GSM objects 16 and 17, which the write must accept, and an address in object 15.
        [Fact]
        public void GsmTabWritesAndReadsBack()
        {
            using (Session s = new Session())
            {
                s.Connect(1);
                Tab(s, "tabGSM");
                // The address in object 15 is read at connect and shows in the ADDRESS_3 row.
                Assert.Equal("192.168.1.101", Cell(s, "gsm_table", (int)GSMTableRows.ADDRESS_3, "GSMValue"));
                s.Ui(() => s.Field<DataGridView>("gridGSM").Rows[(int)GSMTableRows.APN_NAME].Cells[1].Value = "apn.new");
                Run(s, "btnGSMWrite");
                Assert.Equal("apn.new", Ascii(s.Device.Value(3, 7)));
                s.Device.SetValue(3, 5, Encoding.ASCII.GetBytes("login2"));
                Run(s, "btnGSMRead");
                Assert.Equal("login2", Cell(s, "gsm_table", (int)GSMTableRows.APN_LOGIN, "GSMValue"));
            }
        }

        [Fact]
        public void RfTabWritesAndReadsBack()
        {
            using (Session s = new Session())
            {
                s.Connect(1);
                Tab(s, "tabRF");
                s.Ui(() => s.Field<TrackBar>("trackBarRFOutputPower").Value = 2);
                Run(s, "btnRFWrite");
                Assert.Equal(2, s.Device.Value(11, 3)[0]);
                s.Device.SetValue(11, 3, new byte[] { 6 });
                Run(s, "btnRFRead");
                Assert.Equal(6, s.Ui(() => s.Field<TrackBar>("trackBarRFOutputPower").Value));
            }
        }

        [Fact]
        public void Rs485TabWritesAndReadsBack()
        {
            using (Session s = new Session())
            {
                s.Connect(1);
                Tab(s, "tabRS485");
                s.Ui(() => s.Field<DataGridView>("gridRS485").Rows[(int)RS485TableRows.COM_DEVICE_ADDRESS].Cells[1].Value = "77");
                Run(s, "btnRS485Write");
                // The device address is a four-byte value, so 77 is read back as a UInt32.
                Assert.Equal(77u, BitConverter.ToUInt32(s.Device.Value(5, 3), 0));
                s.Device.SetValue(5, 5, new byte[] { 9 });
                Run(s, "btnRS485Read");
                // ToString lets the check hold whatever type the RS-485 cell stores.
                Assert.Equal("9", Cell(s, "rs485_table", (int)RS485TableRows.COM_DELAY_TIME_RESPONSE, "RS485Value").ToString());
            }
        }

        [Fact]
        public void EthernetTabWritesAndReadsBack()
        {
            using (Session s = new Session())
            {
                s.Connect(1);
                Tab(s, "tabEthernet");
                s.Ui(() => s.Field<DataGridView>("gridEthernet").Rows[(int)EthernetTableRows.ETH_CUR_IP].Cells[1].Value = "10.0.0.5");
                Run(s, "btnEthernetWrite");
                Assert.Equal("10.0.0.5", Ascii(s.Device.Value(6, 3)));
                s.Device.SetValue(6, 5, Encoding.ASCII.GetBytes("10.0.0.1"));
                Run(s, "btnEthernetRead");
                Assert.Equal("10.0.0.1", Cell(s, "ethernet_table", (int)EthernetTableRows.ETH_CUR_GATEWAY, "EthernetValue"));
            }
        }

        /// <summary>Clicks a grid's value cell as a user does, then picks an item of the menu it opens.</summary>
        static void Pick(Session s, string grid, string menu, int row, string item)
        {
            s.Ui(() =>
            {
                DataGridView g = s.Field<DataGridView>(grid);
                g.CurrentCell = g.Rows[row].Cells[1];
                // OnCellClick is protected, so it is called by reflection to raise CellClick as a
                // mouse click would. CurrentCell is set first, as a click would set it.
                typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(g, new object[] { new DataGridViewCellEventArgs(1, row) });
                ContextMenuStrip m = s.Field<ContextMenuStrip>(menu);
                // The cell click must have opened the menu; otherwise the pick below means
                // nothing.
                Assert.True(m.Visible);
                // The item text must match exactly; First throws when no item has it.
                ToolStripItem it = m.Items.Cast<ToolStripItem>().First(x => x.Text == item);
                // OnItemClicked is also protected. Calling it raises ItemClicked, the event the
                // form's menu handler listens to.
                typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m, new object[] { new ToolStripItemClickedEventArgs(it) });
            });
        }

        /// <summary>
        /// Reads an object from the form's interface rather than from the device, because a menu
        /// choice sets the object without a write.
        /// </summary>
        static byte[] Obj(Session s, byte cls, int id)
        {
            return s.Ui(() => s.Field<Interface>("device_interface").get_objects(cls)[id].AsBytes);
        }

        [Fact]
        public void ChoiceMenusSetCellAndObject()
        {
            using (Session s = new Session())
            {
                s.Connect(1);
                Tab(s, "tabGSM");
                Pick(s, "gridGSM", "GSMModes", (int)GSMTableRows.MODE_TYPE, "GPRS выключен, CSD включен(осн)");
                Assert.Equal("GPRS выключен, CSD включен(осн)", Cell(s, "gsm_table", (int)GSMTableRows.MODE_TYPE, "GSMValue"));
                Assert.Equal(2, Obj(s, 3, 3)[0]);
                Pick(s, "gridGSM", "GSMServer", (int)GSMTableRows.GPRS_SERVER, "GSM Сервер");
                Assert.Equal("GSM Сервер", Cell(s, "gsm_table", (int)GSMTableRows.GPRS_SERVER, "GSMValue"));
                // Picking "GSM Сервер" sets GSM object 17 to 1.
                Assert.Equal(1, Obj(s, 3, 17)[0]);
                Tab(s, "tabRS485");
                Pick(s, "gridRS485", "RS485BitRates", (int)RS485TableRows.COM_SPEED, "57600");
                Assert.Equal("57600", Cell(s, "rs485_table", (int)RS485TableRows.COM_SPEED, "RS485Value"));
                Assert.Equal(8, Obj(s, 5, 4)[0]);
                Tab(s, "tabEthernet");
                Pick(s, "gridEthernet", "EthernetDHCP", (int)EthernetTableRows.ETH_DHCP, "Включён");
                Assert.Equal("Включён", Cell(s, "ethernet_table", (int)EthernetTableRows.ETH_DHCP, "EthernetValue"));
                Assert.Equal(1, Obj(s, 6, 8)[0]);
            }
        }

        /// <summary>Runs body with the session's folder as the working folder, where the profile buttons look.</summary>
        static void InFolder(Session s, Action body)
        {
            // The working folder belongs to the whole process. It is restored in finally so that a
            // failing body does not leave later tests in the session folder.
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = s.Folder;
            try { body(); }
            finally { Environment.CurrentDirectory = cwd; }
        }

        static readonly string[] Profile = {
            "version=3.05", "serial=300000000000001", "mode=1", "phone=+79990000000", "login=plogin", "password=ppass",
            "apn=papn", "ip=10.1.1.1", "port=6000", "user=puser", "userpassword=ppw", "imei=356938035643809",
            "account=acc", "ping=5", "reserve=0", "noid=0", "server=1" };

        [Fact]
        public void GsmProfileLoadsIntoTheGrid()
        {
            using (Session s = new Session())
            {
                s.Connect(1);
                Tab(s, "tabGSM");
                InFolder(s, () =>
                {
                    // The relative name lands in the session folder, where btnProfile2 looks for
                    // profile2.txt.
                    System.IO.File.WriteAllLines("profile2.txt", Profile);
                    Run(s, "btnProfile2");
                });
                Assert.Equal("papn", Cell(s, "gsm_table", (int)GSMTableRows.APN_NAME, "GSMValue"));
                Assert.Equal("10.1.1.1", Cell(s, "gsm_table", (int)GSMTableRows.ADDRESS_1, "GSMValue"));
                Assert.Equal("GPRS включен, CSD выключен", Cell(s, "gsm_table", (int)GSMTableRows.MODE_TYPE, "GSMValue"));
                Assert.Equal("GSM Сервер", Cell(s, "gsm_table", (int)GSMTableRows.GPRS_SERVER, "GSMValue"));
                // server=1 in the profile sets object 17 to 1, as picking "GSM Сервер" does.
                Assert.Equal(1, Obj(s, 3, 17)[0]);
                Assert.Equal("6000", Cell(s, "gsm_table", (int)GSMTableRows.PORT, "GSMValue"));
                // The profile can be written at once; object 15, which it skips, keeps the device's address.
                Run(s, "btnGSMWrite");
                // port=6000 in the profile is written as a two-byte value in object 9.
                Assert.Equal(6000, BitConverter.ToUInt16(s.Device.Value(3, 9), 0));
                Assert.Equal("192.168.1.101", Ascii(s.Device.Value(3, 15)));
            }
        }

        [Fact]
        public void GsmProfileWarnsOnMissingOrMalformedFile()
        {
            using (Session s = new Session())
            {
                s.Connect(1);
                Tab(s, "tabGSM");
                InFolder(s, () =>
                {
                    // Click is used rather than Run because each step here is expected to open a
                    // message box.
                    s.Click("btnProfile1");
                    Assert.Equal("Файл 'profile1.txt' не найден", s.Message());
                    // A profile needs all 17 lines; 16 are refused before any line is parsed.
                    System.IO.File.WriteAllLines("profile3.txt", Profile.Take(16));
                    s.Click("btnProfile3");
                    Assert.Equal("Некорректное число строк в файле 'profile3.txt '", s.Message());
                    // A copy, so the shared Profile stays whole for the other tests.
                    string[] bad = (string[])Profile.Clone();
                    // A line without '=' is refused by its text.
                    bad[6] = "apn";
                    System.IO.File.WriteAllLines("profile3.txt", bad);
                    s.Click("btnProfile3");
                    Assert.Equal("Неверно задана строка параметров: 'apn'", s.Message());
                    bad[6] = "apn=papn";
                    // mode=4 is refused as a value of the GSM mode field.
                    bad[2] = "mode=4";
                    System.IO.File.WriteAllLines("profile3.txt", bad);
                    s.Click("btnProfile3");
                    Assert.Equal("Вкладка 'GSM', поле 'Режим GSM' заполнено неверно", s.Message());
                });
            }
        }

        [Fact]
        public void RfFrequencyControlsReachTheDevice()
        {
            using (Session s = new Session(developer: true))
            {
                s.Connect(2);
                Tab(s, "tabRF");
                // The nominal frequency shown here comes from the connect read.
                Assert.Equal("867.84", s.Text("txtNominalFrequency"));
                Assert.Equal(19, s.Ui(() => s.Field<ComboBox>("cboFrequencyChannel").SelectedIndex));
                // The last channel of the upper band (47) shows as its last sub-range, and the first
                // sub-range is sent as channel 24.
                s.Device.SetValue(11, 4, new byte[] { 47 });
                Run(s, "btnRFRead");
                Assert.Equal(23, s.Ui(() => s.Field<ComboBox>("cboFrequencyChannel").SelectedIndex));
                s.Ui(() => s.Field<ComboBox>("cboFrequencyChannel").SelectedIndex = 0);
                Run(s, "btnRFWrite");
                Assert.Equal(24, s.Device.Value(11, 4)[0]);
                s.Ui(() =>
                {
                    s.Field<RadioButton>("rbtn433MHz").PerformClick();
                    s.Field<ComboBox>("cboFrequencyChannel").SelectedIndex = 18;
                    Control dev = s.Field<Control>("udnFrequencyDeviation"), bw = s.Field<Control>("udnBandwidth");
                    // Each box gets focus before its text is set and loses it afterward, so the
                    // text is taken as a typed edit rather than left uncommitted.
                    dev.Focus(); dev.Text = "20";
                    bw.Focus(); bw.Text = "10";
                    s.Field<Control>("txtSynchroBytes").Focus();
                });
                // Channel 18 in the 433 MHz band shows as 433.92.
                Assert.Equal("433.92", s.Text("txtNominalFrequency"));
                // A user whose language and number format differ: the frequency is read with the
                // number format. (A click runs in the culture of the thread that makes it.)
                System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture, language = Thread.CurrentThread.CurrentUICulture;
                Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ru-RU");
                Run(s, "btnRFWrite");
                // Both cultures are restored so that later steps on this thread parse numbers as
                // before.
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = language;
                Assert.Equal(18, s.Device.Value(11, 4)[0]);
                // 433.92 MHz reaches object 5 multiplied by 1000, as 433920; 867.84 is held
                // likewise as 867840.
                Assert.Equal(433920u, BitConverter.ToUInt32(s.Device.Value(11, 5), 0));
                Assert.Equal(32, s.Device.Value(11, 6)[0]);
                Assert.Equal(15, s.Device.Value(11, 7)[0]);
            }
        }

        /// <summary>Commits a value cell as a user's edit does, without waiting: its handler may open a message box.</summary>
        static void Edit(Session s, string grid, int row, string text)
        {
            // A synchronous Ui call would not return until the box is closed. The test reads the
            // box through Message instead.
            s.Form.BeginInvoke(new Action(() => s.Field<DataGridView>(grid).Rows[row].Cells[1].Value = text));
        }

        [Fact]
        public void TabsWarnOnInvalidFields()
        {
            using (Session s = new Session())
            {
                s.Connect(1);
                Tab(s, "tabGSM");
                s.Ui(() => s.Field<DataGridView>("gridGSM").Rows[(int)GSMTableRows.ADDRESS_1].Cells[1].Value = "10.1.1");
                // Click rather than Run, because a message box is expected.
                s.Click("btnGSMWrite");
                Assert.Equal("Вкладка 'GSM', поле 'IP адрес TCP сервера' заполнено неверно", s.Message());
                Tab(s, "tabRS485");
                Edit(s, "gridRS485", (int)RS485TableRows.COM_DEVICE_ADDRESS, "x1");
                Assert.Equal("Вкладка 'RS-485', поле 'Адрес устройства RS-485' заполнено неверно", s.Message());
                Tab(s, "tabEthernet");
                Edit(s, "gridEthernet", (int)EthernetTableRows.ETH_CUR_SUBNET, "300.1.1");
                Assert.Equal("Вкладка 'Ethernet', поле 'Маска подсети' заполнено неверно", s.Message());
                Tab(s, "tabRF");
                s.Type("txtNominalFrequency", "abc");
                s.Click("btnRFWrite");
                // A bad frequency brings two boxes in turn: the field's own message, then the
                // tab's.
                Assert.Equal("Неверно введено значение номинальной частоты", s.Message());
                Assert.Equal("Вкладка 'RF', поле 'Номинальная частота ('FNOM'), МГц' заполнено неверно", s.Message());
                s.Idle();
                // The refused writes left the device as it was. Object 5 still holds 867840 from
                // the connect, and GSM object 8 keeps its address.
                Assert.Equal(867840u, BitConverter.ToUInt32(s.Device.Value(11, 5), 0));
                Assert.Equal("192.168.1.100", Ascii(s.Device.Value(3, 8)));
            }
        }
    }
}
