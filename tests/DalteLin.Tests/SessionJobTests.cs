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
    }
}
