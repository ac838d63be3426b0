/*
 * Runs the form's file browser pane. It lists either a local folder or the folders and files
 * reported by a connected device, and keeps the toolbar and navigation controls in step with the
 * selection, the access level and the device command queue. Local folders are read with
 * DirectoryInfo and painted directly. Device navigation goes through create_set_path_queue, and
 * the second PaintListView overload paints a device listing given as an array of FMGR lists. Both
 * listings end with set_files_tool_bar_state and show_disk_space, and IsDalteLinDiskSelected
 * decides at each step which branch runs. The connect and create-folder actions first check that
 * the device_interface queue is empty, and the code relies on cboFolderPath items and drive_list
 * sharing the same indexes.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using DalteLin.Properties;

namespace DalteLin
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Each folder the user enters by activating a folder item is appended here, on both the
        /// local and the device branch.
        /// </summary>
        private System.Collections.Specialized.StringCollection folderCol;

        //*************************************************************
        //Âûïîëíåíèå äåéñòâèé ñ êîìïîíåíòàìè è ìåíþ
        //*************************************************************

        /// Ñîçäàíèå çàãîëîâêîâ òàáëèöû FilesFolders ïðè çàãðóçêå ôîðìû 
        private void CreateHeadersAndFillListView()
        {
            ColumnHeader col_header;

            // The five columns are added in a fixed order: name, modified date, size, CRC32,
            // attributes. Both PaintListView overloads add their subitems in this same order, so
            // adding or moving a column means changing every listing loop too.
            col_header = new ColumnHeader
            {
                Text = @"Имя файла",
                Width = 200
            };
            ListViewFilesFolders.Columns.Add(col_header);

            col_header = new ColumnHeader
            {
                Text = @"Дата изменения",
                Width = 110
            };
            ListViewFilesFolders.Columns.Add(col_header);

            col_header = new ColumnHeader
            {
                Text = @"Размер",
                Width = 100
            };
            ListViewFilesFolders.Columns.Add(col_header);

            col_header = new ColumnHeader
            {
                Text = @"CRC32",
                Width = 80
            };
            ListViewFilesFolders.Columns.Add(col_header);

            col_header = new ColumnHeader
            {
                Text = @"Атрибуты",
                Width = 80
            };
            ListViewFilesFolders.Columns.Add(col_header);

            // show_disk_space places its labels and progress bar relative to the list view's
            // bottom edge, so this height sets where they appear.
            ListViewFilesFolders.Height = 224;
        }

        /// Îáðàáîòêà ñîáûòèÿ «Âûáîð ïóíêòà òàáëèöû ôàéëîâ/ïàïîê» 
        private void lwFilesAndFolders_ItemActivate(object sender, EventArgs e)
        {
            ListView ls_files_folders = (ListView)sender;
            // Assumes at least one item is selected, which holds for an activation. The Tag holds
            // a full path for local items and device folders; for device files it holds the
            // containing folder.
            string path_name = ls_files_folders.SelectedItems[0].Tag.ToString();
	        fm.GetDriveInfo();

            // ImageIndex 0 is given only to folder items by both PaintListView overloads, so any
            // other index means a file.
            if (ls_files_folders.SelectedItems[0].ImageIndex != 0)
            {
                          try
                {
                    // On the device disk a file is not opened; after confirmation
                    // FileDownloadStart is set before read_file_from_device is called.
                    if (IsDalteLinDiskSelected())
                    {
                        if (MessageBox.Show(@"Скачать файл из устройства?", sw_name, MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            fm.FileDownloadStart = true;
                            read_file_from_device();
                        }
                    }
                    else
                    {
                        // A local file is opened with whatever handler the shell has for it; an
                        // error from that, such as no associated program, lands in the catch
                        // below.
                        Process.Start(path_name);
                    }
                }
                catch (Exception exception)
                {
                    if (MessageBox.Show(exception.Message, sw_name, MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
	                    return;
                    }
                }
            }
            else
            {
                // Device folders are not read here. A set-path request is queued and only the path
                // box is updated now; local folders are repainted at once.
                if (IsDalteLinDiskSelected())
                {
                    create_set_path_queue(path_name, true);
                    cboFolderPath.Text = path_name;
                    folderCol.Add(path_name);
                }
                else
                {
	                PaintListView(path_name);
	                folderCol.Add(path_name);
	            }
            }
        }

        /// Âûâîä òàáëèöû ôàéëîâ èç óêàçàííîãî êàòàëîãà
		private void PaintListView(string path)
        {
	        try
	        {
		        ListViewFilesFolders.Focus();
		        // An empty path returns without touching the list, after focus has already moved
		        // to it.
		        if (path.CompareTo("") == 0) return;

		        var dir_info = new DirectoryInfo(path);
		        // Both reads happen before Items.Clear, so a folder that cannot be read throws
		        // into the catch and leaves the previous listing and path text on screen.
		        DirectoryInfo[] dir_dirs = dir_info.GetDirectories();
		        FileInfo[] dir_files = dir_info.GetFiles();

		        ListViewItem list_view_item;
		        ListViewItem.ListViewSubItem list_view_subitem;
		        ListViewFilesFolders.Items.Clear();
		        cboFolderPath.Text = path;

		        // BeginUpdate suppresses redrawing while items are added; EndUpdate below repaints
		        // once.
		        ListViewFilesFolders.BeginUpdate();
		        foreach (DirectoryInfo dir_dir in dir_dirs)
		        {
			        // Folders get ImageIndex 0, which the activation and selection handlers use to
			        // tell folders from files, and empty size and CRC columns.
			        list_view_item = new ListViewItem {Text = dir_dir.Name, ImageIndex = 0, Tag = dir_dir.FullName};
			        list_view_subitem = new ListViewItem.ListViewSubItem {Text = dir_dir.LastWriteTime.ToString()};
			        list_view_item.SubItems.Add(list_view_subitem);
			        list_view_subitem = new ListViewItem.ListViewSubItem {Text = ""};
			        list_view_item.SubItems.Add(list_view_subitem);
			        list_view_subitem = new ListViewItem.ListViewSubItem {Text = ""};
			        list_view_item.SubItems.Add(list_view_subitem);
			        list_view_subitem = new ListViewItem.ListViewSubItem();
			        var attr_text = "";
			        // Each of the low 15 attribute bits that is set appends the txtFileAttrib
			        // entry at that bit's index. For example, a hidden directory has
			        // FileAttributes 0x12, bits 1 and 4, and shows txtFileAttrib[1] followed by
			        // txtFileAttrib[4].
			        for (int i = 0; i < 15; i++)
			        {
				        if ((dir_dir.Attributes & (FileAttributes) (1 << i)) != 0)
					        attr_text += txtFileAttrib[i];
			        }

			        list_view_subitem.Text = attr_text;

			        list_view_item.SubItems.Add(list_view_subitem);

			        ListViewFilesFolders.Items.Add(list_view_item);
		        }

		        foreach (FileInfo dir_file in dir_files)
		        {
			        list_view_item = new ListViewItem {Text = dir_file.Name, Tag = dir_file.FullName};

			        // The extension is lowercased before the match, so ".PDF" and ".pdf" both get
			        // index 8. Any extension not listed, or none, gets index 9.
			        switch (dir_file.Extension.ToLower())
			        {
				        case ".txt":
					        list_view_item.ImageIndex = 1;
					        break;
				        case ".bin":
					        list_view_item.ImageIndex = 2;
					        break;
				        case ".csv":
					        list_view_item.ImageIndex = 3;
					        break;
				        case ".doc":
					        list_view_item.ImageIndex = 4;
					        break;
				        case ".docx":
					        list_view_item.ImageIndex = 5;
					        break;
				        case ".xls":
					        list_view_item.ImageIndex = 6;
					        break;
				        case ".xlsx":
					        list_view_item.ImageIndex = 7;
					        break;
				        case ".pdf":
					        list_view_item.ImageIndex = 8;
					        break;
				        default:
					        list_view_item.ImageIndex = 9;
					        break;
			        }

			        list_view_subitem = new ListViewItem.ListViewSubItem {Text = dir_file.LastWriteTime.ToString()};
			        list_view_item.SubItems.Add(list_view_subitem);

			        list_view_subitem = new ListViewItem.ListViewSubItem {Text = dir_file.Length.ToString()};
			        list_view_item.SubItems.Add(list_view_subitem);

			        // Local files have no CRC computed, so this column stays empty; only device
			        // listings fill it.
			        list_view_subitem = new ListViewItem.ListViewSubItem {Text = ""};
			        list_view_item.SubItems.Add(list_view_subitem);

			        list_view_subitem = new ListViewItem.ListViewSubItem();
			        string attr_text = "";
			        for (int i = 0; i < 15; i++)
			        {
				        if ((dir_file.Attributes & (FileAttributes) (1 << i)) != 0)
					        attr_text += txtFileAttrib[i];
			        }

			        list_view_subitem.Text = attr_text;
			        list_view_item.SubItems.Add(list_view_subitem);

			        ListViewFilesFolders.Items.Add(list_view_item);
		        }

		        ListViewFilesFolders.EndUpdate();
		        set_files_tool_bar_state(cboAccessLevel.SelectedIndex, false, false);
		        
		        int i__drive_num = 0;
		        // When the path box has no valid selection, the drive is found by matching
		        // cboFolderPath.Tag against each drive's RootPath; if nothing matches, drive 0 is
		        // used. Otherwise the selected index is used directly, which relies on combo items
		        // and drive_list being in the same order. For example, SelectedIndex 2 with three
		        // drives reads drive_list[2].
		        if (cboFolderPath.SelectedIndex == -1 || cboFolderPath.SelectedIndex > drive_list.Count - 1)
		        {
			        for (int k = 0; k < drive_list.Count; k++)
			        {
				        if (drive_list[k].RootPath == (string) cboFolderPath.Tag)
				        {
					        i__drive_num = k;
					        break;
				        }
			        }
		        }
		        else
		        {
			        i__drive_num = cboFolderPath.SelectedIndex;
		        }
		        show_disk_space(drive_list[i__drive_num].TotalSize, drive_list[i__drive_num].TotalFreeSpace);
	        }
	        catch (Exception exception)
	        {
		        MessageBox.Show(@"Ошибка:" + exception.Message);
	        }
        }

		// Âûâîä òàáëèöû ôàéëîâ, êîòîðûå ïîëó÷åíû ñ óñòðîéñòâà, íà ýêðàí ïðè çàïðîñå âûâîäà îäíîãî ôàéëà èç FSQ_FMGRget
		private void PaintListView(string path, List<FileManager.FMGR>[] list_array)
		{
			try
			{
				ListViewFilesFolders.Focus();
				// As in the local overload, an empty path leaves the list untouched.
				if (path.CompareTo("") == 0) return;

				ListViewItem list_view_item;
				ListViewItem.ListViewSubItem list_view_subitem;

				ListViewFilesFolders.Items.Clear();
				cboFolderPath.Text = path;

				ListViewFilesFolders.BeginUpdate();
                
				//Âûâîä ñïèñêà êàòàëîãîâ
                List<FileManager.FMGR> l__fmgr_list_array = list_array[0];
                
				// Element 0 of list_array must exist and holds the folders. Each folder's Tag is
				// the current path plus a backslash and its name, so activating it can navigate
				// one level down.
				for (int i = 0; i < l__fmgr_list_array.Count; i++)
				{
					FileManager.FMGR l__fmgr_item = l__fmgr_list_array.ElementAt(i);
					list_view_item = new ListViewItem
					{
						Text = l__fmgr_item.fmgr_name,
						ImageIndex = 0,
						Tag = path + "\\" + l__fmgr_item.fmgr_name
					};
					list_view_subitem = new ListViewItem.ListViewSubItem
					{
						Text = l__fmgr_item.fmgr_change_dt.ToString()
					};
					list_view_item.SubItems.Add(list_view_subitem);
					list_view_subitem = new ListViewItem.ListViewSubItem
					{
						Text = ""
					};
					list_view_item.SubItems.Add(list_view_subitem);
					list_view_subitem = new ListViewItem.ListViewSubItem
					{
						Text = ""
					};
					list_view_item.SubItems.Add(list_view_subitem);
					list_view_subitem = new ListViewItem.ListViewSubItem();
					string s__attr = "";
					for (int i__count = 0; i__count < 15; i__count++)
					{
						// The same 15-bit attribute-to-text mapping as the local listing, applied
						// to the device attribute value.
						if (((int) l__fmgr_item.fmgr_attributes & (1 << i__count)) != 0)
							s__attr += txtFileAttrib[i__count];
					}

					list_view_subitem.Text = s__attr;
					list_view_item.SubItems.Add(list_view_subitem);
					// The item is fully built first and then dropped if IsItemVisible rejects it
					// for the current access level.
					if (IsItemVisible((byte) l__fmgr_item.fmgr_attributes, cboAccessLevel.SelectedIndex))
					{
						ListViewFilesFolders.Items.Add(list_view_item);
					}

				}

				//Âûâîä ñïèñêà ôàéëîâ
				List<FileManager.FMGR> l__fmgr_list = new List<FileManager.FMGR>();
				// Every element after index 0 holds a group of files. All groups are painted in
				// array order after the folders.
				for (int i = 1; i < list_array.Length; i++)
				{
					l__fmgr_list = list_array[i];
					for (int j = 0; j < l__fmgr_list.Count; j++)
					{
						FileManager.FMGR l__fmgr_item = l__fmgr_list.ElementAt(j);
						list_view_item = new ListViewItem
						{
							Text = l__fmgr_item.fmgr_name,
							Tag = path,
							ImageIndex = (int) l__fmgr_item.fmgr_type
						};

						list_view_subitem = new ListViewItem.ListViewSubItem
						{
							Text = l__fmgr_item.fmgr_change_dt.ToString()
						};
						list_view_item.SubItems.Add(list_view_subitem);
						list_view_subitem = new ListViewItem.ListViewSubItem
						{
							Text = l__fmgr_item.fmgr_size.ToString()
						};
						list_view_item.SubItems.Add(list_view_subitem);
						list_view_subitem = new ListViewItem.ListViewSubItem
						{
							Text = @"0x" + l__fmgr_item.fmgr_crc32.ToString("X")
						};
						list_view_item.SubItems.Add(list_view_subitem);
						list_view_subitem = new ListViewItem.ListViewSubItem();
						string s__attr = "";
						for (int i__count = 0; i__count < 15; i__count++)
						{
							if (((int) l__fmgr_item.fmgr_attributes & (1 << i__count)) != 0)
								s__attr += txtFileAttrib[i__count];
						}

						list_view_subitem.Text = s__attr;
						list_view_item.SubItems.Add(list_view_subitem);
						// Only the low byte of the attributes is passed to the visibility check,
						// though the text above uses up to 15 bits.
						if (IsItemVisible((byte) l__fmgr_item.fmgr_attributes, cboAccessLevel.SelectedIndex))
						{
							ListViewFilesFolders.Items.Add(list_view_item);
						}
					}
				}

				ListViewFilesFolders.EndUpdate();
				set_files_tool_bar_state(cboAccessLevel.SelectedIndex, false, false);
				// Capacity figures come from the device drive info, not from drive_list as in the
				// local overload.
				show_disk_space(fm.GetDriveInfo().TotalSize, fm.GetDriveInfo().TotalFreeSpace);
			}
			catch (Exception exception)
			{
				MessageBox.Show(@"Ошибка:" + exception.Message);
			}
		}

		/// <summary>
		/// Returns true for the DEVELOPER level. For any other level, an item is hidden when bit 1
		/// (0x02) or bit 2 (0x04) of its attributes is set. The loop compares each single-bit mask
		/// with 0x04 and 0x02, so only those two bits can match. For example, 0x06 and 0x02 are
		/// hidden and 0x01 or 0x10 stays visible.
		/// </summary>
		private bool IsItemVisible(byte attributes, int access_level)
		{
			bool visible = true;

			switch (access_level)
			{
				case (int)AccessLevel.DEVELOPER:
					break;
				default:
					for (int i = 0; i < 8; i++)
						if ((attributes & (1 << i)) == 0x04 || (attributes & (1 << i)) == 0x02)
						{
							visible = false;
							break;
						}

					break;
			}

			return visible;
		}

		private void show_disk_space(long total_space, long free_space)
		{
			// The three labels stack 5, 20 and 35 pixels below the list view, and the bar sits
			// beside the first label at x 260.
			lblTotalDiskSpace.Location = new Point(25, ListViewFilesFolders.Location.Y+ListViewFilesFolders.Size.Height+5);
			lblFreeDiskSpace.Location = new Point(25, ListViewFilesFolders.Location.Y+ListViewFilesFolders.Size.Height+20);
			lblBusyDiskSpace.Location = new Point(25, ListViewFilesFolders.Location.Y+ListViewFilesFolders.Size.Height+35);
			progressBarDiskSpace.Location = new Point(260, ListViewFilesFolders.Location.Y+ListViewFilesFolders.Size.Height+5);

			lblTotalDiskSpace.Text = @"Емкость: " + total_space.ToString("N0") + @" байт";
			lblFreeDiskSpace.Text = @"Свободно: " + free_space.ToString("N0") + @" байт";
			// Used space is derived as total minus free; "N0" adds thousands separators.
			lblBusyDiskSpace.Text = @"Занято: " + (total_space - free_space).ToString("N0") + @" байт";
			// With zero or negative capacity the bar keeps its previous value, which also avoids
			// dividing by zero.
			if (total_space > 0)
			{
				progressBarDiskSpace.Minimum = 0;
				progressBarDiskSpace.Maximum = 100;
				// The percentage is computed in long before the cast: total 1000 and free 250 give
				// 100*750/1000 = 75. If free is not below total, the bar shows 0.
				progressBarDiskSpace.Value = total_space > free_space ? (int) (100*(total_space - free_space)/total_space) : 0;
			}
		}

		private void set_files_control_state(Interface.SessionType session_type, int access_level, bool enable)
		{
			// The changes are wrapped in a delegate so that Invoke can run them on the form's UI
			// thread and wait for them to finish.
			MethodInvoker m__completed = delegate
			{
				switch (session_type)
				{
					// With no session, navigation is enabled and every toolbar action is disabled.
					case Interface.SessionType.NO_SESSION:
					default:
						btnFolderUp.Enabled = true;
						cboFolderPath.Enabled = true;
						ListViewFilesFolders.Enabled = true;
						lblBlockDataSize.Enabled = true;
						cboBlockDataSize.Enabled = true;
						lblBlockDataSizeDim.Enabled = true;
						toolStripBtnCreateFolder.Enabled = false;
						toolStripBtnDeleteFolder.Enabled = false;
						toolStripBtnChangeAttrFolder.Enabled = false;
						toolStripBtnRefreshList.Enabled = false;
						toolStripBtnWriteFile.Enabled = false;
						toolStripBtnReadFile.Enabled = false;
						toolStripBtnDeleteFile.Enabled = false;
						toolStripBtnChangeAttrFile.Enabled = false;
						break;
					// A single session disables navigation and the whole toolbar.
					case Interface.SessionType.SINGLE_SESSION:
						//Òîëüêî äëÿ îäíîðàçîâîãî äîñòóïà
						btnFolderUp.Enabled = false;
						cboFolderPath.Enabled = false;
						ListViewFilesFolders.Enabled = false;
						lblBlockDataSize.Enabled = false;
						cboBlockDataSize.Enabled = false;
						lblBlockDataSizeDim.Enabled = false;
						toolStripBtnCreateFolder.Enabled = false;
						toolStripBtnDeleteFolder.Enabled = false;
						toolStripBtnChangeAttrFolder.Enabled = false;
						toolStripBtnRefreshList.Enabled = false;
						toolStripBtnWriteFile.Enabled = false;
						toolStripBtnReadFile.Enabled = false;
						toolStripBtnDeleteFile.Enabled = false;
						toolStripBtnChangeAttrFile.Enabled = false;
						break;
					case Interface.SessionType.PERMANENT_SESSION:
						//Òîëüêî äëÿ äîëãîâðåìåííîãî èñïîëüçîâàíèÿ
						if (!enable && device_interface.GetQueueCount() == 0)
						{
							MDriveDisconnect(false);
							set_files_tool_bar_state(access_level, false, false);
						}
						else
						{
							// Navigation follows the enable flag; the toolbar is always cleared
							// here.
							btnFolderUp.Enabled = enable;
							cboFolderPath.Enabled = enable;
							ListViewFilesFolders.Enabled = enable;
							lblBlockDataSize.Enabled = enable;
							cboBlockDataSize.Enabled = enable;
							lblBlockDataSizeDim.Enabled = enable;
							toolStripBtnCreateFolder.Enabled = false;
							toolStripBtnDeleteFolder.Enabled = false;
							toolStripBtnChangeAttrFolder.Enabled = false;
							toolStripBtnRefreshList.Enabled = false;
							toolStripBtnWriteFile.Enabled = false;
							toolStripBtnReadFile.Enabled = false;
							toolStripBtnDeleteFile.Enabled = false;
							toolStripBtnChangeAttrFile.Enabled = false;
							// A watch that finds no change shows no list, so the toolbar is set again
							// for the selected item.
							if (enable && fm.WatcherListing)
							{
								ListViewItem item = ListViewFilesFolders.SelectedItems.Count > 0 ? ListViewFilesFolders.SelectedItems[0] : null;
								set_files_tool_bar_state(access_level, item != null && item.ImageIndex == 0, item != null && item.ImageIndex != 0);
							}
						}

						break;
				}
			};
			try
			{
				// Nothing changes unless the device drive reports ready. Errors from the ready
				// check or from the delegate are shown in a message box.
				if (fm.GetDriveInfo().IsReady)
					Invoke(m__completed);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
					MessageBoxDefaultButton.Button1);
			}
		}

	    private void set_files_tool_bar_state(int access_level, bool folders_state, bool files_state)
		{
			// The toolbar is live only on the device disk. Local folders get navigation enabled
			// and all toolbar actions off.
			if (IsDalteLinDiskSelected())
			{
				// While any command is still queued, every action is disabled, so no new device
				// command can be started until the queue drains.
				if (device_interface.GetQueueCount() > 0)
				{
					toolStripBtnCreateFolder.Enabled = false;
					toolStripBtnDeleteFolder.Enabled = false;
					toolStripBtnChangeAttrFolder.Enabled = false;
					toolStripBtnRefreshList.Enabled = false;
					toolStripBtnWriteFile.Enabled = false;
					toolStripBtnReadFile.Enabled = false;
					toolStripBtnDeleteFile.Enabled = false;
					toolStripBtnChangeAttrFile.Enabled = false;
				}
				else if ((folders_state == true) && (files_state == false))
				{
					// A folder is selected. USER, and any level not listed, may only refresh.
					// ADMIN may also create and delete folders and write files. DEVELOPER may
					// additionally change folder attributes.
					switch (access_level)
					{
						case (int)AccessLevel.USER: //Ăîńňü/Ďîëüçîâŕňĺëü
						default:
							toolStripBtnCreateFolder.Enabled = false;
							toolStripBtnDeleteFolder.Enabled = false;
							toolStripBtnChangeAttrFolder.Enabled = false;
							toolStripBtnRefreshList.Enabled = true;
							toolStripBtnWriteFile.Enabled = false;
							toolStripBtnReadFile.Enabled = false;
							toolStripBtnDeleteFile.Enabled = false;
							toolStripBtnChangeAttrFile.Enabled = false;
							break;
						case (int)AccessLevel.ADMIN: //Ďîëüçîâŕňĺëü
							toolStripBtnCreateFolder.Enabled = true;
							toolStripBtnDeleteFolder.Enabled = true;
							toolStripBtnChangeAttrFolder.Enabled = false;
							toolStripBtnRefreshList.Enabled = true;
							toolStripBtnWriteFile.Enabled = true;
							toolStripBtnReadFile.Enabled = false;
							toolStripBtnDeleteFile.Enabled = false;
							toolStripBtnChangeAttrFile.Enabled = false;
							break;
						case (int)AccessLevel.DEVELOPER://Admin
							toolStripBtnCreateFolder.Enabled = true;
							toolStripBtnDeleteFolder.Enabled = true;
							toolStripBtnChangeAttrFolder.Enabled = true;
							toolStripBtnRefreshList.Enabled = true;
							toolStripBtnWriteFile.Enabled = true;
							toolStripBtnReadFile.Enabled = false;
							toolStripBtnDeleteFile.Enabled = false;
							toolStripBtnChangeAttrFile.Enabled = false;
							break;
					}
				}
				else if ((folders_state == false) && (files_state == true))
				{
					// A file is selected. USER may refresh and read. ADMIN adds creating folders,
					// writing and deleting files. DEVELOPER adds changing file attributes.
					switch (access_level)
					{
						case (int)AccessLevel.USER: //Ăîńňü/Ďîëüçîâŕňĺëü
						default:
							toolStripBtnCreateFolder.Enabled = false;
							toolStripBtnDeleteFolder.Enabled = false;
							toolStripBtnChangeAttrFolder.Enabled = false;
							toolStripBtnRefreshList.Enabled = true;
							toolStripBtnWriteFile.Enabled = false;
							toolStripBtnReadFile.Enabled = true;
							toolStripBtnDeleteFile.Enabled = false;
							toolStripBtnChangeAttrFile.Enabled = false;
							break;
						case (int)AccessLevel.ADMIN: //Ďîëüçîâŕňĺëü
							toolStripBtnCreateFolder.Enabled = true;
							toolStripBtnDeleteFolder.Enabled = false;
							toolStripBtnChangeAttrFolder.Enabled = false;
							toolStripBtnRefreshList.Enabled = true;
							toolStripBtnWriteFile.Enabled = true;
							toolStripBtnReadFile.Enabled = true;
							toolStripBtnDeleteFile.Enabled = true;
							toolStripBtnChangeAttrFile.Enabled = false;
							break;
						case (int)AccessLevel.DEVELOPER://Admin
							toolStripBtnCreateFolder.Enabled = true;
							toolStripBtnDeleteFolder.Enabled = false;
							toolStripBtnChangeAttrFolder.Enabled = false;
							toolStripBtnRefreshList.Enabled = true;
							toolStripBtnWriteFile.Enabled = true;
							toolStripBtnReadFile.Enabled = true;
							toolStripBtnDeleteFile.Enabled = true;
							toolStripBtnChangeAttrFile.Enabled = true;
							break;
					}
				}
				else
				{
					// Nothing is selected, or both flags are equal. USER may refresh; ADMIN and
					// DEVELOPER may also create folders and write files.
					switch (access_level)
					{
						case (int)AccessLevel.USER: //Ăîńňü
						default:
							toolStripBtnCreateFolder.Enabled = false;
							toolStripBtnDeleteFolder.Enabled = false;
							toolStripBtnChangeAttrFolder.Enabled = false;
							toolStripBtnRefreshList.Enabled = true;
							toolStripBtnWriteFile.Enabled = false;
							toolStripBtnReadFile.Enabled = false;
							toolStripBtnDeleteFile.Enabled = false;
							toolStripBtnChangeAttrFile.Enabled = false;
							break;
						case (int)AccessLevel.ADMIN: //Ďîëüçîâŕňĺëü
							toolStripBtnCreateFolder.Enabled = true;
							toolStripBtnDeleteFolder.Enabled = false;
							toolStripBtnChangeAttrFolder.Enabled = false;
							toolStripBtnRefreshList.Enabled = true;
							toolStripBtnWriteFile.Enabled = true;
							toolStripBtnReadFile.Enabled = false;
							toolStripBtnDeleteFile.Enabled = false;
							toolStripBtnChangeAttrFile.Enabled = false;
							break;
						case (int)AccessLevel.DEVELOPER://Admin
							toolStripBtnCreateFolder.Enabled = true;
							toolStripBtnDeleteFolder.Enabled = false;
							toolStripBtnChangeAttrFolder.Enabled = false;
							toolStripBtnRefreshList.Enabled = true;
							toolStripBtnWriteFile.Enabled = true;
							toolStripBtnReadFile.Enabled = false;
							toolStripBtnDeleteFile.Enabled = false;
							toolStripBtnChangeAttrFile.Enabled = false;
							break;
					}
				}
			}
			else
			{
				lblBlockDataSize.Enabled = true;
				cboBlockDataSize.Enabled = true;
				lblBlockDataSizeDim.Enabled = true;
				btnFolderUp.Enabled = true;
				cboFolderPath.Enabled = true;
				ListViewFilesFolders.Enabled = true;
				toolStripBtnCreateFolder.Enabled = false;
				toolStripBtnDeleteFolder.Enabled = false;
				toolStripBtnChangeAttrFolder.Enabled = false;
				toolStripBtnRefreshList.Enabled = false;
				toolStripBtnWriteFile.Enabled = false;
				toolStripBtnReadFile.Enabled = false;
				toolStripBtnDeleteFile.Enabled = false;
				toolStripBtnChangeAttrFile.Enabled = false;
			}
		}

		private void ListViewFilesFolders_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
		    bool selected = true;

		    ListViewItem item = e.Item;
			// currentItem is updated on both selection and deselection, so after a deselect it
			// still describes the item that was just deselected.
			currentItem.Attributes = get_ListView_item_attribute(e.ItemIndex);
			currentItem.item_name = item.Text;
			currentItem.IsFolder = item.ImageIndex == 0 ? true : false;
			// Only a selection enables actions for the item's kind; a deselection falls back to
			// the nothing-selected toolbar.
			if (e.IsSelected == selected)
			{
				set_files_tool_bar_state(cboAccessLevel.SelectedIndex, item.ImageIndex == 0, !(item.ImageIndex == 0));
			}
			else
			{
				set_files_tool_bar_state(cboAccessLevel.SelectedIndex, false, false);
			}
		}

		private void cboFolderPath_KeyDown(object sender, KeyEventArgs e)
		{
			// Every key press is suppressed, so the path cannot be typed; it changes only through
			// code and list selection.
			e.SuppressKeyPress = true;
		}

		private void ListViewFilesFolders_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				// Backspace in the list goes one folder up, the same as the up button.
				case Keys.Back: //Ďĺđĺéňč â ďđĺäűäóůóţ ďŕďęó
					FolderUp();
					break;
			}
		}

		private void btnFolderUp_Click(object sender, EventArgs e)
		{
			FolderUp();
		}

        private void FolderUp()
        {
			// Empty segments are dropped and the last segment is removed. "C:\a\b" becomes "C:\a".
			// A single segment stays as it is. A local folder is left for its parent ("/tmp" for
			// "/tmp/a" under Mono); a drive root stays as it is.
			char[] separator = new char[] { '\\' };
			string[] segments = cboFolderPath.Text.Split(separator, StringSplitOptions.RemoveEmptyEntries);

			if (segments.Length > 0)
			{
				// The local parent is taken before the path text is overwritten on the next line,
				// because the rebuilt device-style path replaces the original text.
				string local_parent = Path.GetDirectoryName(cboFolderPath.Text) ?? cboFolderPath.Text;
				cboFolderPath.Text = segments[0];
				// The loop stops one segment short, dropping the last one. With a single segment
				// it does not run, so the path stays at that segment.
				for (int i = 1; i < segments.Length - 1; i++)
				{
					cboFolderPath.Text += @"\" + segments[i];
				}

				if (segments.Length > 0)
				{
					if (IsDalteLinDiskSelected())
					{
						create_set_path_queue(cboFolderPath.Text, true);
					}
					else
					{
						PaintListView(local_parent);
					}
				}
			}
		}

        private void toolStripBtnSDConnect_Click(object sender, EventArgs e)
        {
            // A connect attempt is refused while the device queue still holds commands.
            if (!device_interface.AssertEmptyQueue()) return;
	        try
	        {
		        if (connect_parameters_valid())
		        {
                    // The serial passed is five zeros followed by 10 characters taken from index
                    // 5, e.g. "ABCDE0123456789" gives "000000123456789". Text shorter than 15
                    // characters throws into the catch below.
                    if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text, Interface.SessionType.PERMANENT_SESSION))
                    {
						//Óńňŕíŕâëčâŕĺě óđîâĺíü äîńňóďŕ
						byte[] attr = new byte[7];
						// The payload is 7 bytes: byte 0 is the selected access level index, and
						// bytes 1 to 6 are the first six bytes from GetBytesFromString of the
						// password, which must yield at least six bytes or Array.Copy throws.
						attr[0] = (byte)cboAccessLevel.SelectedIndex;
						Array.Copy(GetBytesFromString(txtPassword.Text), 0, attr, 1, 6);
                        // After a successful connect, the commands are issued in this order: set
                        // access level, request the serial signature, queue a drive info request,
                        // then queue a listing of the device root. The optic port flag is passed
                        // only when its checkbox is both visible and checked.
                        device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, 0x07, Interface.PacketType.SET_ACCESS_LEVEL_SEQUENCE, attr,chkOpticPort.Visible && chkOpticPort.Checked);
                        device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DEVICE, (byte)DIface.SOFT_VERSION, Interface.PacketType.GET_SN_SIGNATURE, null, chkOpticPort.Visible && chkOpticPort.Checked);
                        create_drive_info_queue(false);
                        create_set_path_queue(DalteLin_drive_name, true);
                    }
                    else
                    {
                        if (MessageBox.Show(connect_failed, sw_name, MessageBoxButtons.OK,
                           MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                        {
                            return;
                        }
                    }
		        }
	        }
	        catch (Exception exception)
	        {
                MessageBox.Show(exception.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        private void toolStripBtnDisconnect_Click(object sender, EventArgs e)
        {
            // The waiting indicator is hidden first, then the disconnect runs as a user request.
            pctWaiting.Visible = false;
            MDriveDisconnect(true);
        }

		//Îáđŕáîňęŕ ěćňîäó äë˙ îňęëţ÷ĺíč˙
		private void MDriveDisconnect(bool user_request)
		{
		    // Runs on the UI thread through Invoke, and only when the device drive reports ready;
		    // otherwise the call does nothing.
		    MethodInvoker m__completed = delegate
			{
				try
				{
					fm.ListArrayClear();

					// The device root path is read from fm before fm.MDriveDisconnect is called,
					// and is used to find the device entries.
					FileManager.DRIVE l__device_drive = fm.GetDriveInfo();
					// Walks backward so that removing an entry does not shift indexes still to be
					// visited. Each removal is made at the same index in drive_list and in the
					// combo to keep them aligned. Index 0 is never checked or removed.
					for (int i = drive_list.Count - 1; i > 0; i--)
					{
						if (drive_list.ElementAt(i).RootPath == l__device_drive.RootPath)
						{
							drive_list.RemoveAt(i);
							cboFolderPath.Items.RemoveAt(i);
						}
					}
					fm.MDriveDisconnect();

					// After the device entries are gone, the first remaining drive is selected and
					// painted as a local listing.
					if (cboFolderPath.Items.Count > 0)
					{
						cboFolderPath.SelectedIndex = 0;
						PaintListView(cboFolderPath.Text);
					}

					if (user_request)
					{
						// With commands still pending, the disconnect carries a message saying the
						// operation was stopped by the user. Otherwise it disconnects quietly and
						// SendNext is called.
						if (device_interface.GetQueueCount() > 0)
						{
							device_interface.interface_disconnect("Операция прекращена пользователем", true);
						}
						else
						{
							device_interface.interface_disconnect("", true);
							device_interface.SendNext();
						}

						btnFolderUp.Enabled = true;
						cboFolderPath.Enabled = true;
						ListViewFilesFolders.Enabled = true;
						lblBlockDataSize.Enabled = true;
						cboBlockDataSize.Enabled = true;
						lblBlockDataSizeDim.Enabled = true;
					}
				}
				catch (Exception e)
				{
					MessageBox.Show(e.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
						MessageBoxDefaultButton.Button1);
				}

				// Drag and drop is switched off and its handlers are detached even if the steps
				// above failed. Removing a handler that is not attached has no effect.
				ListViewFilesFolders.AllowDrop = false;
				ListViewFilesFolders.DragDrop -= ListViewFilesFolders_DragDrop;
				ListViewFilesFolders.DragEnter -= ListViewFilesFolders_DragEnter;
				ListViewFilesFolders.ItemDrag -= ListViewFilesFolders_ItemDrag;
			};
		    if (fm.GetDriveInfo().IsReady)
		    {
		        Invoke(m__completed);
            }
		}

	    private void toolStripBtnCreateFolder_Click(object sender, EventArgs e)
	    {
		    CreateFolder createFolder = new CreateFolder();
			// A cancelled dialog is disposed at once, and nothing is sent.
			if (createFolder.ShowDialog() != DialogResult.OK)
			{
				createFolder.Dispose();
				return;
		    }
		    // The name is read before the dialog is disposed.
		    var l__folder_name = createFolder.NewFolderName;

			// A busy queue also ends here, with the dialog disposed.
			if (!device_interface.AssertEmptyQueue()) { createFolder.Dispose(); return; }
			try
			{
				if (IsDalteLinDiskSelected())
				{
					// The new folder's path is set with false, unlike navigation calls which pass
					// true. The create action is then sent, followed by a drive info refresh and a
					// relisting of the current folder.
					create_set_path_queue(cboFolderPath.Text + @"\" + l__folder_name, false);
					byte[] command_bytes = { 1, 0, (byte)Interface.FMAction.CREATE_FOLDER };

					device_interface.SendCmd((byte)Interface.IServices.ISARequest, (byte)Interface.IClasses.ICFiles, 0x33, Interface.PacketType.SINGLE_PACKET, command_bytes, chkOpticPort.Visible && chkOpticPort.Checked);
					create_drive_info_queue(false);
					create_set_path_queue(cboFolderPath.Text, true);
				}
				else
				{
                    // On a local disk no folder is created; the user gets a message instead.
                    if (MessageBox.Show(@"Для создания папки на этом диске воспользуйтесь другим приложением", sw_name, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        createFolder.Dispose();
                        return;
                    }
				}
			}
			catch (Exception ex_head)
			{
			    MessageBox.Show(ex_head.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
			        MessageBoxDefaultButton.Button1);
			}
			// Reached after success or a caught error, so the dialog is disposed on every path
			// that reaches this point.
			createFolder.Dispose();
		}
	}
}
