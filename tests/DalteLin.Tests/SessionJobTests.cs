using System;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace DalteLin.Tests
{
    /// <summary>
    /// The session jobs run from the form against the stand-in controller over TCP.
    /// </summary>
    public class SessionJobTests
    {
        [Fact]
        public void ConnectFillsEveryTabFromTheDevice()
        {
            using (Session s = new Session())
            {
                s.Connect();
                // Every tab is read at connect, so each one shows the device's values without a
                // Read click.
                Assert.Equal("100200300400500", s.Text("txtPCBSerial"));
                Assert.Equal("DL-STANDIN", s.Text("txtDeviceModel"));
                Assert.Equal("1.00", s.Text("txtMetrologyVersion"));
                Assert.True(s.Ui(() => s.Field<CheckBox>("chkEthernetModuleEnable").Checked));
                Assert.Equal("115000", s.Text("numUpDownHighFreq"));
                Assert.Equal("internet", s.Ui(() => s.Field<System.Data.DataTable>("gsm_table").Rows[(int)GSMTableRows.APN_NAME]["GSMValue"]));
                Assert.Equal("9600", s.Ui(() => s.Field<System.Data.DataTable>("rs485_table").Rows[(int)RS485TableRows.COM_SPEED]["RS485Value"]));
                Assert.Equal("192.168.0.10", s.Ui(() => s.Field<System.Data.DataTable>("ethernet_table").Rows[(int)EthernetTableRows.ETH_CUR_IP]["EthernetValue"]));
                Assert.Equal("1.50", s.Text("txtRFVersion"));
                // Only the date is compared, because the time moves on between the device's reply
                // and this check.
                Assert.StartsWith(s.Device.Clock.ToString("dd.MM.yyyy"), s.Text("txtDeviceTime"));
                Assert.Contains("Rx:", s.Ui(() => s.Field<RichTextBox>("rtfLog").Text));
            }
        }
    

        [Fact]
        public void WrongPasswordEndsInTheDevicesMessage()
        {
            using (Session s = new Session())
            {
                s.TcpSession();
                s.Type("txtPassword", "001.002.003.004.005.006");
                s.Click("toolStripConnect");
                Assert.Contains("Неверный пароль", s.Message());
                // A refused login fills no field.
                Assert.Equal("", s.Text("txtDeviceVersion"));
            }
        }

        [Fact]
        public void MalformedSessionFieldsEndInTheCodesMessages()
        {
            using (Session s = new Session())
            {
                s.TcpSession();
                s.Type("cboDeviceSerialNumber", "00000429496729");
                s.Click("toolStripConnect");
                Assert.Equal("Неверно введён серийный номер устройства", s.Message());
                s.TcpSession();
                s.Type("cboServerIP", "127.0.0");
                s.Click("toolStripConnect");
                Assert.StartsWith("Некорректное значение. IP Адрес", s.Message());
                s.TcpSession();
                // An empty timeout brings two boxes: the field's message, then the connection
                // failure.
                s.Type("txtConnectionTimeout", "");
                s.Click("toolStripConnect");
                Assert.Equal("Неверно установлено время таймаута", s.Message());
                Assert.Equal("Не удалось подключиться к устройству", s.Message());
                s.TcpSession();
                s.Type("txtPingPeriod", "x");
                s.Click("toolStripConnect");
                Assert.Equal("Некорректное значение ping", s.Message());
                Assert.Equal("Не удалось подключиться к устройству", s.Message());
                // Every refusal above happens before a connection reaches the device.
                Assert.Equal(0, s.Device.Connections);
                s.TcpSession();
            }
        }
    

        private static string Ascii(byte[] value) { return Encoding.ASCII.GetString(value).TrimEnd('\0'); }

        [Fact]
        public void DataTabWritesReachTheDeviceAndReadBack()
        {
            using (Session s = new Session(true))
            {
                s.Connect(2);
                s.Type("txtDeviceModel", "DL-MODEL-2");
                s.Click("btnDeviceModelSet");
                s.Done(() => Ascii(s.Device.Value(1, 4)) == "DL-MODEL-2");
                s.Type("txtPCBSerial", "111222333444555");
                s.Click("btnPCBSerialSet");
                s.Done(() => Ascii(s.Device.Value(1, 2)) == "111222333444555");
                s.Type("txtDeviceSerial", "000000000000042");
                s.Click("btnDeviceSerialSet");
                s.Done(() => Ascii(s.Device.Value(1, 3)) == "000000000000042");
                s.Ui(() => s.Field<ComboBox>("cboAccLevelForPaswSet").SelectedIndex = 0);
                s.Type("txtPasswordToSet", "001.002.003.004.005.006");
                s.Click("btnPasswordSet");
                s.Done(() => s.Device.Value(1, 10)[0] == 1);
                // The six dot-separated numbers of the password become the six bytes 1..6.
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, s.Device.Value(1, 10));

                // Module set and route table: RS-485 off drops its routes (GSM - RS-485).
                s.Ui(() => s.Field<CheckBox>("chkRS485ModuleEnable").Checked = false);
                s.Click("btnDATAWrite");
                s.Done(() => s.Device.Value(1, 5)[0] == 0x17);
                Assert.Equal(new byte[] { 0x12, 0x01, 0x00, 0x00, 0x01, 0x00 }, s.Device.Value(1, 6));

                // A route ticked or unticked sets its partner the same way (PLC - RF on, GSM - PLC off).
                s.Ui(() => { DataGridView routes = s.Field<DataGridView>("gridRouteTable"); routes[3, 0].Value = true; routes[1, 1].Value = false; });
                s.Click("btnDATAWrite");
                s.Done(() => s.Device.Value(1, 6)[0] == 0x14, "the routes");
                Assert.Equal(new byte[] { 0x14, 0x00, 0x01, 0x00, 0x01, 0x00 }, s.Device.Value(1, 6));
                s.Device.SetValue(1, 4, Encoding.ASCII.GetBytes("DL-READ-BACK"));
                s.Click("btnDATARead");
                s.Wait(() => s.Field<TextBox>("txtDeviceModel").Text == "DL-READ-BACK", "the model read back");
                s.Done();
                // A route ticked before the read is still ticked after it.
                Assert.True(s.Ui(() => s.Field<DataGridView>("gridRouteTable")[1, 2].Value.Equals(true)));
            }
        }

        [Fact]
        public void DataTabRefusesABadSerialWithItsMessage()
        {
            using (Session s = new Session(true))
            {
                s.Connect(2);
                s.Type("txtPCBSerial", "1112223334445");
                s.Click("btnPCBSerialSet");
                Assert.Equal("Неверно задан серийный номер платы", s.Message());
                s.Type("txtDeviceModel", "");
                s.Click("btnDeviceModelSet");
                Assert.Equal("Не задана модель устройства", s.Message());
            }
        }

        [Fact]
        public void ToolbarSavesToRamAndFlashAndClearsAndRestarts()
        {
            using (Session s = new Session(true))
            {
                s.Connect(2);
                s.Ui(() => s.Field<TabControl>("tabControl").SelectedTab = s.Field<TabPage>("tabGSM"));
                s.Ui(() => s.Field<DataGridView>("gridGSM").Rows[(int)GSMTableRows.APN_NAME].Cells[1].Value = "apn.example");
                // Saved from the tab in front at start: the connect read every object the save sends.
                s.Ui(() => s.Field<TabControl>("tabControl").SelectedTab = s.Field<TabPage>("tabData"));
                s.Click("toolStripSave");
                // Message answers the confirmation with Yes; without the answer the save does not
                // run.
                Assert.Equal("Запись в устройство. Продолжить?", s.Message(DialogResult.Yes));
                s.Done(() => Ascii(s.Device.Value(3, 7)) == "apn.example", "save");
                // The save goes to RAM only. The flash copy (Saved) keeps the value read at
                // connect until toolStripSaveToFlash.
                Assert.Equal("internet", Ascii(s.Device.Saved(3, 7)));

                s.Click("toolStripSaveToFlash");
                Assert.Equal("Запись в Flash память. Продолжить?", s.Message(DialogResult.Yes));
                s.Done(() => Ascii(s.Device.Saved(3, 7)) == "apn.example", "save to flash");

                s.Click("toolStripEraseFlash");
                Assert.Equal("Стирание Flash памяти устройства. Продолжить?", s.Message(DialogResult.Yes));
                s.Done(() => Ascii(s.Device.Saved(3, 7)) == "", "erase");

                // The reset asks no confirmation, so no Message call precedes the check.
                s.Click("toolStripReset");
                s.Done(() => Ascii(s.Device.Value(3, 7)) == "", "reset");

                s.Click("toolStripRestart");
                Assert.Equal("Будет выполнен сброс устройства. Продолжить?", s.Message(DialogResult.Yes));
                s.Wait(() => s.Device.Restarts == 1, "the restart");
            }
        }

        [Fact]
        public void DisconnectAddressAboutAndRawCommand()
        {
            using (Session s = new Session(true))
            {
                s.Connect(2);
                // A malformed command is refused before a session opens.
                int connections = s.Device.Connections;
                s.Type("txtCommand", "C1 0G 01");
                s.Click("btnSend");
                Assert.Equal("Ошибка при передаче данных из строки команд", s.Message());
                Assert.Equal(connections, s.Device.Connections);
                s.Type("txtCommand", "CC 01 01");
                s.Click("btnSend");
                s.Wait(() => s.Field<RichTextBox>("rtfLog").Text.Contains("Rx: FF FF FF FF 82 0C 01 01 01"), "the reply in the log");

                s.Click("toolStripSetSerial");
                Assert.Equal("В данной версии конфигуратора установка серийного номера устройства не поддерживается", s.Message());
                s.Click("toolStripAbout");
                s.Wait(() => Application.OpenForms["frmAbout"] != null, "the about box");
                // The about box is closed here so that it does not outlive the session's form.
                s.Ui(() => Application.OpenForms["frmAbout"].Close());

                s.Click("toolStripDisconnect");
                // The session box opens for editing again once the session is closed.
                s.Wait(() => s.Field<ComboBox>("cboConnectionType").Enabled, "the session box to open");
            }
        }

        [Fact]
        public void SessionBoxIsRestoredAtTheNextStart()
        {
            int port;
            using (Session s = new Session(developer: true))
            {
                s.Connect(2);
                // The port is kept from the first start to check the restored box in the second.
                port = s.Port;
            }
            // A start without /developer has no developer level: the user's level is chosen, and the
            // rest of the box is restored.
            using (Session s = new Session())
            {
                Assert.Equal(port.ToString(), s.Text("cboServerPort"));
                Assert.Equal("1", s.Text("txtConnectionTimeout"));
                Assert.Equal("Пользователь", s.Text("cboAccessLevel"));
            }
        }
    }
}
