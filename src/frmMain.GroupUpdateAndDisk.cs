/*
 * Runs a firmware update over TCP on a list of devices, and drives file transfers to and from the
 * device disk through `device_interface`. A semicolon-separated list file fills `update_table`,
 * which is shown in `gridGroupUpdate`. The update button prepares the rows and calls
 * `update_device`, and each result comes back through `group_update_handled`, which moves
 * `current_update_device` on and restarts `tmrGroupUpdate`, whose tick connects to the next
 * device. The file-manager helpers each add one or more length-prefixed `FILE_MANAGER` commands
 * with `SendCmd`. Only after the whole batch is added do they size the progress bar from
 * `GetQueueCount` and call `SendNext`, so helpers given `false` can be chained in front of a final
 * command.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using System.Diagnostics;
using DamienG.Security.Cryptography;

namespace DalteLin
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// The order of these values is used as the index into `update_state_value`, which holds
		/// the text stored in the `colState` cell; colouring and marking compare against that text.
		/// </summary>
		private enum upd_state { S_READY, S_UPD_PROCESS, S_END_SUCCESS, S_END_FAIL, S_SKIP }
		/// <summary>
		/// These are the grid column positions, so `STATE` is column 4 and `RUN` is column 5;
		/// reordering the grid columns breaks the checks in the cell handlers.
		/// </summary>
		private enum upd_colID { NUMBER, IP_ADDRESS, PORT, SERIAL, STATE, RUN }
		/// <summary>
		/// Row index in `update_table` of the device being updated now, shared by the start button,
		/// the result handler, the timer tick and `update_device`.
		/// </summary>
		private int current_update_device = 0;
		/// <summary>
		/// True only while a group run is in progress; results that arrive while it is false are
		/// ignored.
		/// </summary>
		private bool group_update_flag = false;

		/// <summary>
		/// Replaces the table with the chosen file, one device per line written as
		/// address;port;serial. The first bad line shows a message and stops loading, and the rows
		/// added before it stay in the table.
		/// </summary>
		private void btnOpenListUpdate_Click(object sender, EventArgs e)
		{
			char[] separator = new char[] { ';' };
			if (dlgOpenUpdateList.ShowDialog() == DialogResult.OK)
			{
				try
				{
					string[] lines = File.ReadAllLines(dlgOpenUpdateList.FileName, Encoding.ASCII);
					update_table.Rows.Clear();
					for (int i = 0; i < lines.Length; i++)
					{
						// Empty entries are dropped, so "a;;b;c" still gives three words, while a
						// blank line gives none and is reported as a format error.
						string[] words = lines[i].Split(separator, StringSplitOptions.RemoveEmptyEntries);
						if (words.Length == 3)
						{
							// Only spaces are stripped from each field, here and in the checks
							// below; tabs and other whitespace stay and make the check fail.
							if (!System.Net.IPAddress.TryParse(words[0].Replace(" ", ""), out _))
							{
								MessageBox.Show("Некорректный IP адрес в файле списка для обновления прошивки", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
								return;
							}
							// The port must parse as a 16-bit unsigned value, 0 to 65535.
							if (!ushort.TryParse(words[1].Replace(" ", ""), out _))
							{
								MessageBox.Show("Некорректный IP порт в файле списка для обновления прошивки", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
								return;
							}
							// `update_device` later takes ten characters starting at position 5,
							// so exactly 15 characters keeps that `Substring` in range.
							if (words[2].Replace(" ", "").Length != 15)
							{
								MessageBox.Show("Некорректный серийный номер устройства в файле списка для обновления прошивки", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
								return;
							}
							// The number column is the zero-based line index, each row starts as
							// ready, and it is marked to run.
							update_table.Rows.Add(	i.ToString(), 
													words[0].Replace(" ", ""), 
													words[1].Replace(" ", ""), 
													words[2].Replace(" ", ""), 
													update_state_value[(int)upd_state.S_READY], 
													true);
							// Mono's grid makes no row current when a bound row is added.
							if (gridGroupUpdate.CurrentRow != null) gridGroupUpdate.CurrentRow.Selected = false;
						}
						else
						{
							MessageBox.Show("Некорректный формат файла списка для обновления прошивки", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
							return;
						}
					}
					// The handler is detached so that ticking the box does not rewrite every row
					// through `set_group_update_enable`; the rows were already added as marked to
					// run.
					chkSelectAllDevices.CheckedChanged -= new System.EventHandler(chkSelectAllDevices_CheckedChanged);
					chkSelectAllDevices.Checked = true;
					chkSelectAllDevices.CheckedChanged += new System.EventHandler(chkSelectAllDevices_CheckedChanged);
				}
				catch (Exception ex)
				{
					// Catches failures reading the file, such as a missing file or denied access.
					MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
			}
		}

		private void gridGroupUpdate_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// Only the state column is coloured, by matching its stored text against each state
			// string; text that matches none keeps the default colour.
			if (e.ColumnIndex == (int)upd_colID.STATE)
			{
				// `e.RowIndex` is used directly as the row of `update_table`, so grid rows and
				// table rows are taken to be in the same order.
				if (update_table.Rows[e.RowIndex]["colState"].Equals(update_state_value[(int)upd_state.S_READY]))
				{
					e.CellStyle.ForeColor = Color.Black;
				}
				else if (update_table.Rows[e.RowIndex]["colState"].Equals(update_state_value[(int)upd_state.S_UPD_PROCESS]))
				{
					e.CellStyle.ForeColor = Color.Blue;
				}
				else if (update_table.Rows[e.RowIndex]["colState"].Equals(update_state_value[(int)upd_state.S_END_SUCCESS]))
				{
					e.CellStyle.ForeColor = Color.Green;
				}
				else if (update_table.Rows[e.RowIndex]["colState"].Equals(update_state_value[(int)upd_state.S_END_FAIL]))
				{
					e.CellStyle.ForeColor = Color.Red;
				}
				else if (update_table.Rows[e.RowIndex]["colState"].Equals(update_state_value[(int)upd_state.S_SKIP]))
				{
					e.CellStyle.ForeColor = Color.Purple;
				}
			}
		}

		private void chkSelectAllDevices_CheckedChanged(object sender, EventArgs e)
		{
			// Ticking or clearing the box sets the run flag of every row to match.
			set_group_update_enable(chkSelectAllDevices.Checked);
		}

		private void gridGroupUpdate_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// Clears the highlight that a click would leave on the current row.
			gridGroupUpdate.CurrentRow.Selected = false;
		}

		private void gridGroupUpdate_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex == (int)upd_colID.RUN)
			{
				// A checkbox edit stays pending until the cell is left; committing on the click
				// makes `CellValueChanged` fire at once, so the select-all box follows each click.
				if (gridGroupUpdate.IsCurrentCellDirty)
				{
					gridGroupUpdate.CommitEdit(DataGridViewDataErrorContexts.Commit);
				}
			}
		}

		/// <summary>
		/// Keeps the select-all box in step with the rows: it is cleared if the changed row or any
		/// other row is off, and ticked only when every row is on. Each change of the box is made
		/// with its handler detached, so no row gets rewritten.
		/// </summary>
		private void gridGroupUpdate_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if(gridGroupUpdate.DataSource != null)
			{
				update_table = (DataTable)gridGroupUpdate.DataSource;
				// This is a quick exit when the row just changed is itself off, which avoids
				// scanning the table.
				if (update_table.Rows[e.RowIndex]["colRun"].Equals(false))
				{
					chkSelectAllDevices.CheckedChanged -= new System.EventHandler(chkSelectAllDevices_CheckedChanged);
					chkSelectAllDevices.Checked = false;
					chkSelectAllDevices.CheckedChanged += new System.EventHandler(chkSelectAllDevices_CheckedChanged);
					return;
				}
				for (int Row_i = 0; Row_i < update_table.Rows.Count; Row_i++)
				{
					if (update_table.Rows[Row_i]["colRun"].Equals(false))
					{
						chkSelectAllDevices.CheckedChanged -= new System.EventHandler(chkSelectAllDevices_CheckedChanged);
						chkSelectAllDevices.Checked = false;
						chkSelectAllDevices.CheckedChanged += new System.EventHandler(chkSelectAllDevices_CheckedChanged);
						return;
					}
				}
				chkSelectAllDevices.CheckedChanged -= new System.EventHandler(chkSelectAllDevices_CheckedChanged);
				chkSelectAllDevices.Checked = true;
				chkSelectAllDevices.CheckedChanged += new System.EventHandler(chkSelectAllDevices_CheckedChanged);
			}
		}

		/// <summary>
		/// Returns true as soon as one row is marked to run, and false for an empty table or when
		/// none is marked.
		/// </summary>
		private bool get_group_update_enable()
		{
			if (update_table.Rows.Count == 0)
			{
				return false;
			}
			for (int Row_i = 0; Row_i < update_table.Rows.Count; Row_i++)
			{
				if (update_table.Rows[Row_i]["colRun"].Equals(true))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Writes `enable` into the run cell of every row, which fires `CellValueChanged` for each
		/// one.
		/// </summary>
		private void set_group_update_enable(bool enable)
		{
			if (update_table.Rows.Count == 0)
			{
				return;
			}
			for (int Row_i = 0; Row_i < update_table.Rows.Count; Row_i++)
			{
				update_table.Rows[Row_i]["colRun"] = enable;
			}
		}

		private void btnFWUpdateGroup_Click(object sender, EventArgs e)
		{
			// The run does not start while `AssertEmptyQueue` reports false.
			if (!device_interface.AssertEmptyQueue())
			{
				return;
			}
			if (MessageBox.Show("Будут обновлены все устройства, указанные в списке обновления при наличии флажка ' Вкл '. Продолжить?", sw_name, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
			{
				return;
			}
			// Relies on the connection types at `IF_TCP` and after it in the combo being the TCP
			// ones; lower indexes are refused.
			if (cboConnectionType.SelectedIndex < (int)Interface.SessionInterface.IF_TCP)
			{
				MessageBox.Show("Выберите TCP соединение", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}
			if (update_table.Rows.Count > 0)
			{
				// Marks every row as ready or skipped and moves `current_update_device` onto the
				// first row to run. For run flags [off, off, on, off], index 0 moves it to 1,
				// index 1 moves it to 2, and index 3 leaves it at 2 because 3 > 2. If no row runs
				// it ends at `Rows.Count` and `update_device` does nothing.
				current_update_device = 0;
				for (int index = 0; index < update_table.Rows.Count; index++)
				{
					// The cell text is parsed, so "True" runs, while a null or empty cell fails to
					// parse, leaves `run` false and the row is skipped.
					Boolean.TryParse(update_table.Rows[index]["colRun"].ToString(), out Boolean run);
					if(!run)
					{
						update_table.Rows[index]["colState"] = update_state_value[(int)upd_state.S_SKIP];
						if (index <= current_update_device)
						{
							current_update_device++;
						}
					}
					else
					{
						update_table.Rows[index]["colState"] = update_state_value[(int)upd_state.S_READY];
					}
				}
				// The flag is set before the first connection so that its result is accepted by
				// `group_update_handled`.
				group_update_flag = true;
				try
				{
					update_device();
					// Starts sending whatever `update_device` queued for the first device.
					device_interface.SendNext();
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
			}
		}

		/// <summary>
		/// Called with the result for the current device. It marks that row, then advances past
		/// rows not marked to run (marking them skipped) and, if a row remains, starts the timer
		/// that connects to it. When no row remains, the group update ends.
		/// </summary>
		private void group_update_handled(int index_device, bool result)
		{
			// Results from single-device updates arrive here too and are ignored while no group
			// run is in progress.
			if (!group_update_flag)
			{
				 return;
			}
			// `index_device` is used only for this range check; the row that gets marked is always
			// `current_update_device`.
			if (update_table.Rows.Count < index_device)
			{
				device_interface.interface_disconnect("Ошибка при обновлении прошивки", false);
				group_update_flag = false;
				return;
			}
			if (result)
			{
				update_table.Rows[current_update_device]["colState"] = update_state_value[(int)upd_state.S_END_SUCCESS];
			}
			else
			{
				update_table.Rows[current_update_device]["colState"] = update_state_value[(int)upd_state.S_END_FAIL];
				// A failed device also drops the connection before the loop below looks for the
				// next row.
				device_interface.interface_disconnect("Ошибка при обновлении прошивки", false);
			}
			bool run = true;
			current_update_device++;
			while(current_update_device < update_table.Rows.Count)
			{
				// A run cell that fails to parse leaves `run` false, so that row is marked
				// skipped.
				Boolean.TryParse(update_table.Rows[current_update_device]["colRun"].ToString(), out run);
				if(run)
				{
					break;
				}
				update_table.Rows[current_update_device]["colState"] = update_state_value[(int)upd_state.S_SKIP];
				current_update_device++;
			}
			if (current_update_device < update_table.Rows.Count)
			{
				try
				{
					pctWaiting.Visible = true;
					// Stop followed by Start restarts the full interval, giving a pause, with the
					// waiting picture shown, before `tmrGroupUpdate_Tick` connects to the next
					// device.
					tmrGroupUpdate.Stop();
					tmrGroupUpdate.Start();
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					// If the timer cannot be started the group run ends here.
					group_update_flag = false;
				}
			}
			else
			{
				// The last row is done, so later results are ignored.
				group_update_flag = false;
			}
		}

		/// <summary>
		/// The timer is stopped first so that it fires once per device; the next start comes from
		/// `group_update_handled`.
		/// </summary>
		private void tmrGroupUpdate_Tick(object sender, EventArgs e)
		{
			tmrGroupUpdate.Stop();
			pctWaiting.Visible = false;
			update_device();
			device_interface.SendNext();
		}

		/// <summary>
		/// Connects to the device in row `current_update_device` using its address, port, serial
		/// and the password in the form, in single-session mode. On success it marks the row as
		/// updating and calls `send_prepare_info_file`. The serial sent keeps characters 5 to 14 of
		/// the stored one behind five zeros, so a stored "ABCDE1234567890" is sent as
		/// "000001234567890".
		/// </summary>
		private void update_device()
		{
			try
			{
				// If the index is past the end, for example when no row is marked to run, nothing
				// is connected.
				if (current_update_device < update_table.Rows.Count)
				{
					if (connect_to_device(	update_table.Rows[current_update_device]["colIPAddress"].ToString(), 
											update_table.Rows[current_update_device]["colPort"].ToString(), 
											"00000" + update_table.Rows[current_update_device]["colSerial"].ToString().Substring(5, 10), 
											txtPassword.Text, 
											Interface.SessionType.SINGLE_SESSION))
					{
						update_table.Rows[current_update_device]["colState"] = update_state_value[(int)upd_state.S_UPD_PROCESS];
						send_prepare_info_file();
					}
					else
					{
						if (MessageBox.Show(connect_failed, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.OK)
						{
							// The SendNext that follows takes this abort and reports the device as failed,
							// as for a lost connection, so the group goes on with the next one.
							device_interface.interface_disconnect(connect_failed, false);
							return;
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
		}

		private void create_set_path_queue(string set_path, bool isEnabled)
		{
			// The payload is a two-byte character count in host byte order, low byte first on
			// little-endian machines, followed by the ASCII text, so a 5-character path gives 7
			// bytes: 05 00 and then the five characters. Non-ASCII characters become one '?' byte
			// each, so the count still matches.
			byte[] set_path_size = BitConverter.GetBytes((UInt16)set_path.Length);
			byte[] full_size_path = new byte[set_path.Length + set_path_size.Length];
			Array.Copy(set_path_size, 0, full_size_path, 0, set_path_size.Length);
			Array.Copy(Encoding.ASCII.GetBytes(set_path), 0, full_size_path, 2, set_path.Length);
			// The last argument sends through the optic port only while that checkbox is both
			// shown and ticked, and the same rule holds for every command in this file.
			device_interface.SendCmd(	(byte)Interface.Command.MSG_ANSWER, 
										(byte)Interface.Subsystem.FILE_MANAGER, 
										(byte)Interface.FileManType.FMGR_MSG_SET_PATH, 
										(byte)Interface.PackageType.DATA, 
										full_size_path, 
										(chkOpticPort.Visible && chkOpticPort.Checked));
			// With `false` the command is only added to the batch, so callers can append more
			// commands and start the whole batch once.
			if(isEnabled)
			{
				progress_bar_init(device_interface.GetQueueCount());
				device_interface.SendNext();
			}
		}

		/// <summary>
		/// Queues one `GET_ITEM_INFO` request for each item in every list, then starts sending.
		/// Each payload is a length of 3, the item type (0xFF for `OTHER`) and the item's 16-bit
		/// position within its own list, low byte first; item 258 gives 03 00 type 02 01. The
		/// position starts again at 0 for each list.
		/// </summary>
		private void create_get_list_items_queue(List<FileManager.FMGR>[] list_array)
		{
			for (int list_index = 0; list_index < list_array.Length; list_index++)
			{
				for (UInt16 index = 0; index < list_array[list_index].Count; index++)
				{
					List<byte> item_params = new List<byte>();
					FileManager.FMGR list_item = list_array[list_index].ElementAt(index);
					item_params.Add(list_item.fmgr_type == Interface.FExt.OTHER ? (byte)0xFF : (byte)list_item.fmgr_type);
					item_params.Add((byte)(index & 0xFF));
					item_params.Add((byte)((index >> 8) & 0xFF));
					byte[] frame = new byte[item_params.Count + 2];
					frame[0] = (byte)(item_params.Count & 0xFF);
					frame[1] = (byte)((item_params.Count >> 8) & 0xFF);
					Array.Copy(item_params.ToArray(), 0, frame, 2, item_params.Count);

					device_interface.SendCmd(	(byte)Interface.Command.MSG_ANSWER,
												(byte)Interface.Subsystem.FILE_MANAGER,
												(byte)Interface.FileManType.FMGR_MSG_GET_ITEM_INFO,
												(byte)Interface.PackageType.ASK,
												frame.ToArray(), 
												(chkOpticPort.Visible && chkOpticPort.Checked));
				}
			}
			progress_bar_init(device_interface.GetQueueCount());
			device_interface.SendNext();
		}

		private void create_set_file_name_queue(string name, bool isEnabled)
		{
			// Same layout as the path command: a two-byte count, then the ASCII name.
			byte[] name_size = BitConverter.GetBytes((UInt16)name.Length);
			byte[] full_size_name = new byte[name.Length + name_size.Length];
			Array.Copy(name_size, 0, full_size_name, 0, name_size.Length);
			Array.Copy(Encoding.ASCII.GetBytes(name), 0, full_size_name, 2, name.Length);
			device_interface.SendCmd(	(byte)Interface.Command.MSG_ANSWER,
										(byte)Interface.Subsystem.FILE_MANAGER,
										(byte)Interface.FileManType.FMGR_MSG_SET_FILE,
										(byte)Interface.PackageType.DATA,
										full_size_name,
										(chkOpticPort.Visible && chkOpticPort.Checked));
			if (isEnabled)
			{
				progress_bar_init(device_interface.GetQueueCount());
				device_interface.SendNext();
			}
		}
		
		private void create_drive_info_queue(bool b)
		{
			// The fixed three-byte payload is sent as it stands; `b` decides whether sending
			// starts now, as `isEnabled` does in the set-path helper.
			byte[] param = new byte[] { 1, 0, 0 };
			device_interface.SendCmd(	(byte)Interface.Command.MSG_ANSWER,
										(byte)Interface.Subsystem.FILE_MANAGER,
										(byte)Interface.FileManType.FMGR_MSG_GET_DRIVE_INFO,
										(byte)Interface.PackageType.ASK,
										param,
										(chkOpticPort.Visible && chkOpticPort.Checked));
			if (b)
			{
				progress_bar_init(device_interface.GetQueueCount());
				device_interface.SendNext();
			}
		}

		/// <summary>
		/// Sends a local file to the selected device folder. It rejects folders, names outside the
		/// allowed set and files larger than the drive's free space. Otherwise it queues set-path,
		/// set-file-name and a write command carrying the size and CRC-32, then starts the batch.
		/// </summary>
		private void write_file_to_device(string full_path_file_name, string short_file_name)
		{
			if (Directory.Exists(full_path_file_name))
			{
				MessageBox.Show("Для создания папки выберите кнопку 'Создать папку'", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// The range A-z also takes in [ \ ] ^ _ and `, and commas are allowed too, so
			// "fw_1.bin" passes while "fw-1.bin" and any Cyrillic name are rejected.
			Regex regex = new Regex(@"[^A-z,a-z,0-9,\s\.]");
			if (regex.IsMatch(short_file_name))
			{
				MessageBox.Show("Имя загружаемого файла не должно содержать русских букв", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				return;
			}
			
			byte[] file_bytes = File.ReadAllBytes(full_path_file_name);
			int total_length = file_bytes.Length;
			if (total_length > fm.GetDriveInfo().TotalFreeSpace)
			{
				MessageBox.Show("Недостаточно места на диске '" + fm.GetDriveInfo().VolumeLabel + "'", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			else
			{
				Crc32 crc32 = new Crc32();
				byte[] crc32_array = crc32.ComputeHash(file_bytes.ToArray(), 0, file_bytes.Length);
				// Element 0 of the hash array is taken as the most significant byte to form the
				// checksum number, which the command below then sends low byte first.
				uint file_chksumm = (UInt32)crc32_array[3] | (UInt32)(crc32_array[2] << 8) | (UInt32)(crc32_array[1] << 16) | (UInt32)(crc32_array[0] << 24);
				
				// `currentItem` keeps the path so that `upload_file_begin` can read the same file
				// again when the data is sent.
				currentItem.full_file_name = full_path_file_name;
				currentItem.Attributes = File.GetAttributes(full_path_file_name);
				currentItem.IsFolder = false;

				// Both helpers are called with `false`, so nothing is sent until the write command
				// is added and `SendNext` runs.
				create_set_path_queue(cboFolderPath.Text, false);
				create_set_file_name_queue(short_file_name, false);

				// The first two bytes count the 9 bytes that follow, and the size and checksum go
				// low byte first; a 1000-byte file gives E8 03 00 00.
				byte[] command_bytes = new byte[11] {
					0x09, 0, 						// command size
					0x01,							// FW write command 0x01 - write file 0x02 - read file
					(byte)(total_length >> 0),
					(byte)(total_length >> 8), 
					(byte)(total_length >> 16), 
					(byte)(total_length >> 24), 
					(byte)(file_chksumm >> 0), 
					(byte)(file_chksumm >> 8), 
					(byte)(file_chksumm >> 16), 
					(byte)(file_chksumm >> 24)
				};

				device_interface.SendCmd(	(byte)Interface.Command.MSG_ANSWER, 
											(byte)Interface.Subsystem.FILE_MANAGER, 
											(byte)Interface.FileManType.FMGR_MSG_SET_FW, 
											(byte)Interface.PackageType.DATA, 
											command_bytes, 
											(chkOpticPort.Visible && chkOpticPort.Checked));
				progress_bar_init(device_interface.GetQueueCount());
				device_interface.SendNext();
			}
		}

		private void read_file_from_device()
		{
			// This works only when the device disk is selected; it queues the path, the name of
			// `currentItem`, and the read command with a single-byte body.
			if (IsDalteLinDiskSelected())
			{
				create_set_path_queue(cboFolderPath.Text, false);
				create_set_file_name_queue(currentItem.item_name, false);

				byte[] command_bytes = new byte[3] {
					0x01, 0, 						// command size
					0x02							// FW write command 0x01 - write file 0x02 - read file
				};

				device_interface.SendCmd(	(byte)Interface.Command.MSG_ANSWER, 
											(byte)Interface.Subsystem.FILE_MANAGER, 
											(byte)Interface.FileManType.FMGR_MSG_SET_FW, 
											(byte)Interface.PackageType.DATA, 
											command_bytes, 
											(chkOpticPort.Visible && chkOpticPort.Checked));
				progress_bar_init(device_interface.GetQueueCount());
				device_interface.SendNext();
			}
			else
			{
				MessageBox.Show("Для чтения файла на этом диске воспользуйтесь другим приложением.", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
			}
		}

		private void get_list_items(List<FileManager.FMGR>[] list_array)
		{
			// No listing is requested while `AssertEmptyQueue` reports false.
			if(!device_interface.AssertEmptyQueue())
			{
				return;
			}
			
			// `Invoke` runs the body on the UI thread and waits for it, so this can be called from
			// a worker thread.
			this.Invoke((MethodInvoker)delegate
			{ 
				try
				{
					if (IsDalteLinDiskSelected())
					{
						create_get_list_items_queue(list_array);
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
			});
		}

		private void connect_DalteLin_disk(List<FileManager.FMGR>[] list_array)
		{
			this.Invoke((MethodInvoker)delegate
			{
				try
				{
					FileManager.DRIVE driveInfo = fm.GetDriveInfo();
					// Removes earlier entries with the same root, walking backwards so that a
					// removal does not shift entries not yet checked. Entry 0 is never removed,
					// and `drive_list` and the combo items must stay in the same order for the
					// paired `RemoveAt` calls.
					for (int index = drive_list.Count - 1; index > 0; index--)
					{
						if (drive_list.ElementAt(index).RootPath == driveInfo.RootPath)
						{
							drive_list.RemoveAt(index);
							cboFolderPath.Items.RemoveAt(index);
						}
					}
					drive_list.Add(driveInfo);
					// The handler is detached while the new drive is selected, so selecting it
					// does not run `cboFolderPath_SelectedIndexChanged`.
					cboFolderPath.SelectedIndexChanged -= new System.EventHandler(cboFolderPath_SelectedIndexChanged);
					cboFolderPath.Items.Add(driveInfo.RootPath);
					cboFolderPath.SelectedIndex = cboFolderPath.Items.Count - 1;
					cboFolderPath.Tag = driveInfo.RootPath;
					cboFolderPath.SelectedIndexChanged += new System.EventHandler(cboFolderPath_SelectedIndexChanged);
					PaintListView(cboFolderPath.Text, list_array);
					// Drag and drop is turned on only once the device disk is connected.
					ListViewFilesFolders.AllowDrop = true;
					ListViewFilesFolders.DragDrop += new DragEventHandler(this.ListViewFilesFolders_DragDrop);
					ListViewFilesFolders.DragEnter += new DragEventHandler(this.ListViewFilesFolders_DragEnter);
					ListViewFilesFolders.ItemDrag += new ItemDragEventHandler(this.ListViewFilesFolders_ItemDrag);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
			});
		}

		private void refresh_DalteLin_disk(List<FileManager.FMGR>[] list_array)
		{
			this.Invoke((MethodInvoker)delegate
			{
				try
				{
					// The list is repainted only if the device disk is still the one shown.
					if (IsDalteLinDiskSelected())
					{
						PaintListView(cboFolderPath.Text, list_array);
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
			});
		}

		private void download_file_begin(FileManager.DownloadAttribs dlFileAttr)
		{
			// Queues one download request per full block and one more for any remainder, then
			// starts. Each request has a length of 6, a four-byte block index and a two-byte block
			// size, low byte first. A 1000-byte file with 256-byte blocks gives blocks 0 to 2 and
			// then block 3 for the last 232 bytes, and every request carries 256 as its size.
			UInt16 real_size = get_real_sector_size(dlFileAttr.file_sector_size);
			UInt16 frac_size = (UInt16)(dlFileAttr.file_size % real_size);
			UInt32 sectors = dlFileAttr.file_size / real_size;
			for (UInt32 index = 0; index < sectors; index++)
			{
				byte[] request = new byte[8] {
					(byte)((8 - 2) & 0xFF), (byte)(((8 - 2) >> 8) & 0xFF),
					(byte)(index & 0xFF), (byte)((index >> 8) & 0xFF), 
					(byte)((index >> 16) & 0xFF), (byte)((index >> 24) & 0xFF), 
					(byte)(real_size & 0xFF), (byte)((real_size >> 8) & 0xFF)
				};
				device_interface.SendCmd(	(byte)Interface.Command.MSG_ANSWER,
											(byte)Interface.Subsystem.FILE_MANAGER,
											(byte)Interface.FileManType.FMGR_MSG_DOWNLOAD_FILE,
											(byte)Interface.PackageType.ASK,
											request,
											(chkOpticPort.Visible && chkOpticPort.Checked));
			}
			if (frac_size > 0)
			{
				byte[] request = new byte[8] {
					(byte)((8 - 2) & 0xFF), (byte)(((8 - 2) >> 8) & 0xFF), 
					(byte)(sectors & 0xFF), (byte)((sectors >> 8) & 0xFF), 
					(byte)((sectors >> 16) & 0xFF), (byte)((sectors >> 24) & 0xFF), 
					(byte)(real_size & 0xFF), (byte)((real_size >> 8) & 0xFF)
				};
				device_interface.SendCmd(	(byte)Interface.Command.MSG_ANSWER,
											(byte)Interface.Subsystem.FILE_MANAGER,
											(byte)Interface.FileManType.FMGR_MSG_DOWNLOAD_FILE,
											(byte)Interface.PackageType.ASK,
											request,
											(chkOpticPort.Visible && chkOpticPort.Checked));
			}
			progress_bar_init(device_interface.GetQueueCount());
			device_interface.SendNext();
		}

		/// <summary>
		/// Returns the block size to use. Combo index 0 means "use the device's proposed size"; any
		/// other index N means N*100 bytes. The selection is moved down until N*100 fits within the
		/// proposal: index 5 (500) with a proposal of 256 ends at index 2, giving 200; one that ends
		/// at index 0 uses the proposal. The combo change persists for later transfers.
		/// </summary>
		private UInt16 get_real_sector_size(UInt16 proposed_sector_size)
		{
			// `Invoke` runs the body on the UI thread and waits for it to finish, so `real_size`
			// is already set when it is returned.
			UInt16 real_size = 0;
			this.Invoke((MethodInvoker)delegate
			{
				if(cboBlockDataSize.SelectedIndex == 0)
				{
					real_size = proposed_sector_size;
				}
				else
				{
					while ((cboBlockDataSize.SelectedIndex * 100) > proposed_sector_size)
					{
						if (cboBlockDataSize.SelectedIndex > 0)
						{
							cboBlockDataSize.SelectedIndex--;
						}
						else
						{
							MessageBox.Show("Неверный размер сектора блока данных для передачи файла.", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
							break;
						}
					}
					real_size = (UInt16)(cboBlockDataSize.SelectedIndex == 0 ? proposed_sector_size : cboBlockDataSize.SelectedIndex * 100);
				}
			});
			return real_size;
		}

		private void save_download_file(List<byte> file_content, bool file_start)
		{
			this.Invoke((MethodInvoker)delegate
			{
				try
				{
					// Offers a Temp folder under the current working directory, creating it if
					// needed, with the device file's name filled in. Cancelling the dialog
					// discards the content.
					string folderName = Directory.GetCurrentDirectory() + "\\Temp";
					if (!Directory.Exists(folderName))
					{
						Directory.CreateDirectory(folderName);
					}
					saveFileFromDeviceDialog.InitialDirectory = folderName;
					saveFileFromDeviceDialog.FileName = currentItem.item_name;
					if (saveFileFromDeviceDialog.ShowDialog() == DialogResult.OK)
					{
						File.WriteAllBytes(saveFileFromDeviceDialog.FileName, file_content.ToArray());
						if (file_start)
						{
							// When `file_start` is set, the saved file is opened with the program
							// the system associates with it.
							Process.Start(saveFileFromDeviceDialog.FileName);
						}
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			});
		}

		private void upload_file_begin(FileManager.UploadAttribs ulFileAttr)
		{
			if (IsDalteLinDiskSelected())
			{
				// The file read is the one that `write_file_to_device` stored in `currentItem`.
				byte[] file_bytes = File.ReadAllBytes(currentItem.full_file_name);
				int total_length = file_bytes.Length;
				int sectors = 0;
				UInt16 frac_size = 0;
				UInt32 real_size = 0;

				// A zero block size from the device stops the transfer here, before it can be used
				// as a divisor.
				if (ulFileAttr.sector_size > 0)
				{
					real_size = get_real_sector_size(ulFileAttr.sector_size);
					sectors = (int)(file_bytes.Length / real_size);
				}
				else
				{
					MessageBox.Show("Полученный размер сектора равен нулю. Передача данных прервана.", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					return;
				}
				frac_size = (UInt16)(total_length % real_size);
				// Each frame is a two-byte length equal to the frame size minus 2, a four-byte
				// block index, a two-byte block size and then the data. A 1000-byte file with
				// 256-byte blocks gives three 264-byte frames with a length of 262, then a
				// 240-byte frame holding the last 232 bytes with a length of 238, whose size field
				// still says 256.
				for (UInt32 index = 0; index < sectors; index++)
				{
					byte[] frame = new byte[(real_size + 8)];
					frame[0] = (byte)((frame.Length - 2) & 0xFF);
					frame[1] = (byte)(((frame.Length - 2) >> 8) & 0xFF);
					frame[2] = (byte)(index & 0xFF);
					frame[3] = (byte)((index >> 8) & 0xFF);
					frame[4] = (byte)((index >> 16) & 0xFF);
					frame[5] = (byte)((index >> 24) & 0xFF);
					frame[6] = (byte)((real_size >> 0) & 0xFF);
					frame[7] = (byte)((real_size >> 8) & 0xFF);
					Array.Copy(file_bytes, (index * real_size), frame, 8, real_size);
					device_interface.SendCmd(	(byte)Interface.Command.MSG_ANSWER, 
												(byte)Interface.Subsystem.FILE_MANAGER, 
												(byte)Interface.FileManType.FMGR_MSG_UPLOAD_FILE, 
												(byte)Interface.PackageType.DATA, 
												frame, 
												(chkOpticPort.Visible && chkOpticPort.Checked));
				}
				if (frac_size > 0)
				{
					byte[] frame = new byte[(frac_size + 8)];
					frame[0] = (byte)((frame.Length - 2) & 0xFF);
					frame[1] = (byte)(((frame.Length - 2) >> 8) & 0xFF);
					frame[2] = (byte)(sectors & 0xFF);
					frame[3] = (byte)((sectors >> 8) & 0xFF);
					frame[4] = (byte)((sectors >> 16) & 0xFF);
					frame[5] = (byte)((sectors >> 24) & 0xFF);
					frame[6] = (byte)((real_size >> 0) & 0xFF);
					frame[7] = (byte)((real_size >> 8) & 0xFF);
					Array.Copy(file_bytes, (sectors * real_size), frame, 8, frac_size);
					device_interface.SendCmd(	(byte)Interface.Command.MSG_ANSWER, 
												(byte)Interface.Subsystem.FILE_MANAGER, 
												(byte)Interface.FileManType.FMGR_MSG_UPLOAD_FILE, 
												(byte)Interface.PackageType.DATA, 
												frame, 
												(chkOpticPort.Visible && chkOpticPort.Checked));
				}
				// A drive-info request is queued behind the data without starting it, so the free
				// space is read again once the upload is done, and the whole batch then starts
				// once.
				create_drive_info_queue(false);
				progress_bar_init(device_interface.GetQueueCount());
				device_interface.SendNext();
			}
			else
			{
				MessageBox.Show("Диск DalteLin недоступен для записи файла", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
		}

		private bool IsDalteLinDiskSelected()
		{
			bool success = false;
			string[] separator = new string[] { @"\" };
			try
			{
				// Called from both UI and worker threads; the combo is read, and AllowDrop set
				// below, on the UI thread either way.
				if (cboFolderPath.InvokeRequired)
				{
					MethodInvoker method = (MethodInvoker)delegate {
						// Only the part before the first backslash is compared with the device's
						// root path, and the drive must also report that it is ready.
						string[] drive = cboFolderPath.Text.Split(separator, StringSplitOptions.RemoveEmptyEntries);
						if ((drive.Length > 0) && (drive[0] == fm.GetDriveInfo().RootPath) && fm.GetDriveInfo().IsReady)
						{
							success = true;
						}
					};
					this.Invoke(method);
				}
				else
				{
					string[] drive = cboFolderPath.Text.Split(separator, StringSplitOptions.RemoveEmptyEntries);
					if ((drive.Length > 0) && (drive[0] == fm.GetDriveInfo().RootPath) && fm.GetDriveInfo().IsReady)
					{
						success = true;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			// Drops onto the list are allowed only while the device disk is selected, so this
			// check also switches drag and drop.
			if (ListViewFilesFolders.InvokeRequired)
				this.Invoke((MethodInvoker)delegate { ListViewFilesFolders.AllowDrop = success; });
			else
				ListViewFilesFolders.AllowDrop = success;
			return success;
		}

		private void toolStripBtnRefreshList_Click(object sender, EventArgs e)
		{
			// The device disk is listed again by sending its path; any other drive is repainted
			// from the local file system.
			if (IsDalteLinDiskSelected())
			{
				list_refresh(true);
			}
			else
			{
				PaintListView(cboFolderPath.Text);
			}
		}

		private void list_refresh(bool b)
		{
			this.Invoke((MethodInvoker)delegate
			{
				// With `false` nothing is queued.
				if (b)
				{
					create_set_path_queue(cboFolderPath.Text, true);
				}
			});
		}

		/// <summary>
		/// The watcher's request runs on a timer thread: the device folder in the path box is listed
		/// again only while it is shown and nothing else is queued.
		/// </summary>
		private void list_watch(bool request)
		{
			this.Invoke((MethodInvoker)delegate
			{
				// The listing is skipped while any other command is still waiting in the queue.
				if (request && IsDalteLinDiskSelected() && device_interface.GetQueueCount() == 0)
				{
					fm.WatcherListing = true;
					create_set_path_queue(cboFolderPath.Text, true);
				}
			});
		}

		/// <summary>
		/// Rebuilds the attributes from the text in sub-item 4 by checking each of the first 15
		/// entries of `txtFileAttrib` as a substring and adding the matching entry of `FAttrib`.
		/// Both arrays must hold at least 15 entries in the same order, and a marker that appears
		/// inside another marker's text also sets its flag.
		/// </summary>
		private FileAttributes get_ListView_item_attribute(int item_index)
		{
			FileAttributes attributes = 0;
			ListViewItem.ListViewSubItem attrib_sub_item = ListViewFilesFolders.Items[item_index].SubItems[4];
			for (int index = 0; index < 15; index++)
			{
				if (attrib_sub_item.Text.IndexOf(txtFileAttrib[index]) != -1)
				{
					attributes |= FAttrib[index];
				}
			}
			return attributes;
		}
    }
}
