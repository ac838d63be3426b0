/*
 * Handles the file-manager toolbar and drag-and-drop actions for a device disk, and saves and
 * restores the session panel's control values. Deleting and changing attributes follow one order:
 * queue a target path (and for a file, its name) with isEnabled false, send a Files-class Set
 * command carrying an action byte, queue a drive-info refresh, then queue the current folder path
 * again with isEnabled true. Delete, attribute and write actions run only when
 * IsDalteLinDiskSelected is true; otherwise a message points the user elsewhere. Settings are
 * flattened into a "Name,value;" string kept in Settings.Default.grpSessionValues and later split
 * back into a dictionary that drives the restore. Small helpers convert dotted decimal,
 * zero-padded digit and hex strings to and from byte arrays.
 */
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
			// The queue check is evaluated only after the user confirms, because &&
			// short-circuits, so a cancel never touches device_interface.
			if (MessageBox.Show("Папка " + currentItem.item_name + " будет удалена. Продолжить?", sw_name, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK && device_interface.AssertEmptyQueue())
			{
				try
				{
					if (IsDalteLinDiskSelected())
					{
						// The folder itself becomes the device path, so the delete action applies
						// to it rather than to the folder being shown.
						create_set_path_queue(cboFolderPath.Text + "\\" + currentItem.item_name, isEnabled: false);
						// The leading pair matches the count of bytes that follow: 1 here for a
						// bare action byte, 2 in change_item_properies where an attribute byte
						// follows.
						byte[] dataToSend = new byte[3]
						{
							1,
							0,
							(byte)Interface.FMAction.DELETE_FOLDER
						};
						device_interface.SendCmd((byte)Interface.IServices.ISARequest, (byte)Interface.IClasses.ICFiles, 51, (byte)Interface.IMethods.ISet, dataToSend, chkOpticPort.Visible && chkOpticPort.Checked);
						// Queuing a drive refresh after the command lets the listing pick up the
						// removed folder.
						create_drive_info_queue(b: false);
						// Restores the displayed folder as the device path, now with isEnabled
						// true, so browsing resumes from where the user was.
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
			// Clearing the flag before the read lets read_file_from_device begin a fresh download.
			fm.FileDownloadStart = false;
			read_file_from_device();
		}

		private void toolStripBtnDeleteFile_Click(object sender, EventArgs e)
		{
			if (IsDalteLinDiskSelected())
			{
				if (MessageBox.Show("Файл " + currentItem.item_name + " будет удален. Продолжить?", sw_name, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
				{
					// A file is addressed by two queued steps, the containing folder and then the
					// name; both go in before the delete command.
					create_set_path_queue(cboFolderPath.Text, isEnabled: false);
					create_set_file_name_queue(currentItem.item_name, isEnabled: false);
					byte[] dataToSend = new byte[3]
					{
						1,
						0,
						(byte)Interface.FMAction.DELETE_FILE
					};
					device_interface.SendCmd((byte)Interface.IServices.ISARequest, (byte)Interface.IClasses.ICFiles, 51, (byte)Interface.IMethods.ISet, dataToSend, chkOpticPort.Visible && chkOpticPort.Checked);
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

		/// <summary>
		/// Shared by the folder and file attribute buttons; currentItem.IsFolder decides whether
		/// the folder path or the folder plus file name is queued.
		/// </summary>
		private void change_item_properies()
		{
			ushort currentAttributes = 0;
			ushort newAttributes = 0;
			// Copies only bits 0 to 13 of the item's attributes; for example 0x4021 becomes 0x0021
			// because bit 14 is not copied.
			for (int i = 0; i < 14; i++)
			{
				if (((int)currentItem.Attributes & (1 << i)) != 0)
				{
					currentAttributes = (ushort)(currentAttributes | (1 << i));
				}
			}
			FilesProperties filesProperties = new FilesProperties();
			filesProperties.set_attibutes(currentItem.item_name, currentAttributes);
			// The dialog edits the attribute bits; nothing is sent when it is not closed with OK.
			if (filesProperties.ShowDialog() == DialogResult.OK)
			{
				if (IsDalteLinDiskSelected())
				{
					newAttributes = filesProperties.get_attributes();
					if (currentItem.IsFolder)
					{
						create_set_path_queue(cboFolderPath.Text + "\\" + currentItem.item_name, isEnabled: false);
					}
					else
					{
						create_set_path_queue(cboFolderPath.Text, isEnabled: false);
						create_set_file_name_queue(currentItem.item_name, isEnabled: false);
					}
					// Only the low byte of the new attributes goes into the payload; for example
					// 0x0121 is sent as 0x21.
					byte[] dataToSend = new byte[4]
					{
						2,
						0,
						currentItem.IsFolder ? (byte)Interface.FMAction.SET_ATTRIB_FOLDER : (byte)Interface.FMAction.SET_ATTRIB_FILE,
						(byte)newAttributes
					};
					device_interface.SendCmd((byte)Interface.IServices.ISARequest, (byte)Interface.IClasses.ICFiles, 51, (byte)Interface.IMethods.ISet, dataToSend, chkOpticPort.Visible && chkOpticPort.Checked);
					create_drive_info_queue(b: false);
					create_set_path_queue(cboFolderPath.Text, isEnabled: true);
				}
				else
				{
					MessageBox.Show("Для изменения атрибутов на этом диске воспользуйтесь другим приложением.", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				}
			}
			// The dialog is disposed on every path, whether it was confirmed or not.
			filesProperties.Dispose();
		}

		private void cboFolderPath_SelectedIndexChanged(object sender, EventArgs e)
		{
			// For the device disk the Tag holds the drive's root path and the list is fetched from
			// the device; for any other disk the Tag holds the typed path and the local folder is
			// painted.
			if (IsDalteLinDiskSelected())
			{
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
			// Every drag over the list is offered as a copy, whatever it carries; DragDrop then
			// accepts only file drops.
			e.Effect = DragDropEffects.Copy;
		}

		private void ListViewFilesFolders_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] droppedFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
				// Both zero and several paths are rejected, so exactly one file is written per
				// drop.
				if (droppedFiles.Length != 1)
				{
					MessageBox.Show("В этой версии конфигуратора можно копировать в устройство только по одному файлу", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
					return;
				}
				string[] pathSegments = droppedFiles[0].Split(new string[2]
				{
					"\\",
					"/"
				}, StringSplitOptions.RemoveEmptyEntries);
				// The device file name is the last segment after a backslash or slash. For example,
				// C:\data\load.bin or /data/load.bin gives load.bin.
				string safeFileName = pathSegments[pathSegments.Length - 1];
				try
				{
					// The full local path is the source, and the short name becomes the file's
					// name on the device.
					write_file_to_device(droppedFiles[0], safeFileName);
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
			// The dragged data is a single string joining the item's Tag, which holds its folder,
			// with its display text.
			string data = listViewItem.Tag + "\\" + listViewItem.Text;
			DoDragDrop(data, DragDropEffects.Copy);
		}

		private void ListViewFilesFolders_DragLeave(object sender, EventArgs e)
		{
			sender.GetType().Name.ToString();
		}

		/// <summary>
		/// Reads the digits after the first five characters, and only when the serial box is filled
		/// to its maximum length; otherwise the result is 0. For example, with a maximum of 10,
		/// "ABCDE12345" gives 12345.
		/// </summary>
		private uint get_4byte_address()
		{
			if (cboDeviceSerialNumber.Text.Length == cboDeviceSerialNumber.MaxLength)
			{
				return Convert.ToUInt32(cboDeviceSerialNumber.Text.Substring(5, cboDeviceSerialNumber.Text.Length - 5));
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
				int count = 0;
				byte[] result = new byte[0];
				string[] parts = str.Split(separator, StringSplitOptions.RemoveEmptyEntries);
				// Sized for every part; only the first count entries are filled and copied into
				// the result.
				byte[] parsed = new byte[parts.Length];
				for (int i = 0; i < parts.Length; i++)
				{
					if (!(parts[i] == "   ") && !(parts[i] == ""))
					{
						if (Convert.ToInt32(parts[i]) <= 255)
						{
							parsed[count] = Convert.ToByte(parts[i]);
							count++;
						}
					}
				}
				result = new byte[count];
				for (int j = 0; j < count; j++)
				{
					result[j] = parsed[j];
				}
				return result;
			}
			catch (Exception)
			{
				throw new ApplicationException();
			}
		}

		/// <summary>
		/// Writes each byte as three zero-padded digits with no separator; for example {1, 23, 200}
		/// gives "001023200".
		/// </summary>
		private string GetStringFromBytes(byte[] data)
		{
			string digits = "";
			try
			{
				for (int i = 0; i < data.Length; i++)
				{
					if (data[i] < 10)
					{
						digits = digits + "00" + data[i];
					}
					else if (data[i] < 100)
					{
						digits = digits + "0" + data[i];
					}
					else if (data[i] <= 255)
					{
						digits += data[i];
					}
					else
					{
						digits = "";
					}
				}
				return digits;
			}
			catch (Exception)
			{
				throw new ApplicationException();
			}
		}

		/// <summary>
		/// Reads hex byte tokens separated by spaces or tabs; for example "0A ff 1" gives {0x0A,
		/// 0xFF, 0x01}. A token above FF or with a 0x prefix fails, and the failure is rethrown as
		/// a plain ApplicationException.
		/// </summary>
		private byte[] HexToBytes(string hex)
		{
			try
			{
				string[] tokens = hex.Split(new char[2]
				{
					' ',
					'\t'
				}, StringSplitOptions.RemoveEmptyEntries);
				byte[] bytes = new byte[tokens.Length];
				for (int i = 0; i < tokens.Length; i++)
				{
					bytes[i] = byte.Parse(tokens[i], System.Globalization.NumberStyles.AllowHexSpecifier);
				}
				return bytes;
			}
			catch (Exception)
			{
				throw new ApplicationException();
			}
		}

		/// <summary>
		/// Walks the controls recursively and emits one "Name,value;" record per supported control.
		/// Free text is Base64-encoded so commas and semicolons inside it cannot break the later
		/// split; drop-down lists store their index, check boxes their CheckState name and numbers
		/// use the invariant culture.
		/// </summary>
		private string SaveSettings(IEnumerable items)
		{
			string settings = "";
			foreach (object item in items)
			{
				if (item is ToolStripMenuItem)
				{
					ToolStripMenuItem toolStripMenuItem = item as ToolStripMenuItem;
					settings = settings + toolStripMenuItem.Name + "," + toolStripMenuItem.Checked + ";";
					// Menu item children are appended right after their parent, so the whole menu
					// tree ends up in one flat string.
					settings += SaveSettings(toolStripMenuItem.DropDownItems);
				}
				if (item is ToolStripComboBox)
				{
					ToolStripComboBox toolStripComboBox = item as ToolStripComboBox;
					string value = (toolStripComboBox.DropDownStyle != ComboBoxStyle.DropDownList) ? Convert.ToBase64String(Encoding.Default.GetBytes(toolStripComboBox.Text)) : toolStripComboBox.SelectedIndex.ToString();
					settings = settings + toolStripComboBox.Name + "," + value + ";";
				}
				if (item is CheckBox)
				{
					CheckBox checkBox = item as CheckBox;
					settings = settings + checkBox.Name + "," + checkBox.CheckState + ";";
				}
				if (item is NumericUpDown)
				{
					NumericUpDown numericUpDown = item as NumericUpDown;
					settings = settings + numericUpDown.Name + "," + numericUpDown.Value.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + ";";
				}
				if (item is TextBox)
				{
					TextBox textBox = item as TextBox;
					string value = Convert.ToBase64String(Encoding.Default.GetBytes(textBox.Text));
					settings = settings + textBox.Name + "," + value + ";";
				}
				if (item is MaskedTextBox)
				{
					MaskedTextBox maskedTextBox = item as MaskedTextBox;
					string value = Convert.ToBase64String(Encoding.Default.GetBytes(maskedTextBox.Text));
					settings = settings + maskedTextBox.Name + "," + value + ";";
				}
				if (item is ComboBox)
				{
					ComboBox comboBox = item as ComboBox;
					string value = (comboBox.DropDownStyle != ComboBoxStyle.DropDownList) ? Convert.ToBase64String(Encoding.Default.GetBytes(comboBox.Text)) : comboBox.SelectedIndex.ToString();
					// These three combo boxes also keep their drop-down history as extra records
					// named with an index suffix, such as the box name plus 0, plus 1, and so on.
					if (comboBox.Name.Equals(cboServerIP.Name) || comboBox.Name.Equals(cboServerPort.Name) || comboBox.Name.Equals(cboDeviceSerialNumber.Name))
					{
						string history = "";
						for (int i = 0; i < comboBox.Items.Count; i++)
						{
							history = history + comboBox.Name + i + "," + Convert.ToBase64String(Encoding.Default.GetBytes(comboBox.Items[i].ToString())) + ";";
						}
						settings = settings + comboBox.Name + "," + value + ";";
						settings += history;
					}
					else
					{
						settings = settings + comboBox.Name + "," + value + ";";
					}
				}
			}
			return settings;
		}

		private void SaveSettings()
		{
			try
			{
				// Only the session group's controls are saved; any exception, including one from
				// Save, is swallowed, so a failure leaves the earlier stored value.
				Settings.Default.grpSessionValues = SaveSettings(grpSession.Controls);
				Settings.Default.Save();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Restores values by control name from the parsed dictionary. When a control's name is
		/// absent, the loop stops, so later controls in that collection keep their current values.
		/// </summary>
		private void LoadSettings(IEnumerable items, Dictionary<string, string> dict)
		{
			foreach (object item in items)
			{
				if (item is ToolStripMenuItem)
				{
					ToolStripMenuItem toolStripMenuItem = item as ToolStripMenuItem;
					if (!dict.ContainsKey(toolStripMenuItem.Name))
					{
						break;
					}
					// Compares with "True" because the saved value is the text of a bool.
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
					// At most eight history entries, suffixes 0 to 7, are read back, and they are
					// added to whatever the list already holds.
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
				char[] separators = new char[2]
				{
					',',
					';'
				};
				string grpSessionValues = Settings.Default.grpSessionValues;
				// Splitting on both separators turns the saved text into alternating names and
				// values; for example "a,1;b,2;" gives five parts, the trailing one empty.
				string[] parts = grpSessionValues.Split(separators, StringSplitOptions.None);
				Dictionary<string, string> values = new Dictionary<string, string>(parts.Length / 2);
				// Rounds down to an even count so an odd trailing part is ignored; in the example,
				// 5 parts give 4, making the pairs (a,1) and (b,2).
				int count = parts.Length / 2 * 2;
				for (int i = 0; i < count; i += 2)
				{
					// A name that appears twice makes Add throw, and the catch then ends the
					// restore before any control is touched.
					values.Add(parts[i], parts[i + 1]);
				}
				LoadSettings(grpSession.Controls, values);
				// Restoring the connection type put that type's default timeout over the restored one.
				if (values.ContainsKey(txtConnectionTimeout.Name))
					txtConnectionTimeout.Text = Encoding.Default.GetString(Convert.FromBase64String(values[txtConnectionTimeout.Name]));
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
			// Keeps g_Mode equal to the caption of whichever tab is now in front.
			g_Mode = tabControl.SelectedTab.Text;
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's component container only during an explicit dispose, then
			// lets the form release its own resources.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
