/*
 * Decodes replies from the device's file system and turns them into events for the owner. SetData
 * parses each reply by object id, updates drive info, the per-type item lists, transfer attributes
 * or downloaded bytes, and records one pending task; QueueIsEmpty later raises the event for that
 * task and resets it. A listing arrives in two steps: a cell-items reply creates placeholders per
 * type, then item-property replies fill them one by one. A watcher started on first connection
 * judges list changes and forwards its periodic requests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DamienG.Security.Cryptography;

namespace DalteLin
{
    class FileManager
    {
/// <summary>
/// Snapshot of the device disk filled from drive_info replies; IsReady decides whether MDiskConnect
/// is raised.
/// </summary>
public struct DRIVE
{
    public bool IsReady;
    public string RootPath;
    public string FullName;
    public Interface.DriveType Type;
    public long TotalSize;
    public long TotalFreeSpace;
    public string VolumeLabel;
}


/// <summary>
/// Download in progress, set from a 21-byte file_download_ctrl reply; file_sector_num and
/// last_sector_size split file_size by file_sector_size.
/// </summary>
public struct DownloadAttribs
{
    public UInt32 file_current_sector_number;
    public UInt16 file_sector_size;
    public UInt16 fileID;
    public FileAttributes file_attributes;
    public UInt32 file_size;
    public UInt32 file_crc32;
    public DateTime date_time;

    public UInt32 file_sector_num;
    public UInt16 last_sector_size;
}

/// <summary>
/// One file-system entry; a cell-items reply creates it with only fmgr_type set, and an item-props
/// reply fills ID, attributes, size, CRC, date and name.
/// </summary>
public struct FMGR
{
    public Interface.FExt fmgr_type;
    public UInt16 fmgr_fileID;
    public FileAttributes fmgr_attributes;
    public UInt32 fmgr_size;
    public UInt32 fmgr_crc32;
    public DateTime fmgr_change_dt;
    public string fmgr_name;
    public string fmgr_full_name;
}
/// <summary>
/// Pending action recorded by SetData and carried out by QueueIsEmpty.
/// </summary>
private enum FmTask
{
    NO_TASK,
    LIST_REFRESH,
    GET_LIST_ITEMS,
    SHOW_LIST,
    DOWNLOAD_FILE_BEGIN,
    UPLOAD_FILE_BEGIN,    
    SAVE_FILE_TO_DISK
}

/// <summary>
/// Sector size from the 3-byte file_download_ctrl reply that begins an upload.
/// </summary>
public struct UploadAttribs
{
    public UInt16 sector_size;
}

 private FileManager.DRIVE mdrive = new FileManager.DRIVE();
        private FileManager.DownloadAttribs dlAttr = new FileManager.DownloadAttribs();
        private FileManager.UploadAttribs ulAttr = new FileManager.UploadAttribs();

        /// <summary>
        /// Downloaded bytes appended sector by sector; cleared when a download begins and handed to
        /// SaveFileContent once complete.
        /// </summary>
        private List<byte> file_content = new List<byte>();

        private FMWatcher watcher = new FMWatcher();
        private FileManager.FmTask task;

        /// <summary>
        /// Raised every 5 seconds while the device disk is connected.
        /// </summary>
        public event Action<bool> WatcherRequest
        {
            // Subscriptions go straight to the watcher, so it is the watcher that calls these
            // handlers.
            add { watcher.WatcherRequest += value; }
            remove { watcher.WatcherRequest -= value; }
        }

        /// <summary>
        /// Each list event receives list_array itself, so handlers see the very lists this class
        /// later clears and refills.
        /// </summary>
        public event Action<List<FileManager.FMGR>[]> FolderCellItemsUpdated;
        public event Action<List<FileManager.FMGR>[]> ShowFolderFileList;

        public event Action<List<FileManager.FMGR>[]> MDiskConnect;
        public event Action<DownloadAttribs> DownloadFileBegin;
        public event Action<UploadAttribs> UploadFileBegin;
        public event Action<List<byte>, bool> SaveFileContent;
        public event Action<bool> ListRefresh;

        /// <summary>
        /// Indexed by an item's numeric Interface.FExt value, with FExt.all filed in FExt.other's
        /// slot. Static fields are initialized before this instance field, so no entry is null;
        /// being static, the lists are shared by every FileManager.
        /// </summary>
        private List<FMGR>[] list_array = new List<FileManager.FMGR>[]
        {
            fmgr_folder_list,
            fmgr_txt_list,
            fmgr_bin_list,
            fmgr_csv_list,
            fmgr_doc_list,
            fmgr_docx_list,
            fmgr_xls_list,
            fmgr_xlsx_list,
            fmgr_pdf_list,
            fmgr_other_list
        };

        /// <summary>
        /// Отдельные списки файлов
        /// </summary>
        private static List<FMGR> fmgr_folder_list = new List<FileManager.FMGR>();
        private static List<FMGR> fmgr_txt_list = new List<FileManager.FMGR>();
        private static List<FMGR> fmgr_bin_list = new List<FileManager.FMGR>();
        private static List<FMGR> fmgr_csv_list = new List<FileManager.FMGR>();
        private static List<FMGR> fmgr_doc_list = new List<FileManager.FMGR>();
        private static List<FMGR> fmgr_docx_list = new List<FileManager.FMGR>();
        private static List<FMGR> fmgr_xls_list = new List<FileManager.FMGR>();
        private static List<FMGR> fmgr_xlsx_list = new List<FileManager.FMGR>();
        private static List<FMGR> fmgr_pdf_list = new List<FileManager.FMGR>();
        private static List<FMGR> fmgr_other_list = new List<FileManager.FMGR>();

        private bool file_download_start = false;

        public bool FileDownloadStart
        {
            get { return file_download_start; }
            set { file_download_start = value; }
        }

        private bool watcher_listing = false;

        /// <summary>
        /// Set by the owner for a listing asked for by WatcherRequest: that listing goes on to its
        /// items and is shown only when the watcher sees its counts changed.
        /// </summary>
        public bool WatcherListing
        {
            get { return watcher_listing; }
            set { watcher_listing = value; }
        }


        /// <summary>
        /// Parses one device reply; data[0] is the device status, returned unless a local check
        /// replaces it with ReadError. Zero ids or empty data return UnknownError with no state
        /// change, as does any object id not handled below. Multi-byte fields are read with
        /// BitConverter in the machine's byte order.
        /// </summary>
        public Interface.DriveError SetData(byte id_object, byte id_method, byte[] data)
        {
            if (id_object == 0 || id_method == 0 || data == null || data.Length == 0)
                return Interface.DriveError.UnknownError;

            Interface.DriveError drive_error = (Interface.DriveError)data[0];

            switch ((Interface.Object)id_object)
            {
                case Interface.Object.drive_info:   //54
                    // Layout: data[1] drive type, 2..9 total size, 10..17 free space, 18 onward
                    // ASCII label. Only the first Ok reply while the drive is not ready starts the
                    // watcher and raises MDiskConnect; later ones just refresh the figures.
                    if (drive_error == Interface.DriveError.Ok)
                    {
                        mdrive.Type = (Interface.DriveType)data[1];
                        mdrive.TotalSize = BitConverter.ToInt64(data, 2);
                        mdrive.TotalFreeSpace = BitConverter.ToInt64(data, 10);
                        mdrive.VolumeLabel = System.Text.Encoding.ASCII.GetString(data, 18, data.Length - 18);
                        mdrive.RootPath = "M:";
                        mdrive.FullName = "M:";
                        if (mdrive.IsReady == false)
                        {
                            mdrive.IsReady = true;
                            watcher.WatcherStart();
                            if (MDiskConnect != null)
                                this.MDiskConnect(this.list_array);
                        }
                    }
                    else mdrive.IsReady = false;
                    break;

                case Interface.Object.fl_cell_Items:    //48
                    if (drive_error == Interface.DriveError.Ok)
                    {
                        // Cleared before the reply is checked, so a malformed reply leaves the
                        // lists empty.
                        this.ListArrayClear();

                        // data[1] is the group count, each group 3 bytes: a type byte and a UInt16
                        // item count. Two groups need 2 + 3*2 = 8 bytes, at 2..4 and 5..7. This
                        // break leaves the switch.
                        if (data.Length < 2 || data.Length < 2 + 3 * data[1])
                        {
                            drive_error = Interface.DriveError.ReadError;
                            break;
                        }

                        for (int i = 0; i < data[1]; i++)
                        {
                            Interface.FExt ext = (Interface.FExt)((data[2 + 3 * i] == (byte)Interface.FExt.all) ? (int)Interface.FExt.other : data[2 + 3 * i]);

                            if ((int)ext < 0 || (int)ext >= this.list_array.Length)
                            {
                                drive_error = Interface.DriveError.ReadError;
                                // Leaves only the group loop; the status check after it clears the
                                // partial lists.
                                break;
                            }

                            UInt16 item_count = BitConverter.ToUInt16(data, 2 + (3 * i + 1));

                            // A count of 3 for one type adds three placeholders to that type's
                            // list, indexed 0..2 for the item-props replies.
                            for (int j = 0; j < item_count; j++)
                            {
                                FMGR fmgr = new FMGR();
                                fmgr.fmgr_type = ext;

                                this.list_array[(int)ext].Add(fmgr);
                            }
                        }
                        if (drive_error != Interface.DriveError.Ok)
                        {
                            this.ListArrayClear();
                            break;
                        }
                        // With groups the owner is asked to fetch item properties; with none the
                        // empty listing is shown at once.
                        if (data[1] > 0)
                        {
                            task = FmTask.GET_LIST_ITEMS;
                        }
                        else
                        {
                            task = FmTask.SHOW_LIST;
                        }
                        // For a listing marked by WatcherListing, nothing is raised when
                        // ListWatcherUpdate returns false.
                        if (!watcher.ListWatcherUpdate(this.list_array) && this.WatcherListing)
                        {
                            task = FmTask.NO_TASK;
                        }
                    }
                    break;

                case Interface.Object.fl_item_props:    //49
                    if (drive_error == Interface.DriveError.Ok)
                    {
                        // Layout: 1 type, 2-3 index in that type's list, 4-5 file ID, 6
                        // attributes, 7-10 size, 11-14 CRC32, 15-19 hour, minute, second, day,
                        // month, 20-21 year, 22 onward name; at least one name byte is needed.
                        if (data.Length > 22)
                        {
                            Interface.FExt ext = (Interface.FExt)((data[1] == (byte)Interface.FExt.all) ? (int)Interface.FExt.other : data[1]);
                            UInt16 local_item_index = BitConverter.ToUInt16(data, 2);
                            // The index must address a placeholder from the last cell-items reply.
                            if ((int)ext < 0 || (int)ext >= this.list_array.Length ||
                                local_item_index >= this.list_array[(int)ext].Count)
                            {
                                drive_error = Interface.DriveError.ReadError;
                                break;
                            }
                            // FMGR is a struct, so this is a copy; the insert and remove below put
                            // it back.
                            FMGR fmgr = list_array[(int)ext].ElementAt(local_item_index);

                            fmgr.fmgr_fileID = BitConverter.ToUInt16(data, 4);
                            fmgr.fmgr_attributes = (FileAttributes)data[6];
                            fmgr.fmgr_size = BitConverter.ToUInt32(data, 7);
                            fmgr.fmgr_crc32 = BitConverter.ToUInt32(data, 11);

                            // Out-of-range fields become hour, minute and second 0, day and month
                            // 1, year 2000; so does a day the month lacks. The replacements are
                            // written back into data.
                            if (data[15] > 23)
                                data[15] = 0;
                            if (data[16] > 59)
                                data[16] = 0;
                            if (data[17] > 59)
                                data[17] = 0;
                            if (data[18] < 1 || data[18] > 31)
                                data[18] = 1;
                            if (data[19] < 1 || data[19] > 12)
                                data[19] = 1;
                            UInt16 year = BitConverter.ToUInt16(data, 20);
                            if (year < 2000 || year > 2100) year = 2000;
                            // Example: day 31 in month 2 of 2023 exceeds 28 days and becomes 1.
                            if (data[18] > DateTime.DaysInMonth(year, data[19]))
                                data[18] = 1;

                            fmgr.fmgr_change_dt =
                                new DateTime(year, data[19],
                                data[18], data[15],
                                data[16], data[17]);
                            fmgr.fmgr_name = System.Text.Encoding.Default.GetString(data, 22, data.Length - 22);

                            // Replaces the entry in place: for index 3 the new value goes in at 3,
                            // pushing the old copy to 4, which is then removed.
                            this.list_array[(int)ext].Insert(local_item_index, fmgr);
                            this.list_array[(int)ext].RemoveAt(local_item_index + 1);

                            // Set after each item; a single SHOW_LIST follows when QueueIsEmpty
                            // runs.
                            task = FmTask.SHOW_LIST;
                        }
                        else drive_error = Interface.DriveError.ReadError;
                    }
                    break;
                case Interface.Object.file_download_ctrl:   //51
                    if (drive_error == Interface.DriveError.Ok)
                    {
                        // A 21-byte reply starts a download: 1-2 sector size, 3-4 file ID, 5
                        // attributes, 6-9 size, 10-13 CRC32, 14-18 hour, minute, second, day,
                        // month, 19-20 year, with out-of-range date parts replaced as in the
                        // item-props case.
                        if (data.Length == 21)
                        {
                            this.dlAttr.file_current_sector_number = 0;
                            this.dlAttr.file_sector_size = BitConverter.ToUInt16(data, 1);
                            this.dlAttr.fileID = BitConverter.ToUInt16(data, 3);
                            this.dlAttr.file_attributes = (FileAttributes)data[5];
                            this.dlAttr.file_size = BitConverter.ToUInt32(data, 6);
                            this.dlAttr.file_crc32 = BitConverter.ToUInt32(data, 10);
                            // Example: 1000 bytes in 256-byte sectors give 3 full sectors and a
                            // last one of 232. A zero sector size leaves both at their previous
                            // values.
                            if (this.dlAttr.file_sector_size > 0)
                            {
                                this.dlAttr.file_sector_num = this.dlAttr.file_size / this.dlAttr.file_sector_size;
                                this.dlAttr.last_sector_size = (UInt16)(this.dlAttr.file_size % this.dlAttr.file_sector_size);
                            }

                            if (data[14] > 23)
                                data[14] = 0;
                            if (data[15] > 59)
                                data[15] = 0;
                            if (data[16] > 59)
                                data[16] = 0;
                            if (data[17] < 1 || data[17] > 31)
                                data[17] = 1;
                            if (data[18] < 1 || data[18] > 12)
                                data[18] = 1;
                            UInt16 year = BitConverter.ToUInt16(data, 19);
                            if (year < 2000 || year > 2100) year = 2000;
                            if (data[17] > DateTime.DaysInMonth(year, data[18]))
                                data[17] = 1;

                            this.dlAttr.date_time = new DateTime(year, data[18],
                                data[17], data[14],
                                data[15], data[16]);

                            this.file_content.Clear();

                            task = FmTask.DOWNLOAD_FILE_BEGIN;
                        }
                        else if (data.Length == 3)
                        {
                            // A 3-byte reply starts an upload and carries only the sector size.
                            this.ulAttr.sector_size = BitConverter.ToUInt16(data, 1);
                            task = FmTask.UPLOAD_FILE_BEGIN;
                        }
                        else drive_error = Interface.DriveError.ReadError;
                    }
                    break;

                case Interface.Object.file_wr_rd_sector:    //52
                    if (drive_error == Interface.DriveError.Ok)
                    {
                        // Layout: 1-4 sector number, 5 onward sector data, at least one byte.
                        // Chunks are appended in arrival order; the sector number is only
                        // recorded.
                        if (data.Length > 5)
                        {
                            this.dlAttr.file_current_sector_number = BitConverter.ToUInt32(data, 1);

                            byte[] content = new byte[data.Length - 5];

                            Array.Copy(data, 5, content, 0, content.Length);

                            this.file_content.AddRange(new List<byte>(content));

                            // Checked only when the byte count equals file_size exactly.
                            if (this.file_content.Count == this.dlAttr.file_size)
                            {
                                Crc32 crc = new Crc32();
                                byte[] hash = crc.ComputeHash(this.file_content.ToArray(), 0, this.file_content.Count);
                                // Hash bytes are combined most significant first into the value
                                // compared with the CRC from the download-start reply.
                                UInt32 computed_crc32 = (UInt32)(hash[3] | (hash[2] << 8) | (hash[1] << 16) | (hash[0] << 24));

                                if (computed_crc32 == this.dlAttr.file_crc32)
                                {
                                    task = FmTask.SAVE_FILE_TO_DISK;
                                }
                                else drive_error = Interface.DriveError.ReadError;
                            }
                        }
                        else drive_error = Interface.DriveError.ReadError;
                    }
                    break;
                case Interface.Object.file_delete:    //53
                    if (drive_error == Interface.DriveError.Ok)
                    {
                        // A successful delete asks the owner to reload the listing.
                        task = FmTask.LIST_REFRESH;
                    }
                    break;

            }
            return drive_error;
        }

        /// <summary>
        /// Empties all ten lists without replacing them, so holders of list_array keep the same
        /// list objects.
        /// </summary>
        public void ListArrayClear()
        {
            for (int i = 0; i < this.list_array.Length; i++)
                this.list_array[i].Clear();
        }

        public void ShowFoldersFilesList()
        {
            if (this.ShowFolderFileList != null)
                this.ShowFolderFileList(this.list_array);
        }

        /// <summary>
        /// DRIVE is a struct, so the caller gets a copy.
        /// </summary>
        public FileManager.DRIVE GetDriveInfo()
        {
            return this.mdrive;
        }

        /// <summary>
        /// With IsReady false, the next Ok drive_info reply raises MDiskConnect again. RootPath and
        /// FullName are kept.
        /// </summary>
        public void MDriveDisconnect()
        {
            this.watcher.WatcherStop();
            this.mdrive.IsReady = false;
            this.mdrive.Type = Interface.DriveType.Unknown;
            this.mdrive.TotalSize = 0;
            this.mdrive.TotalFreeSpace = 0;
            this.mdrive.VolumeLabel = "";
        }

        /// <summary>
        /// Raises the one event matching the pending task, then clears the task and WatcherListing.
        /// Each reply overwrites the task, so only the last one recorded before this call is acted
        /// on. SaveFileContent receives file_content itself, which the next download start clears.
        /// </summary>
        public void QueueIsEmpty()
        {
            switch (this.task)
            {
                case FileManager.FmTask.GET_LIST_ITEMS:
                    if (this.FolderCellItemsUpdated != null)
                        this.FolderCellItemsUpdated(this.list_array);
                    break;
                case FileManager.FmTask.SHOW_LIST:
                    if (this.ShowFolderFileList != null)
                        this.ShowFolderFileList(this.list_array);
                    break;
                case FileManager.FmTask.DOWNLOAD_FILE_BEGIN:
                    if (this.DownloadFileBegin != null)
                        this.DownloadFileBegin(this.dlAttr);
                    break;
                case FileManager.FmTask.SAVE_FILE_TO_DISK:
                    if (this.SaveFileContent != null)
                        this.SaveFileContent(this.file_content, this.FileDownloadStart);
                    break;
                case FileManager.FmTask.UPLOAD_FILE_BEGIN:
                    if (this.UploadFileBegin != null)
                        this.UploadFileBegin(this.ulAttr);
                    break;
                case FileManager.FmTask.LIST_REFRESH:
                    if (this.ListRefresh != null)
                        this.ListRefresh(true);
                    break;
            }
            this.task = FileManager.FmTask.NO_TASK;
            this.WatcherListing = false;
        }

        /// <summary>
        /// Drops the pending task and WatcherListing without raising any event.
        /// </summary>
        public void ClearFMTask()
        {
            this.task = FileManager.FmTask.NO_TASK;
            this.WatcherListing = false;
        }
    }
}
