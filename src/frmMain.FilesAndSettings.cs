using DalteLin.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace DalteLin
{
	public partial class frmMain : Form
	{
		private void toolStripBtnDeleteFolder_Click(object sender, EventArgs e)
		{
			// The queue check runs only after the user confirms, because && stops at a Cancel
			// answer. Nothing is sent if the device interface reports pending work.
			if (MessageBox.Show("Папка " + currentItem.item_name + " будет удалена. Продолжить?", sw_name, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK && device_interface.AssertEmptyQueue())
			{
				try
				{
					if (IsDalteLinDiskSelected())
					{
						// The working path is set to the folder itself, so the command applies to
						// that folder. The path is restored after the command is sent.
						create_set_path_queue(cboFolderPath.Text + "\\" + currentItem.item_name, isEnabled: false);
						// The payload has the same layout as the file delete and attribute
						// commands. Only the third byte differs: 5 here, 3 for a file delete, 6 or
						// 7 for attributes.
						byte[] dataToSend = new byte[3]
						{
							1,
							0,
							5
						};
						// The optical port is used only when its checkbox is both visible and
						// checked. A hidden checked box still sends over the network link.
						device_interface.SendCmd(192, 20, 51, 2, dataToSend, chkOpticPort.Visible && chkOpticPort.Checked);
						// Drive info is queued after the command so the listing shows the result.
						create_drive_info_queue(b: false);
						// This restores the working path to the folder on screen. It is the only
						// queued step passed isEnabled: true, and it comes last.
						create_set_path_queue(cboFolderPath.Text, isEnabled: true);
					}
					else
					{
						MessageBox.Show("Для удаления папки на этом диске воспользуйтесь другим приложением", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
			}
		}

		private void toolStripBtnChangeAttrFolder_Click(object sender, EventArgs e)
		{
			change_item_properies();
		}

		private void toolStripBtnWriteFile_Click(object sender, EventArgs e)
		{
			try
			{
				if (IsDalteLinDiskSelected())
				{
					openFileToWriteDialog.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
					if (openFileToWriteDialog.ShowDialog() != DialogResult.OK)
					{
						return;
					}
					write_file_to_device(openFileToWriteDialog.FileName, openFileToWriteDialog.SafeFileName);
				}
				else
				{
					MessageBox.Show("Для записи файла на этот диск воспользуйтесь другим приложением.", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		private void toolStripBtnReadFile_Click(object sender, EventArgs e)
		{
			// The download flag is cleared before every manual read, so a read always starts from
			// the beginning.
			fm.FileDownloadStart = false;
			read_file_from_device();
		}

		private void toolStripBtnDeleteFile_Click(object sender, EventArgs e)
		{
			if (IsDalteLinDiskSelected())
			{
				if (MessageBox.Show("Файл " + currentItem.item_name + " будет удален. Продолжить?", sw_name, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
				{
					// For files, the path and then the file name are set before the command,
					// because the command addresses the current file.
					create_set_path_queue(cboFolderPath.Text, isEnabled: false);
					create_set_file_name_queue(currentItem.item_name, isEnabled: false);
					byte[] dataToSend = new byte[3]
					{
						1,
						0,
						3
					};
					device_interface.SendCmd(192, 20, 51, 2, dataToSend, chkOpticPort.Visible && chkOpticPort.Checked);
					create_drive_info_queue(b: false);
					create_set_path_queue(cboFolderPath.Text, isEnabled: true);
				}
			}
			else
			{
				MessageBox.Show("Для удаления файла на этом диске воспользуйтесь другим приложением.", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
			}
		}

		private void toolStripBtnChangeAttrFile_Click(object sender, EventArgs e)
		{
			change_item_properies();
		}

		private void change_item_properies()
		{
			ushort num = 0;
			ushort num2 = 0;
			// Only the low 14 attribute bits are copied. For example, Attributes 0x4005 becomes
			// 0x0005.
			for (int i = 0; i < 14; i++)
			{
				if (((int)currentItem.Attributes & (1 << i)) != 0)
				{
					num = (ushort)(num | (ushort)(1 << i));
				}
			}
			FilesProperties filesProperties = new FilesProperties();
			filesProperties.set_attibutes(currentItem.item_name, num);
			if (filesProperties.ShowDialog() == DialogResult.OK)
			{
				if (IsDalteLinDiskSelected())
				{
					num2 = filesProperties.get_attributes();
					if (currentItem.IsFolder)
					{
						// For a folder, the working path points into the folder and no file name
						// is set. For a file, the parent path and the file name are set.
						create_set_path_queue(cboFolderPath.Text + "\\" + currentItem.item_name, isEnabled: false);
					}
					else
					{
						create_set_path_queue(cboFolderPath.Text, isEnabled: false);
						create_set_file_name_queue(currentItem.item_name, isEnabled: false);
					}
					byte[] dataToSend = new byte[4]
					{
						2,
						0,
						currentItem.IsFolder ? ((byte)6) : ((byte)7),
						(byte)num2
					};
					device_interface.SendCmd(192, 20, 51, 2, dataToSend, chkOpticPort.Visible && chkOpticPort.Checked);
					create_drive_info_queue(b: false);
					create_set_path_queue(cboFolderPath.Text, isEnabled: true);
				}
				else
				{
					MessageBox.Show("Для изменения атрибутов на этом диске воспользуйтесь другим приложением.", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				}
			}
			// The dialog is disposed whether or not the user pressed OK.
			filesProperties.Dispose();
		}

		private void cboFolderPath_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (IsDalteLinDiskSelected())
			{
				// On the device disk, Tag holds the drive's root path. On other disks it holds the
				// selected text.
				cboFolderPath.Tag = fm.GetDriveInfo().RootPath;
				list_refresh(b: true);
			}
			else
			{
				cboFolderPath.Tag = cboFolderPath.Text;
				PaintListView(cboFolderPath.Text);
			}
		}

		private void ListViewFilesFolders_DragEnter(object sender, DragEventArgs e)
		{
			// Every drag is accepted as a copy. Drops without file data are filtered out in
			// DragDrop.
			e.Effect = DragDropEffects.Copy;
		}

		private void ListViewFilesFolders_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] array = (string[])e.Data.GetData(DataFormats.FileDrop);
				// Only one file can be dropped at a time. Dropping several files, or none, shows a
				// message and writes nothing.
				if (array.Length != 1)
				{
					MessageBox.Show("В этой версии конфигуратора можно копировать в устройство только по одному файлу", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
					return;
				}
				string[] array2 = array[0].Split(new string[2]
				{
					"\\",
					"/"
				}, StringSplitOptions.RemoveEmptyEntries);
				// The device file name is the last segment after a backslash or slash. For example,
				// C:\data\load.bin or /data/load.bin gives load.bin.
				string safeFileName = array2[array2.Length - 1];
				try
				{
					write_file_to_device(array[0], safeFileName);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
			}
		}

		private void ListViewFilesFolders_ItemDrag(object sender, ItemDragEventArgs e)
		{
			if (ListViewFilesFolders.SelectedItems.Count > 1)
			{
				MessageBox.Show("В данной версии конфигуратора можно копировать только один файл", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				return;
			}
			ListViewItem listViewItem = ListViewFilesFolders.SelectedItems[0];
			// The drag payload is the item's Tag (its folder) joined to its text with a backslash.
			string data = listViewItem.Tag + "\\" + listViewItem.Text;
			DoDragDrop(data, DragDropEffects.Copy);
		}

		private void ListViewFilesFolders_DragLeave(object sender, EventArgs e)
		{
			sender.GetType().Name.ToString();
		}

		private uint get_4byte_address()
		{
			// A number is parsed only when the text is at full MaxLength. The characters from
			// index 5 onward are read as a uint; any other length gives 0.
			if (cboDeviceSerialNumber.Text.Length == cboDeviceSerialNumber.MaxLength)
			{
				string value = cboDeviceSerialNumber.Text.Substring(5, cboDeviceSerialNumber.Text.Length - 5);
				return Convert.ToUInt32(value);
			}
			return 0u;
		}

		private byte[] GetBytesFromString(string str)
		{
			try
			{
				string[] separator = new string[2]
				{
					".",
					","
				};
				int num = 0;
				byte[] array = new byte[0];
				string[] array2 = str.Split(separator, StringSplitOptions.RemoveEmptyEntries);
				byte[] array3 = new byte[array2.Length];
				for (int i = 0; i < array2.Length; i++)
				{
					if (!(array2[i] == "   ") && !(array2[i] == ""))
					{
						int num2 = Convert.ToInt32(array2[i]);
						if (num2 <= 255)
						{
							byte b = Convert.ToByte(array2[i]);
							array3[num] = b;
							num++;
						}
					}
				}
				array = new byte[num];
				for (int j = 0; j < num; j++)
				{
					array[j] = array3[j];
				}
				return array;
			}
			catch (Exception)
			{
				throw new ApplicationException();
			}
		}

		/// <summary>
		/// Each byte becomes three zero-padded digits. For example, {1, 20, 255} gives "001020255".
		/// </summary>
		private string GetStringFromBytes(byte[] data)
		{
			string text = "";
			try
			{
				for (int i = 0; i < data.Length; i++)
				{
					if (data[i] < 10)
					{
						text = text + "00" + data[i];
					}
					else if (data[i] < 100)
					{
						text = text + "0" + data[i];
					}
					else if (data[i] <= 255)
					{
						text += data[i];
					}
					else
					{
						text = "";
					}
				}
				return text;
			}
			catch (Exception)
			{
				throw new ApplicationException();
			}
		}

		/// <summary>
		/// Tokens are hex bytes separated by spaces or tabs. For example, "0A ff" gives {0x0A,
		/// 0xFF}. Any bad token becomes an ApplicationException.
		/// </summary>
		private byte[] HexToBytes(string hex)
		{
			try
			{
				string[] array = hex.Split(new char[2]
				{
					' ',
					'\t'
				}, StringSplitOptions.RemoveEmptyEntries);
				byte[] array2 = new byte[array.Length];
				for (int i = 0; i < array.Length; i++)
				{
					array2[i] = byte.Parse(array[i], System.Globalization.NumberStyles.AllowHexSpecifier);
				}
				return array2;
			}
			catch (Exception)
			{
				throw new ApplicationException();
			}
		}

		/// <summary>
		/// Each control is written as "Name,value;". Menu items are handled recursively through
		/// their drop-down items. Free text is stored as Base64 of its Encoding.Default bytes, so
		/// commas and semicolons in it cannot break the split in LoadSettings.
		/// </summary>
		private string SaveSettings(IEnumerable items)
		{
			string text = "";
			foreach (object item in items)
			{
				if (item is ToolStripMenuItem)
				{
					ToolStripMenuItem toolStripMenuItem = item as ToolStripMenuItem;
					text = text + toolStripMenuItem.Name + "," + toolStripMenuItem.Checked + ";";
					text += SaveSettings(toolStripMenuItem.DropDownItems);
				}
				if (item is ToolStripComboBox)
				{
					ToolStripComboBox toolStripComboBox = item as ToolStripComboBox;
					// A drop-down list stores its selected index instead of its text.
					string text2 = (toolStripComboBox.DropDownStyle != ComboBoxStyle.DropDownList) ? Convert.ToBase64String(Encoding.Default.GetBytes(toolStripComboBox.Text)) : toolStripComboBox.SelectedIndex.ToString();
					text = text + toolStripComboBox.Name + "," + text2 + ";";
				}
				if (item is CheckBox)
				{
					CheckBox checkBox = item as CheckBox;
					text = text + checkBox.Name + "," + checkBox.CheckState + ";";
				}
				if (item is NumericUpDown)
				{
					NumericUpDown numericUpDown = item as NumericUpDown;
					// The invariant culture keeps the decimal separator the same on every machine.
					text = text + numericUpDown.Name + "," + numericUpDown.Value.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + ";";
				}
				if (item is TextBox)
				{
					TextBox textBox = item as TextBox;
					string text3 = Convert.ToBase64String(Encoding.Default.GetBytes(textBox.Text));
					text = text + textBox.Name + "," + text3 + ";";
				}
				if (item is MaskedTextBox)
				{
					MaskedTextBox maskedTextBox = item as MaskedTextBox;
					string text4 = Convert.ToBase64String(Encoding.Default.GetBytes(maskedTextBox.Text));
					text = text + maskedTextBox.Name + "," + text4 + ";";
				}
				if (item is ComboBox)
				{
					ComboBox comboBox = item as ComboBox;
					string text5 = (comboBox.DropDownStyle != ComboBoxStyle.DropDownList) ? Convert.ToBase64String(Encoding.Default.GetBytes(comboBox.Text)) : comboBox.SelectedIndex.ToString();
					// For these three combos, the history list is also stored, under Name0, Name1
					// and so on, after the current value.
					if (comboBox.Name.Equals(cboServerIP.Name) || comboBox.Name.Equals(cboServerPort.Name) || comboBox.Name.Equals(cboDeviceSerialNumber.Name))
					{
						string text6 = "";
						for (int i = 0; i < comboBox.Items.Count; i++)
						{
							text6 = text6 + comboBox.Name + i + "," + Convert.ToBase64String(Encoding.Default.GetBytes(comboBox.Items[i].ToString())) + ";";
						}
						text = text + comboBox.Name + "," + text5 + ";";
						text += text6;
					}
					else
					{
						text = text + comboBox.Name + "," + text5 + ";";
					}
				}
			}
			return text;
		}

		private void SaveSettings()
		{
			try
			{
				// Only controls directly inside grpSession are saved. Save errors are silently
				// ignored.
				Settings.Default.grpSessionValues = SaveSettings(grpSession.Controls);
				Settings.Default.Save();
			}
			catch (Exception)
			{
			}
		}

		private void LoadSettings(IEnumerable items, Dictionary<string, string> dict)
		{
			foreach (object item in items)
			{
				if (item is ToolStripMenuItem)
				{
					ToolStripMenuItem toolStripMenuItem = item as ToolStripMenuItem;
					if (!dict.ContainsKey(toolStripMenuItem.Name))
					{
						// A missing key ends the whole loop, so the remaining controls keep their
						// current values.
						break;
					}
					toolStripMenuItem.Checked = (dict[toolStripMenuItem.Name] == "True");
					LoadSettings(toolStripMenuItem.DropDownItems, dict);
				}
				if (item is ToolStripComboBox)
				{
					ToolStripComboBox toolStripComboBox = item as ToolStripComboBox;
					if (!dict.ContainsKey(toolStripComboBox.Name))
					{
						break;
					}
					if (toolStripComboBox.DropDownStyle == ComboBoxStyle.DropDownList)
					{
						toolStripComboBox.SelectedIndex = int.Parse(dict[toolStripComboBox.Name]);
					}
					else
					{
						toolStripComboBox.Text = Encoding.Default.GetString(Convert.FromBase64String(dict[toolStripComboBox.Name]));
					}
				}
				if (item is CheckBox)
				{
					CheckBox checkBox = item as CheckBox;
					if (!dict.ContainsKey(checkBox.Name))
					{
						break;
					}
					switch (dict[checkBox.Name])
					{
					case "Checked":
						checkBox.CheckState = CheckState.Checked;
						break;
					case "Indeterminate":
						checkBox.CheckState = CheckState.Indeterminate;
						break;
					case "Unchecked":
						checkBox.CheckState = CheckState.Unchecked;
						break;
					}
				}
				if (item is NumericUpDown)
				{
					NumericUpDown numericUpDown = item as NumericUpDown;
					if (!dict.ContainsKey(numericUpDown.Name))
					{
						break;
					}
					numericUpDown.Value = decimal.Parse(dict[numericUpDown.Name], System.Globalization.NumberFormatInfo.InvariantInfo);
				}
				if (item is TextBox)
				{
					TextBox textBox = item as TextBox;
					if (!dict.ContainsKey(textBox.Name))
					{
						break;
					}
					textBox.Text = Encoding.Default.GetString(Convert.FromBase64String(dict[textBox.Name]));
				}
				if (item is MaskedTextBox)
				{
					MaskedTextBox maskedTextBox = item as MaskedTextBox;
					if (!dict.ContainsKey(maskedTextBox.Name))
					{
						break;
					}
					maskedTextBox.Text = Encoding.Default.GetString(Convert.FromBase64String(dict[maskedTextBox.Name]));
				}
				if (!(item is ComboBox))
				{
					continue;
				}
				ComboBox comboBox = item as ComboBox;
				if (!dict.ContainsKey(comboBox.Name))
				{
					break;
				}
				if (comboBox.DropDownStyle == ComboBoxStyle.DropDownList)
				{
					// An index the list does not hold now (the developer level, saved by a start with
					// /developer) is left unselected, and the remaining controls are still restored.
					if (int.Parse(dict[comboBox.Name]) < comboBox.Items.Count)
						comboBox.SelectedIndex = int.Parse(dict[comboBox.Name]);
				}
				else if (comboBox.Name.Equals(cboServerIP.Name) || comboBox.Name.Equals(cboServerPort.Name) || comboBox.Name.Equals(cboDeviceSerialNumber.Name))
				{
					comboBox.Text = Encoding.Default.GetString(Convert.FromBase64String(dict[comboBox.Name]));
					// At most 8 history entries (indices 0 to 7) are read back. The entries are
					// added to the existing items, not replacing them.
					for (int i = 0; i < 8; i++)
					{
						if (dict.ContainsKey(comboBox.Name + i))
						{
							comboBox.Items.Add(Encoding.Default.GetString(Convert.FromBase64String(dict[comboBox.Name + i])));
						}
					}
				}
				else
				{
					comboBox.Text = Encoding.Default.GetString(Convert.FromBase64String(dict[comboBox.Name]));
				}
			}
		}

		private void LoadSettings()
		{
			try
			{
				char[] array = new char[2]
				{
					',',
					';'
				};
				string grpSessionValues = Settings.Default.grpSessionValues;
				// Both separators split the string into one flat key, value, key, value list.
				string[] array2 = grpSessionValues.Split(array, StringSplitOptions.None);
				Dictionary<string, string> dictionary = new Dictionary<string, string>(array2.Length / 2);
				// The count is rounded down to an even number, which drops the empty tail after
				// the final ';'. For example, "a,1;b,2;" splits into 5 parts and uses 4.
				int count = array2.Length / 2 * 2;
				for (int i = 0; i < count; i += 2)
				{
					// A duplicate key throws here and is caught, so no settings are applied.
					dictionary.Add(array2[i], array2[i + 1]);
				}
				LoadSettings(grpSession.Controls, dictionary);
				// Restoring the connection type put that type's default timeout over the restored one.
				if (dictionary.ContainsKey(txtConnectionTimeout.Name))
					txtConnectionTimeout.Text = Encoding.Default.GetString(Convert.FromBase64String(dictionary[txtConnectionTimeout.Name]));
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
			}
		}

		private void frmMain_Load(object sender, EventArgs e)
		{
			// At start the mode is the caption of the tab in front, as after any tab change.
			g_Mode = tabControl.SelectedTab.Text;
		}

		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The mode is the visible caption of the selected tab.
			g_Mode = tabControl.SelectedTab.Text;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
