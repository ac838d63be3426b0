/*
 * Toolbar actions of the main form open a link to a device and send it batches of commands: read
 * every module's settings, write them, save to or erase flash, and clear classes. The connect,
 * save, save-to-flash, reset and erase actions each refuse to start unless
 * device_interface.AssertEmptyQueue returns true. Each then builds a serial number and calls
 * connect_to_device, which checks the form and initialises a COM or TCP link. On success it queues
 * SendCmd calls that begin with an ISet of DEVICE object 7 carrying access level and password,
 * sizes the progress bar from GetQueueCount and calls SendNext. State changes from the interface
 * come back through form_control_handled, which applies them on the UI thread through
 * set_controls_state and set_tool_bar_state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;

namespace DalteLin
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Reads the whole configuration. After a successful connect it writes the login payload
        /// and asks with IGet for object 0 of DEVICE, each module class, RTC and ICRF1. It then
        /// closes the batch with an IClear of DEVICE object 7. Any exception inside the try,
        /// including one from the serial substring, ends the action with a message box.
        /// </summary>
        private void toolStripConnect_Click(object sender, System.EventArgs e)
        {
            // Nothing is validated, opened or queued unless AssertEmptyQueue returns true.
            if (!device_interface.AssertEmptyQueue()) return;

            try
            {
                // connect_parameters_valid runs before the serial substring below is taken, and a
                // false result ends the action silently.
                if (!connect_parameters_valid()) 
                    return;

                // The first five characters of the serial text are replaced by five zeros. For
                // example, "123451234567890" becomes "000001234567890", which connect_to_device
                // parses as 1234567890. Characters after the fifteenth are dropped. A text shorter
                // than 15 characters makes Substring throw, and the catch reports it.
                if (connect_to_device(cboServerIP.Text, cboServerPort.Text, String.Format("00000{0}", cboDeviceSerialNumber.Text.Substring(5, 10)), txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
                {
                    // Local objects of every class are cleared only after the link is up and
                    // before any request is queued.
                    clear_all_objects_for_all_classes();

                    // Byte 0 holds the access level combo index and bytes 1 to 6 hold the first
                    // six bytes of GetBytesFromString. Array.Copy throws if that array is shorter
                    // than six bytes.
                    byte[] login_payload = new byte[7];
                    login_payload[0] = (byte)cboAccessLevel.SelectedIndex; 
                    Array.Copy(GetBytesFromString(txtPassword.Text), 0, login_payload, 1, 6);
                    // Only this login command carries the optic-port flag, which is true when the
                    // checkbox is both visible and checked. The IGet requests below use the
                    // overload without it.
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.ISet, login_payload, chkOpticPort.Visible && chkOpticPort.Checked);
                    //запрос модулей
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 0, (byte)Interface.IMethods.IGet);
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.PLC, 0, (byte)Interface.IMethods.IGet);
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.GSM, 0, (byte)Interface.IMethods.IGet);
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.RF, 0, (byte)Interface.IMethods.IGet);
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.RS485, 0, (byte)Interface.IMethods.IGet);
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.ETHERNET, 0, (byte)Interface.IMethods.IGet);
                    //запрос RTC
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.RTC, 0, (byte)Interface.IMethods.IGet);
                    // ICRF1 is requested in addition to DevClass.RF. The save action writes ICRF1,
                    // not RF, when the RF bit is set.
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, (byte)Interface.IClasses.ICRF1, 0, (byte)Interface.IMethods.IGet);
                    //работа с состоянием устройства 
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.IClear);

                    // The progress bar is sized from the commands queued so far, so every SendCmd
                    // of the batch has to be issued before this call and before SendNext.
                    progress_bar_init(device_interface.GetQueueCount());
                    device_interface.SendNext();
                }
                else
                {
                    // A false result from connect_to_device also follows its own validation
                    // messages, so one bad field can produce two dialogs: the field message and
                    // then connect_failed.
                    if (MessageBox.Show(connect_failed, sw_name, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                        return;
                }
            }
            catch (Exception ex)
            {
                // When the exception comes after connect_to_device succeeded, the link stays open
                // with only part of the batch queued.
                MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Checks timeout, serial number, access level and password, then initialises
        /// device_interface for COM or TCP according to cboConnectionType and returns the result of
        /// interface_init. Each failed check shows a message and returns false before any link is
        /// opened. The defaults (timeout 5, COM1, serial 0xFFFFFFFF, access 0, six 0xFF password
        /// bytes) are replaced as checks pass. The IP, port and serial come from the caller. The
        /// timeout, access level, ping period and password bytes are read straight from the form
        /// controls.
        /// </summary>
        private bool connect_to_device(string input_ip_address, string input_port, string input_serial_number, string input_password, Interface.SessionType session_type)
        {
            uint input_timeout = 5;
            string com_port = "COM1";
            IPAddress ip_address;
            int port;
            uint ping_period;
            uint serial_number = 0xFFFFFFFF;
            int acess_level = 0;
            byte[] password = {0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF};
            bool ret = false;

            // An empty field is refused explicitly. UInt32.TryParse rejects negatives, non-numeric
            // text and values above 4294967295.
            if (txtConnectionTimeout.Text.Length == 0 || !UInt32.TryParse(txtConnectionTimeout.Text, out input_timeout))
            {
                if (MessageBox.Show("Неверно установлено время таймаута", sw_name,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    return false;
            }

            // The serial must be exactly 15 characters and fit in a UInt32, so after five leading
            // zeros the remaining ten digits may be at most 4294967295. For example,
            // "000004294967296" is refused.
            if ((input_serial_number.Length != 15) || !UInt32.TryParse(input_serial_number, out serial_number))
            {
                if (MessageBox.Show("Неверно задан адрес устройства", sw_name,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    return false;
            }

            // The selected index is used both as the access level passed to interface_init and as
            // byte 0 of the login payloads built by the callers.
            if (cboAccessLevel.SelectedIndex == -1 || cboAccessLevel.Text.Length == 0)
            {
                if (MessageBox.Show("Не задан уровень доступа Пользователь/Администратор", sw_name,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    return false;
            }
            else
            {
                acess_level = cboAccessLevel.SelectedIndex;
            }

            // A pink password box counts as invalid even when it holds text. The length test uses
            // the input_password argument.
            if ((input_password.Length == 0) || txtPassword.BackColor == Color.Pink)
            {
                if (MessageBox.Show("Неверно задан пароль", sw_name,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation) == DialogResult.OK)
                    return false;
            }
            else
            {
                // The bytes come from txtPassword.Text rather than the input_password argument.
                // Every caller in this file passes txtPassword.Text, so the two agree.
                password = GetBytesFromString(txtPassword.Text);
            }

            // The combo index is cast to SessionInterface. An index matching neither case, such as
            // -1 when nothing is selected, reaches the COM branch through default.
            switch ((Interface.SessionInterface)cboConnectionType.SelectedIndex)
            {
                default:
                case Interface.SessionInterface.IF_COM:
                    // With no COM port chosen the method returns false after the message. If the
                    // dialog returns anything but OK, break leaves ret false and SaveSettings
                    // still runs.
                    if (cboCOMPort.Text.Length == 0)
                    {
                        if (MessageBox.Show("Не выбран COM порт", sw_name,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation) == DialogResult.OK)
                            return false;
                        break;
                    }
                    com_port = cboCOMPort.Text;
                    // The COM path passes the port name, timeout, serial, access level, password
                    // and session type. It passes no group_update_flag, address or ping period.
                    ret = device_interface.interface_init(device_interface.get_generation(), Interface.SessionInterface.IF_COM, input_timeout, com_port,
                        serial_number & 0xFFFFFFFF, acess_level, password, session_type);
                    break;
                case Interface.SessionInterface.IF_TCP:
                    // IP and port are checked only on the TCP path. The port is parsed with
                    // int.TryParse and not range-checked here, so 0 or 70000 get through.
                    if (!System.Net.IPAddress.TryParse(input_ip_address, out ip_address))
                    {
                        if (MessageBox.Show("Некорректный IP адрес", 
                            Text, MessageBoxButtons.OK, 
                            MessageBoxIcon.Exclamation, 
                            MessageBoxDefaultButton.Button1) == DialogResult.OK)
                            return false;
                    }
                    if (!int.TryParse(input_port, out port))
                    {
                        if (MessageBox.Show("Некорректный TCP порт",
                            Text, MessageBoxButtons.OK, 
                            MessageBoxIcon.Exclamation, 
                            MessageBoxDefaultButton.Button1) == DialogResult.OK)
                            return false;
                    }
                    // An unparsable ping field or a period above 10 is refused.
                    if (!UInt32.TryParse(txtPingPeriod.Text, out ping_period) || ping_period > 10)
                    {
                        if (MessageBox.Show("Некорректное значение ping", sw_name,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                            return false;
                    }
                    // The TCP path passes the cast combo index rather than a fixed IF_TCP. It adds
                    // group_update_flag, the parsed address and port, and a ping period between 0
                    // and 10.
                    ret = device_interface.interface_init(group_update_flag, device_interface.get_generation(), (Interface.SessionInterface)cboConnectionType.SelectedIndex, input_timeout, ip_address, port, ping_period,
                        serial_number & 0xFFFFFFFF, acess_level, password, session_type);
                    break;
            }

            // Settings are saved after every initialisation attempt, whether it succeeded or
            // failed, but not after an early validation return.
            SaveSettings();

            return ret;
        }

        /// <summary>
        /// Keeps the IP and port combos as most-recent-first lists of at most eight entries. A text
        /// that is already present, matched exactly and case-sensitively, leaves its list
        /// unchanged. A new text is inserted at index 0, and if eight items already exist, index 7
        /// is removed first, so the count stays at eight. The two lists are handled independently,
        /// so a known IP with a new port adds only the port.
        /// </summary>
        private void add_socket_to_list()
        {
            bool already_in_list = false;
            for (int i = 0; i < cboServerIP.Items.Count; i++)
            {
                if (cboServerIP.Items[i].ToString().Equals(cboServerIP.Text))
                {
                    already_in_list = true;
                    break;
                }
            }
            if (!already_in_list)
            {
                // Trimming happens only at exactly eight items; this method never removes more
                // than one entry.
                if (cboServerIP.Items.Count == 8)
                    cboServerIP.Items.RemoveAt(7);
                cboServerIP.Items.Insert(0, cboServerIP.Text);

            }
            already_in_list = false;
            for (int i = 0; i < cboServerPort.Items.Count; i++)
            {
                if (cboServerPort.Items[i].ToString().Equals(cboServerPort.Text))
                {
                    already_in_list = true;
                    break;
                }
            }
            if (!already_in_list)
            {
                if (cboServerPort.Items.Count == 8)
                    cboServerPort.Items.RemoveAt(7);
                cboServerPort.Items.Insert(0, cboServerPort.Text);
            }
        }

        /// <summary>
        /// Applies the same eight-entry, most-recent-first rule to device serial numbers.
        /// set_controls_state calls it on both COM and TCP connections, but calls
        /// add_socket_to_list only for TCP.
        /// </summary>
        private void add_serial_to_list()
        {
            bool already_in_list = false;
            for (int i = 0; i < cboDeviceSerialNumber.Items.Count; i++)
            {
                if (cboDeviceSerialNumber.Items[i].ToString().Equals(cboDeviceSerialNumber.Text))
                {
                    already_in_list = true;
                    break;
                }
            }
            if (!already_in_list)
            {
                if (cboDeviceSerialNumber.Items.Count == 8)
                    cboDeviceSerialNumber.Items.RemoveAt(7);
                cboDeviceSerialNumber.Items.Insert(0, cboDeviceSerialNumber.Text);
            }
        }

        private void cboCOMPort_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Hides the waiting picture and ends the session, passing a user-stopped reason. Unlike
        /// the other actions it does not call AssertEmptyQueue first.
        /// </summary>
        private void toolStripDisconnect_Click(object sender, System.EventArgs e)
        {
            pctWaiting.Visible = false;
            device_interface.interface_disconnect("Прекращено пользователем", true);
        }

        /// <summary>
        /// Writes the form's configuration to the device. DATA settings are checked first, then the
        /// user must confirm, then each module whose bit is set is checked. Any failure returns
        /// before a link is opened. The batch writes the login, RTC, the DEVICE module table and
        /// the enabled module classes, then closes with IClear of DEVICE object 7.
        /// </summary>
        private void toolStripSave_Click(object sender, System.EventArgs e)
        {
            if (!device_interface.AssertEmptyQueue()) return;
            try
            {
                if (!IsDATA_save_enable()) return;

                if (MessageBox.Show("Запись в устройство. Продолжить?", sw_name,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    return;

                byte[] moduls_cfg = get_device_config();

                // Byte 0 of get_device_config holds one bit per module: 1 PLC, 2 GSM, 4 RF, 8
                // RS485, 16 Ethernet. For example, 0x05 checks only PLC and RF, and the same bits
                // later decide which classes are written.
                if ((moduls_cfg[0] & 1) == 1 && !IsPLC_save_enable()) return;
                if ((moduls_cfg[0] & 2) == 2 && !IsGSM_save_enable()) return;
                if ((moduls_cfg[0] & 4) == 4 && !IsRF_save_enable()) return;
                if ((moduls_cfg[0] & 8) == 8 && !IsRS485_save_enable()) return;
                if ((moduls_cfg[0] & 16) == 16 && !IsEthernet_save_enable()) return;

                // The serial is derived the same way as in the connect action, and a text shorter
                // than 15 characters throws into the catch.
                if (connect_to_device(cboServerIP.Text, cboServerPort.Text, String.Format("00000{0}", cboDeviceSerialNumber.Text.Substring(5, 10)), txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
                {
                    byte[] login_payload = new byte[7];
                    login_payload[0] = (byte)cboAccessLevel.SelectedIndex;
                    Array.Copy(GetBytesFromString(txtPassword.Text), 0, login_payload, 1, 6);

                    // These commands use the SendCmd overload without the optic-port flag, unlike
                    // the flash, reset and erase batches.
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.ISet, login_payload);//записываем пароль
                    // The date and time go into the RTC class object before the RTC ISet below is
                    // queued. That ISet writes class RTC object 0.
                    device_interface.GetRTCClass().set((byte)DateTime_Iface.DATE, get_current_date()); //записываем текущую дату
                    device_interface.GetRTCClass().set((byte)DateTime_Iface.TIME, get_current_time()); //записываем текущее время

                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.RTC, 0, (byte)Interface.IMethods.ISet);//записываем часы
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 0, (byte)Interface.IMethods.ISet);  //записываем данные о таблице модулей
                    // The module table is read again after the DEVICE ISet is queued, and these
                    // bits choose the module writes.
                    moduls_cfg = get_device_config();

                    if ((moduls_cfg[0] & 1) == 1)
                        device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.PLC, 0, (byte)Interface.IMethods.ISet);
                    if ((moduls_cfg[0] & 2) == 2)
                        device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.GSM, 0, (byte)Interface.IMethods.ISet);
                    // The RF bit writes class ICRF1, the same class the connect action reads in
                    // addition to RF.
                    if ((moduls_cfg[0] & 4) == 4)
                        device_interface.SendCmd((byte)Interface.IServices.ISARequest, (byte)Interface.IClasses.ICRF1, 0, (byte)Interface.IMethods.ISet);
                    if ((moduls_cfg[0] & 8) == 8)
                        device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.RS485, 0, (byte)Interface.IMethods.ISet);
                    if ((moduls_cfg[0] & 16) == 16)
                        device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.ETHERNET, 0, (byte)Interface.IMethods.ISet);

                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.IClear);

                    // Counting happens after the closing IClear, so the progress bar covers the
                    // whole batch.
                    progress_bar_init(device_interface.GetQueueCount());
                    device_interface.SendNext();
                }
                else
                {
                    if (MessageBox.Show(connect_failed, sw_name,
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Exclamation, 
                            MessageBoxDefaultButton.Button1) == DialogResult.OK)
                        return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, sw_name,
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Exclamation, 
                            MessageBoxDefaultButton.Button1);            
            }
        }

        /// <summary>
        /// Returns unless AssertEmptyQueue succeeds, then hands over to save_to_flash, which asks
        /// for its own confirmation.
        /// </summary>
        private void toolStripSaveToFlash_Click(object sender, System.EventArgs e)
        {
            if (!device_interface.AssertEmptyQueue()) return;

            save_to_flash();

        }

        /// <summary>
        /// After confirmation, connects and queues the login, an IGet of DEVICE SOFT_VERSION and
        /// one save request. Every command carries the optic-port flag. No IClear of DEVICE object
        /// 7 follows, unlike the connect, save and reset batches.
        /// </summary>
        private void save_to_flash()
        {
            if (MessageBox.Show("Запись в Flash память. Продолжить?", sw_name,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.No)
                return;

            try
            {
                // Both fields are set before connecting and stay set if the connection fails or an
                // exception is thrown.
                restart_was_send = true;
                current_com_port_name = cboCOMPort.Text;

                if (connect_to_device(cboServerIP.Text, cboServerPort.Text, String.Format("00000{0}", cboDeviceSerialNumber.Text.Substring(5, 10)), txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
                {
                    byte[] login_payload = new byte[7];
                    login_payload[0] = (byte)cboAccessLevel.SelectedIndex;
                    Array.Copy(GetBytesFromString(txtPassword.Text), 0, login_payload, 1, 6);
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.ISet, login_payload, chkOpticPort.Visible && chkOpticPort.Checked);//записываем пароль
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION, (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);//запись в Fllash

                    // Over the optic port the save is requested as an ISet of value 0x01 on GSM
                    // object 0x12. Otherwise the ISSave service is sent to DEVICE object 0.
                    if (chkOpticPort.Checked && chkOpticPort.Visible)
                    {
                        byte[] data = { 0x01 };
                        device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.GSM, 0x12, (byte)Interface.IMethods.ISet, data, chkOpticPort.Visible && chkOpticPort.Checked);
                    }
                    else device_interface.SendCmd((byte)Interface.IServices.ISSave, DevClass.DEVICE, 0x00, (byte)Interface.IMethods.ISet, null, chkOpticPort.Visible && chkOpticPort.Checked);
                        

                    progress_bar_init(device_interface.GetQueueCount());
                    device_interface.SendNext();
                }
                else
                {
                    if (MessageBox.Show(connect_failed, sw_name,
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Exclamation, 
                            MessageBoxDefaultButton.Button1) == DialogResult.OK)
                        return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, sw_name,
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Exclamation, 
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Clears stored settings class by class. The GSMModem application clears only GSM and
        /// RS485; any other application clears DEVICE and five module classes. ATBL is cleared in
        /// both cases. Each send_clear_to_device call queues its own login and closing IClear, so
        /// the non-modem path queues seven bracketed groups before SendNext.
        /// </summary>
        private void toolStripReset_Click(object sender, System.EventArgs e)
        {
            if (!device_interface.AssertEmptyQueue()) return; 
            
            try
            {
                if (connect_to_device(cboServerIP.Text, cboServerPort.Text, String.Format("00000{0}", cboDeviceSerialNumber.Text.Substring(5, 10)), txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
                {
                    if (m_application == AppCFG.GSMModem)
                    {
                        send_clear_to_device(DevClass.GSM);
                        send_clear_to_device(DevClass.RS485);
                    }
                    else
                    {
                        send_clear_to_device(DevClass.DEVICE);
                        send_clear_to_device(DevClass.PLC);
                        send_clear_to_device(DevClass.GSM);
                        send_clear_to_device(DevClass.RF);
                        send_clear_to_device(DevClass.RS485);
                        send_clear_to_device(DevClass.ETHERNET);
                    }
                    send_clear_to_device((byte)Interface.IClasses.ICATBL);
                    
                    // The count covers every group queued by the send_clear_to_device calls above.
                    progress_bar_init(device_interface.GetQueueCount());

                    device_interface.SendNext();
                }
                else
                {
                    if (MessageBox.Show(connect_failed, sw_name,
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Exclamation, 
                            MessageBoxDefaultButton.Button1) == DialogResult.OK)
                        return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, sw_name,
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Exclamation, 
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Queues one self-contained clear group for a class. It writes the login to DEVICE object
        /// 7 and an IGet of DEVICE SOFT_VERSION, then local clears, then IClear of object 0 of that
        /// class, and finally IClear of DEVICE object 7. Every command carries the optic-port flag.
        /// An id matching none of the cases queues only the three fixed commands. toolStripReset
        /// passes DevClass.DEVICE, which has no case label of its own.
        /// </summary>
        private void send_clear_to_device(int id_class)
        {            
            // A new payload is built on each call from the current access level and password text,
            // and it throws if GetBytesFromString yields fewer than six bytes.
            byte[] login_payload = new byte[7];

            login_payload[0] = (byte)cboAccessLevel.SelectedIndex;
            Array.Copy(GetBytesFromString(txtPassword.Text), 0, login_payload, 1, 6);
            device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.ISet, login_payload, chkOpticPort.Visible && chkOpticPort.Checked); //запись пароля
            
            device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION, (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);   //запись в Fllash
            
            switch (id_class)
            {
                case (DevClass.DATA):
                    // In every case the loop skips the object with Id 0 and calls clear on the
                    // local class object for each other id. Object 0 of the class is then cleared
                    // on the device by the single IClear that follows the loop.
                    foreach (IfaceObj obj in device_interface.get_objects(DevClass.DATA))
                    {
                        if (obj.Id == 0) continue;
                        device_interface.GetDATAClass().clear(obj.Id);
                    }
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DATA, 0, (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked);
                    break;
                case (DevClass.PLC):
                    foreach (IfaceObj obj in device_interface.get_objects(DevClass.PLC))
                    {
                        if (obj.Id == 0) continue;
                        device_interface.GetPLCClass().clear(obj.Id);
                    }
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.PLC, 0, (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked);
                    break;
                case (DevClass.GSM):
                    foreach (IfaceObj obj in device_interface.get_objects(DevClass.GSM))
                    {
                        if (obj.Id == 0) continue;
                        device_interface.GetGSMClass().clear(obj.Id);
                    }
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.GSM, 0, (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked);
                    break;
                case (DevClass.RF):
                    foreach (IfaceObj obj in device_interface.get_objects(DevClass.RF))
                    {
                        if (obj.Id == 0) continue;
                        device_interface.GetRFClass().clear(obj.Id);
                    }
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.RF, 0, (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked);
                    break;
                case (DevClass.RS485):
                    foreach (IfaceObj obj in device_interface.get_objects(DevClass.RS485))
                    {
                        if (obj.Id == 0) continue;
                        device_interface.GetRS485Class().clear(obj.Id);
                    }
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.RS485, 0, (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked);
                    break;
                case (DevClass.ETHERNET):
                    foreach (IfaceObj obj in device_interface.get_objects(DevClass.ETHERNET))
                    {
                        if (obj.Id == 0) continue;
                        device_interface.GetETHERNETClass().clear(obj.Id);
                    }
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.ETHERNET, 0, (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked);
                    break;
                case (DevClass.RTC):
                    foreach (IfaceObj obj in device_interface.get_objects(DevClass.RTC))
                    {
                        if (obj.Id == 0) continue;
                        device_interface.GetRTCClass().clear(obj.Id);
                    }
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.RTC, 0, (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked);
                    break;

                // ATBL has no DevClass constant here, so its case uses the IClasses value cast to
                // byte. toolStripReset passes the same value.
                case (byte)Interface.IClasses.ICATBL:
                    foreach (IfaceObj obj in device_interface.get_objects((byte)Interface.IClasses.ICATBL))
                    {
                        if (obj.Id == 0) continue;
                        device_interface.GetATBLClass().clear(obj.Id);
                    }
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, (byte)Interface.IClasses.ICATBL, 0x00, (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked);
                    break;
            }
            
            device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked);              //запись параметров пароля и доступа;
        }

        /// <summary>
        /// Has the same batch shape as save_to_flash, with its confirmation before connecting. Over
        /// the optic port the value 0x02 is written to GSM object 0x12; otherwise the ISErase
        /// service goes to DEVICE object 0. No IClear of DEVICE object 7 is queued.
        /// </summary>
        private void toolStripEraseFlash_Click(object sender, System.EventArgs e)
        {
            if (!device_interface.AssertEmptyQueue()) return;            
            if (MessageBox.Show("Стирание Flash памяти устройства. Продолжить?",
                                sw_name, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.No)
                                return;

            try
            {
                if (connect_to_device(cboServerIP.Text, cboServerPort.Text, String.Format("00000{0}", cboDeviceSerialNumber.Text.Substring(5, 10)), txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
                {
                    byte[] login_payload = new byte[7];
                    login_payload[0] = (byte)cboAccessLevel.SelectedIndex;
                    Array.Copy(GetBytesFromString(txtPassword.Text), 0, login_payload, 1, 6);

                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.ISet, login_payload, chkOpticPort.Visible && chkOpticPort.Checked); //записываем пароль
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION, (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);  //запись во внутренний flash
                    if (chkOpticPort.Checked && chkOpticPort.Visible)
                    {
                        byte[] data = {0x02};
                        device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.GSM, 0x12, (byte)Interface.IMethods.ISet, data, chkOpticPort.Visible && chkOpticPort.Checked);
                    }
                    else device_interface.SendCmd((byte)Interface.IServices.ISErase, DevClass.DEVICE, 0x00, (byte)Interface.IMethods.ISet, null, chkOpticPort.Visible && chkOpticPort.Checked);
                    

                    progress_bar_init(device_interface.GetQueueCount());
                    device_interface.SendNext();
                    
                }
                else
                {
                    if (MessageBox.Show(connect_failed, sw_name,
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Exclamation, 
                            MessageBoxDefaultButton.Button1) == DialogResult.OK)
                        return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, sw_name,
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Exclamation, 
                            MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Entry point for connection state changes. When InvokeRequired is true on any of the
        /// three combos, it runs set_controls_state through Control.Invoke. That call blocks the
        /// calling thread until the UI thread has applied the state, and then it returns.
        /// </summary>
        private void form_control_handled(Interface.SessionType session_type, int access_level, byte iface_state)
        {
            MethodInvoker action = null;
            if (cboServerIP.InvokeRequired || cboServerPort.InvokeRequired || cboCOMPort.InvokeRequired)
            {
                if (action == null)
                    action = delegate { set_controls_state(session_type, access_level, iface_state); };
                this.Invoke(action);
                return;
            }
            set_controls_state(session_type, access_level, iface_state);
        }

        /// <summary>
        /// Enables and disables the connection fields, toolbar, tabs, module checkboxes and route
        /// grid from the link type and iface_state. Bit 0x01 is read only on a COM link and bit
        /// 0x02 only on TCP. For example, iface_state 0x02 on a COM link is handled as
        /// disconnected, and 0x01 on TCP as not connected.
        /// </summary>
        private void set_controls_state(Interface.SessionType session_type, int access_level, byte iface_state)
        {
            bool connected = ((iface_state & 0x01) == 0x01);
            bool connected_to_sd = ((iface_state & 0x02) == 0x02);

            switch ((Interface.SessionInterface)cboConnectionType.SelectedIndex)
            {
                default:
                case Interface.SessionInterface.IF_COM:
                    // On a connected COM link every connection field is locked, the serial is
                    // added to its recent list and the tool bar is put in its connected state.
                    if (connected)
                    {
                        cboConnectionType.Enabled = false;
                        txtConnectionTimeout.Enabled = false;
                        cboCOMPort.Enabled = false;
                        cboServerIP.Enabled = false;
                        cboServerPort.Enabled = false;
                        chkOpticPort.Enabled = false;
                        txtPingPeriod.Enabled = false;
                        cboDeviceSerialNumber.Enabled = false;
                        cboAccessLevel.Enabled = false;
                        txtPassword.Enabled = false;
                        set_controls_device_tab(true);
                        set_tool_bar_state(session_type, false);
                        set_tab_buttons_state(false);

                        add_serial_to_list();
                        chkPLCModuleEnable.Enabled = false;
                        chkGSMModuleEnable.Enabled = false;
                        chkRFModuleEnable.Enabled = false;
                        chkRS485ModuleEnable.Enabled = false;
                        chkEthernetModuleEnable.Enabled = false;
                        gridRouteTable.Enabled = false;
                        // On a COM link the data block size index is raised to at least 11 in all
                        // three states. The TCP branches leave it alone.
                        if (udnDataBlockSize.SelectedIndex < 11) udnDataBlockSize.SelectedIndex = 11;

                        set_files_control_state(session_type, access_level, connected);
                    }
                    else
                    {
                        // When disconnected and COM ports exist, the COM fields are enabled and
                        // the IP, port and ping fields disabled. If no port text is set, the first
                        // port is selected.
                        if (cboCOMPort.Items.Count > 0)
                        {
                            cboConnectionType.Enabled = true;
                            txtConnectionTimeout.Enabled = true;
                            if (cboCOMPort.Text.Length == 0) cboCOMPort.SelectedIndex = 0;
                            cboCOMPort.Enabled = true;
                            cboServerIP.Enabled = false;
                            cboServerPort.Enabled = false;
                            chkOpticPort.Enabled = true;
                            txtPingPeriod.Enabled = false;
                            cboDeviceSerialNumber.Enabled = true;
                            cboAccessLevel.Enabled = true;
                            txtPassword.Enabled = true;
                            set_controls_device_tab(true);
                            set_tool_bar_state(session_type, true);
                            set_tab_buttons_state(true);
                            chkPLCModuleEnable.Enabled = true;
                            chkGSMModuleEnable.Enabled = true;
                            chkRFModuleEnable.Enabled = true;
                            chkRS485ModuleEnable.Enabled = true;
                            chkEthernetModuleEnable.Enabled = true;
                            gridRouteTable.Enabled = true;
                            if (udnDataBlockSize.SelectedIndex < 11) udnDataBlockSize.SelectedIndex = 11;

                            set_files_control_state(session_type, access_level, connected);
                        }
                        else
                        {
                            // With no COM ports the port text is cleared and nearly every control
                            // is disabled, including the device tab.
                            cboConnectionType.Enabled = true;
                            txtConnectionTimeout.Enabled = false;
                            cboCOMPort.Text = "";
                            cboCOMPort.Enabled = false;
                            cboServerIP.Enabled = false;
                            cboServerPort.Enabled = false;
                            chkOpticPort.Enabled = false;
                            txtPingPeriod.Enabled = false;
                            cboDeviceSerialNumber.Enabled = false;
                            cboAccessLevel.Enabled = false;
                            txtPassword.Enabled = false;
                            set_tool_bar_state(session_type, false);
                            set_controls_device_tab(false);
                            // set_tool_bar_state(false) above enables the disconnect items for a
                            // single session and the SD disconnect button always, so both are
                            // forced off here. This line must stay after that call.
                            toolStripDisconnect.Enabled = toolStripBtnDisconnect.Enabled = false;
                            set_tab_buttons_state(false);
                            chkPLCModuleEnable.Enabled = false;
                            chkGSMModuleEnable.Enabled = false;
                            chkRFModuleEnable.Enabled = false;
                            chkRS485ModuleEnable.Enabled = false;
                            chkEthernetModuleEnable.Enabled = false;
                            gridRouteTable.Enabled = false;
                            if (udnDataBlockSize.SelectedIndex < 11) udnDataBlockSize.SelectedIndex = 11;

                            set_files_control_state(session_type, access_level, false);
                        }
                    }
                    // The COM branch returns here, so the final cboCOMPort.Enabled = false runs
                    // only after the TCP branch, and an enabled COM box stays enabled.
                    return;
                case Interface.SessionInterface.IF_TCP:
                    // On a connected TCP link the IP and port are also recorded in their recent
                    // lists before the serial.
                    if (connected_to_sd)
                    {
                        cboConnectionType.Enabled = false;
                        txtConnectionTimeout.Enabled = false;
                        cboCOMPort.Enabled = false;
                        cboServerIP.Enabled = false;
                        cboServerPort.Enabled = false;
                        chkOpticPort.Enabled = false;
                        txtPingPeriod.Enabled = false;
                        cboDeviceSerialNumber.Enabled = false;
                        cboAccessLevel.Enabled = false;
                        txtPassword.Enabled = false;
                        set_controls_device_tab(true);
                        set_tool_bar_state(session_type, false);
                        set_tab_buttons_state(false);

                        add_socket_to_list();
                        add_serial_to_list();
                        chkPLCModuleEnable.Enabled = false;
                        chkGSMModuleEnable.Enabled = false;
                        chkRFModuleEnable.Enabled = false;
                        chkRS485ModuleEnable.Enabled = false;
                        chkEthernetModuleEnable.Enabled = false;
                        gridRouteTable.Enabled = false;

                        set_files_control_state(session_type, access_level, connected_to_sd);
                    }
                    else
                    {
                        // On a TCP link that is not connected, the IP, port and ping fields are
                        // enabled and the COM and optic-port controls disabled.
                        cboConnectionType.Enabled = true;
                        txtConnectionTimeout.Enabled = true;
                        cboCOMPort.Enabled = false;
                        cboServerIP.Enabled = true;
                        cboServerPort.Enabled = true;
                        chkOpticPort.Enabled = false;
                        txtPingPeriod.Enabled = true;
                        cboDeviceSerialNumber.Enabled = true;
                        cboAccessLevel.Enabled = true;
                        txtPassword.Enabled = true;
                        set_controls_device_tab(true);
                        set_tool_bar_state(session_type, true);
                        set_tab_buttons_state(true);
                        chkPLCModuleEnable.Enabled = true;
                        chkGSMModuleEnable.Enabled = true;
                        chkRFModuleEnable.Enabled = true;
                        chkRS485ModuleEnable.Enabled = true;
                        chkEthernetModuleEnable.Enabled = true;
                        gridRouteTable.Enabled = true;
                        set_files_control_state(session_type, access_level, connected_to_sd);
                    }
                    break;
            }

            cboCOMPort.Enabled = false;
        }

        /// <summary>
        /// enabled means the form is idle and may start a link, so connected callers pass false.
        /// Connect, SD connect and restart follow enabled, and the SD disconnect button does the
        /// opposite. toolStripDisconnect follows enabled for a permanent session and the opposite
        /// otherwise. For example, a single session with enabled false gives an active Disconnect.
        /// </summary>
        private void set_tool_bar_state(Interface.SessionType session_type, bool enabled)
        {
            toolStripConnect.Enabled = enabled;
            toolStripDisconnect.Enabled = (session_type == Interface.SessionType.PERMANENT_SESSION) ? enabled : !enabled;
            
            toolStripBtnSDConnect.Enabled = enabled;
            toolStripBtnDisconnect.Enabled = !enabled;

            toolStripRestart.Enabled = enabled;
            // Write actions depend on the access level index. USER, and any index matching no
            // level such as -1, gets none. ADMIN gets save and save-to-flash. DEVELOPER also gets
            // reset, erase flash and set serial. An allowed item is active only while enabled is
            // true.
            switch (cboAccessLevel.SelectedIndex)
            {
                default:
                case (int)AccessLevel.USER:
                    toolStripSave.Enabled = false;
                    toolStripSaveToFlash.Enabled = false;
                    toolStripReset.Enabled = false;
                    toolStripEraseFlash.Enabled = false;
                    toolStripSetSerial.Enabled = false;
                    break;
                case (int)AccessLevel.ADMIN:
                    toolStripSave.Enabled = enabled;
                    toolStripSaveToFlash.Enabled = enabled;
                    toolStripReset.Enabled = false;
                    toolStripEraseFlash.Enabled = false;
                    toolStripSetSerial.Enabled = false;
                    break;
                case (int)AccessLevel.DEVELOPER:
                    toolStripSave.Enabled = enabled;
                    toolStripSaveToFlash.Enabled = enabled;
                    toolStripReset.Enabled = enabled;
                    toolStripEraseFlash.Enabled = enabled;
                    toolStripSetSerial.Enabled = enabled;
                    break;
            }
        }
    }
}
