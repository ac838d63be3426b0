/*
 * Handles the RF, RS-485 and Ethernet settings tabs of the main form. It turns control and grid
 * values into byte arrays, stores them in the per-class objects of device_interface, checks them,
 * and queues read or write exchanges with the device. A read checks that the queue is empty and
 * that a connection can be made. It then clears the class objects and queues four commands in
 * order: an authorisation set on DEVICE object 7, a software version get, a get of the class with
 * object id 0, and a clear of DEVICE object 7. Finally it sizes the progress bar and starts
 * sending. A write queues the same four commands with ISet for the class, but first fills and
 * checks the objects from the form. The grid CellValueChanged handlers also update the RS-485 and
 * Ethernet objects while the user edits. The address-table tab is shown while any of the PLC, RF
 * or RS-485 table checkboxes is checked.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace DalteLin
{
	public partial class frmMain : Form
	{		
		/// <summary>
		/// Runs on every CheckedChanged of the 866 MHz button. It reloads the channel list and
		/// resets both the channel and the nominal frequency to their defaults, so anything the
		/// user had entered there is lost.
		/// </summary>
		private void rbtn866MHz_CheckedChanged(object sender, EventArgs e)
		{
			// The 866 MHz band has 24 sub-ranges, indices 0 to 23. frequency_channel_get adds 24
			// to the index to form the device channel number.
			string [] channels = 
			{
				"480 - 499.9",
				"500 - 519.9",
				"520 - 539.9",
				"540 - 559.9",
				"560 - 579.9",
				"580 - 599.9",
				"600 - 619.9",
				"620 - 639.9",
				"640 - 659.9",
				"660 - 679.9",
				"680 - 699.9",
				"700 - 719.9",
				"720 - 739.9",
				"740 - 759.9",
				"760 - 779.9",
				"780 - 799.9",
				"800 - 819.9",
				"820 - 839.9",
				"840 - 859.9",
				"860 - 879.9",
				"880 - 899.9",
				"900 - 919.9",
				"920 - 939.9",
				"940 - 960"
			};
			
			// The list is cleared first so that switching bands does not append a second set of
			// ranges to the old one.
			cboFrequencyChannel.Items.Clear();
			cboFrequencyChannel.Items.AddRange(channels);
			// Index 19 is "860 - 879.9", the range that holds the default nominal frequency set on
			// the next line.
			cboFrequencyChannel.SelectedIndex = 19;
			txtNominalFrequency.Text = "867.84";
		}

		#region RF
		#region конвертация значений из/в байты
		/// <summary>
		/// Установка рабочего канала RF
		/// </summary>
		/// <param name="value">устанавливаемое значение</param>
		private void frequency_channel_set(int	value)
		{
			// A value outside 0 to 47 is ignored, and the band and channel stay as they were.
			if (value < 0 || value > 47)
				return;
			// Numbers above 23 belong to the 866 MHz band and are shifted back by 24, so channel
			// 43 selects index 19. Numbers 0 to 23 select the 433 MHz band at the same index.
			if (value > 23)
			{
				// The radio button is checked before the index is set because
				// rbtn866MHz_CheckedChanged reloads the list and selects index 19. Setting the
				// index afterwards overrides that default; in the other order, the requested
				// channel would be replaced by 19.
				rbtn866MHz.Checked = true;
				cboFrequencyChannel.SelectedIndex = value - 24;
			}
			else
			{
				rbtn433MHz.Checked = true;
				cboFrequencyChannel.SelectedIndex = value;
			}
		}
		/// <summary>
		/// Получить номер рабочего канала
		/// </summary>
		/// <returns>номер рабочего канала</returns>
		private byte [] frequency_channel_get()
		{
			// This is the inverse of frequency_channel_set. In the 866 MHz band, index 19 is sent
			// as channel 43.
			byte [] channel = new byte [1];
			// The result is one byte: the combo index for 433 MHz, or the index plus 24 for 866
			// MHz.
			if (rbtn866MHz.Checked)
				channel [0] = (byte)(cboFrequencyChannel.SelectedIndex + 24);
			else
				channel [0] = (byte)cboFrequencyChannel.SelectedIndex;
			return channel;
		}
		/// <summary>
		/// Получить значение мощности РЧ
		/// </summary>
		/// <returns>мощность РЧ</returns>
		private byte [] output_power_get()
		{
			// The track bar value is sent as a single byte, so only its low 8 bits are kept.
			return new byte [] { (byte)trackBarRFOutputPower.Value };
		}

		/// <summary>
		/// Reads the first four bytes as an unsigned integer in machine byte order, divides by 1000
		/// and rounds to three decimals, so 867840 shows as 867.84. ToString uses the current
		/// culture, so the text may show a comma, which frequency_nominal_get accepts.
		/// </summary>
		private void  frequency_nominal_set(byte [] data)
		{
			txtNominalFrequency.Text = Math.Round(BitConverter.ToUInt32(data, 0) / 1000.0, 3).ToString();
		}

		private byte [] frequency_nominal_get()
		{
			// If parsing fails, TryParse leaves this at 0, and the method then returns four zero
			// bytes.
			double freqValue = 0;
			// Both "." and "," are replaced by the separator of the current culture, which TryParse
			// reads. This makes "867.84" and "867,84" parse alike whatever the regional settings are.
			string decimalSeparator = 
				System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			// With a comma culture, both "867.84" and "867,84" become "867,84". With a dot
			// culture, both become "867.84".
			string strFreq = txtNominalFrequency.Text.Replace(".", decimalSeparator).Replace(",", decimalSeparator);
			
			// On failure a message is shown, but the method still returns a value, so callers must
			// check the bytes themselves.
			if (!double.TryParse(strFreq, out freqValue))
			{
				MessageBox.Show(
					"Неверно введено значение номинальной частоты", 
					sw_name, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation, 
					MessageBoxDefaultButton.Button1);
				// The pink highlight is applied only to an enabled box. On success the colour is
				// reset to white, or to the default control colour when the box is disabled.
				if (txtNominalFrequency.Enabled)
					txtNominalFrequency.BackColor = Color.Pink;
			}
			else
				txtNominalFrequency.BackColor = txtNominalFrequency.Enabled ? Color.White : Control.DefaultBackColor;
			// This is the inverse of frequency_nominal_set: the value is multiplied by 1000 and
			// the cast to uint truncates rather than rounds. The result goes out as four bytes in
			// machine byte order.
			return BitConverter.GetBytes((uint)(freqValue * 1000));
		}

		/// <summary>
		/// Получить длину Sync
		/// </summary>
		/// <returns>длина Sync</returns>
		private byte [] sync_bytes_num_get()
		{
			// The combo's selected index is itself the value sent, so the order of the combo items
			// defines the encoding.
			return new byte [] { (byte)cboNumSyncBytes.SelectedIndex };
		}
		/// <summary>
		/// Получить длину Header
		/// </summary>
		/// <returns>длина Header</returns>
		private byte [] header_bytes_num_get()
		{
			// As with the sync length, the selected index is sent as the value.
			return new byte [] { (byte)cboNumHeaderBytes.SelectedIndex };
		}
		#endregion
		/// <summary>
		/// выбор таблицы адресов RF
		/// фильтрация вкладных страниц
		/// </summary>
		private void chkRFTableEnable_CheckedChanged(object sender, EventArgs e)
		{
			// The same rule appears in chkRS485TableEnable_CheckedChanged: the Addresses tab is
			// shown when any of the three checkboxes is checked. The Contains checks stop the tab
			// being added twice or removed when absent, and Insert at Count places it last.
			if (chkPLCTableEnable.Checked ||
				chkRFTableEnable.Checked ||
				chkRS485TableEnable.Checked)
			{
				if (!tabControl.TabPages.Contains(tabAddresses))
					tabControl.TabPages.Insert(tabControl.TabPages.Count, tabAddresses);
			}
			else
			{
				if (tabControl.TabPages.Contains(tabAddresses))
					tabControl.TabPages.Remove(tabAddresses);
			}
		}

		#region Переход между ячейками с помощью клавиши "Enter"
		// переход на следующую ячейку таблицы после нажатия Enter
		private void txtSynchroBytes_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter moves focus from the sync bytes box to the message header box, and from there
			// to the power track bar.
			if (e.KeyCode == Keys.Enter)
				txtMessageHeader.Focus();
		}
		private void txtMessageHeader_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				trackBarRFOutputPower.Focus();
		}
		#endregion
		/// <summary>
		/// чтение с полукомплекта всех параметров
		/// </summary>
		private void btnRFRead_Click(object sender, EventArgs e)
		{
			// A new read starts only when AssertEmptyQueue returns true, so it cannot mix its
			// commands into an exchange still queued.
			if (!device_interface.AssertEmptyQueue())
				return;
			RFRead();
		}

		private void RFRead()
		{	
			// Exceptions here are shown in a message box. This covers Substring when the serial
			// number text is shorter than 15 characters; otherwise the text from position 5, 10
			// characters long, is prefixed with five zeros to form the device serial.
			try
			{
				if (!connect_parameters_valid())
                {
                    return;
				}
                else if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
                {
					// формируем запрос настроек RF
					IfaceObj [] objs = device_interface.get_objects((byte)Interface.IClasses.ICRF1);
					// Every RF1 object except Id 0 is cleared before the request, so values from
					// an earlier read or edit are not left in place when the reply arrives.
					foreach (IfaceObj obj in objs)
					{
						if (obj.Id != 0)
						{
							device_interface.GetRF1Class().clear(obj.Id);
						}
                    }
                    // составляем запрос
                    {
                        // Byte 0 holds the access level, taken from the combo index. Bytes 1 to 6
                        // hold the first six bytes from GetBytesFromString; if fewer are returned,
                        // Array.Copy throws and the catch below reports it.
                        byte [] auth_data = new byte[7];
                        // access_level
                        auth_data[0] = (byte)cboAccessLevel.SelectedIndex;
                        Array.Copy(GetBytesFromString(txtPassword.Text), 0, auth_data, 1, 6);
                        // The last argument is true only when the optical port checkbox is both
                        // visible and checked. The same flag is passed to every command in the
                        // sequence.
                        device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.ISet, auth_data, chkOpticPort.Visible && chkOpticPort.Checked);
                    }
					// After authorisation the software version is requested, then the whole RF1
					// class with object id 0. The sequence ends with a clear of DEVICE object 7,
					// the object used for authorisation.
					device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION, (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);
					// запрос настроек RF
					device_interface.SendCmd((byte)Interface.IServices.ISARequest, (byte)Interface.IClasses.ICRF1, 0, (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);
					device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked); // version_crc
					// оповещаем о выполнении
					// инициализируем прогресс бар
					progress_bar_init(device_interface.GetQueueCount());
					// The queue length is read before SendNext starts sending, so the progress bar
					// range covers all the commands queued above.
					device_interface.SendNext();
				}
				else if ( MessageBox.Show (
					connect_failed, 
					sw_name, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation, 
					MessageBoxDefaultButton.Button1) == DialogResult.OK )
					return;
			}
			catch(Exception ex)
			{
				// Any exception from the steps above ends the read with only this message, and
				// nothing further is queued.
				MessageBox.Show (
					ex.Message, 
					sw_name,
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation, 
					MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Checks run in this order: empty queue, connection parameters, then IsRF_save_enable.
		/// IsRF_save_enable copies the form into the RF1 objects and can stop the write before any
		/// connection is made.
		/// </summary>
		private void btnRFWrite_Click(object sender, EventArgs e)
		{
			if (!device_interface.AssertEmptyQueue())
				return;
			try
			{
				if (!connect_parameters_valid())
				{
					return;
				}
				if (!IsRF_save_enable())
				{				
					return;
				}
				// The serial number is built the same way as in RFRead.
				if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
				{
					// составляем запрос
                    {
                        byte [] auth_data = new byte[7];
                        // access_level
                        auth_data[0] = (byte)cboAccessLevel.SelectedIndex;
                        Array.Copy(GetBytesFromString(txtPassword.Text), 0, auth_data, 1, 6);
                        // The authorisation block is the same as in RFRead.
                        device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.ISet, auth_data, chkOpticPort.Visible && chkOpticPort.Checked);
                    }
					// The order matches RFRead, but the class command for ICRF1, object 0, is ISet
					// with null data. The RF1 object values were set by IsRF_save_enable just
					// before this.
					device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION, (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);
					// запись настроек RF
					device_interface.SendCmd((byte)Interface.IServices.ISARequest, (byte)Interface.IClasses.ICRF1, 0, (byte)Interface.IMethods.ISet, null, chkOpticPort.Visible && chkOpticPort.Checked);
					device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked); // version_crc
					// оповещаем о выполнении
					// инициализируем прогресс бар
					progress_bar_init(device_interface.GetQueueCount());
					// As in RFRead, the progress bar is sized to the queue before sending starts.
					device_interface.SendNext();
				}
				else if ( MessageBox.Show (
					connect_failed, 
					sw_name, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation, 
					MessageBoxDefaultButton.Button1) == DialogResult.OK )
					return;
			}
			catch(Exception ex)
			{
				MessageBox.Show (
					ex.Message, 
					sw_name,
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation, 
					MessageBoxDefaultButton.Button1);
			}
		}
				
		/// <summary>
		/// First copies every RF control into the RF1 objects. It then walks the class objects that
		/// apply to the current generation and checks them, stopping at the first failure with one
		/// message and returning false.
		/// </summary>
		private bool IsRF_save_enable()
		{
			// The object list is fetched before the set calls below; the checks in the loop read
			// the objects after those calls.
			IfaceObj []	objs = device_interface.get_objects((byte)Interface.IClasses.ICRF1);
			bool save_enable = true;
			// The version and serial texts are stored as raw ASCII bytes, with no padding to a
			// fixed length.
			device_interface.GetRF1Class().set((byte)RF_Iface.SOFT_VERSION, Encoding.ASCII.GetBytes(txtRFVersion.Text));
			device_interface.GetRF1Class().set((byte)RF_Iface.SERIAL_NUMBER, // серийный номер
				Encoding.ASCII.GetBytes(txtRFSerial.Text));
			device_interface.GetRF1Class().set((byte)RF_Iface.RF_OUTPUT_POWER, output_power_get()); // выходная мощность
			device_interface.GetRF1Class().set((byte)RF_Iface.RF_CHANNEL, frequency_channel_get()); // рабочий канал
			// A failed parse in frequency_nominal_get gives 0, which becomes four NUL bytes and an
			// empty string after the NULs are removed below. Any nonzero frequency has at least
			// one nonzero byte and passes that check.
			device_interface.GetRF1Class().set((byte)RF_Iface.RF_NOMINAL_FREQUENCY, frequency_nominal_get());
			device_interface.GetRF1Class().set((byte)RF_Iface.RF_NUM_SYNC_BYTES, sync_bytes_num_get()); // длина служебной последовательности
			device_interface.GetRF1Class().set((byte)RF_Iface.RF_NUM_HEADER_BYTES, header_bytes_num_get()); // длина служебной последовательности
			// Table mode comes from the checkbox and is excluded from the checks in the loop.
			device_interface.GetRF1Class().set((byte)RF_Iface.RF_TABLE_MODE, get_use_address_table(chkRFTableEnable));
			foreach (IfaceObj obj in objs)
			{
				// An object is checked only when its generation range covers the current
				// generation: GenerationInclude is inclusive and GenerationExclude is exclusive.
				// For example, Include 2 and Exclude 5 cover generations 2, 3 and 4. Id 0 and
				// RF_TABLE_MODE are skipped.
				if (obj.Id != 0 &&
					obj.Id != (byte)RF_Iface.RF_TABLE_MODE &&
					obj.GenerationInclude <= device_interface.get_generation() &&
					obj.GenerationExclude > device_interface.get_generation()
				   )
				{
					// The loop breaks on the first empty field, so only one message is shown for
					// each save attempt.
					if (obj.IsNull || obj.AsString == "")
					{
						MessageBox.Show(
							"Вкладка 'RF', поле '" + obj.Name + "' не заполнено",
							sw_name,
							MessageBoxButtons.OK, 
							MessageBoxIcon.Exclamation, 
							MessageBoxDefaultButton.Button1);
						save_enable = false;
						break;
					}
					// NUL padding is removed before the length checks, so the serial number must
					// hold exactly 15 real characters.
					string str = Encoding.ASCII.GetString(obj.AsBytes).Replace("\0", "");
					if ((obj.Id == (byte)RF_Iface.SERIAL_NUMBER && // серийный номер
						str.Length != 15) ||
						(obj.Id == (byte)RF_Iface.RF_NOMINAL_FREQUENCY && str.Length == 0))
					{
						MessageBox.Show(
							"Вкладка 'RF', поле '" + obj.Name + "' заполнено неверно", 
							sw_name,
							MessageBoxButtons.OK, 
							MessageBoxIcon.Exclamation, 
							MessageBoxDefaultButton.Button1);
						save_enable = false;
						break;
					}
					// The sync word is set only here, inside the loop, after the emptiness check
					// above has already run on the object's current value. The text must convert
					// to exactly four bytes, which are stored in reverse order.
					if (obj.Id == (byte)RF_Iface.RF_SYNCHRO_BYTE)
					{
						byte [] sync_word = HexToBytes(txtSynchroBytes.Text);
						if (sync_word.Length != 4)
						{							
							MessageBox.Show(
								"Вкладка 'RF', поле '" + obj.Name + "' заполнено неверно", 
								sw_name,
								MessageBoxButtons.OK, 
								MessageBoxIcon.Exclamation, 
								MessageBoxDefaultButton.Button1);
							save_enable = false;
							break;
						}
						Array.Reverse(sync_word);
						device_interface.GetRF1Class().set((byte)RF_Iface.RF_SYNCHRO_BYTE, sync_word);
					}
					// The message header follows the same rule as the sync word: exactly four
					// bytes from hex, stored reversed.
					if (obj.Id == (byte)RF_Iface.RF_MESSAGE_HEADER)
					{
						byte [] message_header = HexToBytes(txtMessageHeader.Text);
						if (message_header.Length != 4)
						{
							MessageBox.Show(
								"Вкладка 'RF', поле '" + obj.Name + "' заполнено неверно", 
								sw_name,
								MessageBoxButtons.OK, 
								MessageBoxIcon.Exclamation, 
								MessageBoxDefaultButton.Button1);
							save_enable = false;
							break;
						}
						Array.Reverse(message_header);
						device_interface.GetRF1Class().set((byte)RF_Iface.RF_MESSAGE_HEADER, message_header);
					}
				}
			}
			// The result is true only if the loop finished without a break.
			return save_enable;
		}
		#endregion

		#region RS485
		/// <summary>
		/// выбор таблицы адресов RS485
		/// фильтрация вкладных страниц
		/// </summary>
		private void chkRS485TableEnable_CheckedChanged(object sender, EventArgs e)
		{
			// Same rule as chkRFTableEnable_CheckedChanged: the Addresses tab stays while any of
			// the three table checkboxes is checked.
			if (chkPLCTableEnable.Checked ||
				chkRFTableEnable.Checked ||
				chkRS485TableEnable.Checked)
			{
				if (!tabControl.TabPages.Contains(tabAddresses))
					tabControl.TabPages.Insert(tabControl.TabPages.Count, tabAddresses);
			}
			else
			{
				if (tabControl.TabPages.Contains(tabAddresses))
					tabControl.TabPages.Remove(tabAddresses);
			}
		}
		
		/// <summary>
		/// Finds the position of the bitrate row's value in RS485_BitRates and returns it as one
		/// byte. Equals compares type as well as value. If nothing matches, the result stays {0},
		/// the first rate.
		/// </summary>
		private byte [] get_rs485_bitrate()
		{
			byte [] bitrate_index = new byte [1];
			for (int i = 0; i < RS485_BitRates.Length; i++)
			{
				if (rs485_table.Rows [row_index_rs485_bitrate] ["RS485Value"].Equals(RS485_BitRates[i]))
				{
					bitrate_index[0] = (byte)i;
					break;
				}
			}
			return bitrate_index;
		}
		
		#region двойной клик кнопки мыши для ComboBox
		// двойной клик кнопки мыши для ComboBox
		private void gridRS485_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// Committing the edit at once makes CellValueChanged fire while the cell is still
			// active, for example right after a combo box choice.
			if (gridRS485.IsCurrentCellDirty)
				gridRS485.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}
		#endregion
		/// <summary>
		/// изменение значения ячейки таблицы RS485
		/// </summary>
		private void gridRS485_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// Index -1 means a header cell, which holds no setting.
			if (e.RowIndex == -1 || e.ColumnIndex == -1)
				return;
			
			// Only edits in column 1, the value column, update the device objects.
			if (e.ColumnIndex == 1)
			{
				try
				{
					// получаем объекты RS485
					IfaceObj [] objs = device_interface.get_objects(DevClass.RS485);
					// The table field is refreshed from the grid on each edit; the cast throws if
					// the source is not a DataTable, and the catch below shows the message.
					rs485_table = (DataTable)gridRS485.DataSource;
					// перезаполняем коллекцию isp_buf для дальнейшей отправки
					foreach (IfaceObj obj in objs)
					{
						// Grid row r corresponds to object Id r + 1, so editing row 2 updates
						// object 3.
						if (e.RowIndex + 1 == obj.Id)
						{							
							switch (obj.Id)
							{
								case 0:
									break;
								// Baud rate
								case 3:
									// The text is parsed as an unsigned 32-bit number and stored
									// as four bytes in machine byte order. On a little-endian
									// machine, "17" becomes 17, 0, 0, 0.
									uint device_address;
									if (uint.TryParse(rs485_table.Rows [obj.Id-1] ["RS485Value"].ToString(), out device_address))
                                    {
                                        device_interface.GetRS485Class().set(obj.Id, BitConverter.GetBytes(device_address));
									}
									else
									{
										MessageBox.Show(
											"Вкладка 'RS-485', поле '" + obj.Name + "' заполнено неверно", 
											sw_name,
											MessageBoxButtons.OK, 
											MessageBoxIcon.Exclamation, 
											MessageBoxDefaultButton.Button1);
									}
									break;
								// бит из таблицы битрейта
								case 4: // бит в секунду
									// The stored value is the table index from get_rs485_bitrate,
									// not the rate text. That method reads the bitrate row, not
									// e.RowIndex.
									device_interface.GetRS485Class().set(obj.Id, get_rs485_bitrate());
									break;
								// Маска адресов
								case 5:
									// Only 0 to 255 is accepted, so "256" shows the message and
									// the object keeps its previous value.
									byte [] delay_time = new byte [1];
									if (byte.TryParse(rs485_table.Rows [obj.Id-1] ["RS485Value"].ToString(), out delay_time[0]))
                                    {
                                        device_interface.GetRS485Class().set(obj.Id, delay_time);
									}
									else
									{
										MessageBox.Show(
											"Вкладка 'RS-485', поле '" + obj.Name + "' заполнено неверно", 
											sw_name,
											MessageBoxButtons.OK, 
											MessageBoxIcon.Exclamation, 
											MessageBoxDefaultButton.Button1);
									}
									break;
								// остальные
								default:
									// The ASCII text is copied into an array of obj.Len bytes, and
									// the unused tail stays zero. With Len 8, "abc" becomes 61 62
									// 63 followed by five zeros. Longer text is rejected, and a
									// null cell value throws, which the catch reports.
									byte [] padded_value = new byte [obj.Len];
									byte [] text_bytes = Encoding.ASCII.GetBytes(
										gridRS485.Rows [obj.Id-1].Cells ["RS485Value"].Value.ToString());
									if (text_bytes.Length > padded_value.Length)
									{
										MessageBox.Show(
											"Вкладка 'RS-485', поле '" + obj.Name + "' заполнено неверно", 
											sw_name,
											MessageBoxButtons.OK, 
											MessageBoxIcon.Exclamation, 
											MessageBoxDefaultButton.Button1);
									}
									else
									{
										Array.Copy(text_bytes, 0, padded_value, 0, text_bytes.Length);
                                        device_interface.GetRS485Class().set(obj.Id, padded_value);
									}
									break;
							}
						}
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show(
						ex.Message, 
						sw_name,
						MessageBoxButtons.OK, 
						MessageBoxIcon.Exclamation, 
						MessageBoxDefaultButton.Button1);
				}
			}
		}

		/// <summary>
		/// Starts a read only when the queue is empty, as for RF.
		/// </summary>
		private void btnRS485Read_Click(object sender, EventArgs e)
		{
			if (!device_interface.AssertEmptyQueue())
				return;
			RS485Read();
		}

		/// <summary>
		/// Follows the same sequence as RFRead, with the RS485 class in place of ICRF1.
		/// </summary>
		private void RS485Read()
		{	
			try
			{
				if (!connect_parameters_valid())
                {
                    return;
				}
                else if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
                {
					// формируем запрос настроек RS485
					IfaceObj [] objs = device_interface.get_objects(DevClass.RS485);
					// Every RS485 object except Id 0 is cleared before the request, as in RFRead.
					foreach (IfaceObj obj in objs)
					{
						if (obj.Id != 0)
						{
							device_interface.GetRS485Class().clear(obj.Id);
						}
                    }
                    // составляем запрос
                    {
                        byte [] auth_data = new byte[7];
                        // access_level
                        auth_data[0] = (byte)cboAccessLevel.SelectedIndex;
                        Array.Copy(GetBytesFromString(txtPassword.Text), 0, auth_data, 1, 6);
                        device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.ISet, auth_data, chkOpticPort.Visible && chkOpticPort.Checked);
                    }
					device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION, (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);
					// запрос настроек RS485
					device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.RS485, 0, (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);
					device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked); // version_crc
					// оповещаем о выполнении
					// инициализируем прогресс бар
					progress_bar_init(device_interface.GetQueueCount());
					// The progress bar is sized from the queue before sending begins.
					device_interface.SendNext();
				}
				else if ( MessageBox.Show (
					connect_failed, 
					sw_name, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation, 
					MessageBoxDefaultButton.Button1) == DialogResult.OK )
					return;
			}
			catch(Exception ex)
			{
				MessageBox.Show (
					ex.Message, 
					sw_name,
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation, 
					MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Unlike the RF write, the fields are checked before the connection parameters.
		/// </summary>
		private void btnRS485Write_Click(object sender, EventArgs e)
		{
			if (!device_interface.AssertEmptyQueue())
				return;
			try
			{
				// IsRS485_save_enable refreshes speed and table mode from the form, but the other
				// fields hold whatever the cell edits or an earlier read left in the objects.
				if (!IsRS485_save_enable())
					return;
				if (!connect_parameters_valid())
				{
					return;
				}
				if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
				{
					// составляем запрос
                    {
                        byte[] auth_data = new byte[7];
                        // access_level
                        auth_data[0] = (byte)cboAccessLevel.SelectedIndex;
                        Array.Copy(GetBytesFromString(txtPassword.Text), 0, auth_data, 1, 6);
                        device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.ISet, auth_data, chkOpticPort.Visible && chkOpticPort.Checked);
                    }
					device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION, (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);
					// запись настроек RS485
					device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.RS485, 0, (byte)Interface.IMethods.ISet, null, chkOpticPort.Visible && chkOpticPort.Checked);
					device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked); // version_crc
					// оповещаем о выполнении
					// инициализируем прогресс бар
					progress_bar_init(device_interface.GetQueueCount());
					device_interface.SendNext();
				}
				else if ( MessageBox.Show (
					connect_failed, 
					sw_name, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation, 
					MessageBoxDefaultButton.Button1) == DialogResult.OK )
					return;
			}
			catch(Exception ex)
			{
				MessageBox.Show (
					ex.Message, 
					sw_name,
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation, 
					MessageBoxDefaultButton.Button1);
			}

		}

		/// <summary>
		/// Stores the bitrate index and table mode from the form, then checks the RS485 objects
		/// that apply to the current generation. It stops at the first failure with a message and
		/// returns false.
		/// </summary>
		private bool IsRS485_save_enable()
		{
			// таблица
            device_interface.GetRS485Class().set((byte)COM_PORT.COM_SPEED, get_rs485_bitrate());
            device_interface.GetRS485Class().set((byte)COM_PORT.COM_TABLE_MODE, get_use_address_table(chkRS485TableEnable));
			// объекты
			IfaceObj [] objs = device_interface.get_objects(DevClass.RS485);
			bool save_enable = true;
			foreach (IfaceObj obj in objs)
			{
				if (obj.Id != 0 && // id
				    obj.GenerationInclude <= device_interface.get_generation() &&
					obj.GenerationExclude > device_interface.get_generation())
				{
					// A null object fails even for Ids 3 to 6, which are exempt from the
					// empty-text check below.
					if (obj.IsNull)
					{
						MessageBox.Show(
							"Вкладка 'RS-485', поле '" + obj.Name + "' не заполнено",
							sw_name,
							MessageBoxButtons.OK, 
							MessageBoxIcon.Exclamation, 
							MessageBoxDefaultButton.Button1);
						save_enable = false;
						break;
					}
					string str = Encoding.ASCII.GetString(obj.AsBytes).Replace("\0", "");
					// Id 2 must fill its length exactly once NULs are removed: with Len 15, 14
					// characters fail.
					if (obj.Id == 2 && str.Length != obj.Len)
					{
						MessageBox.Show(
							"Вкладка 'RS-485', поле '" + obj.Name + "' заполнено неверно", 
							sw_name,
							MessageBoxButtons.OK, 
							MessageBoxIcon.Exclamation, 
							MessageBoxDefaultButton.Button1);
						save_enable = false;
						break;
					}
					// Ids 3 to 6 hold binary values such as a zero index or a zero byte, which can
					// reduce to an empty string, so they are exempt from this check.
					if (str.Length == 0 &&
						obj.Id != 3 && // Baud rate
						obj.Id != 4 && // биты
						obj.Id != 5 && // маска адреса
                        obj.Id != 6) // таблица адресов
					{
						MessageBox.Show(
							"Вкладка 'RS-485', поле '" + obj.Name + "' не заполнено",
							sw_name,
							MessageBoxButtons.OK, 
							MessageBoxIcon.Exclamation, 
							MessageBoxDefaultButton.Button1);
						save_enable = false;
						break;
					}
				}
			}
			return save_enable;
		}
		#endregion

		#region Ethernet
		/// <summary>
		/// запрет редактирования первых двух строк таблицы
		/// </summary>
		private void gridEthernet_GotFocus(object sender, EventArgs e)
		{
			// The first two value cells are made read-only each time the grid gets focus. This is
			// skipped when the grid has fewer than two rows, because indexing those cells would
			// fail.
			if (gridEthernet.Rows.Count > 1)
			{
				gridEthernet [1, 0].ReadOnly = true;
				gridEthernet [1, 1].ReadOnly = true;
			}
		}
		
		/// <summary>
		/// Works like get_rs485_bitrate: it returns the index of the DHCP row's value in
		/// Ethernet_DHCP, or {0} when nothing matches.
		/// </summary>
		private byte [] get_dhcp()
		{
			byte [] dhcp_index = new byte [1];
			for (int i = 0; i < Ethernet_DHCP.Length; i++)
			{
				if (ethernet_table.Rows [row_index_ethernet_dhcp] ["EthernetValue"].Equals(Ethernet_DHCP[i]))
				{
					dhcp_index[0] = (byte)i;
					break;
				}
			}
			return dhcp_index;
		}
		
		#region двойной клик кнопки мыши для ComboBox
		// двойной клик кнопки мыши для ComboBox
		private void gridEthernet_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// Commits the edit at once so CellValueChanged fires straight after a combo choice.
			if (gridEthernet.IsCurrentCellDirty)
				gridEthernet.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}
		#endregion
		/// <summary>
		/// изменение значения ячейки таблицы ETHERNET
		/// </summary>
		private void gridEthernet_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex == -1 || e.ColumnIndex == -1)
				return;
			
			if (e.ColumnIndex == 1)
			{
				try
				{
					// получаем объекты Ethernet
					IfaceObj [] objs = device_interface.get_objects(DevClass.ETHERNET);
					// The table field is refreshed from the grid's data source on each edit.
					ethernet_table = (DataTable)gridEthernet.DataSource;				
					// перезаполняем коллекцию isp_buf для дальнейшей отправки
					IPAddress ip;
					foreach (IfaceObj obj in objs)
					{
						// As in the RS-485 grid, row r maps to object Id r + 1.
						if (e.RowIndex + 1 == obj.Id)
						{							
							switch (obj.Id)
							{
								case 0:
									break;								
								// ip адреса
								case 3:
								case 4:
								case 5:
								case 6:
								case 7:
                                case 11:
                                case 19:
                                    // Address objects are stored as ASCII text in the form
                                    // ip.ToString() gives, not as typed and not as four binary
                                    // bytes. TryParse also accepts IPv6 text, which is stored the
                                    // same way.
                                    if (IPAddress.TryParse(ethernet_table.Rows [obj.Id-1] ["EthernetValue"].ToString(), out ip))
                                        device_interface.GetETHERNETClass().set(obj.Id, Encoding.ASCII.GetBytes(ip.ToString()));
									else
									{
										MessageBox.Show(
											"Вкладка 'Ethernet', поле '" + obj.Name + "' заполнено неверно", 
											sw_name,
											MessageBoxButtons.OK, 
											MessageBoxIcon.Exclamation, 
											MessageBoxDefaultButton.Button1);
									}
									break;
								// бит из таблицы DHCP
								case 8:
                                    // The stored value is the DHCP table index from get_dhcp, read
                                    // from the DHCP row.
                                    device_interface.GetETHERNETClass().set(obj.Id, get_dhcp());
									break;
								// порты
								case 9:
								case 12:
                                case 20:
									// A port must be 0 to 65535 and is stored as two bytes in
									// machine byte order. On a little-endian machine, 502 (0x01F6)
									// becomes F6 01.
									ushort port = 0;
                                    if (ushort.TryParse(ethernet_table.Rows[obj.Id - 1]["EthernetValue"].ToString(), out port)) {
                                        device_interface.GetETHERNETClass().set(obj.Id, BitConverter.GetBytes(port));
                                    } else {
										MessageBox.Show(
											"Вкладка 'Ethernet', поле '" + obj.Name + "' заполнено неверно", 
											sw_name,
											MessageBoxButtons.OK, 
											MessageBoxIcon.Exclamation, 
											MessageBoxDefaultButton.Button1);
									}
									break;
								// This object takes one byte, 0 to 255; other text shows the
								// message and the object is left as it was.
								case 16:
									byte [] ping_period = new byte [1];
									if (byte.TryParse(ethernet_table.Rows [obj.Id-1] ["EthernetValue"].ToString(), out ping_period[0]))
                                    {
                                        device_interface.GetETHERNETClass().set(obj.Id, ping_period);
									}
									else
									{
										MessageBox.Show(
											"Вкладка 'Ethernet', поле '" + obj.Name + "' заполнено неверно", 
											sw_name,
											MessageBoxButtons.OK, 
											MessageBoxIcon.Exclamation, 
											MessageBoxDefaultButton.Button1);
									}
									break;
								// остальные
								default:
									// As in the RS-485 default case, the text is zero-padded to
									// obj.Len bytes, and text longer than that is rejected.
									byte [] padded_value = new byte [obj.Len];
									byte [] text_bytes = Encoding.ASCII.GetBytes(
										gridEthernet.Rows [obj.Id-1].Cells ["EthernetValue"].Value.ToString());
									if (text_bytes.Length > padded_value.Length)
									{
										MessageBox.Show(
											"Вкладка 'Ethernet', поле '" + obj.Name + "' заполнено неверно", 
											sw_name,
											MessageBoxButtons.OK, 
											MessageBoxIcon.Exclamation, 
											MessageBoxDefaultButton.Button1);
									}
									else
									{
										Array.Copy(text_bytes, 0, padded_value, 0, text_bytes.Length);
                                        device_interface.GetETHERNETClass().set(obj.Id, padded_value);
									}
									break;
							}
						}
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show(
						ex.Message, 
						sw_name,
						MessageBoxButtons.OK, 
						MessageBoxIcon.Exclamation, 
						MessageBoxDefaultButton.Button1);
				}
			}
		}

		/// <summary>
		/// Starts a read only when the queue is empty, as for the other tabs.
		/// </summary>
		private void btnEthernetRead_Click(object sender, EventArgs e)
		{
			if (!device_interface.AssertEmptyQueue())
				return;
			EthernetRead();
		}

		/// <summary>
		/// Follows the same sequence as RFRead, with the ETHERNET class in place of ICRF1.
		/// </summary>
		private void EthernetRead()
		{	
			try
			{
				if (!connect_parameters_valid())
                {
                    return;
				}
                else if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
                {
					// формируем запрос настроек Ethernet
					IfaceObj [] objs = device_interface.get_objects(DevClass.ETHERNET);
					// Every Ethernet object except Id 0 is cleared before the request.
					foreach (IfaceObj obj in objs)
					{
						if (obj.Id != 0)
						{
							device_interface.GetETHERNETClass().clear(obj.Id);
						}
                    }
                    // составляем запрос
                    {
                        byte [] auth_data = new byte[7];
                        // access_level
                        auth_data[0] = (byte)cboAccessLevel.SelectedIndex;
                        Array.Copy(GetBytesFromString(txtPassword.Text), 0, auth_data, 1, 6);
                        device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.ISet, auth_data, chkOpticPort.Visible && chkOpticPort.Checked);
                    }
					device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION, (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);
					// запрос настроек Ethernet
					device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.ETHERNET, 0, (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);
					device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked); // version_crc
					// оповещаем о выполнении
					// инициализируем прогресс бар
					progress_bar_init(device_interface.GetQueueCount());
					// The progress bar is sized from the queue before SendNext starts sending.
					device_interface.SendNext();
				}
				else if ( MessageBox.Show (
					connect_failed, 
					sw_name, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation, 
					MessageBoxDefaultButton.Button1) == DialogResult.OK )
					return;
			}
			catch(Exception ex)
			{
				MessageBox.Show (
					ex.Message, 
					sw_name,
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation, 
					MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// As for RS-485, the field checks run before the connection parameters are checked.
		/// </summary>
		private void btnEthernetWrite_Click(object sender, EventArgs e)
		{
			if (!device_interface.AssertEmptyQueue())
				return;
			try
			{
				// IsEthernet_save_enable is called here to decide whether the write goes ahead.
				// The Ethernet object values come from the cell edits above or from an earlier
				// read.
				if (!IsEthernet_save_enable())
				{
					return;
				}
				if (!connect_parameters_valid())
				{
					return;
				}
				if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text, Interface.SessionType.SINGLE_SESSION))
				{
					// составляем запрос
                    {
                        byte [] auth_data = new byte[7];
                        // access_level
                        auth_data[0] = (byte)cboAccessLevel.SelectedIndex;
                        Array.Copy(GetBytesFromString(txtPassword.Text), 0, auth_data, 1, 6);
                        device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.ISet, auth_data, chkOpticPort.Visible && chkOpticPort.Checked);
                    }
					device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION, (byte)Interface.IMethods.IGet, null, chkOpticPort.Visible && chkOpticPort.Checked);
					// запись настроек Ethernet
					device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.ETHERNET, 0, (byte)Interface.IMethods.ISet, null, chkOpticPort.Visible && chkOpticPort.Checked);
					device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 7, (byte)Interface.IMethods.IClear, null, chkOpticPort.Visible && chkOpticPort.Checked); // version_crc
					// оповещаем о выполнении
					// инициализируем прогресс бар
					progress_bar_init(device_interface.GetQueueCount());
					// The progress bar is sized before sending starts, as in the other read and
					// write paths.
					device_interface.SendNext();
				}
				else if ( MessageBox.Show (
					connect_failed, 
					sw_name, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation, 
					MessageBoxDefaultButton.Button1) == DialogResult.OK )
					return;
			}
			catch(Exception ex)
			{
				MessageBox.Show (
					ex.Message, 
					sw_name,
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation, 
					MessageBoxDefaultButton.Button1);
			}
		}
		#endregion
	}
}
