/*
 * Handlers on the main form that program a device through the device_interface command queue and
 * show its clock and power settings. Each action that talks to the device first checks that the
 * queue is empty. It then validates input, connects with connect_to_device and queues a fixed
 * batch of commands: a login carrying the access level and password, the work itself, and an
 * IClear command on DEVICE id 7. Finally it sets the progress bar to the queue length and calls
 * SendNext. Values to write are first stored in the interface's DATA or RTC class objects, and the
 * command payload is read back from there. Device date and time replies are parsed into the shared
 * dt_device fields, and a timer then advances the shown device time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace DalteLin
{
    public partial class frmMain : Form
    {
        #region Устройство

        //Нажатие на кнопку "Установить серийный номер платы"
        private void btnPCBSerialSet_Click(object sender, EventArgs e)
        {
            // A new batch starts only when AssertEmptyQueue returns true, so the four commands
            // queued below are never mixed with a batch still running. The progress bar count
            // taken later then covers only this batch.
            if (!(device_interface.AssertEmptyQueue())) return;

            const string err_mess = "Неверно задан серийный номер платы";

            // The serial must be exactly 15 characters, and any letter rejects it. Only letters
            // are checked, so digits, spaces or punctuation pass. For example, "123456789012345"
            // passes, while "12345678901234A" or a 14-digit string shows the warning.
            if (txtPCBSerial.Text.Length != 15 || (txtPCBSerial.Text.Any(c => char.IsLetter(c)))) 
            {
                MessageBox.Show(err_mess, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            try
            {
                if (!(connect_parameters_valid())) return;

                // The serial is stored in the DATA class object before connecting. The write
                // command below takes its payload from data_obj.get on the same id, so the stored
                // bytes are what gets sent.
                ICData data_obj = device_interface.GetDATAClass();

                data_obj.set((byte)DIface.PCB_SERIAL_NUMBER, Encoding.ASCII.GetBytes(this.txtPCBSerial.Text));

                // The connection id is built from the device serial combo box: its characters at
                // index 5 to 14 get a "00000" prefix, giving 15 characters. For example,
                // "123456789012345" becomes "000006789012345". A text shorter than 15 characters
                // makes Substring throw, and the catch block below shows that message.
                if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
                {
                    //Поставить в очередь команду "Вход и проверка уровня доступа"
                    byte[] tx_buff = new byte[7];
                    // The login payload is 7 bytes: byte 0 holds the selected access level index,
                    // and bytes 1 to 6 hold the first six bytes that GetBytesFromString returns
                    // for the password. If fewer than six bytes come back, Array.Copy throws and
                    // the catch block reports it.
                    tx_buff[0] = (byte)cboAccessLevel.SelectedIndex;
                    Array.Copy(GetBytesFromString(txtPassword.Text), 0, tx_buff, 1, 6);

                    // The queue order is login (ISet on DEVICE id 7), a SOFT_VERSION read, the
                    // DATA write, then IClear on DEVICE id 7. Every command here passes the optic
                    // flag only when the optic checkbox is both visible and checked.
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7,
                        (byte)Interface.IMethods.ISet, tx_buff, chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Считывание кофигурации устройства"
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION,
                        (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Запись конфигурации в устройство"
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DATA, (byte)DIface.PCB_SERIAL_NUMBER,
                        (byte)Interface.IMethods.ISet, data_obj.get((byte)DIface.PCB_SERIAL_NUMBER), chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Выход из режима программирования"
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7,
                        (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked);

                    // The queue count is read after all four commands are queued, so the bar's
                    // range matches the whole batch before the first command goes out.
                    progress_bar_init(device_interface.GetQueueCount());//Инициализация прогрессбара обработки команд из очереди
                    device_interface.SendNext();
                }
                else
                {
                    if (MessageBox.Show(connect_failed, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK) return;
                }
            }
            catch (Exception ex)
            {
                // This catch also covers failures from Substring, Array.Copy, the encoders and the
                // interface calls, so none of them escapes the click handler.
                MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        //Нажатие на кнопку "Установить серийный номер устройства"
        private void btnDeviceSerialSet_Click(object sender, EventArgs e)
        {
            if (!(device_interface.AssertEmptyQueue())) return;

            const string err_mess = "Неверно задан серийный номер устройства";

            // The same rule as for the PCB serial applies: exactly 15 characters and no letters.
            if (txtDeviceSerial.Text.Length != 15 || (txtDeviceSerial.Text.Any(c => char.IsLetter(c))))
            {
                MessageBox.Show(err_mess, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            try
            {
                if (!(connect_parameters_valid())) return;

                ICData data_obj = device_interface.GetDATAClass();

                // Encoding.ASCII turns any character outside ASCII into '?', so the stored serial
                // always has one byte per character.
                data_obj.set((byte)DIface.DEVICE_SERIAL_NUMBER, Encoding.ASCII.GetBytes(this.txtDeviceSerial.Text));

                if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
                {
                    //Поставить в очередь команду "Вход и проверка уровня доступа"
                    byte[] tx_buff = new byte[7];
                    tx_buff[0] = (byte)cboAccessLevel.SelectedIndex;
                    Array.Copy(GetBytesFromString(txtPassword.Text), 0, tx_buff, 1, 6);

                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7,
                        (byte)Interface.IMethods.ISet, tx_buff, chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Считывание кофигурации устройства"
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION,
                        (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Запись конфигурации в устройство"
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DATA, (byte)DIface.DEVICE_SERIAL_NUMBER,
                        (byte)Interface.IMethods.ISet, data_obj.get((byte)DIface.DEVICE_SERIAL_NUMBER), chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Выход из режима программирования"
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7,
                        (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked);

                    progress_bar_init(device_interface.GetQueueCount());//Инициализация прогрессбара обработки команд из очереди
                    device_interface.SendNext();
                }
                else
                {
                    if (MessageBox.Show(connect_failed, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK) return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        //Нажатие на кнопку "Установить модель устройства"
        private void btnDeviceModelSet_Click(object sender, EventArgs e)
        {
            if (!(device_interface.AssertEmptyQueue())) return;

            const string err_mess = "Не задана модель устройства";

            // The model is only required to be non-empty. No length or character check is made
            // here, and non-ASCII characters are stored as '?' by the ASCII encoder.
            if (txtDeviceModel.Text.Length < 1)
            {
                MessageBox.Show(err_mess, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            try
            {
                if (!(connect_parameters_valid())) return;

                ICData data_obj = device_interface.GetDATAClass();

                data_obj.set((byte)DIface.TYPE_DEVICE, Encoding.ASCII.GetBytes(this.txtDeviceModel.Text));

                if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
                {
                    //Поставить в очередь команду "Вход и проверка уровня доступа"
                    byte[] tx_buff = new byte[7];
                    tx_buff[0] = (byte)cboAccessLevel.SelectedIndex;
                    Array.Copy(GetBytesFromString(txtPassword.Text), 0, tx_buff, 1, 6);

                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7,
                        (byte)Interface.IMethods.ISet, tx_buff, chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Считывание кофигурации устройства"
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION,
                        (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Запись конфигурации в устройство"
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DATA, (byte)DIface.TYPE_DEVICE,
                        (byte)Interface.IMethods.ISet, data_obj.get((byte)DIface.TYPE_DEVICE), chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Выход из режима программирования"
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7,
                        (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked);

                    progress_bar_init(device_interface.GetQueueCount());//Инициализация прогрессбара обработки команд из очереди
                    device_interface.SendNext();
                }
                else
                {
                    if (MessageBox.Show(connect_failed, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK) return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        //Нажатие на кнопку "Установить пароль"
        private void btnPasswordSet_Click(object sender, EventArgs e)
        {
            if (!(device_interface.AssertEmptyQueue())) return;

            try
            {
                if (!(connect_parameters_valid())) return;

                // The length is checked on the string decoded back from the bytes that will be
                // sent, not on the raw textbox text. With Encoding.Default, fewer than 6 resulting
                // characters rejects the password.
                byte[] new_password = GetBytesFromString(txtPasswordToSet.Text);
                string password_str = Encoding.Default.GetString(new_password);

                if (password_str.Length < 6)
                {
                    MessageBox.Show("Неверный пароль", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }

                //Номер поля пароля зависит от выбранного уровня доступа
                byte password_id = (byte)(10 + cboAccLevelForPaswSet.SelectedIndex);

                // The password field id is 10 plus the access level index chosen for the new
                // password: index 0 gives id 10, 1 gives 11, 2 gives 12. The same id is used for
                // both the stored value and the write command below.
                ICData data_obj = device_interface.GetDATAClass();

                // The new password bytes are stored in the DATA object under the computed id. The
                // write command below sends data_obj.get(password_id), so it carries exactly these
                // bytes.
                data_obj.set(password_id, new_password);

                // Login uses the current password from txtPassword, not the new one, so the
                // session opens with the old credentials before the new password field is written.
                if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
                {
                    //Поставить в очередь команду "Вход и проверка уровня доступа"
                    byte[] tx_buff = new byte[7];
                    tx_buff[0] = (byte)cboAccessLevel.SelectedIndex;
                    Array.Copy(GetBytesFromString(txtPassword.Text), 0, tx_buff, 1, 6);

                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7,
                        (byte)Interface.IMethods.ISet, tx_buff, chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Считывание кофигурации устройства"
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION,
                        (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Запись пароля в устройство"
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DATA, password_id,
                        (byte)Interface.IMethods.ISet, data_obj.get(password_id), chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Выход из режима программирования"
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7,
                        (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked);

                    progress_bar_init(device_interface.GetQueueCount());//Инициализация прогрессбара обработки команд из очереди
                    device_interface.SendNext();
                }
                else
                {
                    if (MessageBox.Show(connect_failed, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK) return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }


        //Проверка заполненности полей перед записью конфигурации в устройство
        private bool IsDATA_save_enable()
        {
            // Object 5 is refreshed from get_device_config before the check, so it is validated
            // with the form's current configuration rather than an older stored value.
            ICData data_obj = device_interface.GetDATAClass();
            data_obj.set(5, get_device_config());

            IfaceObj[] data_objects = device_interface.get_objects(DevClass.DATA);

            bool fill_enable = true;
            string field_text;

            foreach (IfaceObj obj in data_objects)
            {
                // Ids 0 and 7 to 12 are left out of the fill check. These include ids 10 to 12,
                // which the password handler writes, so empty password fields do not block saving.
                if((obj.Id != 0) && (obj.Id != 7) && (obj.Id != 8) &&
                   (obj.Id != 9) && (obj.Id != 10) && (obj.Id != 11) && (obj.Id != 12))
                {
                    // Only objects valid for the connected generation are checked, meaning
                    // GenerationInclude is at most the generation and GenerationExclude is
                    // greater. For generation 2, an object with include 1 and exclude 3 is
                    // checked, while one with exclude 2 is skipped.
                    if ((obj.GenerationInclude <= device_interface.get_generation()) && (obj.GenerationExclude > device_interface.get_generation()))
                    {
                        // The checks run in order: null, then length for id 3, then empty text.
                        // Each failure shows one message naming the field and stops the loop, so
                        // the user sees at most one problem per call.
                        if (obj.IsNull)
                        {
                            string error = "Вкладка 'Устройство', поле '" + obj.Name + "' не заполнено";
                            MessageBox.Show(error, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            fill_enable = false;
                            break;
                        }

                        // The value is decoded as ASCII with all NUL characters removed, so
                        // padding does not count toward the length tests below.
                        field_text = Encoding.ASCII.GetString(obj.AsBytes).Replace("\0", "");

                        // Id 3 must fill its full declared length once NULs are removed. If Len is
                        // 15 and only 12 characters remain, the field is reported as filled
                        // wrongly.
                        if((obj.Id == 3) && (field_text.Length != obj.Len))
                        {
                            string error = "Вкладка 'Устройство', поле '" + obj.Name + "' заполнено неверно";
                            MessageBox.Show(error, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            fill_enable = false;
                            break;
                        }

                        if(field_text.Length == 0)
                        {
                            string error = "Вкладка 'Устройство', поле '" + obj.Name + "' не заполнено";
                            MessageBox.Show(error, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            fill_enable = false;
                            break;
                        }
                    }   
                }
            }
            // The result is true only if every checked object passed. The first failure sets it to
            // false and ends the loop.
            return fill_enable;
        }

        //Нажатие на кнопку "Перезапустить устройство"
        private void toolStripRestart_Click(object sender, EventArgs e)
        {
            if (!(device_interface.AssertEmptyQueue())) return;

            // Only an explicit No cancels. The dialog offers just Yes and No, so Yes continues to
            // the reset.
            if (MessageBox.Show("Будет выполнен сброс устройства. Продолжить?", sw_name, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.No)
                return;

            try
            {
                restart_was_send = true;//Признак, что была отправлена команда перезапуска устройства. По этой команде не будет получен ответ, т.к. устройство рестартует

                current_com_port_name = cboCOMPort.Text; //Запомнить выбранный порт, т.к. после перезагрузки устройства этот выбор на форме меняется

                // This handler connects without calling connect_parameters_valid first. The flag
                // and port name above are set before the connection attempt.
                if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
                {
                    //Поставить в очередь команду "Вход и проверка уровня доступа"
                    byte[] tx_buff = new byte[7];
                    tx_buff[0] = (byte)cboAccessLevel.SelectedIndex;
                    Array.Copy(GetBytesFromString(txtPassword.Text), 0, tx_buff, 1, 6);

                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7,
                        (byte)Interface.IMethods.ISet, tx_buff, chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Перезагрузка устройства"
                    byte[] restart_frame = new byte [] { 0xCA, 1, 2 };
                    // The reset frame is passed as raw bytes through SendOneCmd instead of
                    // SendCmd. It sits between the login and the exit commands in the queue.
                    device_interface.SendOneCmd(restart_frame, chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Выход из режима программирования"
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7,
                        (byte)Interface.IMethods.IClear, null, false);

                    // The count covers login, reset and exit, so the bar's range is set for three
                    // queued entries.
                    progress_bar_init(device_interface.GetQueueCount());//Инициализация прогрессбара обработки команд из очереди
                    device_interface.SendNext();
                }
                else
                {
                    if (MessageBox.Show(connect_failed, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK) return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }
   
        //Нажатие на кнопку "Установить серийный номер прибора"
        private void toolStripSetSerial_Click(object sender, EventArgs e)
        {
            if (!(device_interface.AssertEmptyQueue())) return;

           // Only the warning is shown, and nothing is sent. The empty-queue check still runs
           // first.
           MessageBox.Show("В данной версии конфигуратора установка серийного номера устройства не поддерживается", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        //Изменение кода доступа, для которого надо установить пароль
        private void cboAccLevelForPaswSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any typed password is discarded when the target access level changes, so it cannot
            // be written into a different level's field by mistake.
            txtPasswordToSet.Text = "";
        }

        private void toolStripAbout_Click(object sender, EventArgs e)
        {
            // The about form is shown modally. The main form stays blocked until it closes.
            frmAbout frm = new frmAbout();
            frm.ShowDialog();
        }

        //Нажатие на кнопку "Получить серийный номер прибора"
        private void toolStripGetSerial_Click(object sender, EventArgs e)
        {
            // No empty-queue check is made here, because only a message is shown.
            MessageBox.Show("В данной версии конфигуратора получение серийного номера устройства не поддерживается",
                            sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        #endregion

        #region Дата, время

        //Обновление даты и времени на форме
        private void HostTimer_Tick(object sender, EventArgs e)
        {
            // While the host time picker is unchecked, its text follows the PC clock every tick.
            // Once the user checks it, the chosen value is kept and later read through Value by
            // get_current_time and get_current_date.
            DateTime dateTime = DateTime.Now;

            if (!cboHostTime.Checked)
            {
                cboHostTime.Text = dateTime.ToString("dd.MM.yyyy HH:mm:ss");
                // Setting Checked back to false after changing the text keeps the picker in
                // follow-the-clock mode.
                cboHostTime.Checked = false;
            }

            // The display advances only when RTC objects 1 and 2 both hold values and a device
            // time is already shown. The array must have at least three entries.
            IfaceObj[] rtc_objects = device_interface.get_objects(DevClass.RTC);

            if (!(rtc_objects[1].IsNull || rtc_objects[2].IsNull) && !(txtDeviceTime.Text == ""))
            {
                // The shown device time is the last parsed device time plus 100 ms for every tick
                // since then. time_counter is reset to 0 when a new time is parsed, so after 50
                // ticks the display is 5 seconds past the reading.
                txtDeviceTime.Text = dt_Vellalix.AddMilliseconds((double)100 * time_counter++).ToString("dd.MM.yyyy HH:mm:ss");
            }
        }

        //Формирование байтового массива, содержащего время
        private byte[] get_current_time()
        {
            // The buffer is replaced by the encoded string. The result is six ASCII digits in the
            // form HHmmss, for example 9:05:07 gives "090507", taken from the picker's Value
            // rather than the PC clock.
            byte[] buff = new byte[6];

            DateTime dateTime = cboHostTime.Value;

            string h = dateTime.Hour < 10 ? "0" + dateTime.Hour.ToString() : dateTime.Hour.ToString();

            string m = dateTime.Minute < 10 ? "0" + dateTime.Minute.ToString() : dateTime.Minute.ToString();

            string s = dateTime.Second < 10 ? "0" + dateTime.Second.ToString() : dateTime.Second.ToString();

            buff = Encoding.ASCII.GetBytes(h + m + s);

            return buff;
        }

        //Формирование байтового массива, содержащего дату
        private byte[] get_current_date()
        {
            // The result is year, two-digit month, two-digit day and a one-digit weekday with
            // Sunday as 0. With a four-digit year that makes nine ASCII bytes, for example a
            // Thursday, March 7 gives the year followed by "03074". This is the 9-character layout
            // device_date_show parses.
            byte[] buff = new byte[9];

            DateTime dateTime = cboHostTime.Value;

            string year = dateTime.Year.ToString();

            string month = dateTime.Month < 10 ? "0" + dateTime.Month.ToString() : dateTime.Month.ToString();

            string day = dateTime.Day < 10 ? "0" + dateTime.Day.ToString() : dateTime.Day.ToString();

            string dow = ((int)dateTime.DayOfWeek).ToString();

            buff = Encoding.ASCII.GetBytes(year + month + day + dow);

            return buff;
        }

        //Вывод на форму времени прибора. Разбирается только время (часы, минуты, секунды), дата разбирается
        //функцией device_date_show
        private void device_time_show(string value)
        {
            try
            {
                // An empty reply marks the time as unknown with -1. A 6-character reply is read as
                // HHmmss. Any other length returns without touching dt_device or the display.
                if (value == "")
                {
                    dt_device.hour = -1;
                    dt_device.minute = -1;
                    dt_device.second = -1;
                }
                else if (value.Length == 6)
                {
                    // Convert.ToInt32 throws on non-digit text, and the catch below logs the
                    // message instead of showing a dialog.
                    dt_device.hour = Convert.ToInt32(value.Substring(0, 2));
                    dt_device.minute = Convert.ToInt32(value.Substring(2, 2));
                    dt_device.second = Convert.ToInt32(value.Substring(4, 2));
                }
                else
                {
                    return;
                }

                // The time and date arrive separately and share dt_device. Whichever of the two
                // parsers runs second, once all six fields are set, builds the device DateTime. An
                // impossible value such as month 13 makes the constructor throw, and that is
                // logged.
                if (dt_device.year != -1 && dt_device.month != -1 && dt_device.day != -1 && dt_device.hour != -1 && dt_device.minute != -1 && dt_device.second != -1)
                {
                    DateTime pc_time = DateTime.Now;

                    dt_Vellalix = new DateTime(dt_device.year, dt_device.month, dt_device.day, dt_device.hour, dt_device.minute, dt_device.second);
                    txtDeviceTime.Text = dt_Vellalix.ToString("dd.MM.yyyy HH:mm:ss");

                    // Resetting the counter restarts the 100 ms ticking in HostTimer_Tick from
                    // this newly parsed time.
                    time_counter = 0;

                    // A positive offset means the device is ahead of the PC and gets a '+'. A
                    // negative one has its '-' replaced by the Unicode minus sign.
                    TimeSpan offset = dt_Vellalix - pc_time;
                    string timeOffset = offset.Ticks > 0 ? "+" + offset.ToString() : offset.ToString().Replace('-', '−');
                    // The last four characters are cut, which trims a 7-digit fraction to
                    // milliseconds: "+00:01:23.4567890" becomes "+00:01:23.456".
                    txtTimeDifference.Text = timeOffset.Substring(0, timeOffset.Length - 4);
                }
            }
            catch(Exception ex)
            {
                device_interface.interface_logger.add_string_to_rtf(ex.Message);
                device_interface.interface_logger.add_spacing_to_rtf();
            }
        }

        //Вывод на форму даты прибора. Разбирается только дата, время разбирается
        //функцией device_time_show
        private void device_date_show(string value)
        {
            try
            {
                // An empty reply sets all four date fields to -1. A 9-character reply is read as
                // yyyy, MM, dd and a one-digit weekday. Other lengths return unchanged.
                if (value == "")
                {
                    dt_device.year = -1;
                    dt_device.month = -1;
                    dt_device.day = -1;
                    dt_device.day_of_week = -1;

                }
                else if (value.Length == 9)
                {
                    dt_device.year = Convert.ToInt32(value.Substring(0, 4));
                    dt_device.month = Convert.ToInt32(value.Substring(4, 2));
                    dt_device.day = Convert.ToInt32(value.Substring(6, 2));
                    // The weekday is stored but not used when building the DateTime below, because
                    // DateTime computes its own day of week.
                    dt_device.day_of_week = Convert.ToInt32(value.Substring(8, 1));
                }
                else
                {
                    return;
                }

                // This is the same completion step as in device_time_show: once both the date and
                // time halves have been parsed, it rebuilds dt_Vellalix, resets the counter and
                // recomputes the offset.
                if (dt_device.year != -1 && dt_device.month != -1 && dt_device.day != -1 && dt_device.hour != -1 && dt_device.minute != -1 && dt_device.second != -1)
                {
                    DateTime pc_time = DateTime.Now;

                    dt_Vellalix = new DateTime(dt_device.year, dt_device.month, dt_device.day, dt_device.hour, dt_device.minute, dt_device.second);
                    txtDeviceTime.Text = dt_Vellalix.ToString("dd.MM.yyyy HH:mm:ss");

                    time_counter = 0;

                    TimeSpan offset = dt_Vellalix - pc_time;
                    string timeOffset = offset.Ticks > 0 ? "+" + offset.ToString() : offset.ToString().Replace('-', '−');
                    txtTimeDifference.Text = timeOffset.Substring(0, timeOffset.Length - 4);
                }
            }
            catch (Exception ex)
            {
                device_interface.interface_logger.add_string_to_rtf(ex.Message);
                device_interface.interface_logger.add_spacing_to_rtf();
            }
        }

        //Нажатие на кнопку "Считать параметры даты и времени"
        private void btnReadDateTime_Click(object sender, EventArgs e)
        {
            if (!(device_interface.AssertEmptyQueue())) return;
        
            try
            {
                if (!(connect_parameters_valid())) return;

                if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
                {
                    // The RTC values are cleared before reading, except id 0, so stale values
                    // cannot be shown as the new reply. The clear also makes the HostTimer_Tick
                    // null check stop ticking until fresh data arrives.
                    IfaceObj[] rtc_objects = device_interface.get_objects(DevClass.RTC);

                    //Очистить в каждом классе значения полей с датой и временем
                    foreach (IfaceObj obj in rtc_objects)
                    {
                        if (obj.Id != 0)
                        {
                            device_interface.GetRTCClass().clear(obj.Id);
                        }
                    }

                    //Поставить в очередь команду "Вход и проверка уровня доступа"
                    byte[] tx_buff = new byte[7];
                    tx_buff[0] = (byte)cboAccessLevel.SelectedIndex;
                    Array.Copy(GetBytesFromString(txtPassword.Text), 0, tx_buff, 1, 6);

                    // The RTC read is addressed to id 0 of the RTC class rather than to the
                    // individual date and time ids.
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7,
                        (byte)Interface.IMethods.ISet, tx_buff, chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Чтение данных устройства".  Для чтения времени необходимо записать в ID для запрашиваемого класса единицу
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.RTC, 0,
                        (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Выход из режима программирования"
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.IClear, null, false);

                    progress_bar_init(device_interface.GetQueueCount()); //Инициализация прогрессбара обработки команд из очереди
                    device_interface.SendNext(); //Отправить первую команду из очереди команд устройству
                    
                }
                else
                {
                    if (MessageBox.Show(connect_failed, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK) return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        //Нажатие на кнопку "Записать в прибор текущие дату и время"
        private void btnWriteDateTime_Click(object sender, EventArgs e)
        {
            if (!(device_interface.AssertEmptyQueue())) return;

            try
            {
                if (!(connect_parameters_valid())) return;

                if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
                {
                    // The date and time are taken from the host time picker and stored in the RTC
                    // class before queuing. The RTC write command below passes a null payload with
                    // id 0.
                    ICRTC rtc_obj = device_interface.GetRTCClass();
                    //Взять текущие дату и время
                    rtc_obj.set((byte)DateTime_Iface.DATE, get_current_date());
                    rtc_obj.set((byte)DateTime_Iface.TIME, get_current_time());


                    //Поставить в очередь команду "Вход и проверка уровня доступа"
                    byte[] tx_buff = new byte[7];
                    tx_buff[0] = (byte)cboAccessLevel.SelectedIndex;
                    Array.Copy(GetBytesFromString(txtPassword.Text), 0, tx_buff, 1, 6);

                    // As in every batch, login comes first and the IClear exit comes last, so the
                    // RTC write runs inside the programming session.
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7,
                        (byte)Interface.IMethods.ISet, tx_buff, chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Запись данных в устройство".  Для записи времени необходимо записать в ID для запрашиваемого класса двойку
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.RTC, 0,
                        (byte)Interface.IMethods.ISet, null, chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Выход из режима программирования"
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.IClear, null, false);

                    progress_bar_init(device_interface.GetQueueCount()); //Инициализация прогрессбара обработки команд из очереди
                    device_interface.SendNext(); //Отправить первую команду из очереди команд устройству
                }
                else
                {
                    if (MessageBox.Show(connect_failed, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK) return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            
        }

        #endregion

        #region ВЧ канал

        //Изменены значения частот передачи в ВЧ канале
        private void numUpDownLowFreq_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the low frequency strictly below the high one. If low is set to 50 while high
            // is 50, low becomes 49. The assignment raises this event again, but the condition is
            // then false.
            if (numUpDownLowFreq.Value >= numUpDownHighFreq.Value)
            {
                numUpDownLowFreq.Value = numUpDownHighFreq.Value - 1;
            }
        }
        private void numUpDownLowFreq_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus on to the high frequency field.
            if (e.KeyCode == Keys.Return)
            {
                numUpDownHighFreq.Focus();
            }
        }
        private void numUpDownHighFreq_ValueChanged(object sender, EventArgs e)
        {
            // Mirrors the low-frequency rule: if high is set to 40 while low is 40, high becomes
            // 41.
            if (numUpDownHighFreq.Value <= numUpDownLowFreq.Value)
            {
                numUpDownHighFreq.Value = numUpDownLowFreq.Value + 1;
            }
        }
        private void numUpDownHighFreq_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter moves focus from the high frequency field on to the power trackbar.
                trackBarOutputPower.Focus();
            }
        }

        #endregion

        #region БПЛ канал

        //Нажатие на чекбокс "разрешить трансляцию на RS485"
        private void chkPLCRetranslateEnable_CheckedChanged(object sender, EventArgs e)
        {
        }

        //Нажатие на чекбокс "разрешить трансляцию по адресной таблице"
        private void chkPLCTableEnable_CheckedChanged(object sender, EventArgs e)
        {
            //Чекбокс БПЛ адреса
            if (chkPLCTableEnable.Checked || chkRFTableEnable.Checked || chkRS485TableEnable.Checked)
            {
                // The addresses tab is shown if any of the PLC, RF or RS485 table checkboxes is
                // checked, and it is appended as the last tab. Because all three are read, the
                // result is the same whichever box changed.
                if (!tabControl.TabPages.Contains(tabAddresses))
                {
                    tabControl.TabPages.Insert(tabControl.TabPages.Count, tabAddresses);
                }

            }
            else if (tabControl.TabPages.Contains(tabAddresses))
            {
                // The tab is removed only when all three table checkboxes are clear.
                tabControl.TabPages.Remove(tabAddresses);
            }
        }

        #endregion

        #region Общее для вкладки ВЧ и БПЛ

        //Изменение мощности передачи с помощью трекбара
        private void trackBarOutputPower_Scroll(object sender, EventArgs e)
        {
        }

        //Изменение положения трекбара в зависимости от считанного значения мощности
        private void trackBarOutputPower_Set(int power)
        {
            // Maps device power on a 0 to 31 scale onto the trackbar range and truncates toward
            // zero. With Maximum 100, power 16 gives 51.6 and the trackbar is set to 51.
            // Out-of-range results are clamped to Minimum or Maximum.
            double position = (double)trackBarOutputPower.Maximum * power / 31;

            if (position < trackBarOutputPower.Minimum)
            {
                trackBarOutputPower.Value = trackBarOutputPower.Minimum;
            }
            else if (position > trackBarOutputPower.Maximum)
            {
                trackBarOutputPower.Value = trackBarOutputPower.Maximum;
            }
            else
            {
                trackBarOutputPower.Value = (int)position;
            }
        }

        //Получить мощность передачи в зависимости от трекбара
        private byte[] get_trackBarOutputPower()
        {
            // The inverse of trackBarOutputPower_Set uses rounding. With Maximum 100, position 51
            // gives 15.81, rounded to 16, so a read value of 16 round-trips unchanged.
            return new byte[] { (byte)Math.Round(trackBarOutputPower.Value * 31d / trackBarOutputPower.Maximum) };
        }

        //Получить модуляцию в зависимости от выбранного пользователем значения в combobox
        private byte[] get_modulation_value()
        {
            // The modulation byte is the combo box index. An index of -1 with nothing selected
            // would become 255 under the default unchecked cast.
            return new byte[] { (byte)cboPLCModulation.SelectedIndex };
        }

        //Получить использование адресной таблицы в зависимости от состояния чекбокса
        private byte[] get_use_address_table(CheckBox chk_use_address_table)
        {
            // Returns a one-byte payload: the Flags.ON value when the given checkbox is checked,
            // otherwise 0. The same method serves any of the table checkboxes passed in.
            byte[] use_table = new byte[1];

            if (chk_use_address_table.Checked.Equals(true))
            {
                use_table[0] = (byte)Flags.ON;
            }
            else
            {
                use_table[0] = 0;
            }

            return use_table;
        }

        //Получить перетранслацию информации на 485 порт в зависимости от состояния чекбокса
        private byte[] get_retranslate_value()
        {
            // Returns one byte: Flags.ON when RS485 retranslation is checked, otherwise 0.
            byte[] retranslate = new byte[1];

            if (chkPLCRetranslateEnable.Checked.Equals(true))
            {
                retranslate[0] = (byte)Flags.ON;
            }
            else
            {
                retranslate[0] = 0;
            }

            return retranslate;
        }

        #endregion

        #region Адреса

        //Нажатие на кнопку "Считать с прибора настройки"
        private void btnPLCRead_Click(object sender, EventArgs e)
        {
            if (!(device_interface.AssertEmptyQueue())) return;

            // The read is run only when the queue is empty. PLCRead itself does not check the
            // queue.
            PLCRead();
        }

        //Считывание с прибора настроек
        private void PLCRead()
        {
            try
            {
                if (!(connect_parameters_valid())) return;

                if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
                {
                    //Очистить значения полей во всех классах
                    foreach (IfaceObj obj in device_interface.get_objects(DevClass.PLC))
                    {
                        // Every PLC value except ids 0 and 3 is cleared before the read, so the
                        // values that remain after the reply come from the device. Id 3 keeps its
                        // current value.
                        if (obj.Id != 0 && obj.Id != 3)
                        {
                            device_interface.GetPLCClass().clear(obj.Id);
                        }
                    }

                        //Поставить в очередь команду "Вход и проверка уровня доступа"
                        byte[] tx_buff = new byte[7];
                    tx_buff[0] = (byte)cboAccessLevel.SelectedIndex;
                    Array.Copy(GetBytesFromString(txtPassword.Text), 0, tx_buff, 1, 6);

                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7,
                        (byte)Interface.IMethods.ISet, tx_buff, chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Считывание кофигурации устройства"
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION,
                        (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Чтение данных устройства". Необходимо записать в ID для запрашиваемого класса единицу
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.PLC, 0,
                        (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);

                    //Поставить в очередь команду "Выход из режима программирования"
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7,
                        (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked);

                    // Four commands are counted: login, SOFT_VERSION read, PLC read on id 0, and
                    // the IClear exit.
                    progress_bar_init(device_interface.GetQueueCount());//Инициализация прогрессбара обработки команд из очереди
                    device_interface.SendNext();//Отправить первую команду из очереди команд устройству
                }
                else
                {
                    if (MessageBox.Show(connect_failed, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK) return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }
        #endregion
    }
}
