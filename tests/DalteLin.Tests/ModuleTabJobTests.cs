using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace DalteLin.Tests
{
    public class ModuleTabJobTests
    {
        static void Tab(Session s, string page)
        {
            s.Ui(() => s.Field<TabControl>("tabControl").SelectedTab = s.Field<TabPage>(page));
        }

        static void Run(Session s, string button)
        {
            s.Click(button);
            s.Idle();
            if (s.MessageOpen()) throw new Exception(s.Message());
        }

        static string Ascii(byte[] b) { return Encoding.ASCII.GetString(b).TrimEnd('\0'); }

        static object Cell(Session s, string table, int row, string col)
        {
            return s.Ui(() => s.Field<DataTable>(table).Rows[row][col]);
        }

        [Fact]
        public void PlcTabWritesAndReadsBack()
        {
            using (Session s = new Session())
            {
                s.Connect(1);
                Tab(s, "tabPLC");
                s.Ui(() => { s.Field<ComboBox>("cboPLCModulation").SelectedIndex = 1; s.Field<CheckBox>("chkPLCRetranslateEnable").Checked = false; });
                Run(s, "btnPLCWrite");
                Assert.Equal(1, s.Device.Value(2, 5)[0]);
                Assert.Equal(0, s.Device.Value(2, 4)[0]);
                s.Device.SetValue(2, 8, BitConverter.GetBytes(130000u));
                Run(s, "btnPLCRead");
                Assert.Equal("130000", s.Text("numUpDownHighFreq"));
                Assert.Equal(1, s.Ui(() => s.Field<ComboBox>("cboPLCModulation").SelectedIndex));
            }
        }

        [Fact]
        public void GsmTabWritesAndReadsBack()
        {
            using (Session s = new Session())
            {
                s.Connect(1);
                Tab(s, "tabGSM");
                s.Ui(() => s.Field<DataGridView>("gridGSM").Rows[(int)GSMMilitaryRows.APN_NAME].Cells[1].Value = "apn.new");
                Run(s, "btnGSMWrite");
                Assert.Equal("apn.new", Ascii(s.Device.Value(3, 7)));
                s.Device.SetValue(3, 5, Encoding.ASCII.GetBytes("login2"));
                Run(s, "btnGSMRead");
                Assert.Equal("login2", Cell(s, "gsm_table", (int)GSMMilitaryRows.APN_LOGIN, "GSMValue"));
            }
        }

        [Fact]
        public void Rs485TabWritesAndReadsBack()
        {
            using (Session s = new Session())
            {
                s.Connect(1);
                Tab(s, "tabRS485");
                s.Ui(() => s.Field<DataGridView>("gridRS485").Rows[(int)RS485MilitaryRows.COM_DEVICE_ADDRESS].Cells[1].Value = "77");
                Run(s, "btnRS485Write");
                Assert.Equal(77u, BitConverter.ToUInt32(s.Device.Value(5, 3), 0));
                s.Device.SetValue(5, 5, new byte[] { 9 });
                Run(s, "btnRS485Read");
                Assert.Equal("9", Cell(s, "rs485_table", (int)RS485MilitaryRows.COM_DELAY_TIME_RESPONSE, "RS485Value").ToString());
            }
        }

        [Fact]
        public void EthernetTabWritesAndReadsBack()
        {
            using (Session s = new Session())
            {
                s.Connect(1);
                Tab(s, "tabEthernet");
                s.Ui(() => s.Field<DataGridView>("gridEthernet").Rows[(int)EthernetMilitaryRows.ETH_CUR_IP].Cells[1].Value = "10.0.0.5");
                Run(s, "btnEthernetWrite");
                Assert.Equal("10.0.0.5", Ascii(s.Device.Value(6, 3)));
                s.Device.SetValue(6, 5, Encoding.ASCII.GetBytes("10.0.0.1"));
                Run(s, "btnEthernetRead");
                Assert.Equal("10.0.0.1", Cell(s, "ethernet_table", (int)EthernetMilitaryRows.ETH_CUR_GATEWAY, "EthernetValue"));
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
    }
}
