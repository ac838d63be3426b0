/*
 * Keeps the main form's session controls consistent with the connected device and with what the
 * user types. A software-version string is turned into a generation index on device_interface, and
 * that index decides which table, frequency and PLC-identity controls are enabled. A configuration
 * byte decides which module tabs are shown after the fixed leading tabs. The access level in
 * cboAccessLevel affects both of these steps and also fills the password-level list. The rest of
 * the file checks the connection inputs by turning fields pink, rescans COM ports on a timer, and
 * clears every cached interface object whenever the target server changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using static DalteLin.Interface;

namespace DalteLin
{

    public partial class frmMain : Form
    {
        /// <summary>
        /// Метод определяет поколение устройства по версии ПО
        /// и настраивает доступность элементов управления
        /// </summary>
        /// <param name="device_sw_serial">Строка с версией ПО устройства</param>
        private void set_device_generation(string device_sw_serial)
        {
            // A null or empty version returns at once, so neither the generation on
            // device_interface nor any control state is touched.
            if (device_sw_serial == null || device_sw_serial == "") return;
            try
            {
                // Splitting on runs of non-digits keeps only the number groups, so "2.15" gives
                // ["2","15"]. A string that starts with a non-digit gives an empty first element,
                // int.Parse then throws, and the catch below falls back to generation 0.
                string[] ver_str = System.Text.RegularExpressions.Regex.Split(device_sw_serial, @"[^\d]+");
                int version;
                // Any count other than two uses only the first group as whole hundreds: "3" gives
                // 300 and "2.15.1" gives 200. Exactly two groups give major*100+minor, so "2.15"
                // becomes 215.
                if (ver_str.Length != 2) version = int.Parse(ver_str[0]) * 100;
                else version = int.Parse(ver_str[0]) * 100 + int.Parse(ver_str[1]);

                // The loop picks the first index whose threshold is above the device version, or
                // the last index if none is. With thresholds 1.50 and 2.00 and version 170: i=0
                // compares 170 with 150 and goes on; i=1 compares 170 with 200 and breaks, leaving
                // generation 1. An empty array leaves the generation unchanged.
                for (uint i = 0; i < sw_versions_array.Length; i++)
                {
                    // The generation is stored before the comparison, so the index that triggers
                    // the break is the one that stays set.
                    device_interface.set_generation(i);
                    int cur_ver = Convert.ToInt32(sw_versions_array[i] * 100);
                    if (version < cur_ver) break;
                }
            }
            catch (Exception e) { device_interface.set_generation(0); MessageBox.Show(e.Message + ". Не считана версия ПО устройства. Будет использоваться 'G" + device_interface.get_generation().ToString() + "'", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning); }

            // This switch also runs after the catch, and then it sees generation 0.
            switch (device_interface.get_generation())
            {
                // Generation 0 changes no controls, so they keep whatever state an earlier call or
                // the designer gave them.
                case 0: //G0
                    break;
                case 1: //G1
                    // Generations 1 to 5 all enable the three table checkboxes. Only the default
                    // branch disables them.
                    chkPLCTableEnable.Enabled = true;
                    chkRFTableEnable.Enabled = true;
                    chkRS485TableEnable.Enabled = true;
                    // In every branch, the PLC work-frequency label and the low and high frequency
                    // editors are enabled only at the developer access level. Changing the access
                    // level alone does not re-run this method.
                    lblWorkFreqPLC.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblLowFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    numUpDownLowFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblLowFreqHz.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblHighFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    numUpDownHighFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblHighFreqHz.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    // Generation 1 and the default branch enable the PLC version and serial
                    // fields. Generations 2 to 5 disable them.
                    lblPLCVersion.Enabled = true;
                    txtPLCVersion.Enabled = true;
                    lblPLCSerial.Enabled = true;
                    txtPLCSerial.Enabled = true;
                    break;
                case 2: //G2
                    chkPLCTableEnable.Enabled = true;
                    chkRFTableEnable.Enabled = true;
                    chkRS485TableEnable.Enabled = true;
                    lblWorkFreqPLC.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblLowFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    numUpDownLowFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblLowFreqHz.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblHighFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    numUpDownHighFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblHighFreqHz.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblPLCVersion.Enabled = false;
                    txtPLCVersion.Enabled = false;
                    lblPLCSerial.Enabled = false;
                    txtPLCSerial.Enabled = false;
                    break;
                case 3: //G3
                    chkPLCTableEnable.Enabled = true;
                    chkRFTableEnable.Enabled = true;
                    chkRS485TableEnable.Enabled = true;
                    lblWorkFreqPLC.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblLowFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    numUpDownLowFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblLowFreqHz.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblHighFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    numUpDownHighFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblHighFreqHz.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblPLCVersion.Enabled = false;
                    txtPLCVersion.Enabled = false;
                    lblPLCSerial.Enabled = false;
                    txtPLCSerial.Enabled = false;
                    break;
                case 4: //G3 New
                    chkPLCTableEnable.Enabled = true;
                    chkRFTableEnable.Enabled = true;
                    chkRS485TableEnable.Enabled = true;
                    lblWorkFreqPLC.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblLowFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    numUpDownLowFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblLowFreqHz.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblHighFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    numUpDownHighFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblHighFreqHz.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblPLCVersion.Enabled = false;
                    txtPLCVersion.Enabled = false;
                    lblPLCSerial.Enabled = false;
                    txtPLCSerial.Enabled = false;
                    break;
                case 5: //G4
                    chkPLCTableEnable.Enabled = true;
                    chkRFTableEnable.Enabled = true;
                    chkRS485TableEnable.Enabled = true;
                    lblWorkFreqPLC.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblLowFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    numUpDownLowFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblLowFreqHz.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblHighFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    numUpDownHighFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblHighFreqHz.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblPLCVersion.Enabled = false;
                    txtPLCVersion.Enabled = false;
                    lblPLCSerial.Enabled = false;
                    txtPLCSerial.Enabled = false;
                    break;
                default:
                    // The default branch covers any index above 5 that sw_versions_array might
                    // produce.
                    chkPLCTableEnable.Enabled = false;
                    chkRFTableEnable.Enabled = false;
                    chkRS485TableEnable.Enabled = false;
                    lblWorkFreqPLC.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblLowFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    numUpDownLowFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblLowFreqHz.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblHighFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    numUpDownHighFreq.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblHighFreqHz.Enabled = cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER;
                    lblPLCVersion.Enabled = true;
                    txtPLCVersion.Enabled = true;
                    lblPLCSerial.Enabled = true;
                    txtPLCSerial.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Choosing a different server drops every cached object value and unchecks the
        /// module-enable boxes through clear_all_objects_for_all_classes.
        /// </summary>
        private void cboServerIP_SelectedIndexChanged(object sender, EventArgs e)
        {
            clear_all_objects_for_all_classes();
        }

        /// <summary>
        /// Same reset as for the server IP, triggered by choosing a different port from the list.
        /// </summary>
        private void cboServerPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            clear_all_objects_for_all_classes();
        }

        /// <summary>
        /// Метод настраивает в зависимости от параметров прибора в device_config
        ///     1) Вкладки передачи данных (PLC, GSM, RF1, RS485, Ethernet)
        ///     2) Таблицы
        /// </summary>
        /// <param name="device_config"></param>
        private void set_device_config(byte[] device_config)
        {
            // Tabs at this index and after it are detached and rebuilt from the configuration
            // bits. Below the developer level, this removes the download and monitoring tabs if
            // they sit at positions 3 and 4.
            int first_tab_to_remove = 3; // Номер первой вкладки для удаления
            // The selected page is remembered before any tabs are detached, so it can be selected
            // again at the end if it is still present.
            TabPage curr_tab = tabControl.SelectedTab;
            // The array must hold at least one byte. An empty array throws here, before any tab is
            // changed.
            device_interface.device_config = device_config[0]; // Всегда кладём в device_config
            
            if (cboAccessLevel.SelectedIndex == (int)AccessLevel.DEVELOPER)
            {
                // The developer level keeps five fixed tabs. Download and monitoring are inserted at positions 3
                // and 4 so they sit ahead of the module tabs.
                first_tab_to_remove = 5;
                if (!tabControl.TabPages.Contains(tabDownload)) tabControl.TabPages.Insert(3, tabDownload);
                if (!tabControl.TabPages.Contains(tabMonitoring)) tabControl.TabPages.Insert(4, tabMonitoring);
            }

            while (tabControl.TabPages.Count > first_tab_to_remove) tabControl.TabPages[first_tab_to_remove].Parent = null; //отцепление вкладки

            // И снова прицепляем
            if (((device_config[0]) & 0x01) == 0x01) { if (!tabControl.TabPages.Contains(tabPLC)) tabControl.TabPages.Insert(tabControl.TabPages.Count, tabPLC); }
            // Together with the PLC line above, bits 0 to 4 of the first byte add PLC, GSM, RF,
            // RS485 and Ethernet tabs at the end, in that order. For example, 0x05 shows PLC and
            // RF. The Contains checks matter only for tabs that were not detached.
            if (((device_config[0] >> 1) & 0x01) == 0x01) { if (!tabControl.TabPages.Contains(tabGSM)) tabControl.TabPages.Insert(tabControl.TabPages.Count, tabGSM); }
            if (((device_config[0] >> 2) & 0x01) == 0x01) { if (!tabControl.TabPages.Contains(tabRF)) tabControl.TabPages.Insert(tabControl.TabPages.Count, tabRF); }
            if (((device_config[0] >> 3) & 0x01) == 0x01) { if (!tabControl.TabPages.Contains(tabRS485)) tabControl.TabPages.Insert(tabControl.TabPages.Count, tabRS485); }
            if (((device_config[0] >> 4) & 0x01) == 0x01) { if (!tabControl.TabPages.Contains(tabEthernet)) tabControl.TabPages.Insert(tabControl.TabPages.Count, tabEthernet); }
            // The files tab is always added last, whatever the configuration bits say.
            if (!tabControl.TabPages.Contains(tabFiles)) tabControl.TabPages.Insert(tabControl.TabPages.Count, tabFiles);

            // The list of levels a password can be set for depends on the current level: user gets
            // none, admin gets two, developer gets all three. Every branch also blanks the chosen
            // level and the password text.
            switch (cboAccessLevel.SelectedIndex)
            {
                // Any index outside the three known levels is treated like the user level.
                case (int)AccessLevel.USER:
                default:
                    cboAccLevelForPaswSet.Items.Clear();
                    cboAccLevelForPaswSet.Text = "";
                    txtPasswordToSet.Text = "";
                    break;
                case (int)AccessLevel.ADMIN:
                    cboAccLevelForPaswSet.Items.Clear();
                    cboAccLevelForPaswSet.Items.Add("Пользователь");
                    cboAccLevelForPaswSet.Items.Add("Администратор");
                    cboAccLevelForPaswSet.Text = "";
                    txtPasswordToSet.Text = "";
                    break;
                case (int)AccessLevel.DEVELOPER:
                    cboAccLevelForPaswSet.Items.Clear();
                    cboAccLevelForPaswSet.Items.Add("Пользователь");
                    cboAccLevelForPaswSet.Items.Add("Администратор");
                    cboAccLevelForPaswSet.Items.Add("Разработчик");
                    cboAccLevelForPaswSet.Text = "";
                    txtPasswordToSet.Text = "";
                    break;
            }

            // The earlier tab is selected again only if it survived the rebuild. Otherwise the tab
            // control keeps whatever selection detaching left behind.
            if (curr_tab != null && tabControl.TabPages.Contains(curr_tab)) tabControl.SelectedTab = curr_tab;
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Settings are saved only when the form closes, so changes made during the session are
            // persisted at that point.
            SaveSettings();
        }

        private void frmMain_Shown(object sender, EventArgs e)
        {
            // The boolean result is ignored here. The call is made so that invalid saved serial,
            // IP or port values are shown in pink, with warnings, as soon as the form appears.
            connect_parameters_valid();
            gridRoute_cell_freeze();
        }

        /// <summary>
        /// Событие возникает при активации формы
        /// Если выбран диск устройства, список файлов и папок получает фокус
        /// и для выделенного элемента повторно вызывается обработчик ItemSelectionChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmMain_Activated(object sender, EventArgs e)
        {
            // The rest runs only when the device disk is the selected source.
            if (IsDalteLinDiskSelected())
            {
                ListViewFilesFolders.Focus();
                // The selection handler is called by hand with a synthetic "selected" event for
                // the first selected item. This re-runs whatever that handler shows for it when
                // the form is activated again.
                if (ListViewFilesFolders.SelectedItems.Count > 0)
                    ListViewFilesFolders_ItemSelectionChanged(ListViewFilesFolders, new ListViewItemSelectionChangedEventArgs(ListViewFilesFolders.SelectedItems[0], ListViewFilesFolders.SelectedItems[0].Index, true));
            }
        }

        private void timerCOMRefresh_Tick(object sender, EventArgs e)
        {
            // The port list is read once per tick. Each comparison below uses this snapshot, and
            // each reload reads the list again.
            string[] port_names = SerialPort.GetPortNames();
            if (port_names.Length > 0)
            {
                try
                {
                    string[] listed_ports = new string[cboCOMPort.Items.Count]; // формируем массив из портов в списке
                    cboCOMPort.Items.CopyTo(listed_ports, 0);

                    // While the connection-type box is enabled, every tick puts the form back into
                    // the no-session control state.
                    if (cboConnectionType.Enabled) // Проверяем - не идёт ли сейчас обмен с устройством
                    {
                        form_control_handled(SessionType.NO_SESSION, cboAccessLevel.SelectedIndex, 0);
                    }

                    // A change in port count means a port appeared or disappeared. The list is
                    // reloaded, the first port is selected, and the device-tab controls are
                    // enabled.
                    if (listed_ports.Length != port_names.Length) // проверяем загружены ли COM порты
                    {
                        string[] new_port_names = SerialPort.GetPortNames();
                        cboCOMPort.Items.Clear();
                        cboCOMPort.Items.AddRange(new_port_names);
                        // Setting index 0 is safe here because this branch runs only when at least
                        // one port exists.
                        cboCOMPort.SelectedIndex = 0;
                        set_controls_device_tab(true);

                        // Если был отправлен перезапуск устройства, выбираем прежний порт
                        if (restart_was_send)
                        {
                            // After a restart command, the port that was in use before is looked
                            // for by name. The flag is cleared only once that port is back, so
                            // later ticks keep looking until it returns.
                            for (int i = 0; i < cboCOMPort.Items.Count; i++)
                            {
                                if (current_com_port_name == new_port_names[i]) { cboCOMPort.SelectedIndex = i; restart_was_send = false; break; }
                            }
                        }
                    }
                    else for (int i = 0; i < cboCOMPort.Items.Count; i++) // если загружены, то проверяем на равенство
                        {
                            // When the counts are equal, the lists are compared position by
                            // position. The same ports in a different order also count as a
                            // change, and the list is reloaded with the first port selected.
                            if (listed_ports[i] != port_names[i])
                            {
                                cboCOMPort.Items.Clear();
                                cboCOMPort.Items.AddRange(SerialPort.GetPortNames());
                                cboCOMPort.SelectedIndex = 0;
                                break;
                            }
                        }
                }
                catch (Exception ex) { MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
            }
            else if (cboConnectionType.Enabled) // Нет СОМ портов. Очищаем список и отключаемся,
                                                // чтобы не работать с пустым списком com портов
            {
                // With no ports at all, the list is emptied and the form is reset, but only when
                // no exchange is running. During an exchange the list is left as it is.
                cboCOMPort.Items.Clear();
                form_control_handled(SessionType.NO_SESSION, cboAccessLevel.SelectedIndex, 0);
            }
        }

        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            // Validation runs only while the user is typing in the box. Text set from code, when
            // the box has no focus, is not checked.
            if (txtPassword.Focused)
            {
                try
                {
                    // The text goes through GetBytesFromString and back through the system default
                    // encoding. The length rule is then applied to the decoded result, not to the
                    // raw text.
                    string password_text = Encoding.Default.GetString(GetBytesFromString(txtPassword.Text));
                    // Fewer than six decoded characters, or any exception from the conversion,
                    // turns the box pink. No message is shown.
                    if (password_text.Length < 6) throw new ApplicationException();
                    txtPassword.BackColor = SystemColors.Window;
                }
                catch (Exception) { txtPassword.BackColor = Color.Pink; }
            }
        }

        private void cboDeviceSerialNumber_TextChanged(object sender, EventArgs e)
        {
            // Like the password box, this check runs only while the field has focus.
            if (cboDeviceSerialNumber.Focused)
            {
                try
                {
                    // While typing, any length from 1 to 15 is accepted, so a partial number is
                    // not flagged. Letters, an empty field or more than 15 characters are flagged.
                    // Only letters are rejected, so spaces or punctuation pass this test.
                    if (cboDeviceSerialNumber.Text.Any(c => Char.IsLetter(c)) || cboDeviceSerialNumber.Text.Length == 0 || cboDeviceSerialNumber.Text.Length > 15)
                    {
                        cboDeviceSerialNumber.BackColor = Color.Pink;
                        // After the OK-only warning is dismissed with OK, the method returns and
                        // the white reset below is skipped. The field stays pink, and the warning
                        // comes back on each further keystroke that keeps it invalid.
                        if (MessageBox.Show("Некорректное значение. Адрес должен состоять из 15 цифр", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK) return; ;
                    }
                    cboDeviceSerialNumber.BackColor = Color.White;
                }
                catch (Exception ex) { cboDeviceSerialNumber.BackColor = Color.Pink; MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
            }
        }

        private void cboDeviceSerialNumber_Validating(object sender, CancelEventArgs e)
        {
            try //числа
            {
                // On leaving the field, the length must be exactly 15. e.Cancel is never set, so
                // focus still moves on; only the colour and the warning mark the value.
                if (cboDeviceSerialNumber.Text.Any(c => Char.IsLetter(c)) || cboDeviceSerialNumber.Text.Length != 15)
                {
                    cboDeviceSerialNumber.BackColor = Color.Pink;
                    if (MessageBox.Show("Некорректное значение. Адрес должен состоять из 15 цифр", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK) return; ;
                }
                cboDeviceSerialNumber.BackColor = Color.White;
            }
            catch (Exception ex) { cboDeviceSerialNumber.BackColor = Color.Pink; MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
        }

        private void txtPingPeriod_TextChanged(object sender, EventArgs e)
        {
            if (txtPingPeriod.Focused)
            {
                // The period starts at 0 so the range checks below have a value even when parsing
                // fails.
                int period = 0;
                try
                {
                    // Empty text, a lone minus sign or any non-integer fails here, and a warning
                    // is shown for each such keystroke.
                    if (!Int32.TryParse(txtPingPeriod.Text, out period))
                    {
                        txtPingPeriod.BackColor = Color.Pink;
                        if (MessageBox.Show("Некорректное значение. Введите число от 0 до 10", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK) return; ;
                    }
                    // Out-of-range values are clamped by rewriting the text. This raises
                    // TextChanged again while the box still has focus, so the handler runs once
                    // more with the clamped value. For example, typing "15" becomes "10", and the
                    // second pass parses 10 and turns the box white.
                    if (period < 0) txtPingPeriod.Text = "0";
                    if (period > 10) txtPingPeriod.Text = "10";

                    txtPingPeriod.BackColor = Color.White;
                }
                catch (Exception ex) { txtPingPeriod.BackColor = Color.Pink; MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
            }
        }

        private void cboServerPort_TextChanged(object sender, EventArgs e)
        {
            if (cboServerPort.Focused)
            {
                try
                {
                    ushort port;
                    // UInt16.TryParse already rejects negative values and anything above 65535,
                    // and port 0 is rejected separately. The length limit also rejects zero-padded
                    // text: "000080" parses to 80 but has six characters, so it is marked invalid.
                    if (!UInt16.TryParse(cboServerPort.Text, out port) || port == 0 || cboServerPort.Text.Length == 0 || cboServerPort.Text.Length > 5)
                    {
                        cboServerPort.BackColor = Color.Pink;
                        if (MessageBox.Show("Некорректное значение. IP порт должен быть в интервале 1-65535", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK) return; ;
                    }
                    else cboServerPort.BackColor = Color.White;
                }
                catch (Exception ex) { cboServerPort.BackColor = Color.Pink; MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
            }
        }

        private void cboServerIP_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                IPAddress ip_address; // экземпляр для проверки введённого IP
                // A value passes only if IPAddress.TryParse accepts it and the text, after the
                // GetBytesFromString conversion and decoding with the default encoding, is exactly
                // four characters long. Both failures show the same warning.
                if (!IPAddress.TryParse(cboServerIP.Text, out ip_address))
                {
                    cboServerIP.BackColor = Color.Pink;
                    if (MessageBox.Show("Некорректное значение. IP Адрес должен состоять из 4 чисел 0-255, разделённых точкой", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK) return; ;
                }
                else if (Encoding.Default.GetString(GetBytesFromString(cboServerIP.Text)).Length != 4)
                {
                    cboServerIP.BackColor = Color.Pink;
                    if (MessageBox.Show("Некорректное значение. IP Адрес должен состоять из 4 чисел 0-255, разделённых точкой", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK) return; ;
                }
                else cboServerIP.BackColor = Color.White;
            }
            catch (Exception ex) { cboServerIP.BackColor = Color.Pink; MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
        }

        private void cboServerPort_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                ushort port;
                // Same port rule as the text-change handler, applied when focus leaves the box.
                // e.Cancel is not set, so focus is not held here.
                if (!UInt16.TryParse(cboServerPort.Text, out port) || port == 0 || cboServerPort.Text.Length == 0 || cboServerPort.Text.Length > 5)
                {
                    cboServerPort.BackColor = Color.Pink;
                    if (MessageBox.Show("Некорректное значение. IP порт должен быть в интервале 1-65535", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK) return; ;
                }
                else cboServerPort.BackColor = Color.White;
            }
            catch (Exception ex) { cboServerPort.BackColor = Color.Pink; MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
        }

        private void txtConnectionTimeout_TextChanged(object sender, EventArgs e)
        {
            if (txtConnectionTimeout.Focused)
            {
                int timeout = 0;
                try
                {
                    // Unlike the ping period, a parse failure here only warns, and an exception
                    // turns the box pink without a message.
                    if (!Int32.TryParse(txtConnectionTimeout.Text, out timeout))
                    {
                        txtConnectionTimeout.BackColor = Color.Pink;
                        if (MessageBox.Show("Некорректное значение. Введите число от 1 до 20", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK) return; ;
                    }
                    // Clamping to 1 to 20 rewrites the text, which re-enters this handler with the
                    // in-range value. For example, "0" becomes "1" and then passes.
                    if (timeout < 1) txtConnectionTimeout.Text = "1";
                    if (timeout > 20) txtConnectionTimeout.Text = "20";

                    txtConnectionTimeout.BackColor = Color.White;
                }
                catch (Exception) { txtConnectionTimeout.BackColor = Color.Pink; }
            }
        }

        private void cboConnectionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching the connection type first puts the form back into the no-session control
            // state.
            form_control_handled(SessionType.NO_SESSION, cboAccessLevel.SelectedIndex, 0);

            // Устанавливаем по умолчанию значение таймаута
            if (cboConnectionType.SelectedIndex == 0) txtConnectionTimeout.Text = "1";
            // Index 1 is the TCP connection type checked in connect_parameters_valid. The box's
            // focus is not in the timeout field here, so these defaults skip that field's
            // text-change validation.
            if (cboConnectionType.SelectedIndex == 1) txtConnectionTimeout.Text = "5";
        }

        private void cboAccessLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Tabs are rebuilt first, for the new level, and only then are the control states for
            // no session applied.
            set_device_config(get_device_config());
            set_controls_state(SessionType.NO_SESSION, cboAccessLevel.SelectedIndex, 0);
        }

        private bool connect_parameters_valid()
        {
            // Every check runs even after an earlier one fails, so the user can get several
            // warnings in one call. The result is false if any check below clears it.
            bool retVal = true;
            // --- Проверка правильности введённого серийного номера ---
            try
            {
                // The serial number must be exactly 15 characters long and contain no letters.
                // This is the same rule as in the field's Validating handler.
                if (cboDeviceSerialNumber.Text.Any(c => Char.IsLetter(c)) || cboDeviceSerialNumber.Text.Length != 15)
                {
                    cboDeviceSerialNumber.BackColor = Color.Pink;
                    MessageBox.Show("Неверно введён серийный номер устройства", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    retVal = false;
                }
                else cboDeviceSerialNumber.BackColor = Color.White;
            }
            catch (Exception ex) { cboDeviceSerialNumber.BackColor = Color.Pink; MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning); retVal = false; }

            // --- Параметры TCP соединения ---
            if (cboConnectionType.SelectedIndex == 1)
            {
                // Проверяем правильность ввода IP адреса
                try
                {
                    IPAddress ip_address; // Экземпляр класса для проверки введённого IP адреса
                    // IP and port are checked only for connection type 1, TCP. Other connection
                    // types skip the IP and port checks.
                    if (!IPAddress.TryParse(cboServerIP.Text, out ip_address))
                    {
                        cboServerIP.BackColor = Color.Pink;
                        if (MessageBox.Show("Некорректное значение. IP Адрес должен состоять из 4 чисел 0-255, разделённых точкой", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK) retVal = false;
                    }
                    else if (Encoding.Default.GetString(GetBytesFromString(cboServerIP.Text)).Length != 4)
                    {
                        cboServerIP.BackColor = Color.Pink;
                        if (MessageBox.Show("Некорректное значение. IP Адрес должен состоять из 4 чисел 0-255, разделённых точкой", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK) retVal = false;
                    }
                    else cboServerIP.BackColor = Color.White;
                }
                catch (Exception ex) { cboServerIP.BackColor = Color.Pink; MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning); retVal = false; }

                // Проверяем правильность ввода IP порта
                try
                {
                    ushort port;
                    // Port text must parse as 1 to 65535 and be at most five characters long, as
                    // in the field's own handlers.
                    if (!UInt16.TryParse(cboServerPort.Text, out port) || port == 0 || cboServerPort.Text.Length == 0 || cboServerPort.Text.Length > 5)
                    {
                        cboServerPort.BackColor = Color.Pink;
                        if (MessageBox.Show("Некорректное значение. IP порт должен быть в интервале 1-65535", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK) retVal = false;
                    }
                    else cboServerPort.BackColor = Color.White;
                }
                catch (Exception ex) { cboServerPort.BackColor = Color.Pink; MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
            }
            // The result reflects the serial check for every connection type, and for TCP it also
            // reflects the IP and port checks.
            return retVal;
        }

        /// <summary>
        /// Метод проходит все классы и очищает все объекты классов,
        /// а также снимает флажки включения модулей
        /// </summary>
        private void clear_all_objects_for_all_classes()
        {
            // DATA OBIS //////////////
            foreach (IfaceObj obj in device_interface.get_objects(DevClass.DATA))
            {
                // Object 0 is skipped in every class. In the DATA class, object 5 is also kept
                // when the application runs as the GSM modem configuration, so its value survives
                // a server change.
                if (obj.Id != 0 && !(m_application == frmMain.AppCFG.GSMModem && obj.Id == 5))
                    device_interface.GetDATAClass().clear(obj.Id);
            }
            //////////////////////////

            // PLC OBIS ////////////////
            foreach (IfaceObj obj in device_interface.get_objects(DevClass.PLC))
            {
                // Each class below follows the same pattern: every object except 0 is cleared
                // through that class's own accessor.
                if (obj.Id != 0)
                    device_interface.GetPLCClass().clear(obj.Id);
            }
            ////////////////////////////

            // GSM OBIS ///////////////
            foreach (IfaceObj obj in device_interface.get_objects(DevClass.GSM))
            {
                if (obj.Id != 0)
                    device_interface.GetGSMClass().clear(obj.Id);
            }
            ///////////////////////////

            // RF1 OBIS //////////////
            foreach (IfaceObj obj in device_interface.get_objects(DevClass.RF))
            {
                if (obj.Id != 0)
                    device_interface.GetRF1Class().clear(obj.Id);
            }
            /////////////////////////

            // RS485 OBIS ///////////
            foreach (IfaceObj obj in device_interface.get_objects(DevClass.RS485))
            {
                if (obj.Id != 0)
                    device_interface.GetRS485Class().clear(obj.Id);
            }
            /////////////////////////

            // ETHERNET OBIS /////////////
            foreach (IfaceObj obj in device_interface.get_objects(DevClass.ETHERNET))
            {
                if (obj.Id != 0)
                    device_interface.GetETHERNETClass().clear(obj.Id);
            }
            //////////////////////////////

            // RTC OBIS /////////////
            foreach (IfaceObj obj in device_interface.get_objects(DevClass.RTC))
            {
                if (obj.Id != 0)
                    device_interface.GetRTCClass().clear(obj.Id);
            }
            ////////////////////

            foreach (IfaceObj obj in device_interface.get_objects((byte)Interface.IClasses.ICRF1))
            {
                // Objects listed under the ICRF1 interface class are cleared through the RF1 class
                // accessor, the same one used for the RF objects above.
                if (obj.Id != 0)
                    device_interface.GetRF1Class().clear(obj.Id);
            }

            // After the objects are cleared, all five module-enable checkboxes are unchecked to
            // match the empty state.
            chkPLCModuleEnable.Checked = false;
            chkGSMModuleEnable.Checked = false;
            chkRFModuleEnable.Checked = false;
            chkRS485ModuleEnable.Checked = false;
            chkEthernetModuleEnable.Checked = false;
        }
    }
}
