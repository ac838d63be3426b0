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
                Assert.Equal("100200300400500", s.Text("txtPCBSerial"));
                Assert.Equal("DL-STANDIN", s.Text("txtDeviceModel"));
                Assert.Equal("1.00", s.Text("txtMetrologyVersion"));
                Assert.True(s.Ui(() => s.Field<CheckBox>("chkEthernetModuleEnable").Checked));
                Assert.Equal("115000", s.Text("numUpDownHighFreq"));
                Assert.Equal("internet", s.Ui(() => s.Field<System.Data.DataTable>("gsm_table").Rows[(int)GSMMilitaryRows.APN_NAME]["GSMValue"]));
                Assert.Equal("9600", s.Ui(() => s.Field<System.Data.DataTable>("rs485_table").Rows[(int)RS485MilitaryRows.COM_SPEED]["RS485Value"]));
                Assert.Equal("192.168.0.10", s.Ui(() => s.Field<System.Data.DataTable>("ethernet_table").Rows[(int)EthernetMilitaryRows.ETH_CUR_IP]["EthernetValue"]));
                Assert.Equal("1.50", s.Text("txtRFVersion"));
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
                s.Type("txtConnectionTimeout", "");
                s.Click("toolStripConnect");
                Assert.Equal("Неверно установлено время таймаута", s.Message());
                Assert.Equal("Не удалось подключиться к устройству", s.Message());
                s.TcpSession();
                s.Type("txtPingPeriod", "x");
                s.Click("toolStripConnect");
                Assert.Equal("Некорректное значение ping", s.Message());
                Assert.Equal("Не удалось подключиться к устройству", s.Message());
                Assert.Equal(0, s.Device.Connections);
            }
        }
    }
}
