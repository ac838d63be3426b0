/*
 * The constructor prepares the main window, and the handlers below let fixed grid cells be edited
 * through pop-up menus. The constructor fills the COM port and access-level lists and reads the
 * developer switch from the arguments. It then loads settings and replaces blank or invalid fields
 * with defaults. After that it builds the DataTables behind the route, GSM, RS-485, Ethernet and
 * address grids, wires event handlers and lists ready drives for the file browser. A grid
 * CellClick handler fills and shows a menu beside one fixed row, and the menu's ItemClicked
 * handler writes the chosen text back into that same row's value cell.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Data;
using System.Text;
using System.Media;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace DalteLin
{
    public partial class frmMain : Form
    {
        #region Privates
        /// <summary>
        /// Used by the grid setup, the address-table loop and the logger; its interface_init runs
        /// only after SetDelegates in the constructor.
        /// </summary>
        private Interface device_interface = new Interface();
        /// <summary>
        /// Six string-labelled rows by six boolean interface columns, built in the same order in
        /// the constructor.
        /// </summary>
        private DataTable device_route_table = new DataTable();
        private DataTable gsm_table = new DataTable();
        private DataTable rf_table = new DataTable();
        private DataTable rs485_table = new DataTable();
        private DataTable ethernet_table = new DataTable();
        private DataTable address_table = new DataTable();
        private FileManager fm = new FileManager();
        private string sw_name = "";
        /// <summary>
        /// One-byte configuration, zeroed and passed to set_device_config before any grid is built.
        /// </summary>
        private byte[] init_cfg = new byte[1];
        private string connect_failed = "Не удалось подключиться к устройству";
        private double[] sw_versions_array = new double[6] { 5.79, 5.89, 6.00, 9.97, 9.98, 9.99 };
        private FWUPD fw_update = default(FWUPD);
        /// <summary>
        /// Position in gridGSM of the mode row. It counts rows after the constructor's filter that
        /// skips Id 0 and 18, so changing that filter or the object order moves the row.
        /// </summary>
        private int row_index_gsm_modes = 2;
        /// <summary>
        /// Menu texts that are also written verbatim into the cell. The menu hides entries 0 and 3,
        /// so only entries 1 and 2 can be picked from it.
        /// </summary>
        private string[] GSM_modes = new string[4] {
									  "GPRS выключен, CSD выключен",
									  "GPRS включен, CSD выключен",
									  "GPRS выключен, CSD включен(осн)",
									  "GPRS включен(осн), CSD включен(резервн.)"};
        /// <summary>
        /// Position of the client/server row in gridGSM, under the same Id 0 and 18 filter as
        /// row_index_gsm_modes.
        /// </summary>
        private int row_index_gsm_server = 16;
        private string[] GSM_server = new string[2] {
									  "GSM Клиент",
									  "GSM Сервер"};
        /// <summary>
        /// Position in gridRS485, counted after the constructor skips objects with Id 0 and 6.
        /// </summary>
        private int row_index_rs485_bitrate = 3;
        private string[] RS485_BitRates = new string[10] {
									  "300",
									  "600",
									  "1200",
									  "2400",
									  "4800",
									  "9600",
									  "19200",
									  "38400",
									  "57600",
									  "115200"};
        /// <summary>
        /// Position in gridEthernet, where only Id 0 is skipped.
        /// </summary>
        private int row_index_ethernet_dhcp = 7;
        private string[] Ethernet_DHCP = new string[2] {
									  "Выключен",
									  "Включён"};
        private string current_com_port_name = "";
        /// <summary>
        /// The first seven entries follow the numeric order of System.IO.DriveType (Unknown is 0,
        /// Ram is 6), so such a value can index this array.
        /// </summary>
        private string[] DriveType = new string[8] {
									  "Unknown",
									  "NoRootDirectory",
									  "Removable",
									  "Fixed",
									  "Network",
									  "CDRom",
									  "Ram",
									  "CDCard"};
        private string DalteLin_drive_name = "M:";
        private List<FileManager.DRIVE> drive_list = new List<FileManager.DRIVE>();
        private DataTable update_table = new DataTable();
        /// <summary>
        /// Five update-state labels.
        /// </summary>
        private string[] update_state_value = new string[5] {
									  "waiting",
									  "in progress...",
									  "successful",
									  "failed",
									  "missing"};
        private FileElementItem currentItem = default(FileElementItem);
        /// <summary>
        /// Parallel to FAttrib: the switch at index i stands for FAttrib[i], so both arrays must
        /// keep the same order and length.
        /// </summary>
        private string[] txtFileAttrib = new string[15] {
									  "-ro",
									  "-hd",
									  "-sy",
									  "-v",
									  "-dir",
									  "-ar",
									  "-dv",
									  "-no",
									  "-tp",
									  "-sp",
									  "-rp",
									  "-cp",
									  "-of",
									  "-ni",
									  "-en"};
        /// <summary>
        /// Entry 3, paired with "-v", is the value with no attribute bits set.
        /// </summary>
        private FileAttributes[] FAttrib = new FileAttributes[15] {
									  FileAttributes.ReadOnly,
									  FileAttributes.Hidden,
									  FileAttributes.System,
									  (FileAttributes)0,
									  FileAttributes.Directory,
									  FileAttributes.Archive,
									  FileAttributes.Device,
									  FileAttributes.Normal,
									  FileAttributes.Temporary,
									  FileAttributes.SparseFile,
									  FileAttributes.ReparsePoint,
									  FileAttributes.Compressed,
									  FileAttributes.Offline,
									  FileAttributes.NotContentIndexed,
									  FileAttributes.Encrypted};
        #endregion //Privates

        #region Init

        /// <summary>
        /// Order matters here. The lists are filled before LoadSettings so restored text can match
        /// an item, and defaults are applied only after loading, so they replace just the empty or
        /// invalid values.
        /// </summary>
        public frmMain (string[] args)
        {
            InitializeComponent();

            // Ports are read once; the port search below indexes port_arr with combo indices,
            // which match because the combo is filled from this same array.
            string[] port_arr = SerialPort.GetPortNames();
            cboCOMPort.Items.Clear();
            cboCOMPort.Items.AddRange(port_arr);
            cboAccessLevel.Items.Clear();
            cboAccessLevel.Items.Add("Пользователь");
            cboAccessLevel.Items.Add("Администратор");

            foreach (string arg in args)
            {
                // The prefix test ignores case, but the exact comparison below does not.
                // "/developer" enables the developer level, while "/Developer" or "/developerX"
                // sets it to false. Either way the first matching argument ends the loop.
                if (arg.StartsWith("/developer", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (arg.Substring(1) == "developer")
                    {
                        developer_level = true;
                        cboAccessLevel.Items.Add("Разработчик");
                        break;
                    }
                    else
                    {
                        developer_level = false;
                        break;
                    }
                }
            }

            // Runs once the item lists exist, so saved selections can be matched against them.
            LoadSettings();

            if (cboCOMPort.Items.Count > 0)
            {
                bool found_port = false;

                // Looks for the restored port name among the current ports; if it is gone, the
                // first available port is shown instead.
                for (int port = 0; port < cboCOMPort.Items.Count; port++)
                {
                    if (cboCOMPort.Text == port_arr[port])
                    {
                        cboCOMPort.SelectedIndex = port;
                        found_port = true;
                        break;
                    }
                }

                if (!found_port)
                    cboCOMPort.Text = port_arr[0];
            }
            else
            {
                cboCOMPort.Text = "";
            }

            // A restored developer level without the developer argument leaves only two items, so
            // the selection falls back to the first level.
            if (cboAccessLevel.Text == "Разработчик" && cboAccessLevel.Items.Count < 3)
            {
                cboAccessLevel.SelectedIndex = 0;
            }

            frmAbout frmA = new frmAbout();
            // Window title and log header combine the assembly title and version; the about form
            // is only used to read them and is disposed below.
            sw_name = frmA.AssemblyTitle + frmA.GetVersion();
            m_application = AppCFG.DalteLin;
            init_cfg[0] = 0;
            this.chkOpticPort.Visible = false;
            this.lblOpticPort.Visible = false;
            this.chkOpticPort.Checked = false;
            this.toolStripGetSerial.Enabled = false;
            frmA.Dispose();

            this.Text = sw_name;

            if (cboConnectionType.Text.Length == 0)
                cboConnectionType.SelectedIndex = 0;

            if (txtConnectionTimeout.Text.Length == 0)
                txtConnectionTimeout.Text = "1";

            if (cboCOMPort.Text.Length == 0 && cboCOMPort.Items.Count > 0)
                cboCOMPort.SelectedIndex = 0;

            if (txtPingPeriod.Text.Length == 0)
                txtPingPeriod.Text = "1";

            // Default serial number text, used when nothing was restored.
            if (cboDeviceSerialNumber.Text.Length == 0)
                cboDeviceSerialNumber.Text = "000004294967295";

            if (cboAccessLevel.Text.Length == 0 && cboAccessLevel.Items.Count > 0)
                cboAccessLevel.SelectedIndex = 0;

            try
            {
                // The default password text is six dot-separated 255 values. If conversion throws
                // or gives fewer than six characters under Encoding.Default, the catch restores
                // this default.
                if (txtPassword.Text.Length == 0)
                    txtPassword.Text = "255.255.255.255.255.255";

                string password_text = System.Text.Encoding.Default.GetString(GetBytesFromString(txtPassword.Text));
                if (password_text.Length < 6)
                    throw new ApplicationException();
            }
            catch (Exception)
            {
                txtPassword.Text = "255.255.255.255.255.255";
            }

            cboPLCModulation.SelectedIndex = 0;

            set_device_config(init_cfg);

            #region GRID FOR ROUTER_TABLE

            // Column 0 holds the row label and each following column is a target interface in the
            // same order as the rows. Row 3 is labelled "RS-485" while its column is "RS485".
            device_route_table.Columns.Add("Interfaces", typeof(string));
            device_route_table.Columns.Add("PLC", typeof(bool));
            device_route_table.Columns.Add("GSM", typeof(bool));
            device_route_table.Columns.Add("RF", typeof(bool));
            device_route_table.Columns.Add("RS485", typeof(bool));
            device_route_table.Columns.Add("Ethernet", typeof(bool));
            device_route_table.Columns.Add("USB", typeof(bool));
            device_route_table.Rows.Clear();
            device_route_table.Rows.Add("PLC", false, false, false, false, false, false);
            device_route_table.Rows.Add("GSM", false, false, false, false, false, false);
            device_route_table.Rows.Add("RF", false, false, false, false, false, false);
            device_route_table.Rows.Add("RS-485", false, false, false, false, false, false);
            device_route_table.Rows.Add("Ethernet", false, false, false, false, false, false);
            device_route_table.Rows.Add("USB", false, false, false, false, false, false);
            gridRouteTable.DataSource = device_route_table;

            #endregion

            #region GRID FOR GSM

            gsm_table.Columns.Add("GSMParameter", typeof(string));
            gsm_table.Columns.Add("GSMValue", typeof(string));

            // Value is set to null before AsString is read, so each row shows the object's text
            // for a null value.
            foreach (IfaceObj p in device_interface.get_objects(Interface.ANIL_IFACE_TYPE.GSM))
            {
                if (p.Id != 0 && p.Id != 18)
                {
                    p.Value = null;
                    gsm_table.Rows.Add(p.Name, p.AsString);
                }
            }

            gridGSM.DataSource = gsm_table;
            GSMModes = new ContextMenuStrip();
            GSMServer = new ContextMenuStrip();
            GSMModes.ItemClicked += new ToolStripItemClickedEventHandler(GSMModes_ItemClicked);
            GSMServer.ItemClicked += new ToolStripItemClickedEventHandler(GSMServer_ItemClicked);
            gridGSM.GotFocus += new EventHandler(gridGSM_GotFocus);
            btnProfile1.Click += new EventHandler(btnProfile1_Click);
            btnProfile2.Click += new EventHandler(btnProfile2_Click);
            btnProfile3.Click += new EventHandler(btnProfile3_Click);

            #endregion

            #region GRID FOR RS485

            rs485_table.Columns.Add("RS485Parameter", typeof(string));
            rs485_table.Columns.Add("RS485Value", typeof(string));

            foreach (IfaceObj p in device_interface.get_objects(Interface.ANIL_IFACE_TYPE.RS485))
            {
                if (p.Id != 0 && p.Id != 6)
                {
                    p.Value = null;
                    rs485_table.Rows.Add(p.Name, p.AsString);
                }
            }

            gridRS485.DataSource = rs485_table;
            RS485BitRates = new ContextMenuStrip();
            RS485BitRates.ItemClicked += new ToolStripItemClickedEventHandler(RS485BitRates_ItemClicked);

            #endregion

            #region GRID FOR ETHERNET

            ethernet_table.Columns.Add("EthernetParameter", typeof(string));
            ethernet_table.Columns.Add("EthernetValue", typeof(string));

            foreach (IfaceObj p in device_interface.get_objects(Interface.ANIL_IFACE_TYPE.ETHERNET))
            {
                if (p.Id != 0)
                {
                    p.Value = null;
                    ethernet_table.Rows.Add(p.Name, p.AsString);
                }
            }

            gridEthernet.DataSource = ethernet_table;
            EthernetDHCP = new ContextMenuStrip();
            EthernetDHCP.ItemClicked += new ToolStripItemClickedEventHandler(EthernetDHCP_ItemClicked);
            gridEthernet.GotFocus += new EventHandler(gridEthernet_GotFocus);

            #endregion

            #region GRID FOR ADDRESS TABLE

            // 255 entries of 4 bytes each; row r occupies bytes (r-1)*4 to (r-1)*4+3.
            byte[] addr = new byte[1020];
            address_table.Columns.Add("AddressIndex", typeof(string));
            address_table.Columns.Add("AddressValue", typeof(string));
            // Index rows 1 to 255 are added with only the index column set, so every AddressValue
            // starts null.
            for (int row = 1; row <= 255; row++)
            {
                address_table.Rows.Add(row.ToString());
            }

            gridAddressTable.DataSource = address_table;

            byte[] bytes;
            for (int row = 1; row <= 255; row++)
            {
                // A fresh zeroed array for each row. For example, row 3 is copied to bytes 8 to 11
                // of addr and also passed to the address-table set call with GET_SINGLE_TABLE.
                bytes = new byte[4];
                Array.Copy(bytes, 0, addr, (row - 1) * 4, 4);
                device_interface.GetATBLClass().set((byte)ADR_Table_Iface.GET_SINGLE_TABLE, bytes);
            }

            #endregion

            #region EVENT HANDLERS

            RF_interface_init();
            group_update_init();
            // Called with NO_SESSION, the selected access-level index and 0, after the RF and
            // group-update setup and before the delegates and interface are initialised.
            form_control_handled(Interface.SessionType.NO_SESSION, cboAccessLevel.SelectedIndex, 0);
            SetDelegates();
            device_interface.interface_init();
            download_init();

            // The log starts with the window title followed by a spacer.
            device_interface.interface_logger.add_string_to_rtf(sw_name);
            device_interface.interface_logger.add_spacing_to_rtf();

            // Both firmware update buttons start disabled.
            btnFWUpdate.Enabled = false;
            btnFWUpdateGroup.Enabled = false;

            #endregion

            folderCol = new StringCollection();
            CreateHeadersAndFillListView();

            cboBlockDataSize.SelectedIndex = 0;

            DriveInfo[] drives = DriveInfo.GetDrives();
            cboFolderPath.Items.Clear();

            for (int drv = 0; drv < drives.Length; drv++)
            {
                // The size and label properties of DriveInfo throw on a drive that is not ready,
                // so only ready drives are read.
                if (drives[drv].IsReady)
                {

                    FileManager.DRIVE tmp_drv = new FileManager.DRIVE();
                    tmp_drv.RootPath = drives[drv].Name;
                    tmp_drv.TotalSize = drives[drv].TotalSize;
                    tmp_drv.TotalFreeSpace = drives[drv].TotalFreeSpace;
                    // Converts by numeric value from System.IO.DriveType to Interface.DriveType.
                    tmp_drv.Type = (Interface.DriveType)drives[drv].DriveType;
                    tmp_drv.VolumeLabel = drives[drv].VolumeLabel;
                    tmp_drv.FullName = drives[drv].Name;
                    drive_list.Add(tmp_drv);
                    cboFolderPath.Items.Add(tmp_drv.RootPath);
                }
            }

            // if we didn't found a drive to show so we shouldn't paint our ListView else it will crash
            if (cboFolderPath.Items.Count > 0)
            {
                // The SelectedIndexChanged handler is attached only afterwards, so this first
                // selection paints the view directly and does not fire the handler.
                cboFolderPath.SelectedIndex = 0;
                PaintListView(cboFolderPath.Text);
            }

            cboFolderPath.SelectedIndexChanged += new EventHandler(cboFolderPath_SelectedIndexChanged);
            cboFolderPath.KeyDown += new KeyEventHandler(cboFolderPath_KeyDown);
            ListViewFilesFolders.ItemActivate += new EventHandler(lwFilesAndFolders_ItemActivate);
            ListViewFilesFolders.KeyDown += new KeyEventHandler(ListViewFilesFolders_KeyDown);
            ListViewFilesFolders.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(ListViewFilesFolders_ItemSelectionChanged);
            Activated += new EventHandler(frmMain_Activated);

            cboFolderPath.ContextMenu = new ContextMenu();

        }
        /// <summary>
        /// Closes the menu, then finds the clicked text in GSM_modes and writes it into the fixed
        /// mode row. Text that matches no entry changes nothing.
        /// </summary>
        private void GSMModes_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            GSMModes.Close();
            for (int i = 0; i < GSM_modes.Length; i++)
            {
                if (e.ClickedItem.Text.Equals(GSM_modes[i]))
                {
                    gridGSM.Rows[row_index_gsm_modes].Cells["GSMValue"].Value = GSM_modes[i];
                    gridGSM.CurrentCell.Selected = false;
                }
            }
        }
        /// <summary>
        /// The same pattern for client/server: an exact text match writes into row
        /// row_index_gsm_server and clears the current cell's selection.
        /// </summary>
        private void GSMServer_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            GSMServer.Close();
            for (int i = 0; i < GSM_server.Length; i++)
            {
                if (e.ClickedItem.Text.Equals(GSM_server[i]))
                {
                    gridGSM.Rows[row_index_gsm_server].Cells["GSMValue"].Value = GSM_server[i];
                    gridGSM.CurrentCell.Selected = false;
                }
            }
        }
        /// <summary>
        /// Writes the chosen bit rate string into the value cell of row row_index_rs485_bitrate;
        /// the stored value is text, not a number.
        /// </summary>
        private void RS485BitRates_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            RS485BitRates.Close();
            for (int i = 0; i < RS485_BitRates.Length; i++)
            {
                if (e.ClickedItem.Text.Equals(RS485_BitRates[i]))
                {
                    gridRS485.Rows[row_index_rs485_bitrate].Cells["RS485Value"].Value = RS485_BitRates[i];
                    gridRS485.CurrentCell.Selected = false;
                }
            }
        }
        /// <summary>
        /// Writes the chosen DHCP state text into the Ethernet grid's value cell at
        /// row_index_ethernet_dhcp.
        /// </summary>
        private void EthernetDHCP_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            EthernetDHCP.Close();
            for (int i = 0; i < Ethernet_DHCP.Length; i++)
            {
                if (e.ClickedItem.Text.Equals(Ethernet_DHCP[i]))
                {
                    gridEthernet.Rows[row_index_ethernet_dhcp].Cells["EthernetValue"].Value = Ethernet_DHCP[i];
                    gridEthernet.CurrentCell.Selected = false;
                }
            }
        }
        /// <summary>
        /// Reacts only to the value column (index 1) of the mode or server row. The menu position
        /// uses CurrentCell, not e, so it assumes the clicked cell is already current.
        /// </summary>
        private void gridGSM_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1 && e.RowIndex == row_index_gsm_modes)
            {
                //GPRS-DIAL OR CSD CURRENT MODE
                GSMModes.Items.Clear();
                for (int i = 0; i < GSM_modes.Length; i++)
                {
                    GSMModes.Items.Add(GSM_modes[i]);
                }
                // The menu x is the grid width minus menu_strip_shift. Its y is the cell top minus
                // half the row height plus the grid's own Y; for example, top 40, height 22 and
                // grid Y 10 give 40 - 11 + 10 = 39.
                Point loc = gridGSM.GetCellDisplayRectangle(gridGSM.CurrentCell.ColumnIndex, gridGSM.CurrentCell.RowIndex, true).Location;
                Point gridloc = gridGSM.Location;
                GSMModes.Show(gridGSM, new Point(gridGSM.Width - menu_strip_shift, loc.Y - gridGSM.CurrentRow.Height / 2 + gridloc.Y));
                // Applied after Show, once the items exist; it leaves only GSM_modes entries 1 and
                // 2 selectable.
                GSMModes.Items[0].Visible = false;
                GSMModes.Items[3].Visible = false;
            }

            if (e.ColumnIndex == 1 && e.RowIndex == row_index_gsm_server)
            {
                //GSM CLIENT OR SERVER CURRENT MODE
                GSMServer.Items.Clear();
                for (int i = 0; i < GSM_server.Length; i++)
                {
                    GSMServer.Items.Add(GSM_server[i]);
                }
                Point loc = gridGSM.GetCellDisplayRectangle(gridGSM.CurrentCell.ColumnIndex, gridGSM.CurrentCell.RowIndex, true).Location;
                Point gridloc = gridGSM.Location;                
                GSMServer.Show(gridGSM, new Point(gridGSM.Width - menu_strip_shift, loc.Y - gridGSM.CurrentRow.Height / 2 + gridloc.Y));
            }

            // On every click, whichever cell was hit, the value cell of row 14 is made read-only;
            // the grid needs at least 15 rows.
            gridGSM.Rows[14].Cells[1].ReadOnly = true;
        }
        /// <summary>
        /// Opens the bit rate menu only for the value column of the bit rate row, positioned the
        /// same way as the GSM menus.
        /// </summary>
        private void gridRS485_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1 && e.RowIndex == row_index_rs485_bitrate)
            {
                //RS485 BITRATES CURRENT MODE
                RS485BitRates.Items.Clear();
                for (int i = 0; i < RS485_BitRates.Length; i++)
                {
                    RS485BitRates.Items.Add(RS485_BitRates[i]);
                }
                Point loc = gridRS485.GetCellDisplayRectangle(gridRS485.CurrentCell.ColumnIndex, gridRS485.CurrentCell.RowIndex, true).Location;
                Point gridloc = gridRS485.Location;
                RS485BitRates.Show(gridRS485, new Point(gridRS485.Width - menu_strip_shift, loc.Y - gridRS485.CurrentRow.Height / 2 + gridloc.Y));
            }
        }
        /// <summary>
        /// Opens the DHCP menu only for the value column of the DHCP row; all entries stay visible.
        /// </summary>
        private void gridEthernet_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1 && e.RowIndex == row_index_ethernet_dhcp)
            {
                //ETHERNET DHCP CURRENT MODE
                EthernetDHCP.Items.Clear();
                for (int i = 0; i < Ethernet_DHCP.Length; i++)
                {
                    EthernetDHCP.Items.Add(Ethernet_DHCP[i]);
                }
                Point loc = gridEthernet.GetCellDisplayRectangle(gridEthernet.CurrentCell.ColumnIndex, gridEthernet.CurrentCell.RowIndex, true).Location;
                Point gridloc = gridEthernet.Location;
                EthernetDHCP.Show(gridEthernet, new Point(gridEthernet.Width - menu_strip_shift, loc.Y - gridEthernet.CurrentRow.Height / 2 + gridloc.Y));
            }
        }
        #endregion //Init
    }
}
