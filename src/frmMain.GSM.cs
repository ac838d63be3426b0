/*
 * Edits a device's PLC, GSM and RF settings from a Windows Forms window and moves them to and from
 * the device. Grid edits, form fields and profile files are turned into byte values and stored in
 * device_interface's per-class objects. The validation methods scan those objects before a write.
 * The read and write buttons connect, queue a fixed run of commands and start it with SendNext.
 * Each run needs an empty queue and a successful connect_to_device call before anything is queued.
 * The RF handlers turn typed frequencies and bandwidths into list indexes, stored as single bytes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Net;

namespace DalteLin
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Writes PLC settings in three steps: form values are copied into the PLC objects and
        /// checked, a connection is made, and then a run of commands is queued and started. Any
        /// exception inside the try, whether from connect_to_device, SendCmd or the serial-number
        /// slicing, ends in a single warning box instead of leaving the handler.
        /// </summary>
        private void btnPLCWrite_Click(object sender, EventArgs e)
        {
            // A click while earlier commands are still queued does nothing, so two command runs
            // never mix in the queue.
            if (!this.device_interface.AssertEmptyQueue())
                return;

            try
            {
                // IsPLC_save_enable also stores the form values into the PLC objects, so it has to
                // run before the PLC command is queued. On a failed check it has already shown its
                // own message.
                if (!IsPLC_save_enable())
                    return;

                // Checked before connecting, so invalid connection settings never open a session.
                if (!connect_parameters_valid())
                    return; 

                // The serial passed on is "00000" followed by the ten characters that start at
                // index 5 of the combo text. Example: "ABCDE1234567890" gives "000001234567890". A
                // text shorter than 15 characters makes Substring throw, and the catch below
                // reports it.
                if (connect_to_device(this.cboServerIP.Text, this.cboServerPort.Text, "00000" + this.cboDeviceSerialNumber.Text.Substring(5, 10), this.txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
                {
                    // The authentication payload is seven bytes. Byte 0 is the selected
                    // access-level index and bytes 1 to 6 are the first six bytes from
                    // GetBytesFromString. If that call returns fewer than six bytes, Array.Copy
                    // throws.
                    byte[] auth_data = new byte[7];

                    /* Уровень доступа */
                    auth_data[0] = (byte)this.cboAccessLevel.SelectedIndex;

                    /* Пароль */
                    Array.Copy(GetBytesFromString(this.txtPassword.Text), 0, auth_data, 1, 6);

                    // Commands are only queued here, not sent. Authentication is queued first so
                    // the commands after it follow it in the session. Each command gets the
                    // optic-port flag, which is true only while the checkbox is both visible and
                    // checked.
                    this.device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 0x07, (byte)Interface.IMethods.ISet, auth_data, this.chkOpticPort.Visible && this.chkOpticPort.Checked); //аутентификация

                    this.device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION, (byte)Interface.IMethods.IGet, null, this.chkOpticPort.Visible && this.chkOpticPort.Checked); //закрыть порт

                    // The PLC group's set command is queued after authentication and before the
                    // session-clear command, which is always queued last.
                    this.device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.PLC, 0x00, (byte)Interface.IMethods.ISet, null, this.chkOpticPort.Visible && this.chkOpticPort.Checked); //запись PLC модуля

                    this.device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 0x07, (byte)Interface.IMethods.IClear, null, this.chkOpticPort.Visible && this.chkOpticPort.Checked); //разорвать сессию

                    // The progress bar is sized from the queue length read after all commands are
                    // queued, and before SendNext starts the first one.
                    progress_bar_init(this.device_interface.GetQueueCount());

                    this.device_interface.SendNext();
                                        
                }
                else
                {
                    // A failed connection queues nothing and only shows connect_failed.
                    if( MessageBox.Show(connect_failed, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.OK)
                        return;
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
         
        }

        /// <summary>
        /// Copies eight form fields into the PLC objects, then checks those objects. It returns
        /// false at the first bad field after showing exactly one message. The objects keep the
        /// copied values even when the check fails.
        /// </summary>
        private bool IsPLC_save_enable()
        {
            // Version and serial are stored as the raw ASCII bytes of the text boxes. No padding
            // or length limit is applied at this step.
            this.device_interface.GetPLCClass().set((byte)PLC_Iface.SOFT_VERSION, Encoding.ASCII.GetBytes(this.txtPLCVersion.Text));
            this.device_interface.GetPLCClass().set((byte)PLC_Iface.SERIAL_NUMBER, Encoding.ASCII.GetBytes(this.txtPLCSerial.Text));
            this.device_interface.GetPLCClass().set((byte)PLC_Iface.MODE_ROUTE, get_retranslate_value());
            this.device_interface.GetPLCClass().set((byte)PLC_Iface.PLC_MODULATION, get_modulation_value());
            this.device_interface.GetPLCClass().set((byte)PLC_Iface.RF_OUTPUT_POWER, get_trackBarOutputPower());
            this.device_interface.GetPLCClass().set((byte)PLC_Iface.PLC_TABLE_MODE, get_use_address_table(this.chkPLCTableEnable));
            // Each NumericUpDown decimal is cast to uint, which drops any fraction, and stored as
            // four bytes in the machine's byte order. Example: 1234.7 is stored as 1234.
            this.device_interface.GetPLCClass().set((byte)PLC_Iface.PLC_HIGH_FREQUENCY, BitConverter.GetBytes((uint)(this.numUpDownHighFreq.Value)));
            this.device_interface.GetPLCClass().set((byte)PLC_Iface.PLC_LOW_FREQUENCY, BitConverter.GetBytes((uint)(this.numUpDownLowFreq.Value)));

            IfaceObj[] ifaceObjects = this.device_interface.get_objects(DevClass.PLC);

            bool result = true;

            foreach (var obj in ifaceObjects)
            {
                // Ids 0 and 3 through 7 are skipped, so only Ids 1, 2 and 8 upward are checked.
                if (obj.Id != 0 &&
                    obj.Id != 3 && obj.Id != 4 && obj.Id != 5 && obj.Id != 6 && obj.Id != 7)
                {
                    // An object is checked only when its generation range covers the device
                    // generation: GenerationInclude <= generation < GenerationExclude. Example: an
                    // object with include 1 and exclude 3 is checked for generations 1 and 2, but
                    // not 3.
                    if (obj.GenerationInclude <= this.device_interface.get_generation() &&
                        obj.GenerationExclude > this.device_interface.get_generation())
                    {
                        if (obj.IsNull)
                        {
                            MessageBox.Show("Вкладка 'PLC', поле '" + obj.Name + "' не заполнено", this.sw_name,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            result = false;
                            break;
                        }

                        // NUL bytes are removed so a zero-padded buffer counts only its text. An
                        // all-zero value becomes "" and is reported as empty further down.
                        string str_value = Encoding.ASCII.GetString(obj.AsBytes).Replace("\0", "");

                        // Object 2 must fill its whole length with non-NUL characters. With Len
                        // 15, a 14-character value fails.
                        if (obj.Id == 2 && str_value.Length != obj.Len)
                        {
                            MessageBox.Show("Вкладка 'PLC', поле '" + obj.Name + "' заполнено неверно", this.sw_name,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            result = false;
                            break;
                        }

                        if (str_value.Length == 0)
                        {
                            MessageBox.Show("Вкладка 'PLC', поле '" + obj.Name + "' не заполнено", this.sw_name,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            result = false;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Makes column 1 of rows 0 and 11 read-only each time the grid gets focus. The row-count
        /// guard avoids indexing row 11 when the grid has 11 rows or fewer.
        /// </summary>
        private void gridGSM_GotFocus(object sender, EventArgs e)
        {
            if (this.gridGSM.Rows.Count > 11)
            {
                this.gridGSM[1, 0].ReadOnly = true;
                this.gridGSM[1, 11].ReadOnly = true;
            }

        }

        /// <summary>
        /// Committing straight away makes combo-box and text edits reach the value handler without
        /// waiting for the cell to lose focus.
        /// </summary>
        private void gridGSM_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (this.gridGSM.IsCurrentCellDirty)
            {
                // This fires the cell value changed handler below
                this.gridGSM.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Copies column 1 edits into the GSM objects. Grid row r belongs to the object whose Id is
        /// r + 1, so row 0 edits object 1. When parsing fails, a message is shown and the object
        /// keeps its previous value.
        /// </summary>
        private void gridGSM_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report index -1 and hold no value.
            if (e.RowIndex == -1 || e.ColumnIndex == -1) return;

            if (e.ColumnIndex == 1)
            {
                try
                {
                    IfaceObj[] ifaceObjects = this.device_interface.get_objects(DevClass.GSM);

                    // gsm_table is re-read from the grid's DataSource on each edit, so
                    // IsGSM_save_enable later reads the current table. The cast throws if
                    // DataSource is not a DataTable, and the catch below reports it.
                    gsm_table = (DataTable)gridGSM.DataSource;

                    foreach (var obj in ifaceObjects)
                    {
                        if ((e.RowIndex + 1) == obj.Id)
                        {
                            //учитываем заполнение ячейки object[0]
                            switch (obj.Id)
                            {
                                case 0://Активный профиль
                                    continue;
                                case 3://Режим работы
                                    // The displayed text is compared to each GSM_modes entry, and
                                    // the matching position is stored as one byte. The row is
                                    // taken from row_index_gsm_modes, not e.RowIndex. If nothing
                                    // matches, nothing is stored.
                                    byte[] mode_id = new byte[1];
                                    for (int i = 0; i < GSM_modes.Length; i++)
                                    {
                                        if (gsm_table.Rows[row_index_gsm_modes]["GSMValue"].Equals(GSM_modes[i]))
                                        {
                                            mode_id[0] = (byte)i;
                                            this.device_interface.GetGSMClass().set(obj.Id, mode_id);
                                            break;
                                        }
                                    }
                                    continue;
                                case 9://код оператора
                                case 16:
                                    // Accepts whole numbers from 0 to 65535 and stores them as two
                                    // bytes in the machine's byte order. "70000" or "abc" fail and
                                    // only show the message.
                                    ushort provider_id;
                                    if (ushort.TryParse(gsm_table.Rows[obj.Id - 1]["GSMValue"].ToString(), out provider_id))
                                    {
                                        this.device_interface.GetGSMClass().set(obj.Id, BitConverter.GetBytes(provider_id));
                                        continue;
                                    }
                                    else
                                        MessageBox.Show("Вкладка 'GSM', поле '" + obj.Name + "' заполнено неверно", this.sw_name,
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                    continue;
                                case 14:
                                    // Only 0 to 255 parses into the single byte. Example: "300" is
                                    // rejected.
                                    byte[] debug_id = new byte[1];
                                    if (byte.TryParse(gsm_table.Rows[obj.Id - 1]["GSMValue"].ToString(), out debug_id[0]))
                                    {
                                        this.device_interface.GetGSMClass().set(obj.Id, debug_id);
                                        continue;
                                    }
                                    else
                                        MessageBox.Show("Вкладка 'GSM', поле '" + obj.Name + "' заполнено неверно", this.sw_name,
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                    continue;
                                case 17://Сервер расчетов
                                    // Works like the mode case, but uses GSM_server and
                                    // row_index_gsm_server.
                                    byte[] server_id = new byte[1];
                                    for (int i = 0; i < GSM_server.Length; i++)
                                    {
                                        if (gsm_table.Rows[row_index_gsm_server]["GSMValue"].Equals(GSM_server[i]))
                                        {
                                            server_id[0] = (byte)i;
                                            this.device_interface.GetGSMClass().set(obj.Id, server_id);
                                            break;
                                        }
                                    }
                                    continue;
                                case 13://пуск ГСМ
                                    // Stores 172 zero bytes whatever the cell holds.
                                    byte[] launch = new byte[172];//должно быть 172 байт
                                    this.device_interface.GetGSMClass().set(obj.Id, launch);
                                    continue;
                                default:
                                    break;
                            }

                            // Every other object gets the ASCII bytes of the cell text in a
                            // zero-filled buffer of obj.Len bytes. Example: Len 15 and "abc" give
                            // three text bytes followed by twelve zeros. Non-ASCII characters
                            // become '?' under Encoding.ASCII.
                            byte[] str = new byte[obj.Len];
                            byte[] bytes = Encoding.ASCII.GetBytes(gridGSM.Rows[obj.Id - 1].Cells["GSMValue"].Value.ToString());

                            // Text longer than the object is rejected, and the object keeps its
                            // old value.
                            if (bytes.Length > str.Length)
                            {
                                MessageBox.Show("Вкладка 'GSM', поле '" + obj.Name + "' заполнено неверно", this.sw_name,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1); 
                                continue;
                            }

                            Array.Copy(bytes, 0, str, 0, bytes.Length);

                            this.device_interface.GetGSMClass().set(obj.Id, str);

                            // In the GSMModem application, object 2's bytes are also copied to the
                            // DATA-class object with the same Id.
                            if (this.m_application == AppCFG.GSMModem && obj.Id == 2)//имя profile_version
                            {
                                this.device_interface.GetDATAClass().set(obj.Id, str);
                            }

                        }
                    }
                }

                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <summary>
        /// The queue check is made here, so GSMRead itself assumes its caller has already made sure
        /// the queue is empty.
        /// </summary>
        private void btnGSMRead_Click(object sender, EventArgs e)
        {
            if (!this.device_interface.AssertEmptyQueue())
                return;
            GSMRead();
        }

        /// <summary>
        /// Reads the GSM group from the device. After connecting, it clears every GSM object except
        /// Id 0. It then queues authentication, a SOFT_VERSION get, the GSM get and the session
        /// clear, and starts sending. Connection and argument errors are reported in the same way
        /// as in the write handlers.
        /// </summary>
        private void GSMRead()
        {
            try
            {
                if (!connect_parameters_valid())
                    return;

                if (connect_to_device(this.cboServerIP.Text, this.cboServerPort.Text, "00000" + this.cboDeviceSerialNumber.Text.Substring(5, 10), this.txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
                {
                    IfaceObj[] ifaceObjects = this.device_interface.get_objects(DevClass.GSM);

                    foreach (var obj in ifaceObjects)
                    {
                        if (obj.Id != 0)/* первый параметр вкладки не отображаем */
                        {
                            // Clearing before the run is queued means no value from an earlier
                            // read or edit is left in these objects when the new run starts.
                            this.device_interface.GetGSMClass().clear(obj.Id);
                        }
                    }

                    byte[] auth_data = new byte[7];

                    /* Уровень доступа */
                    auth_data[0] = (byte)this.cboAccessLevel.SelectedIndex;

                    /* Пароль */
                    Array.Copy(GetBytesFromString(this.txtPassword.Text), 0, auth_data, 1, 6);

                    //посылаем команды
                    this.device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 0x07, (byte)Interface.IMethods.ISet, auth_data, this.chkOpticPort.Visible && this.chkOpticPort.Checked); //аутентификация

                    this.device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION, (byte)Interface.IMethods.IGet, null, this.chkOpticPort.Visible && this.chkOpticPort.Checked); //закрыть порт

                    // The GSM group is read with the get method on object 0, between
                    // authentication and the session clear.
                    this.device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.GSM, 0x00, (byte)Interface.IMethods.IGet, null, this.chkOpticPort.Visible && this.chkOpticPort.Checked); //чтение GSM модуля 

                    this.device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 0x07, (byte)Interface.IMethods.IClear, null, this.chkOpticPort.Visible && this.chkOpticPort.Checked); //разорвать сессию

                    progress_bar_init(this.device_interface.GetQueueCount());

                    this.device_interface.SendNext();
                    
                }
                else
                {
                    if (MessageBox.Show(connect_failed, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.OK)
                        return;
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1); 
            }
        }

        /// <summary>
        /// Validation runs before the connection check and outside the try block. An invalid field
        /// therefore means nothing is connected or queued. An exception thrown by IsGSM_save_enable
        /// is not handled by this method's catch.
        /// </summary>
        private void btnGSMWrite_Click(object sender, EventArgs e)
        {
            if (!this.device_interface.AssertEmptyQueue())
                return;

            if (!IsGSM_save_enable())
                return;

            try
            {
                if (!connect_parameters_valid())
                    return;

                if (connect_to_device(this.cboServerIP.Text, this.cboServerPort.Text, "00000" + this.cboDeviceSerialNumber.Text.Substring(5, 10), this.txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
                {
                    byte[] auth_data = new byte[7];

                    /* Уровень доступа */
                    auth_data[0] = (byte)this.cboAccessLevel.SelectedIndex;

                    /* Пароль */
                    Array.Copy(GetBytesFromString(this.txtPassword.Text), 0, auth_data, 1, 6);

                    //посылаем команды
                    this.device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 0x07, (byte)Interface.IMethods.ISet, auth_data, this.chkOpticPort.Visible && this.chkOpticPort.Checked); //аутентификация

                    this.device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION, (byte)Interface.IMethods.IGet, null, this.chkOpticPort.Visible && this.chkOpticPort.Checked); //закрыть порт;

                    this.device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.GSM, 0x00, (byte)Interface.IMethods.ISet, null, this.chkOpticPort.Visible && this.chkOpticPort.Checked); //запись GSM модуля

                    this.device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 0x07, (byte)Interface.IMethods.IClear, null, this.chkOpticPort.Visible && this.chkOpticPort.Checked); //разорвать сессию

                    progress_bar_init(this.device_interface.GetQueueCount());

                    this.device_interface.SendNext();                
                }
                else
                {
                    if (MessageBox.Show(connect_failed, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.OK)
                        return;
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Checks GSM objects in order and returns false at the first failure after showing one
        /// message. Most checks read the objects' stored bytes. The IP checks read the text in
        /// gsm_table instead.
        /// </summary>
        private bool IsGSM_save_enable()
        {

            IfaceObj[] ifaceObjects = this.device_interface.get_objects(DevClass.GSM);

            bool result = true;

            foreach (var obj in ifaceObjects)
            {
                // When g_Mode is "GSM", Ids 0, 3, 12, 13, 14 and 18 are skipped. Any other mode
                // skips the same set but still checks Id 13.
                if (g_Mode == "GSM")
                {
                    // пропускаем некоторые значения у стандартного изделия
                    if (obj.Id == 0 || obj.Id == 3 || obj.Id == 12 || obj.Id == 13 || obj.Id == 14 || obj.Id == 14 || obj.Id == 18)
                        continue;
                }
                else
                {
                    // пропускаем некоторые значения у улучшенного изделия
                    if (obj.Id == 0 || obj.Id == 3 || obj.Id == 12 || obj.Id == 14 || obj.Id == 18)
                        continue;
                }

                // The same generation window as the PLC check: include <= generation < exclude.
                if (obj.GenerationInclude <= this.device_interface.get_generation() &&
                    obj.GenerationExclude > this.device_interface.get_generation())
                {
                    if (obj.IsNull)
                    {
                        MessageBox.Show("Вкладка 'GSM', поле '" + obj.Name + "' не заполнено", this.sw_name,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        result = false;
                        break;
                    }

                    string str_value = Encoding.ASCII.GetString(obj.AsBytes).Replace("\0", "");

                    if (obj.Id == 2 && str_value.Length != obj.Len)
                    {
                        MessageBox.Show("Вкладка 'GSM', поле '" + obj.Name + "' заполнено неверно", this.sw_name,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        result = false;
                        break;
                    }

                    if (obj.Id == 8 || obj.Id == 15) //IP адрес сервера	IP адрес дополнительного сервера
                    {
                        var ip_str = new string[] { ".", "," };
                        string[] str_buf = gsm_table.Rows[obj.Id - 1]["GSMValue"].ToString().Split(ip_str, StringSplitOptions.RemoveEmptyEntries);
                        IPAddress check_ip;

                        if (str_buf.Length != 4 || !IPAddress.TryParse(gsm_table.Rows[obj.Id - 1]["GSMValue"].ToString(), out check_ip))
                        {
                            MessageBox.Show("Вкладка 'GSM', поле '" + obj.Name + "' заполнено неверно", this.sw_name,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            result = false;
                            break;
                        }
                    }

                    // This check comes after the IP check, so an empty IP field is reported as
                    // malformed rather than empty. Objects 16 and 17 are binary, where 0 is a
                    // valid setting (the flag off, "GSM Клиент").
                    if (str_value.Length == 0 && obj.Id != 16 && obj.Id != 17)/* стоки типа gsm_profile_version und т.п.*/
                    {
                        MessageBox.Show("Вкладка 'GSM', поле '" + obj.Name + "' не заполнено", this.sw_name,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Each profile button loads a fixed file name, resolved against the process's current
        /// working directory.
        /// </summary>
        private void btnProfile1_Click(object sender, EventArgs e)
        {
            WriteGsmProfile("profile1.txt");
        }

        private void btnProfile2_Click(object sender, EventArgs e)
        {
            WriteGsmProfile("profile2.txt");
        }

        private void btnProfile3_Click(object sender, EventArgs e)
        {
            WriteGsmProfile("profile3.txt");
        }

        /// <summary>
        /// Loads a profile text file into the GSM objects by position. Each line has the form
        /// "name=value", and line i goes to the object at index i + 1. The name part is never
        /// compared to the object's name. Only the objects in device_interface are updated; nothing
        /// is queued or sent here.
        /// </summary>
        private void WriteGsmProfile(string gsm_profile_name)
        {
            if (!File.Exists(gsm_profile_name))//файл не найден
            {
                MessageBox.Show("Файл '" + gsm_profile_name + "' не найден", this.sw_name,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            // Encoding.Default is used both for reading the file and, further down, for turning
            // the values into bytes.
            string[] lines = File.ReadAllLines(gsm_profile_name, Encoding.Default);

            // The file must have two fewer lines than there are GSM objects. Example: 19 objects
            // give count 18, so the file needs exactly 17 lines, mapped to indexes 1 through 17.
            // The last object gets no line.
            int count = this.device_interface.get_objects(DevClass.GSM).Length - 1;

            if (lines.Length != count - 1)//не соответствует количество строк
            {
                MessageBox.Show("Некорректное число строк в файле '" + gsm_profile_name + " '", this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            IfaceObj[] ifaceObjects = this.device_interface.get_objects(DevClass.GSM);

            // From here on the GSM objects are cleared, so any early return inside the loop below
            // leaves the objects after the failing line empty. Object 15, which the file's line
            // does not set, keeps the device's value.
            foreach (var obj in ifaceObjects)
            {
                if (obj.Id != 0 && obj.Id != 15)/* первый параметр вкладки не отображаем */
                {
                    this.device_interface.GetGSMClass().clear(obj.Id);
                }
            }

            for (int i = 0; i < lines.Length; i++)
            {
                char[] splitter = { '=' };
                // Splitting drops empty pieces. "name=" and "=value" each give one piece and
                // "a=b=c" gives three. Only exactly two pieces are accepted.
                string[] aline = lines[i].Split(splitter, StringSplitOptions.RemoveEmptyEntries);

                switch (aline.Length)//проверка корректности строки
                {
                    // An empty line gives zero pieces. The reported line number is i, which counts
                    // from zero.
                    case 0:
                        MessageBox.Show("Не задано значение в строке: " + i + ".", this.Text,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        return;
                    // Case 1 has no statements, so it shares the default branch: a line with one
                    // piece is reported as malformed and ends the load.
                    case 1:                        

                    default:
                        MessageBox.Show("Неверно задана строка параметров: '" + aline[0] + "'", this.Text,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        return;
                    case 2:
                        break;
                }

                // A value made only of whitespace is treated as missing.
                if (aline[1].Trim() == "")
                {
                    MessageBox.Show("Не задано значение '" + aline[0] + "'", this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }

                // The object is chosen by line position. The list is fetched again on each line.
                IfaceObj p = this.device_interface.get_objects(DevClass.GSM)[i + 1];
                // A zero-filled buffer the length of the object, used by the text-valued objects
                // below.
                byte[] str = new byte[p.Len];

                switch (p.Id)
                {
                    case 15://IP дополнительного сервера
                        continue;
                    // The number must be below the length of GSM_modes for Id 3, or GSM_server for
                    // Id 17. Example: with three entries, "2" is accepted and "3" is rejected. A
                    // rejection shows a message, the loop goes on, and the object stays cleared.
                    case 3:
                    case 17:
                        byte mode_id = 0;
                        if (byte.TryParse(aline[1].Trim(), out mode_id) && (( p.Id == 3 && mode_id < GSM_modes.Length) || (p.Id == 17 && mode_id < GSM_server.Length)))
                        {
                            p.Value = new byte[] { mode_id };
                        }
                        else
                        {
                            MessageBox.Show("Вкладка 'GSM', поле '" + p.Name + "' заполнено неверно", this.sw_name,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1); 
                        }
                        continue;
                    // Any value from 0 to 255 is accepted.
                    case 14:
                        byte debug_id = 0;
                        if (byte.TryParse(aline[1].Trim(), out debug_id))
                        {
                            p.Value = new byte[] { debug_id };
                        }
                        else
                        {
                            MessageBox.Show("Вкладка 'GSM', поле '" + p.Name + "' заполнено неверно", this.sw_name,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        }
                        continue;
                    // The text is stored only if it fits the object's length. Too long leaves the
                    // object cleared with no message from this step. The format check that follows
                    // reads the grid's row for object 8 and only warns.
                    case 8://IP адрес сервера-->
                        byte[] ip_data = Encoding.Default.GetBytes(aline[1].Trim());
                        if(ip_data.Length <= str.Length)
                        {
                            Array.Copy(ip_data, 0, str, 0, ip_data.Length);
                            p.Value = str;
                        }

                        var ip_str = new string[] { ".", "," };
                        string[] str_buf = gsm_table.Rows[p.Id - 1]["GSMValue"].ToString().Split(ip_str, StringSplitOptions.RemoveEmptyEntries);
                        IPAddress check_ip;

                        if (str_buf.Length != 4 || !IPAddress.TryParse(gsm_table.Rows[p.Id - 1]["GSMValue"].ToString(), out check_ip))
                        {
                            MessageBox.Show("Вкладка 'GSM', поле '" + p.Name + "' заполнено неверно", this.sw_name,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        }
                        continue;
                    // Values from 0 to 65535 parse and are stored as two bytes in machine order.
                    // Larger numbers or non-digits fail and leave the object cleared.
                    case 9://IP порт TCP сервера
                    case 16:
                        ushort provider_id = 0;
                        if (ushort.TryParse(aline[1].Trim(), out provider_id))
                        {
                            // Object 9, the TCP server port, keeps its number. Object 16 is a flag:
                            // any nonzero number is stored as 1. Example: "250" is written as 1.
                            if (p.Id == 16 && provider_id != 0)
                                provider_id = 1;
                            p.Value = BitConverter.GetBytes(provider_id);
                        }
                        else
                        {
                            MessageBox.Show("Вкладка 'GSM', поле '" + p.Name + "' заполнено неверно", this.sw_name,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        }
                        continue;
                    default:
                        break;
                }

                // Every other object stores the value's bytes, zero-padded to the object's length.
                byte[] value = Encoding.Default.GetBytes(aline[1].Trim());

                if (value.Length <= str.Length)
                {
                    Array.Copy(value, 0, str, 0, value.Length);
                    p.Value = str;
                    // The value is stored before the length check. Ids 12 and 2 need exactly 15
                    // bytes and Id 1 needs exactly 4. A wrong length only warns and keeps what was
                    // stored.
                    if((p.Id == 12 && value.Length != 15) || (p.Id == 2 && value.Length != 15) || (p.Id == 1 && value.Length != 4))
                    {
                        MessageBox.Show("Вкладка 'GSM', поле '" + p.Name + "' заполнено неверно", this.sw_name,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                }
                else
                {
                    // A value longer than the object leaves it cleared, and the load continues
                    // with the next line.
                    MessageBox.Show("Задано некорректное значение параметра '" + aline[0] + "'", this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <summary>
        /// Sets the RF tab's defaults: the 433 MHz band, nominal frequency "433.92", the deviation
        /// and bandwidth lists with their default selections, and the sync and header byte texts
        /// with their counts.
        /// </summary>
        private void RF_interface_init()
        {
            this.rbtn433MHz.Checked = true;
            this.txtNominalFrequency.Text = "433.92";
            // The list has 256 deviation items, where item i is i × 625 / 1000 rounded to three
            // decimals: 0, 0.625 and so on up to 159.375. The deviation Leave handler depends on
            // position i matching this formula.
            for (int i = 0; i < 256; i++)
            {
                this.udnFrequencyDeviation.Items.Add(Math.Round((double)(i) * 625 / 1000, 3));
            }
            // Index 31 selects 31 × 0.625 = 19.375.
            this.udnFrequencyDeviation.SelectedIndex = 31;

            // The list has 57 ascending entries, from 2.6 to 620.7. The bandwidth Leave handler
            // needs this ascending order. Index 30 is 45.2.
            double[] BandWidths = { 2.6, 2.8, 3.1, 3.2, 3.7, 4.2, 4.5, 4.9, 5.4, 5.9, 6.1, 7.2, 8.2, 8.8, 9.5, 10.6, 11.5, 12.1, 14.2, 16.2, 17.5, 18.9, 21.0, 22.7, 24.0, 28.2, 32.2, 34.7, 37.7, 41.7, 45.2, 47.9, 56.2, 64.1, 69.2, 75.2, 83.2, 90.0, 95.3, 112.1, 127.9, 137.9, 142.8, 167.8, 181.1, 191.5, 225.1, 248.8, 269.3, 284.9, 335.5, 361.8, 420.2, 468.4, 518.8, 577.0, 620.7 };
            this.udnBandwidth.Items.AddRange(BandWidths);
            this.udnBandwidth.SelectedIndex = 30;

            // Sync and header bytes are set as text, and their counts are chosen by combo index.
            this.txtSynchroBytes.Text = "2D D4 00 00";
            this.cboNumSyncBytes.SelectedIndex = 1;
            this.txtMessageHeader.Text = "4D 44 52 46";
            this.cboNumHeaderBytes.SelectedIndex = 4;
        }

        /// <summary>
        /// Only validates the text and colours the box; nothing is stored in the RF objects. Dots
        /// and commas are both changed to the culture's separator, so under a comma culture
        /// "433.92" becomes "433,92" and still parses.
        /// </summary>
        private void txtNominalFrequency_Leave(object sender, EventArgs e)
        {
            double nominal_frequency = 0f;
            string sep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string frequency_str = txtNominalFrequency.Text.Replace(".", sep).Replace(",", sep);
            if (!double.TryParse(frequency_str, out nominal_frequency))
            {
                MessageBox.Show("Неверно введено значение номинальной частоты", this.sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                // Pink is applied only while the box is enabled. On success the box turns white if
                // it is enabled, or gets the default control colour otherwise.
                if (txtNominalFrequency.Enabled) txtNominalFrequency.BackColor = Color.Pink;
                return;
            }

            this.txtNominalFrequency.BackColor = this.txtNominalFrequency.Enabled ? Color.White : System.Windows.Forms.Control.DefaultBackColor;
        }

        /// <summary>
        /// Enter moves focus along the chain: nominal frequency, then deviation, then bandwidth,
        /// then sync bytes. Leaving each box runs its Leave handler.
        /// </summary>
        private void txtNominalFrequency_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                udnFrequencyDeviation.Focus();
        }

        /// <summary>
        /// Turns the typed deviation into the nearest list index and stores it as one byte in the
        /// RF1 class. The box accepts 0 to 320, but the index is capped at 255 (159.375). Example:
        /// 200 gives 320, which is clamped to 255.
        /// </summary>
        private void udnFrequencyDeviation_Leave(object sender, EventArgs e)
        {
            double frequency_deviation = 0f;
            string sep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string frequency_str = this.udnFrequencyDeviation.Text.Replace(".", sep).Replace(",", sep);
            // A failed parse leaves frequency_deviation at 0. After the warning, the code still
            // goes on, selects index 0 and stores 0.
            if (!double.TryParse(frequency_str, out frequency_deviation) || frequency_deviation > 320 || frequency_deviation < 0)
            {
                this.udnFrequencyDeviation.BackColor = Color.Pink;
                MessageBox.Show("Неверно введена девиация частоты", this.sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            else
                this.udnFrequencyDeviation.BackColor = Color.White;            

            // The index is value × 1000 / 625, with halves rounded to even. Example: 20 gives 32,
            // which is exactly 20.0. 0.3125 gives 0.5, which rounds to 0.
            int frequency_deviation_index = (int)(Math.Round((frequency_deviation * 1000 / 625), 0, MidpointRounding.ToEven));
            frequency_deviation_index = frequency_deviation_index > 255 ? 255 : frequency_deviation_index;
            frequency_deviation_index = frequency_deviation_index < 0 ? 0 : frequency_deviation_index;

            this.udnFrequencyDeviation.SelectedIndex = frequency_deviation_index;

            byte[] data = new byte[1];
            data[0] = (byte)frequency_deviation_index;

            device_interface.GetRF1Class().set((byte)RF_Iface.RF_FREQUENCY_DEVIATION, data);

        }

        private void udnFrequencyDeviation_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                udnBandwidth.Focus();
        }

        /// <summary>
        /// Chooses the first list entry that is not smaller than the typed value and stores its
        /// index as one byte in the RF1 class. Example: 40 selects 41.7 at index 29.
        /// </summary>
        private void udnBandwidth_Leave(object sender, EventArgs e)
        {
            double bandwidth_khz = 0f;
            string sep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string bandwidth_khz_str = this.udnBandwidth.Text.Replace(".", sep).Replace(",", sep);
            // Values above 620.7 match no entry, so after the warning the selection and the stored
            // value stay as they were. A failed parse leaves 0, which selects index 0 (2.6).
            if (!double.TryParse(bandwidth_khz_str, out bandwidth_khz) || bandwidth_khz > 620.7)
            {
                this.udnBandwidth.BackColor = Color.Pink;
                MessageBox.Show("Неверно введена полоса пропускания фильтра", this.sw_name, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            else
            {
                this.udnBandwidth.BackColor = Color.White;
            }
            

            for (int i = 0; i < this.udnBandwidth.Items.Count; i++)
            {
                double bandwidth = (double)(this.udnBandwidth.Items[i]);
                if (bandwidth >= bandwidth_khz)
                {
                    this.udnBandwidth.SelectedIndex = i;

                    byte[] data = new byte[1];
                    data[0] = (byte)i;

                    this.device_interface.GetRF1Class().set((byte)RF_Iface.RF_MODULATION_BANDWIDTH, data);

                    break;
                }
            }
        }

        private void udnBandwidth_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                this.txtSynchroBytes.Focus();
        }

        /// <summary>
        /// Rebuilds the channel list with 24 ranges of ten, from 240 up to 479.9, and resets the
        /// nominal frequency. This runs on every change of the button's checked state, whether it
        /// is being checked or unchecked.
        /// </summary>
        private void rbtn433MHz_CheckedChanged(object sender, EventArgs e)
        {
            string[] frequency_channels = { "240 - 249.9", "250 - 259.9", "260 - 269.9", "270 - 279.9", "280 - 289.9", "290 - 299.9", "300 - 309.9", "310 - 319.9",
                                            "320 - 329.9", "330 - 339.9", "340 - 349.9", "350 - 359.9", "360 - 369.9", "370 - 379.9", "380 - 389.9", "390 - 399.9", 
                                            "400 - 409.9", "410 - 419.9", "420 - 429.9", "430 - 439.9", "440 - 449.9", "450 - 459.9", "460 - 469.9", "470 - 479.9"};

            this.cboFrequencyChannel.Items.Clear();
            this.cboFrequencyChannel.Items.AddRange(frequency_channels);
            // Index 19 is "430 - 439.9", the range that holds the 433.92 default set on the next
            // line.
            this.cboFrequencyChannel.SelectedIndex = 19;
            this.txtNominalFrequency.Text = "433.92";
        }
    }
}
