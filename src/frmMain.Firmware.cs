/*
 * Runs the device-maintenance tab of the main form: it validates Ethernet settings, reads and
 * writes a 255-row address table, sends a raw hex command, and runs a staged firmware update.
 * Every exchange follows the same pattern: commands are queued on device_interface, the progress
 * bar is sized from the queue count, and SendNext starts the transfer. The firmware update is a
 * chain of steps. Opening a binary file loads it together with its "_prop.bin" companion and their
 * CRC32 strings into fw_update. The update button queues only the info-file prepare command. The
 * next steps take the device's reply bytes and queue the info-file blocks, then the binary
 * prepare, then the binary blocks, and finally the restart. binary_file_data, info_file_data and
 * fw_update are the state these steps share. group_update_flag decides whether the final result is
 * passed to the UpdateFinish subscribers.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Drawing;
using System.Net.Sockets;
using System.Windows.Forms;
using DalteLin.Properties;

namespace DalteLin {
    public partial class frmMain : Form {
        /// <summary>
        /// Результат обновления устройства при массовом обновлении
        /// </summary>
        private Action<int, bool> update_finish_handlers;
        /// <summary>
        /// The explicit accessors keep the combined delegate in update_finish_handlers, so
        /// subscribing through the event and invoking the field reach the same handlers. Removing a
        /// handler that was never added leaves the delegate unchanged, and removing the last one
        /// makes it null.
        /// </summary>
        private event Action<int, bool> UpdateFinish {
            // send_binary_file invokes the stored handlers directly with the device number and the
            // result.
            add { update_finish_handlers += value; }
            remove { update_finish_handlers -= value; }
        }

        /// <summary>
        /// Builds the six-column schema of update_table and binds it to the group-update grid. Five
        /// columns hold text and colRun holds a bool flag. Adding a column name that already exists
        /// throws DuplicateNameException, so this must run only once per table.
        /// </summary>
        private void group_update_init() {
            update_table.Columns.Add("colNumber", typeof(string));
            update_table.Columns.Add("colIPAddress", typeof(string));
            update_table.Columns.Add("colPort", typeof(string));
            update_table.Columns.Add("colSerial", typeof(string));
            update_table.Columns.Add("colState", typeof(string));
            update_table.Columns.Add("colRun", typeof(bool));
            gridGroupUpdate.DataSource = update_table;
        }

        /// <summary>
        /// Признак готовности данных на форме ИК Ethernet к записи в устройство
        /// </summary>
        /// <returns></returns>
        private bool IsEthernet_save_enable() {
            // The current DHCP choice is written into the ETHERNET object before validation, so
            // the loop below checks the value the form shows now.
            device_interface.GetETHERNETClass().set((byte)ETH.ETH_DHCP, get_dhcp());
            IfaceObj[] objs_list = device_interface.get_objects((byte)Interface.BLOCK_IDENTIFIER.ETHERNET);
            bool save_enable = true;
            // Stops at the first object that fails. It shows one message naming that field and
            // returns false; if every checked object passes, it returns true.
            foreach (IfaceObj obj in objs_list) {
                if (obj.Id == 0) continue;
                // An object is checked only when GenerationInclude <= generation <
                // GenerationExclude. For example, with include 2 and exclude 5, generation 4 is
                // checked, while generations 1 and 5 are skipped.
                if (obj.GenerationInclude > device_interface.get_generation()) continue;
                if (obj.GenerationExclude <= device_interface.get_generation()) continue;
                if (obj.IsNull) {
                    MessageBox.Show("Вкладка 'Ehernet', поле '" + obj.Name + "' не заполнено", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    save_enable = false;
                    break;
                }
                // The bytes are read as ASCII and NUL padding is removed, so the length counts
                // real characters only. A 10-byte field holding "12345" and five zeros gives
                // length 5.
                string val = Encoding.ASCII.GetString(obj.AsBytes).Replace("\0", "");
                // The serial number must fill its whole field. A value whose length, after
                // removing NULs, differs from obj.Len is rejected even when it is not empty.
                if ((obj.Id == (byte)ETH.SERIAL_NUMBER) && (val.Length != obj.Len)) {
                    MessageBox.Show("Вкладка 'Ehernet', поле '" + obj.Name + "' заполнено неверно", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    save_enable = false;
                    break;
                }
                // An empty value fails for every object except DHCP and ids 9, 12 and 16. The
                // operands are all bool, so the non-short-circuit & gives the same result as &&.
                if ((val.Length == 0) & (obj.Id != (byte)ETH.ETH_DHCP)
                                      & (obj.Id != 9)
                                      & (obj.Id != 12)
                                      & (obj.Id != 16)) {
                    MessageBox.Show("Вкладка 'Ehernet', поле '" + obj.Name + "' не заполнено", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    save_enable = false;
                    break;
                }
            }
            return save_enable;
        }

        /// <summary>
        /// Событие изменилось значение ячейки адресной таблицы
        /// Проверить, что введенные данные корректны
        /// </summary>
        private void gridAddressTable_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            // Header cells report index -1, and only edits in the value column (index 1) are
            // checked and stored.
            if (e.RowIndex == -1 || e.ColumnIndex == -1) return;
            if (e.ColumnIndex != 1) return;                         // Столбец со значением
            try {
                rf_table = (DataTable)gridAddressTable.DataSource;
                uint value;
                // The value is read back from address_table rather than from the grid cell. Empty
                // text, a negative number or anything above 4294967295 fails TryParse, which turns
                // the cell pink and leaves the stored table row unchanged.
                if (!uint.TryParse(address_table.Rows[e.RowIndex]["AddressValue"].ToString(), out value)) {
                    MessageBox.Show("Строка '" + (e.RowIndex + 1) + "' заполнено неверно", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    gridAddressTable.Rows[e.RowIndex].Cells[1].Style.BackColor = Color.Pink;
                }
                else {
                    // The parsed value is stored as 4 bytes in machine byte order at the
                    // zero-based row index. The white background clears any earlier pink mark.
                    device_interface.GetATBLClass().set((byte)ADR_Table_Iface.GET_SINGLE_TABLE, BitConverter.GetBytes(value), e.RowIndex);
                    gridAddressTable.Rows[e.RowIndex].Cells[1].Style.BackColor = Color.White;
                }
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Заполнить адресную таблицу данными из объекта ADR_Table_Iface.GET_SINGLE_TABLE
        /// </summary>
        /// <param name="object_value"></param>
        private void gridAddressTable_Set(byte[] object_value) {
            // Reads 255 rows of 4 bytes each, so object_value needs at least 1020 bytes or
            // Array.Copy throws. Row 3, for example, comes from bytes 8..11. A stored zero is
            // shown as an empty cell, so an empty row and a zero row look the same.
            for (int i = 1; i <= 255; i++) {
                byte[] row_bytes = new byte[4];
                Array.Copy(object_value, (i - 1) * 4, row_bytes, 0, 4);
                UInt32 value = BitConverter.ToUInt32(row_bytes, 0);
                address_table.Rows[i - 1]["AddressValue"] = (value == 0 ? "" : value.ToString());
            }
        }

        /// <summary>
        /// Загрузка из устройства адресных таблиц
        /// </summary>
        private void btnATBLReadTable_Click(object sender, EventArgs e) {
            // No new exchange starts while commands from an earlier one are still queued.
            if (!device_interface.AssertEmptyQueue()) return;
            try {
                if (!connect_parameters_valid()) return;
                // тип сессии связи, которую провести с устройством
                Interface.SessionType st = Interface.SessionType.SINGLE_SESSION;
                // Есть связь с устройством
                if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text, st)) {
                    // Запрос перехода на уровень доступа к записи
                    byte[] data = new byte[7];
                    // The access request payload is 7 bytes: the selected access level, then the
                    // first 6 bytes of the password. Array.Copy throws if GetBytesFromString
                    // returns fewer than 6 bytes, and the catch below shows that error.
                    data[0] = (byte)cboAccessLevel.SelectedIndex; // Уровень доступа к объекту
                    Array.Copy(GetBytesFromString(txtPassword.Text), 0, data, 1, 6);
                    // The optic-port flag is true only when the checkbox is both visible and
                    // checked; the same expression goes with every command here.
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 0x07, (byte)Interface.IMethods.ISet, data, chkOpticPort.Visible && chkOpticPort.Checked);
                    // ASRR_ENABLE - запросить в устройстве признак доступности объекта
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION, (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);
                    // Очитска объекта таблица адресов 
                    device_interface.GetATBLClass().clear((byte)ADR_Table_Iface.GET_SINGLE_TABLE);
                    // Запросим данные адресных таблиц
                    for (int i = 1; i <= 255; i++) {
                        // Each read request carries one byte, the 1-based row number from 1 to
                        // 255. The local table object was cleared just before, so rows are rebuilt
                        // only from what the device returns.
                        byte[] row_address = new byte[1];
                        row_address[0] = (byte)i;                  // адрес строки таблицы
                        device_interface.SendCmd((byte)Interface.IServices.ISARequest, (byte)Interface.IClasses.ICATBL, (byte)ADR_Table_Iface.GET_SINGLE_TABLE, (byte)Interface.IMethods.IGet, row_address, chkOpticPort.Visible && chkOpticPort.Checked);
                    }
                    // Запросить состояние доступа к записи в текущем интерфейсе
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 0x07, (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked);
                    // The progress bar is sized to everything queued above (access, version query,
                    // 255 row reads, closing command) before SendNext starts sending.
                    progress_bar_init(device_interface.GetQueueCount());
                    device_interface.SendNext();
                }
                else {
                    // A failed connection only shows the message; nothing has been queued at this
                    // point.
                    if (MessageBox.Show(connect_failed, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation) == DialogResult.OK) return;
                }
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Запись адресных таблиц
        /// </summary>
        private void btnATBLWriteTable_Click(object sender, EventArgs e) {
            if (!device_interface.AssertEmptyQueue()) return;
            try {
                if (!connect_parameters_valid()) return;
                // тип сессии связи, которую провести с устройством
                Interface.SessionType st = Interface.SessionType.SINGLE_SESSION;
                // Есть связь с устройством?
                if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text, st)) {
                    // ASRR_ENABLE - запросить в устройстве признак доступности объекта
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION, (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);
                    byte[] data = new byte[7];
                    // Both branches queue the same commands: the access request, an IClear of the
                    // whole device table, the non-empty rows, and the closing IClear on object
                    // 0x07. The default branch also repeats the SOFT_VERSION query after the
                    // access request.
                    switch (m_application) {
                        case AppCFG.GSMModem:
                            // Запрос перехода на уровень доступа к записи
                            data[0] = (byte)cboAccessLevel.SelectedIndex; // Уровень доступа к объекту
                            Array.Copy(GetBytesFromString(txtPassword.Text), 0, data, 1, 6);
                            device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 0x07, (byte)Interface.IMethods.ISet, data, chkOpticPort.Visible && chkOpticPort.Checked);
                            // Запрос на очистку всех строк таблицы 
                            device_interface.SendCmd((byte)Interface.IServices.ISARequest, (byte)Interface.IClasses.ICATBL, (byte)ADR_Table_Iface.GET_SINGLE_TABLE, (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked);
                            // Отправить строки
                            for (int i = 1; i <= 255; i++) {
                                // Local rows are zero-based but device rows are 1-based, so local
                                // index 0 is sent as row 1.
                                byte[] row_value = device_interface.GetATBLClass().get((byte)ADR_Table_Iface.GET_SINGLE_TABLE, i - 1);
                                // All-zero rows are skipped because the IClear queued just above
                                // has already emptied every row on the device; only rows holding a
                                // value are written.
                                if ((row_value[0] == 0) && (row_value[1] == 0) && (row_value[2] == 0) && (row_value[3] == 0)) continue;
                                // Frame layout: one byte for the row number, then the 4 stored
                                // value bytes.
                                byte[] row_frame = new byte[5];
                                row_frame[0] = (byte)i;                 // адрес строки
                                Array.Copy(row_value, 0, row_frame, 1, 4);
                                device_interface.SendCmd((byte)Interface.IServices.ISARequest, (byte)Interface.IClasses.ICATBL, (byte)ADR_Table_Iface.GET_SINGLE_TABLE, (byte)Interface.IMethods.ISet, row_frame, chkOpticPort.Visible && chkOpticPort.Checked);
                            }
                            // ASRC_UNLOCK - Запросить состояние доступа к записи в текущем интерфейсе
                            device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 0x07, (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked);
                            break;
                        default:
                            // Запрос перехода на уровень доступа к записи
                            data[0] = (byte)cboAccessLevel.SelectedIndex; // Уровень доступа к объекту
                            Array.Copy(GetBytesFromString(txtPassword.Text), 0, data, 1, 6);
                            device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 0x07, (byte)Interface.IMethods.ISet, data, chkOpticPort.Visible && chkOpticPort.Checked);
                            // ASRR_ENABLE - запросить в устройстве признак доступности объекта
                            device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION, (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);
                            // Запрос на очистку всех строк таблицы 
                            device_interface.SendCmd((byte)Interface.IServices.ISARequest, (byte)Interface.IClasses.ICATBL, (byte)ADR_Table_Iface.GET_SINGLE_TABLE, (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked);
                            // Отправить строки
                            for (int i = 1; i <= 255; i++) {
                                // Same row mapping as the GSMModem branch: local index i-1 is sent
                                // as device row i.
                                byte[] row_value = device_interface.GetATBLClass().get((byte)ADR_Table_Iface.GET_SINGLE_TABLE, i - 1);
                                // All-zero rows are skipped for the same reason: the table was
                                // cleared on the device by the IClear queued earlier.
                                if ((row_value[0] == 0) && (row_value[1] == 0) && (row_value[2] == 0) && (row_value[3] == 0)) continue;
                                byte[] row_frame = new byte[5];
                                row_frame[0] = (byte)i;                 // адрес строки
                                Array.Copy(row_value, 0, row_frame, 1, 4);
                                device_interface.SendCmd((byte)Interface.IServices.ISARequest, (byte)Interface.IClasses.ICATBL, (byte)ADR_Table_Iface.GET_SINGLE_TABLE, (byte)Interface.IMethods.ISet, row_frame, chkOpticPort.Visible && chkOpticPort.Checked);
                            }
                            // ASRC_UNLOCK - Запросить состояние доступа к записи в текущем интерфейсе
                            device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 0x07, (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked);
                            break;
                    }
                    // Sized after the switch, so the count includes only the rows actually queued
                    // plus the fixed commands around them.
                    progress_bar_init(device_interface.GetQueueCount());
                    device_interface.SendNext();
                }
                // Нет связи с устройством                     
                else {
                    if (MessageBox.Show(connect_failed, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation) == DialogResult.OK) return;
                }
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Очистить адресные таблицы
        /// </summary>
        private void btnATBLClearTable_Click(object sender, EventArgs e) {
            // Only the local table object is cleared; no command is queued or sent to the device.
            device_interface.GetATBLClass().clear((byte)ADR_Table_Iface.GET_SINGLE_TABLE);
        }

        /// <summary>
        /// Отправка введеной команды на устройство
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e) {
            // Refuses to start while an earlier exchange still has commands queued.
            if (!device_interface.AssertEmptyQueue()) return;
            try {
                // тип сессии связи, которую провести с устройством
                Interface.SessionType st = Interface.SessionType.SINGLE_SESSION;
                // The hex text is sent as one raw command. It is parsed before the session opens, so
                // a parse error leaves no session; any parse or send error is shown as a single
                // generic message.
                byte[] command = HexToBytes(txtCommand.Text);
                if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text, st)) {
                    // The parsed bytes are queued unchanged as one command, with no access request
                    // or closing command around it.
                    device_interface.SendOneCmd(command, chkOpticPort.Visible && chkOpticPort.Checked);
                    progress_bar_init(device_interface.GetQueueCount());
                    device_interface.SendNext();
                }
                else {
                    if (MessageBox.Show(connect_failed, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation) == DialogResult.OK) return;
                }
            }
            catch (Exception) {
                // Any exception, including a bad hex string or a serial-number field shorter than
                // 15 characters, is reported with this one fixed text instead of the exception
                // message.
                MessageBox.Show("Ошибка при передаче данных из строки команд", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Первоначальная инициализация 
        /// </summary>
        private void download_init() {
            // Clears the file paths and labels. Empty path boxes keep the update button disabled
            // through the two TextChanged handlers.
            txtBinaryFile.Text = "";
            txtBinaryInfoFile.Text = "";
            lblDateCreateBinaryFileValue.Text = "";
            lblSizeBinaryFileValue.Text = "";
            lblCRC32BinaryFileValue.Text = "";
            lblDateCreateInfoFileValue.Text = "";
            lblSizeInfoFileValue.Text = "";
            lblCRC32InfoFileValue.Text = "";
            // Selects the last list item. send_info_file and begin_send_binary_file treat that
            // item as "use the block size the device reports".
            udnDataBlockSize.SelectedIndex = udnDataBlockSize.Items.Count - 1;
        }

        /// <summary>
        /// Filled when a file is opened and read later by create_update_queue after the device
        /// replies. While the field is still null, create_update_queue returns without queuing
        /// anything.
        /// </summary>
        private byte[] binary_file_data;
        private byte[] info_file_data;

        /// <summary>
        /// Loads the chosen firmware image and its companion "_prop.bin" file, computes CRC32 hex
        /// strings for both, and shows path, size, date and CRC on the form. Any exception, such as
        /// a read failure, is shown and stops the load.
        /// </summary>
        private void btnOpenBinaryFile_Click(object sender, EventArgs e) {
            if (OpenFWUpdateFileDialog.ShowDialog() != DialogResult.OK) return;
            try {
                // Подготовить рабочие имена файлов
                fw_update.binary_file_name = OpenFWUpdateFileDialog.SafeFileName;
                // The companion name drops the last 4 characters and appends "_prop.bin", so
                // "fw.bin" becomes "fw_prop.bin". A name shorter than 4 characters makes Substring
                // throw, and the catch below reports it.
                fw_update.info_file_name = OpenFWUpdateFileDialog.SafeFileName.Substring(0, OpenFWUpdateFileDialog.SafeFileName.Length - 4) + "_prop.bin";
                fw_update.binary_full_file_name = OpenFWUpdateFileDialog.FileName;
                fw_update.info_full_file_name = OpenFWUpdateFileDialog.FileName.Substring(0, OpenFWUpdateFileDialog.FileName.Length - 4) + "_prop.bin";
                // Проверить наличие файла контрольных файлов образа прошивки
                if (!File.Exists(fw_update.info_full_file_name)) {
                    // Returns before reading either file, so a missing companion leaves the
                    // earlier file data and labels as they were.
                    MessageBox.Show("Файл " + fw_update.info_file_name + " не найден", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Загрузить файл образа прошивки
                binary_file_data = File.ReadAllBytes(fw_update.binary_full_file_name);
                fw_update.binary_file_size = binary_file_data.Length;           // размер 
                fw_update.binary_create_data = File.GetLastWriteTime(fw_update.binary_full_file_name);   // дата
                // One CRC32 instance computes both hashes; each hash byte becomes two lowercase
                // hex digits in the order ComputeHash returns them.
                DamienG.Security.Cryptography.Crc32 crc32 = new DamienG.Security.Cryptography.Crc32();
                String hash = String.Empty;
                // The file is opened a second time for hashing, separately from ReadAllBytes, so
                // the CRC is computed over the file on disk.
                using (FileStream fs = File.OpenRead(fw_update.binary_full_file_name)) {
                    foreach (Byte hash_byte in crc32.ComputeHash(fs)) {
                        hash += hash_byte.ToString("x2").ToLower();
                    }
                }
                fw_update.binary_crc32 = hash;
                // Загрузить файл контрольных данных образа прошивки
                info_file_data = File.ReadAllBytes(fw_update.info_full_file_name);
                fw_update.info_file_size = info_file_data.Length;           // размер
                fw_update.info_create_data = File.GetLastWriteTime(fw_update.info_full_file_name);   // дата
                hash = String.Empty;
                using (FileStream fs = File.OpenRead(fw_update.info_full_file_name)) {
                    foreach (Byte hash_byte in crc32.ComputeHash(fs)) {
                        hash += hash_byte.ToString("x2").ToLower();
                    }
                }
                fw_update.info_crc32 = hash;
                // Отправить данные на отображение на форму
                txtBinaryFile.Text = fw_update.binary_full_file_name;
                txtBinaryInfoFile.Text = fw_update.info_full_file_name;
                lblDateCreateBinaryFileValue.Text = fw_update.binary_create_data.ToString();
                lblSizeBinaryFileValue.Text = fw_update.binary_file_size.ToString() + "  байт";
                lblCRC32BinaryFileValue.Text = "0x" + fw_update.binary_crc32;
                lblDateCreateInfoFileValue.Text = fw_update.info_create_data.ToString();
                lblSizeInfoFileValue.Text = fw_update.info_file_size.ToString() + "  байт";
                lblCRC32InfoFileValue.Text = "0x" + fw_update.info_crc32;
                lblCRC32BinaryFileValue.ForeColor = Color.Black;
                lblCRC32InfoFileValue.ForeColor = Color.Black;
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void txtBinaryFile_TextChanged(object sender, EventArgs e) {
            // The update button is enabled only when both path boxes are non-empty. Both
            // TextChanged handlers apply the same rule, so a change to either box updates it.
            btnFWUpdate.Enabled = ((txtBinaryFile.Text.Length > 0) && (txtBinaryInfoFile.Text.Length > 0)) ? true : false;
        }

        private void txtBinaryInfoFile_TextChanged(object sender, EventArgs e) {
            btnFWUpdate.Enabled = ((txtBinaryFile.Text.Length > 0) && (txtBinaryInfoFile.Text.Length > 0)) ? true : false;
        }

        private void udnDataBlockSize_SelectedItemChanged(object sender, EventArgs e) {
            // While connection type index 0 is selected, any block-size choice below item 11 is
            // forced back to 11. Setting SelectedIndex raises this event again, but index 11 then
            // passes the check, so there is no loop.
            if ((cboConnectionType.SelectedIndex == 0) && (udnDataBlockSize.SelectedIndex < 11)) {
                udnDataBlockSize.SelectedIndex = 11;
            }
        }

        //----------------------------------------
        // Обновление прошивки                    
        //----------------------------------------
        private void btnFWUpdate_Click(object sender, EventArgs e) {
            if (!device_interface.AssertEmptyQueue()) return;
            if (MessageBox.Show("Будет обновлено одно устройство, указанное в параметрах подключения. Продолжить?", sw_name, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
            // Cleared so that send_binary_file does not report this single update to the
            // group-update handlers.
            group_update_flag = false;
            try {
                if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text,Interface.SessionType.SINGLE_SESSION)) {
                    // Подготовить устройство к принятию файла контрольных данных образа прошивки
                    send_prepare_info_file();
                    // Only the info-file prepare command is queued before SendNext; each later
                    // step is queued by the reply handlers in turn.
                    device_interface.SendNext();
                }
                else {
                    if (MessageBox.Show(connect_failed, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation) == DialogResult.OK) return;
                }
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        // Подготовить устройство к принятию файла контрольных данных образа прошивки
        private void send_prepare_info_file() {
            try {
                // Frame layout: four header bytes (protocol id, object id, method, payload length
                // 4), then the four CRC bytes.
                byte[] data = new byte[8];
                data[0] = 0xD4;     // идентификатор протокола обновления
                data[1] = (byte)FirmwareUpdate_Iface.INFO_FILE_PREPARE;     // идентификатор объекта - файл контрольных данных образа прошивки
                data[2] = (byte)Interface.IMethods.ISet;     // команда ВПО - подготовиться к приему файла контрольных данных образа прошивки f.update.prepare
                data[3] = 0x04;     // длина данных
                // The hex CRC string is parsed back into a uint and split with BitConverter. For
                // example, "1a2b3c4d" becomes 0x1A2B3C4D and is sent as 4D 3C 2B 1A on a
                // little-endian machine. An empty or malformed string throws FormatException,
                // which is shown below.
                byte[] crc = BitConverter.GetBytes(uint.Parse(fw_update.info_crc32, System.Globalization.NumberStyles.HexNumber));
                data[4] = crc[0]; data[5] = crc[1]; data[6] = crc[2]; data[7] = crc[3];
                device_interface.SendOneCmd(data, chkOpticPort.Visible && chkOpticPort.Checked);
                // Sized after the single prepare command is queued.
                progress_bar_init(device_interface.GetQueueCount());
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        // Отправить файл контрольных параметров образа прошивки
        private void send_info_file(byte[] data) {
            try {
                // Проверить, что устройство готово обновлять прошивку
                if (data[0] == 0) {
                    // A zero in the first reply byte means the device refused; bytes 1..2 hold the
                    // device's block size as a UInt16.
                    MessageBox.Show("Устройство не готово к приему контрольных данных образа прошивки", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Получить размер блока данных в устройстве
                UInt16 dev_block_size = BitConverter.ToUInt16(data, 1);
                // Any list item other than the last is a user-chosen block size parsed from the
                // control text. For example, "512" is used as given, while "0" or "abc" turns the
                // control pink and stops the transfer before any block is queued.
                if (udnDataBlockSize.SelectedIndex != (udnDataBlockSize.Items.Count - 1)) {
                    // Используется пользовательский размер блока данных, проверить его корректность
                    UInt16 user_block_size = 0;
                    if (!UInt16.TryParse(udnDataBlockSize.Text, out user_block_size) || (user_block_size == 0)) {
                        MessageBox.Show("Неверно введено значение размера блока данных", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        udnDataBlockSize.BackColor = Color.Pink;
                        return;
                    }
                    udnDataBlockSize.BackColor = Color.White;
                    fw_update.info_block_size = user_block_size;
                }
                else {
                    // With the last item selected, the device's size is used, and a reported size
                    // of zero stops the transfer.
                    if (dev_block_size == 0) {
                        MessageBox.Show("Устройство вернуло нулевой размер блока данных для передачи файла контрольных данных образа прошивки", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    fw_update.info_block_size = dev_block_size;
                }
                // Создать очередь на передачу файла контрольных данных образа прошивки
                create_update_queue((byte)FirmwareUpdate_Iface.INFO_FILE_WRITE, info_file_data, fw_update.info_block_size);         // 6 - это f.update.info.file
                // By now the queue holds every info-file block built by create_update_queue, so
                // the bar counts those frames.
                progress_bar_init(device_interface.GetQueueCount());
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void send_prepare_binary_file(byte[] data) {
            // Only a 5-byte reply whose first byte is 1 goes on to the binary prepare; any other
            // reply is ignored without a message.
            if ((data == null) || (data.Length != 5)) return;
            if (data[0] != 1) return;
            try {
                // Получить размер полученных данных
                UInt16 received_data = BitConverter.ToUInt16(data, 1);
                // Получить размер отправленных данных
                UInt16 accepted_data = BitConverter.ToUInt16(data, 3);
                // Данные из устройства пришли полностью
                if (received_data == accepted_data) {
                    // Runs only when the two counters in bytes 1..2 and 3..4 are equal. For
                    // example, 0x0400 and 0x0400 queue the prepare, while 0x0400 and 0x03F0 queue
                    // nothing.
                    byte[] cmd = new byte[8];
                    cmd[0] = 0xD4;          // идентификатор протокола обновления
                    cmd[1] = (byte)FirmwareUpdate_Iface.BINARY_FILE_PREPARE;          // идентификатор объекта - файл образа прошивки
                    cmd[2] = (byte)Interface.IMethods.ISet;          // команда ВПО - подготовиться к приему файла f.update.prepare
                    cmd[3] = 0x04;          // длина данных
                    // Same CRC parsing and byte split as the info-file prepare, applied to the
                    // binary file's CRC string.
                    byte[] crc = BitConverter.GetBytes(uint.Parse(fw_update.binary_crc32, System.Globalization.NumberStyles.HexNumber));
                    cmd[4] = crc[0]; cmd[5] = crc[1]; cmd[6] = crc[2]; cmd[7] = crc[3];
                    device_interface.SendOneCmd(cmd, chkOpticPort.Visible && chkOpticPort.Checked);
                    progress_bar_init(device_interface.GetQueueCount());
                }
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        // Устройство готово к приему файла образа прошивки
        private void begin_send_binary_file(byte[] data) {
            // The reply must be exactly 3 bytes: a ready flag, then a UInt16 block size in bytes
            // 1..2.
            if ((data == null) || (data.Length != 3)) return;
            try {
                // Проверить, что устройство готово обновлять прошивку
                if (data[0] == 0) {
                    MessageBox.Show("Устройство не готово к приему данных образа прошивки", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Получить размер блока данных в устройстве
                UInt16 dev_block_size = BitConverter.ToUInt16(data, 1);
                // The block-size choice follows the same rules as send_info_file but is stored in
                // binary_block_size, so the two files can use different sizes.
                if (udnDataBlockSize.SelectedIndex != (udnDataBlockSize.Items.Count - 1)) {
                    // Используется пользовательский размер блока данных, проверить его корректность
                    UInt16 user_block_size = 0;
                    if (!UInt16.TryParse(udnDataBlockSize.Text, out user_block_size) || (user_block_size == 0)) {
                        MessageBox.Show("Неверно введено значение размера блока данных", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        udnDataBlockSize.BackColor = Color.Pink;
                        return;
                    }
                    udnDataBlockSize.BackColor = Color.White;
                    fw_update.binary_block_size = user_block_size;
                }
                else {
                    if (dev_block_size == 0) {
                        MessageBox.Show("Устройство вернуло нулевой размер блока данных для передачи файла контрольных данных образа прошивки", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    fw_update.binary_block_size = dev_block_size;
                }
                // Создать очередь на передачу файла образа прошивки
                create_update_queue((byte)FirmwareUpdate_Iface.BINARY_FILE_WRITE, binary_file_data, fw_update.binary_block_size);        // 4 - это f.update.binary.file
                // By now the queue holds every binary-file block, so the bar counts those frames.
                progress_bar_init(device_interface.GetQueueCount());
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Set to true just before the restart command is queued in send_binary_file.
        /// </summary>
        private bool restart_was_send = false;

        // Устройство передало запрошенный блок данных для файла образа прошивки
        private void send_binary_file(byte[] data) {
            // Handles the 5-byte final status reply: byte 0 is the result, and bytes 1..2 and 3..4
            // are the two counters. A reply with unequal counters is ignored, and no result
            // reaches the group handlers.
            if ((data == null) || (data.Length != 5)) return;
            try {
                // Получить размер полученных данных
                UInt16 received_data = BitConverter.ToUInt16(data, 1);
                // Получить размер отправленных данных
                UInt16 accepted_data = BitConverter.ToUInt16(data, 3);
                // Данные из устройства пришли полностью
                if (received_data == accepted_data) {
                    // Обработать статус обновления
                    if (data[0] == 1) {
                        device_interface.interface_logger.add_string_to_rtf("Обновление прошивки успешно завершено");
                        device_interface.interface_logger.add_spacing_to_rtf();
                        // Запросить перезагрузку устройства
                        byte[] auth_data = new byte[7];
                        auth_data[0] = (byte)cboAccessLevel.SelectedIndex;           // Уровень доступа к объекту
                        Array.Copy(GetBytesFromString(txtPassword.Text), 0, auth_data, 1, 6);
                        device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 0x07, (byte)Interface.IMethods.ISet, auth_data, chkOpticPort.Visible && chkOpticPort.Checked);
                        byte[] restart_cmd = new byte[3] { 0xCA, 0x01, 0x02 };
                        restart_was_send = true;
                        // The COM port name is saved at the moment the restart is queued.
                        current_com_port_name = cboCOMPort.Text;
                        device_interface.interface_logger.add_string_to_rtf("Рестарт устройства");
                        device_interface.SendOneCmd(restart_cmd, chkOpticPort.Visible && chkOpticPort.Checked);
                        // Запрос состояния доступа к записи в текущем интерфейсе
                        device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 0x07, (byte)Interface.IMethods.IClear, null, false);
                        // The queue now holds the access request, the restart and the closing
                        // command.
                        progress_bar_init(device_interface.GetQueueCount());
                        // Отправить результат обновления текущего устройства
                        if (group_update_flag)
                            update_finish_handlers(current_update_device, true);
                        // On success with group_update_flag set, the handlers receive the current
                        // device number and true before the method returns.
                        return;
                    }
                    // Ошибка обновления устройства
                    device_interface.interface_logger.add_string_to_rtf("Ошибка обновления прошивки");
                    // On failure nothing more is queued; in group mode the handlers receive the
                    // current device number and false.
                    device_interface.interface_logger.add_spacing_to_rtf();
                    // Отправить результат обновления текущего устройства
                    if (group_update_flag)
                        update_finish_handlers(current_update_device, false);
                }
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Создать очередь на обновление устройства
        /// </summary>
        /// <param name="id_object">Идентификатор объекта прошивки</param>
        /// <param name="file">Файл прошивки</param>
        /// <param name="block_size">Размер максимального блока данных</param>
        private void create_update_queue(byte id_object, byte[] file, ushort block_size) {
            // Splits file into numbered frames and queues them in order; nothing is sent here.
            // Each frame is a 9-byte header followed by up to block_size - 4 data bytes. A null
            // file or a block_size under 4 queues nothing.
            if ((file == null) || (block_size < 4)) return;
            // One header buffer is reused for all frames. Bytes 0..2 and 7..8 stay fixed, while
            // bytes 3..6 are rewritten for each frame before being copied, so the copy must follow
            // those writes.
            byte[] start_cmd = new byte[9];
            start_cmd[0] = 0xD4;                                // Идентификатор протокола обновления прошивки
            start_cmd[1] = id_object;                           // Идентификатор объекта обновления прошивки
            start_cmd[2] = (byte)Interface.IMethods.ISet;                                // Очередная порция данных
            UInt16 item_data = (UInt16)(block_size - 4);        // Размер данных в каждом блоке
            // Example: a 1000-byte file with block_size 260 gives 256 data bytes per frame and
            // ceil(1000/256) = 4 frames. An empty file gives 0 frames, so nothing is queued.
            UInt16 items_count = (UInt16)Math.Ceiling((double)file.Length / item_data);      // Количество элементов для отправки
            // The total frame count goes in bytes 7..8, low byte first, and is the same in every
            // frame.
            start_cmd[7] = (byte)(items_count & 0xFF);          // Младший байт количества элементов передачи
            start_cmd[8] = (byte)((items_count >> 8) & 0xFF);   // Старший байт количества элементов передачи
            // Заполнить список сообщений по заданным параметрам
            for (UInt16 item = 1; item <= items_count; item++) {
                if (item == items_count) {
                    byte[] last_item_cmd = new byte[start_cmd.Length
                        + (file.Length - (item - 1) * item_data)];
                    // The length field is the frame length minus 5, which covers the counter, the
                    // total and the data. In the example, the last frame holds 1000 - 3*256 = 232
                    // data bytes, so 9 + 232 - 5 = 236.
                    start_cmd[3] = (byte)((last_item_cmd.Length - 5) & 0xFF);       // младший байт длины данных
                    start_cmd[4] = (byte)(((last_item_cmd.Length - 5) >> 8) & 0xFF);// старший байт длины данных
                    // The frame counter is 1-based, so frames run from 1 to items_count.
                    start_cmd[5] = (byte)(item & 0xFF);                     // младший байт счетчика данных
                    start_cmd[6] = (byte)((item >> 8) & 0xFF);              // старший байт счетчика данных
                    Array.Copy(start_cmd, 0, last_item_cmd, 0, start_cmd.Length);   // команда на передачу элемента данных
                    Array.Copy(file, (item - 1) * item_data, last_item_cmd, start_cmd.Length, file.Length - (item - 1) * item_data);
                    // The last frame is sized to the remaining bytes and not padded to the full
                    // block.
                    device_interface.SendOneCmd(last_item_cmd, chkOpticPort.Visible && chkOpticPort.Checked);
                    continue;
                }
                byte[] item_cmd = new byte[start_cmd.Length + item_data];
                // For a full frame, 9 + 256 - 5 = 260, so the length field equals block_size.
                start_cmd[3] = (byte)((item_cmd.Length - 5) & 0xFF);            // младший байт длины данных
                start_cmd[4] = (byte)(((item_cmd.Length - 5) >> 8) & 0xFF);     // старший байт длины данных
                start_cmd[5] = (byte)(item & 0xFF);                             // младший байт счетчика данных
                start_cmd[6] = (byte)((item >> 8) & 0xFF);                      // старший байт счетчика данных
                Array.Copy(start_cmd, 0, item_cmd, 0, start_cmd.Length);        // команда на передачу элемента данных
                // Frame item takes the data at offset (item - 1) * item_data; in the example,
                // frame 2 starts at byte 256.
                Array.Copy(file, (item - 1) * item_data, item_cmd, start_cmd.Length, item_data);
                device_interface.SendOneCmd(item_cmd, chkOpticPort.Visible && chkOpticPort.Checked);
            }
        }
    }
}
