/*
 * Builds the main window's connection panel, eleven device tabs and toolbar, and wires their event
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

namespace DalteLin
{
    public partial class frmMain : Form
    {
		  /// <summary>
		  /// Layout is suspended before setup and resumed at the end, so controls are arranged only
		  /// once.
		  /// </summary>
		  private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
            port = new System.IO.Ports.SerialPort(this.components);
            this.grpSession = new System.Windows.Forms.GroupBox();
            this.lblOpticPort = new System.Windows.Forms.Label();
            this.chkOpticPort = new System.Windows.Forms.CheckBox();
            this.cboDeviceSerialNumber = new System.Windows.Forms.ComboBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.MaskedTextBox();
            this.lblAccessLevel = new System.Windows.Forms.Label();
            this.cboAccessLevel = new System.Windows.Forms.ComboBox();
            this.lblDeviceSerialNumber = new System.Windows.Forms.Label();
            this.lblCOMPort = new System.Windows.Forms.Label();
            this.cboCOMPort = new System.Windows.Forms.ComboBox();
            this.lblConnectionTimeout = new System.Windows.Forms.Label();
            this.txtConnectionTimeout = new System.Windows.Forms.TextBox();
            this.lblConnectionType = new System.Windows.Forms.Label();
            this.cboConnectionType = new System.Windows.Forms.ComboBox();
            this.cboServerPort = new System.Windows.Forms.ComboBox();
            this.cboServerIP = new System.Windows.Forms.ComboBox();
            this.lblServerPort = new System.Windows.Forms.Label();
            this.lblServerIP = new System.Windows.Forms.Label();
            this.lblServerTimeout = new System.Windows.Forms.Label();
            this.txtPingPeriod = new System.Windows.Forms.TextBox();
            this.tmr_tcp_monitoring = new System.Windows.Forms.Timer(this.components);
            this.timer_ping_send = new System.Windows.Forms.Timer(this.components);
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabData = new System.Windows.Forms.TabPage();
            this.grpSetPassword = new System.Windows.Forms.GroupBox();
            this.btnPasswordSet = new System.Windows.Forms.Button();
            this.lblAccLevelForPaswSet = new System.Windows.Forms.Label();
            this.cboAccLevelForPaswSet = new System.Windows.Forms.ComboBox();
            this.lblPasswordToSet = new System.Windows.Forms.Label();
            this.txtPasswordToSet = new System.Windows.Forms.MaskedTextBox();
            this.pictureBox12 = new System.Windows.Forms.PictureBox();
            this.pictureBox11 = new System.Windows.Forms.PictureBox();
            this.pictureBox10 = new System.Windows.Forms.PictureBox();
            this.pictureBox9 = new System.Windows.Forms.PictureBox();
            this.pictureBox8 = new System.Windows.Forms.PictureBox();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnDeviceModelSet = new System.Windows.Forms.Button();
            this.btnDeviceSerialSet = new System.Windows.Forms.Button();
            this.btnPCBSerialSet = new System.Windows.Forms.Button();
            this.lblCRC32 = new System.Windows.Forms.Label();
            this.txtCRC32 = new System.Windows.Forms.TextBox();
            this.lblMetrologyVersion = new System.Windows.Forms.Label();
            this.txtMetrologyVersion = new System.Windows.Forms.TextBox();
            this.chkEthernetModuleEnable = new System.Windows.Forms.CheckBox();
            this.chkRS485ModuleEnable = new System.Windows.Forms.CheckBox();
            this.chkRFModuleEnable = new System.Windows.Forms.CheckBox();
            this.chkGSMModuleEnable = new System.Windows.Forms.CheckBox();
            this.chkPLCModuleEnable = new System.Windows.Forms.CheckBox();
            this.btnDATAWrite = new System.Windows.Forms.Button();
            this.btnDATARead = new System.Windows.Forms.Button();
            this.lblRouteTable = new System.Windows.Forms.Label();
            this.lblDeviceModel = new System.Windows.Forms.Label();
            this.txtDeviceModel = new System.Windows.Forms.TextBox();
            this.lblDeviceSerial = new System.Windows.Forms.Label();
            this.txtDeviceSerial = new System.Windows.Forms.TextBox();
            this.lblPCBSerial = new System.Windows.Forms.Label();
            this.txtPCBSerial = new System.Windows.Forms.TextBox();
            this.lblDeviceVersion = new System.Windows.Forms.Label();
            this.txtDeviceVersion = new System.Windows.Forms.TextBox();
            this.gridRouteTable = new System.Windows.Forms.DataGridView();
            this.Interfaces = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PLC = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.GSM = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.RF = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.RS485 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Ethernet = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.USB = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tabFiles = new System.Windows.Forms.TabPage();
            this.lblBusyDiskSpace = new System.Windows.Forms.Label();
            this.progressBarDiskSpace = new System.Windows.Forms.ProgressBar();
            this.lblFreeDiskSpace = new System.Windows.Forms.Label();
            this.lblTotalDiskSpace = new System.Windows.Forms.Label();
            this.lblBlockDataSizeDim = new System.Windows.Forms.Label();
            this.lblBlockDataSize = new System.Windows.Forms.Label();
            this.cboBlockDataSize = new System.Windows.Forms.ComboBox();
            this.cboFolderPath = new System.Windows.Forms.ComboBox();
            this.toolStripFiles = new System.Windows.Forms.ToolStrip();
            this.toolStripBtnSDConnect = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnDisconnect = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparatorConnect = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparatorConnect1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnCreateFolder = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnDeleteFolder = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnChangeAttrFolder = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnRefreshList = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparatorFolder = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparatorFolder1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnWriteFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnReadFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnDeleteFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnChangeAttrFile = new System.Windows.Forms.ToolStripButton();
            this.btnFolderUp = new System.Windows.Forms.Button();
            this.ListViewFilesFolders = new System.Windows.Forms.ListView();
            this.FoldersFilesImageList = new System.Windows.Forms.ImageList(this.components);
            this.tabRTC = new System.Windows.Forms.TabPage();
            this.lblCalibarateCoefficient = new System.Windows.Forms.Label();
            this.txtCalibarateCoefficient = new System.Windows.Forms.TextBox();
            this.chkSeasonTimeEnable = new System.Windows.Forms.CheckBox();
            this.btnWriteDateTime = new System.Windows.Forms.Button();
            this.btnReadDateTime = new System.Windows.Forms.Button();
            this.lblTimeDifference = new System.Windows.Forms.Label();
            this.lblDeviceTime = new System.Windows.Forms.Label();
            this.lblHostTime = new System.Windows.Forms.Label();
            this.txtTimeDifference = new System.Windows.Forms.TextBox();
            this.txtDeviceTime = new System.Windows.Forms.TextBox();
            this.cboHostTime = new System.Windows.Forms.DateTimePicker();
            this.tabDownload = new System.Windows.Forms.TabPage();
            this.chkSelectAllDevices = new System.Windows.Forms.CheckBox();
            this.pctWaiting = new System.Windows.Forms.PictureBox();
            this.btnOpenListUpdate = new System.Windows.Forms.Button();
            this.btnFWUpdateGroup = new System.Windows.Forms.Button();
            this.lblGroupUpdate = new System.Windows.Forms.Label();
            this.gridGroupUpdate = new System.Windows.Forms.DataGridView();
            this.colNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIPAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSerial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRun = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.grpInfoFileInformation = new System.Windows.Forms.GroupBox();
            this.lblCRC32InfoFileValue = new System.Windows.Forms.Label();
            this.lblSizeInfoFileValue = new System.Windows.Forms.Label();
            this.lblDateCreateInfoFileValue = new System.Windows.Forms.Label();
            this.lblCRC32InfoFile = new System.Windows.Forms.Label();
            this.lblInfoFileSize = new System.Windows.Forms.Label();
            this.lblDateTimeInfoFile = new System.Windows.Forms.Label();
            this.lblDataBlockSize = new System.Windows.Forms.Label();
            this.udnDataBlockSize = new System.Windows.Forms.DomainUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.btnFWUpdate = new System.Windows.Forms.Button();
            this.grpBinaryFileInformation = new System.Windows.Forms.GroupBox();
            this.lblCRC32BinaryFileValue = new System.Windows.Forms.Label();
            this.lblSizeBinaryFileValue = new System.Windows.Forms.Label();
            this.lblDateCreateBinaryFileValue = new System.Windows.Forms.Label();
            this.lblCRC32File = new System.Windows.Forms.Label();
            this.lblFileSize = new System.Windows.Forms.Label();
            this.lblDateTimeFile = new System.Windows.Forms.Label();
            this.btnOpenBinaryFile = new System.Windows.Forms.Button();
            this.lblBinaryInfoFile = new System.Windows.Forms.Label();
            this.lblBinaryFile = new System.Windows.Forms.Label();
            this.txtBinaryInfoFile = new System.Windows.Forms.TextBox();
            this.txtBinaryFile = new System.Windows.Forms.TextBox();
            this.tabMonitoring = new System.Windows.Forms.TabPage();
            this.btnSend = new System.Windows.Forms.Button();
            this.txtCommand = new System.Windows.Forms.TextBox();
            this.rtfLog = new System.Windows.Forms.RichTextBox();
            this.tabPLC = new System.Windows.Forms.TabPage();
            this.lblHighFreq = new System.Windows.Forms.Label();
            this.lblLowFreq = new System.Windows.Forms.Label();
            this.lblHighFreqHz = new System.Windows.Forms.Label();
            this.lblLowFreqHz = new System.Windows.Forms.Label();
            this.numUpDownHighFreq = new System.Windows.Forms.NumericUpDown();
            this.lblWorkFreqPLC = new System.Windows.Forms.Label();
            this.numUpDownLowFreq = new System.Windows.Forms.NumericUpDown();
            this.btnPLCWrite = new System.Windows.Forms.Button();
            this.btnPLCRead = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.trackBarOutputPower = new System.Windows.Forms.TrackBar();
            this.lblPLCOutPower = new System.Windows.Forms.Label();
            this.lblPLCModulation = new System.Windows.Forms.Label();
            this.cboPLCModulation = new System.Windows.Forms.ComboBox();
            this.chkPLCTableEnable = new System.Windows.Forms.CheckBox();
            this.chkPLCRetranslateEnable = new System.Windows.Forms.CheckBox();
            this.lblPLCSerial = new System.Windows.Forms.Label();
            this.txtPLCSerial = new System.Windows.Forms.TextBox();
            this.lblPLCVersion = new System.Windows.Forms.Label();
            this.txtPLCVersion = new System.Windows.Forms.TextBox();
            this.tabGSM = new System.Windows.Forms.TabPage();
            this.btnProfile1 = new System.Windows.Forms.Button();
            this.btnProfile2 = new System.Windows.Forms.Button();
            this.btnProfile3 = new System.Windows.Forms.Button();
            this.btnGSMWrite = new System.Windows.Forms.Button();
            this.btnGSMRead = new System.Windows.Forms.Button();
            this.gridGSM = new System.Windows.Forms.DataGridView();
            this.GSMParameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GSMValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabRF = new System.Windows.Forms.TabPage();
            this.udnBandwidth = new System.Windows.Forms.DomainUpDown();
            this.lblBandwidthkHz = new System.Windows.Forms.Label();
            this.lblNumHeaderBytes = new System.Windows.Forms.Label();
            this.cboNumHeaderBytes = new System.Windows.Forms.ComboBox();
            this.lblNumSyncBytes = new System.Windows.Forms.Label();
            this.cboNumSyncBytes = new System.Windows.Forms.ComboBox();
            this.lblBandwidth = new System.Windows.Forms.Label();
            this.lblMessageHeader = new System.Windows.Forms.Label();
            this.txtMessageHeader = new System.Windows.Forms.TextBox();
            this.lblSynchroBytes = new System.Windows.Forms.Label();
            this.txtSynchroBytes = new System.Windows.Forms.TextBox();
            this.lblFDKhZ = new System.Windows.Forms.Label();
            this.udnFrequencyDeviation = new System.Windows.Forms.DomainUpDown();
            this.lblFrequencyDeviation = new System.Windows.Forms.Label();
            this.lblFNMhz = new System.Windows.Forms.Label();
            this.lblNominalFrequency = new System.Windows.Forms.Label();
            this.txtNominalFrequency = new System.Windows.Forms.TextBox();
            this.rbtn866MHz = new System.Windows.Forms.RadioButton();
            this.rbtn433MHz = new System.Windows.Forms.RadioButton();
            this.lblFrequencyBand = new System.Windows.Forms.Label();
            this.lblFCMHz = new System.Windows.Forms.Label();
            this.lblFrequencyChannel = new System.Windows.Forms.Label();
            this.cboFrequencyChannel = new System.Windows.Forms.ComboBox();
            this.lbl1dBm = new System.Windows.Forms.Label();
            this.lbl2dBm = new System.Windows.Forms.Label();
            this.lbl5dBm = new System.Windows.Forms.Label();
            this.lbl8dBm = new System.Windows.Forms.Label();
            this.lbl11dBm = new System.Windows.Forms.Label();
            this.lbl14dBm = new System.Windows.Forms.Label();
            this.lbl17dBm = new System.Windows.Forms.Label();
            this.lbl20dBm = new System.Windows.Forms.Label();
            this.lblRFOutputPower = new System.Windows.Forms.Label();
            this.trackBarRFOutputPower = new System.Windows.Forms.TrackBar();
            this.lblRFSerial = new System.Windows.Forms.Label();
            this.txtRFSerial = new System.Windows.Forms.TextBox();
            this.lblRFVersion = new System.Windows.Forms.Label();
            this.txtRFVersion = new System.Windows.Forms.TextBox();
            this.chkRFTableEnable = new System.Windows.Forms.CheckBox();
            this.btnRFWrite = new System.Windows.Forms.Button();
            this.btnRFRead = new System.Windows.Forms.Button();
            this.tabRS485 = new System.Windows.Forms.TabPage();
            this.chkRS485TableEnable = new System.Windows.Forms.CheckBox();
            this.gridRS485 = new System.Windows.Forms.DataGridView();
            this.RS485Parameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RS485Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnRS485Write = new System.Windows.Forms.Button();
            this.btnRS485Read = new System.Windows.Forms.Button();
            this.tabEthernet = new System.Windows.Forms.TabPage();
            this.gridEthernet = new System.Windows.Forms.DataGridView();
            this.EthernetParameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EthernetValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnEthernetWrite = new System.Windows.Forms.Button();
            this.btnEthernetRead = new System.Windows.Forms.Button();
            this.tabAddresses = new System.Windows.Forms.TabPage();
            this.btnATBLClearTable = new System.Windows.Forms.Button();
            this.btnATBLWriteTable = new System.Windows.Forms.Button();
            this.btnATBLReadTable = new System.Windows.Forms.Button();
            this.btnATBLExport = new System.Windows.Forms.Button();
            this.btnATBLImport = new System.Windows.Forms.Button();
            this.gridAddressTable = new System.Windows.Forms.DataGridView();
            this.AddressIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AddressValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblAddressTable = new System.Windows.Forms.Label();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolStripConnect = new System.Windows.Forms.ToolStripButton();
            this.toolStripDisconnect = new System.Windows.Forms.ToolStripButton();
            this.toolStripSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSaveToFlash = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripReset = new System.Windows.Forms.ToolStripButton();
            this.toolStripEraseFlash = new System.Windows.Forms.ToolStripButton();
            this.toolStripRestart = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSetSerial = new System.Windows.Forms.ToolStripButton();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripGetSerial = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripAbout = new System.Windows.Forms.ToolStripButton();
            this.timerCOMRefresh = new System.Windows.Forms.Timer(this.components);
            this.HostTimer = new System.Windows.Forms.Timer(this.components);
            this.OpenExcelFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SaveExcelFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.OpenFWUpdateFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.dlgOpenUpdateList = new System.Windows.Forms.OpenFileDialog();
            this.tmrGroupUpdate = new System.Windows.Forms.Timer(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.FSSDCardWatcher = new System.IO.FileSystemWatcher();
            this.openFileToWriteDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileFromDeviceDialog = new System.Windows.Forms.SaveFileDialog();
            this.grpSession.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabData.SuspendLayout();
            this.grpSetPassword.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridRouteTable)).BeginInit();
            this.tabFiles.SuspendLayout();
            this.toolStripFiles.SuspendLayout();
            this.tabRTC.SuspendLayout();
            this.tabDownload.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctWaiting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridGroupUpdate)).BeginInit();
            this.grpInfoFileInformation.SuspendLayout();
            this.grpBinaryFileInformation.SuspendLayout();
            this.tabMonitoring.SuspendLayout();
            this.tabPLC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownHighFreq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownLowFreq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarOutputPower)).BeginInit();
            this.tabGSM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridGSM)).BeginInit();
            this.tabRF.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarRFOutputPower)).BeginInit();
            this.tabRS485.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRS485)).BeginInit();
            this.tabEthernet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEthernet)).BeginInit();
            this.tabAddresses.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAddressTable)).BeginInit();
            this.toolStripMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FSSDCardWatcher)).BeginInit();
            this.SuspendLayout();
            // 
            // grpSession
            // 
            this.grpSession.Controls.Add(this.lblOpticPort);
            this.grpSession.Controls.Add(this.chkOpticPort);
            this.grpSession.Controls.Add(this.cboDeviceSerialNumber);
            this.grpSession.Controls.Add(this.lblPassword);
            this.grpSession.Controls.Add(this.txtPassword);
            this.grpSession.Controls.Add(this.lblAccessLevel);
            this.grpSession.Controls.Add(this.cboAccessLevel);
            this.grpSession.Controls.Add(this.lblDeviceSerialNumber);
            this.grpSession.Controls.Add(this.lblCOMPort);
            this.grpSession.Controls.Add(this.cboCOMPort);
            this.grpSession.Controls.Add(this.lblConnectionTimeout);
            this.grpSession.Controls.Add(this.txtConnectionTimeout);
            this.grpSession.Controls.Add(this.lblConnectionType);
            this.grpSession.Controls.Add(this.cboConnectionType);
            this.grpSession.Controls.Add(this.cboServerPort);
            this.grpSession.Controls.Add(this.cboServerIP);
            this.grpSession.Controls.Add(this.lblServerPort);
            this.grpSession.Controls.Add(this.lblServerIP);
            this.grpSession.Controls.Add(this.lblServerTimeout);
            this.grpSession.Controls.Add(this.txtPingPeriod);
            this.grpSession.Location = new System.Drawing.Point(13, 28);
            this.grpSession.Name = "grpSession";
            this.grpSession.Size = new System.Drawing.Size(655, 104);
            this.grpSession.TabIndex = 62;
            this.grpSession.TabStop = false;
            this.grpSession.Text = "Параметры подключения";
            // 
            // lblOpticPort
            // 
            this.lblOpticPort.AutoSize = true;
            this.lblOpticPort.Location = new System.Drawing.Point(209, 72);
            this.lblOpticPort.Name = "lblOpticPort";
            this.lblOpticPort.Size = new System.Drawing.Size(88, 13);
            this.lblOpticPort.TabIndex = 83;
            this.lblOpticPort.Text = "Через оптопорт";
            // 
            // chkOpticPort
            // 
            this.chkOpticPort.AutoSize = true;
            this.chkOpticPort.Location = new System.Drawing.Point(303, 72);
            this.chkOpticPort.Name = "chkOpticPort";
            this.chkOpticPort.Size = new System.Drawing.Size(15, 14);
            this.chkOpticPort.TabIndex = 82;
            this.toolTip.SetToolTip(this.chkOpticPort, "Обмен с GSM модулем через оптопорт счетчика");
            this.chkOpticPort.UseVisualStyleBackColor = true;
            // 
            // cboDeviceSerialNumber
            // 
            this.cboDeviceSerialNumber.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cboDeviceSerialNumber.FormattingEnabled = true;
            this.cboDeviceSerialNumber.ItemHeight = 13;
            this.cboDeviceSerialNumber.Location = new System.Drawing.Point(506, 14);
            this.cboDeviceSerialNumber.MaxLength = 15;
            this.cboDeviceSerialNumber.Name = "cboDeviceSerialNumber";
            this.cboDeviceSerialNumber.Size = new System.Drawing.Size(133, 21);
            this.cboDeviceSerialNumber.TabIndex = 81;
            this.toolTip.SetToolTip(this.cboDeviceSerialNumber, "Серийный номер устройства");
            this.cboDeviceSerialNumber.TextChanged += new System.EventHandler(this.cboDeviceSerialNumber_TextChanged);
            this.cboDeviceSerialNumber.Validating += new System.ComponentModel.CancelEventHandler(this.cboDeviceSerialNumber_Validating);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(455, 70);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(45, 13);
            this.lblPassword.TabIndex = 80;
            this.lblPassword.Text = "Пароль";
            // 
            // txtPassword
            // 
            this.txtPassword.AsciiOnly = true;
            this.txtPassword.BeepOnError = true;
            this.txtPassword.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.txtPassword.Location = new System.Drawing.Point(506, 67);
            this.txtPassword.Mask = "000.000.000.000.000.000";
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.RejectInputOnFirstFailure = true;
            this.txtPassword.ResetOnPrompt = false;
            this.txtPassword.ResetOnSpace = false;
            this.txtPassword.Size = new System.Drawing.Size(133, 20);
            this.txtPassword.TabIndex = 8;
            this.txtPassword.Text = "255255255255255255";
            this.txtPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip.SetToolTip(this.txtPassword, "Пароль для выбранного уровня доступа");
            this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
            // 
            // lblAccessLevel
            // 
            this.lblAccessLevel.AutoSize = true;
            this.lblAccessLevel.Location = new System.Drawing.Point(412, 43);
            this.lblAccessLevel.Name = "lblAccessLevel";
            this.lblAccessLevel.Size = new System.Drawing.Size(94, 13);
            this.lblAccessLevel.TabIndex = 78;
            this.lblAccessLevel.Text = "Уровень доступа";
            // 
            // cboAccessLevel
            // 
            this.cboAccessLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAccessLevel.FormattingEnabled = true;
            this.cboAccessLevel.Items.AddRange(new object[] {
            "Пользователь",
            "Администратор",
            "Разработчик"});
            this.cboAccessLevel.Location = new System.Drawing.Point(506, 40);
            this.cboAccessLevel.Name = "cboAccessLevel";
            this.cboAccessLevel.Size = new System.Drawing.Size(133, 21);
            this.cboAccessLevel.TabIndex = 7;
            this.toolTip.SetToolTip(this.cboAccessLevel, "Уровень доступа для связи с устройством");
            this.cboAccessLevel.SelectedIndexChanged += new System.EventHandler(this.cboAccessLevel_SelectedIndexChanged);
            // 
            // lblDeviceSerialNumber
            // 
            this.lblDeviceSerialNumber.AutoSize = true;
            this.lblDeviceSerialNumber.Location = new System.Drawing.Point(412, 17);
            this.lblDeviceSerialNumber.Name = "lblDeviceSerialNumber";
            this.lblDeviceSerialNumber.Size = new System.Drawing.Size(93, 13);
            this.lblDeviceSerialNumber.TabIndex = 76;
            this.lblDeviceSerialNumber.Text = "Серийный номер";
            // 
            // lblCOMPort
            // 
            this.lblCOMPort.AutoSize = true;
            this.lblCOMPort.Location = new System.Drawing.Point(11, 72);
            this.lblCOMPort.Name = "lblCOMPort";
            this.lblCOMPort.Size = new System.Drawing.Size(59, 13);
            this.lblCOMPort.TabIndex = 74;
            this.lblCOMPort.Text = "COM Порт";
            // 
            // cboCOMPort
            // 
            this.cboCOMPort.FormattingEnabled = true;
            this.cboCOMPort.Location = new System.Drawing.Point(91, 69);
            this.cboCOMPort.Name = "cboCOMPort";
            this.cboCOMPort.Size = new System.Drawing.Size(71, 21);
            this.cboCOMPort.TabIndex = 2;
            this.cboCOMPort.Text = "COM1";
            this.toolTip.SetToolTip(this.cboCOMPort, "Выбор COM порта");
            this.cboCOMPort.SelectedIndexChanged += new System.EventHandler(this.cboCOMPort_SelectedIndexChanged);
            // 
            // lblConnectionTimeout
            // 
            this.lblConnectionTimeout.AutoSize = true;
            this.lblConnectionTimeout.Location = new System.Drawing.Point(11, 46);
            this.lblConnectionTimeout.Name = "lblConnectionTimeout";
            this.lblConnectionTimeout.Size = new System.Drawing.Size(62, 13);
            this.lblConnectionTimeout.TabIndex = 72;
            this.lblConnectionTimeout.Text = "Таймаут, с";
            // 
            // txtConnectionTimeout
            // 
            this.txtConnectionTimeout.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtConnectionTimeout.Location = new System.Drawing.Point(91, 43);
            this.txtConnectionTimeout.MaxLength = 2;
            this.txtConnectionTimeout.Name = "txtConnectionTimeout";
            this.txtConnectionTimeout.Size = new System.Drawing.Size(33, 20);
            this.txtConnectionTimeout.TabIndex = 1;
            this.txtConnectionTimeout.Tag = "";
            this.txtConnectionTimeout.Text = "5";
            this.toolTip.SetToolTip(this.txtConnectionTimeout, "Таймаут ожидания ответа от устройства");
            this.txtConnectionTimeout.TextChanged += new System.EventHandler(this.txtConnectionTimeout_TextChanged);
            // 
            // lblConnectionType
            // 
            this.lblConnectionType.AutoSize = true;
            this.lblConnectionType.Location = new System.Drawing.Point(11, 20);
            this.lblConnectionType.Name = "lblConnectionType";
            this.lblConnectionType.Size = new System.Drawing.Size(76, 13);
            this.lblConnectionType.TabIndex = 70;
            this.lblConnectionType.Text = "Подключение";
            // 
            // cboConnectionType
            // 
            this.cboConnectionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboConnectionType.FormattingEnabled = true;
            this.cboConnectionType.Items.AddRange(new object[] {
            "COM порт",
            "TCP соединение"});
            this.cboConnectionType.Location = new System.Drawing.Point(91, 17);
            this.cboConnectionType.Name = "cboConnectionType";
            this.cboConnectionType.Size = new System.Drawing.Size(110, 21);
            this.cboConnectionType.TabIndex = 0;
            this.toolTip.SetToolTip(this.cboConnectionType, "Тип интерфейса, COM порт или TCP");
            this.cboConnectionType.SelectedIndexChanged += new System.EventHandler(this.cboConnectionType_SelectedIndexChanged);
            // 
            // cboServerPort
            // 
            this.cboServerPort.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cboServerPort.FormattingEnabled = true;
            this.cboServerPort.ItemHeight = 13;
            this.cboServerPort.Location = new System.Drawing.Point(289, 43);
            this.cboServerPort.Name = "cboServerPort";
            this.cboServerPort.Size = new System.Drawing.Size(116, 21);
            this.cboServerPort.TabIndex = 4;
            this.toolTip.SetToolTip(this.cboServerPort, "Номер порта TCP Сервера");
            this.cboServerPort.SelectedIndexChanged += new System.EventHandler(this.cboServerPort_SelectedIndexChanged);
            this.cboServerPort.TextChanged += new System.EventHandler(this.cboServerPort_TextChanged);
            this.cboServerPort.Validating += new System.ComponentModel.CancelEventHandler(this.cboServerPort_Validating);
            // 
            // cboServerIP
            // 
            this.cboServerIP.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cboServerIP.FormattingEnabled = true;
            this.cboServerIP.ItemHeight = 13;
            this.cboServerIP.Location = new System.Drawing.Point(289, 14);
            this.cboServerIP.Name = "cboServerIP";
            this.cboServerIP.Size = new System.Drawing.Size(116, 21);
            this.cboServerIP.TabIndex = 3;
            this.toolTip.SetToolTip(this.cboServerIP, "IP адрес TCP Сервера");
            this.cboServerIP.SelectedIndexChanged += new System.EventHandler(this.cboServerIP_SelectedIndexChanged);
            this.cboServerIP.Validating += new System.ComponentModel.CancelEventHandler(this.cboServerIP_Validating);
            // 
            // lblServerPort
            // 
            this.lblServerPort.AutoSize = true;
            this.lblServerPort.Location = new System.Drawing.Point(213, 46);
            this.lblServerPort.Name = "lblServerPort";
            this.lblServerPort.Size = new System.Drawing.Size(56, 13);
            this.lblServerPort.TabIndex = 65;
            this.lblServerPort.Text = "Порт TCP";
            // 
            // lblServerIP
            // 
            this.lblServerIP.AutoSize = true;
            this.lblServerIP.Location = new System.Drawing.Point(209, 17);
            this.lblServerIP.Name = "lblServerIP";
            this.lblServerIP.Size = new System.Drawing.Size(74, 13);
            this.lblServerIP.TabIndex = 64;
            this.lblServerIP.Text = "IP адрес TCP";
            // 
            // lblServerTimeout
            // 
            this.lblServerTimeout.AutoSize = true;
            this.lblServerTimeout.Location = new System.Drawing.Point(382, 87);
            this.lblServerTimeout.Name = "lblServerTimeout";
            this.lblServerTimeout.Size = new System.Drawing.Size(124, 13);
            this.lblServerTimeout.TabIndex = 63;
            this.lblServerTimeout.Text = "Период Ping (0...10 min)";
            this.lblServerTimeout.Visible = false;
            // 
            // txtPingPeriod
            // 
            this.txtPingPeriod.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtPingPeriod.Location = new System.Drawing.Point(508, 84);
            this.txtPingPeriod.MaxLength = 2;
            this.txtPingPeriod.Name = "txtPingPeriod";
            this.txtPingPeriod.Size = new System.Drawing.Size(66, 20);
            this.txtPingPeriod.TabIndex = 5;
            this.txtPingPeriod.Tag = "";
            this.toolTip.SetToolTip(this.txtPingPeriod, "Период посылки команды PING TCP Серверу");
            this.txtPingPeriod.Visible = false;
            this.txtPingPeriod.TextChanged += new System.EventHandler(this.txtPingPeriod_TextChanged);
            // 
            // tmr_tcp_monitoring
            // 
            this.tmr_tcp_monitoring.Enabled = true;
            this.tmr_tcp_monitoring.Interval = 1000;
            // 
            // timer_ping_send
            // 
            this.timer_ping_send.Enabled = true;
            this.timer_ping_send.Interval = 5000;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabData);
            this.tabControl.Controls.Add(this.tabFiles);
            this.tabControl.Controls.Add(this.tabRTC);
            this.tabControl.Controls.Add(this.tabDownload);
            this.tabControl.Controls.Add(this.tabMonitoring);
            this.tabControl.Controls.Add(this.tabPLC);
            this.tabControl.Controls.Add(this.tabGSM);
            this.tabControl.Controls.Add(this.tabRF);
            this.tabControl.Controls.Add(this.tabRS485);
            this.tabControl.Controls.Add(this.tabEthernet);
            this.tabControl.Controls.Add(this.tabAddresses);
            this.tabControl.Location = new System.Drawing.Point(12, 138);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(656, 386);
            this.tabControl.TabIndex = 1;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabData
            // 
            this.tabData.Controls.Add(this.grpSetPassword);
            this.tabData.Controls.Add(this.pictureBox12);
            this.tabData.Controls.Add(this.pictureBox11);
            this.tabData.Controls.Add(this.pictureBox10);
            this.tabData.Controls.Add(this.pictureBox9);
            this.tabData.Controls.Add(this.pictureBox8);
            this.tabData.Controls.Add(this.pictureBox7);
            this.tabData.Controls.Add(this.pictureBox6);
            this.tabData.Controls.Add(this.pictureBox5);
            this.tabData.Controls.Add(this.pictureBox4);
            this.tabData.Controls.Add(this.pictureBox3);
            this.tabData.Controls.Add(this.pictureBox2);
            this.tabData.Controls.Add(this.pictureBox1);
            this.tabData.Controls.Add(this.btnDeviceModelSet);
            this.tabData.Controls.Add(this.btnDeviceSerialSet);
            this.tabData.Controls.Add(this.btnPCBSerialSet);
            this.tabData.Controls.Add(this.lblCRC32);
            this.tabData.Controls.Add(this.txtCRC32);
            this.tabData.Controls.Add(this.lblMetrologyVersion);
            this.tabData.Controls.Add(this.txtMetrologyVersion);
            this.tabData.Controls.Add(this.chkEthernetModuleEnable);
            this.tabData.Controls.Add(this.chkRS485ModuleEnable);
            this.tabData.Controls.Add(this.chkRFModuleEnable);
            this.tabData.Controls.Add(this.chkGSMModuleEnable);
            this.tabData.Controls.Add(this.chkPLCModuleEnable);
            this.tabData.Controls.Add(this.btnDATAWrite);
            this.tabData.Controls.Add(this.btnDATARead);
            this.tabData.Controls.Add(this.lblRouteTable);
            this.tabData.Controls.Add(this.lblDeviceModel);
            this.tabData.Controls.Add(this.txtDeviceModel);
            this.tabData.Controls.Add(this.lblDeviceSerial);
            this.tabData.Controls.Add(this.txtDeviceSerial);
            this.tabData.Controls.Add(this.lblPCBSerial);
            this.tabData.Controls.Add(this.txtPCBSerial);
            this.tabData.Controls.Add(this.lblDeviceVersion);
            this.tabData.Controls.Add(this.txtDeviceVersion);
            this.tabData.Controls.Add(this.gridRouteTable);
            this.tabData.Location = new System.Drawing.Point(4, 22);
            this.tabData.Name = "tabData";
            this.tabData.Padding = new System.Windows.Forms.Padding(3);
            this.tabData.Size = new System.Drawing.Size(648, 360);
            this.tabData.TabIndex = 0;
            this.tabData.Text = "Устройство";
            this.tabData.UseVisualStyleBackColor = true;
            // 
            // grpSetPassword
            // 
            this.grpSetPassword.Controls.Add(this.btnPasswordSet);
            this.grpSetPassword.Controls.Add(this.lblAccLevelForPaswSet);
            this.grpSetPassword.Controls.Add(this.cboAccLevelForPaswSet);
            this.grpSetPassword.Controls.Add(this.lblPasswordToSet);
            this.grpSetPassword.Controls.Add(this.txtPasswordToSet);
            this.grpSetPassword.Location = new System.Drawing.Point(300, 85);
            this.grpSetPassword.Name = "grpSetPassword";
            this.grpSetPassword.Size = new System.Drawing.Size(336, 71);
            this.grpSetPassword.TabIndex = 148;
            this.grpSetPassword.TabStop = false;
            this.grpSetPassword.Text = "Установка паролей";
            // 
            // btnPasswordSet
            // 
            this.btnPasswordSet.Location = new System.Drawing.Point(249, 38);
            this.btnPasswordSet.Name = "btnPasswordSet";
            this.btnPasswordSet.Size = new System.Drawing.Size(75, 23);
            this.btnPasswordSet.TabIndex = 139;
            this.btnPasswordSet.Text = "Записать";
            this.toolTip.SetToolTip(this.btnPasswordSet, "Записать в устройство данные из текущей вкладки");
            this.btnPasswordSet.UseVisualStyleBackColor = true;
            this.btnPasswordSet.Click += new System.EventHandler(this.btnPasswordSet_Click);
            // 
            // lblAccLevelForPaswSet
            // 
            this.lblAccLevelForPaswSet.AutoSize = true;
            this.lblAccLevelForPaswSet.Location = new System.Drawing.Point(10, 15);
            this.lblAccLevelForPaswSet.Name = "lblAccLevelForPaswSet";
            this.lblAccLevelForPaswSet.Size = new System.Drawing.Size(94, 13);
            this.lblAccLevelForPaswSet.TabIndex = 138;
            this.lblAccLevelForPaswSet.Text = "Уровень доступа";
            // 
            // cboAccLevelForPaswSet
            // 
            this.cboAccLevelForPaswSet.BackColor = System.Drawing.SystemColors.Window;
            this.cboAccLevelForPaswSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAccLevelForPaswSet.FormattingEnabled = true;
            this.cboAccLevelForPaswSet.Location = new System.Drawing.Point(110, 12);
            this.cboAccLevelForPaswSet.Name = "cboAccLevelForPaswSet";
            this.cboAccLevelForPaswSet.Size = new System.Drawing.Size(133, 21);
            this.cboAccLevelForPaswSet.TabIndex = 137;
            this.toolTip.SetToolTip(this.cboAccLevelForPaswSet, "Уровень доступа для установки пароля");
            this.cboAccLevelForPaswSet.SelectedIndexChanged += new System.EventHandler(this.cboAccLevelForPaswSet_SelectedIndexChanged);
            // 
            // lblPasswordToSet
            // 
            this.lblPasswordToSet.AutoSize = true;
            this.lblPasswordToSet.Location = new System.Drawing.Point(10, 43);
            this.lblPasswordToSet.Name = "lblPasswordToSet";
            this.lblPasswordToSet.Size = new System.Drawing.Size(45, 13);
            this.lblPasswordToSet.TabIndex = 136;
            this.lblPasswordToSet.Text = "Пароль";
            // 
            // txtPasswordToSet
            // 
            this.txtPasswordToSet.AsciiOnly = true;
            this.txtPasswordToSet.BeepOnError = true;
            this.txtPasswordToSet.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.txtPasswordToSet.Location = new System.Drawing.Point(110, 40);
            this.txtPasswordToSet.Mask = "000.000.000.000.000.000";
            this.txtPasswordToSet.Name = "txtPasswordToSet";
            this.txtPasswordToSet.RejectInputOnFirstFailure = true;
            this.txtPasswordToSet.ResetOnPrompt = false;
            this.txtPasswordToSet.ResetOnSpace = false;
            this.txtPasswordToSet.Size = new System.Drawing.Size(133, 20);
            this.txtPasswordToSet.TabIndex = 135;
            this.txtPasswordToSet.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip.SetToolTip(this.txtPasswordToSet, "Устанавливаемый пароль для выбранного уровня доступа");
            // 
            // pictureBox12
            // 
            this.pictureBox12.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox12.Image")));
            this.pictureBox12.Location = new System.Drawing.Point(204, 293);
            this.pictureBox12.Name = "pictureBox12";
            this.pictureBox12.Size = new System.Drawing.Size(22, 20);
            this.pictureBox12.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox12.TabIndex = 147;
            this.pictureBox12.TabStop = false;
            // 
            // pictureBox11
            // 
            this.pictureBox11.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox11.Image")));
            this.pictureBox11.Location = new System.Drawing.Point(204, 275);
            this.pictureBox11.Name = "pictureBox11";
            this.pictureBox11.Size = new System.Drawing.Size(22, 20);
            this.pictureBox11.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox11.TabIndex = 146;
            this.pictureBox11.TabStop = false;
            // 
            // pictureBox10
            // 
            this.pictureBox10.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox10.Image")));
            this.pictureBox10.Location = new System.Drawing.Point(204, 258);
            this.pictureBox10.Name = "pictureBox10";
            this.pictureBox10.Size = new System.Drawing.Size(22, 20);
            this.pictureBox10.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox10.TabIndex = 145;
            this.pictureBox10.TabStop = false;
            // 
            // pictureBox9
            // 
            this.pictureBox9.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox9.Image")));
            this.pictureBox9.Location = new System.Drawing.Point(204, 240);
            this.pictureBox9.Name = "pictureBox9";
            this.pictureBox9.Size = new System.Drawing.Size(22, 20);
            this.pictureBox9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox9.TabIndex = 144;
            this.pictureBox9.TabStop = false;
            // 
            // pictureBox8
            // 
            this.pictureBox8.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox8.Image")));
            this.pictureBox8.Location = new System.Drawing.Point(204, 222);
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.Size = new System.Drawing.Size(22, 20);
            this.pictureBox8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox8.TabIndex = 143;
            this.pictureBox8.TabStop = false;
            // 
            // pictureBox7
            // 
            this.pictureBox7.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox7.Image")));
            this.pictureBox7.Location = new System.Drawing.Point(204, 204);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(22, 20);
            this.pictureBox7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox7.TabIndex = 142;
            this.pictureBox7.TabStop = false;
            // 
            // pictureBox6
            // 
            this.pictureBox6.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox6.Image")));
            this.pictureBox6.Location = new System.Drawing.Point(551, 319);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(20, 22);
            this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox6.TabIndex = 141;
            this.pictureBox6.TabStop = false;
            // 
            // pictureBox5
            // 
            this.pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
            this.pictureBox5.Location = new System.Drawing.Point(500, 319);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(20, 22);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox5.TabIndex = 140;
            this.pictureBox5.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.Location = new System.Drawing.Point(450, 319);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(20, 22);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox4.TabIndex = 139;
            this.pictureBox4.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(400, 319);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(20, 22);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox3.TabIndex = 138;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(349, 319);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(20, 22);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 137;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(601, 319);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 22);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 136;
            this.pictureBox1.TabStop = false;
            // 
            // btnDeviceModelSet
            // 
            this.btnDeviceModelSet.Location = new System.Drawing.Point(561, 56);
            this.btnDeviceModelSet.Name = "btnDeviceModelSet";
            this.btnDeviceModelSet.Size = new System.Drawing.Size(75, 23);
            this.btnDeviceModelSet.TabIndex = 129;
            this.btnDeviceModelSet.Text = "Записать";
            this.toolTip.SetToolTip(this.btnDeviceModelSet, "Записать в устройство данные из текущей вкладки");
            this.btnDeviceModelSet.UseVisualStyleBackColor = true;
            this.btnDeviceModelSet.Click += new System.EventHandler(this.btnDeviceModelSet_Click);
            // 
            // btnDeviceSerialSet
            // 
            this.btnDeviceSerialSet.Location = new System.Drawing.Point(561, 30);
            this.btnDeviceSerialSet.Name = "btnDeviceSerialSet";
            this.btnDeviceSerialSet.Size = new System.Drawing.Size(75, 23);
            this.btnDeviceSerialSet.TabIndex = 128;
            this.btnDeviceSerialSet.Text = "Записать";
            this.toolTip.SetToolTip(this.btnDeviceSerialSet, "Записать в устройство данные из текущей вкладки");
            this.btnDeviceSerialSet.UseVisualStyleBackColor = true;
            this.btnDeviceSerialSet.Click += new System.EventHandler(this.btnDeviceSerialSet_Click);
            // 
            // btnPCBSerialSet
            // 
            this.btnPCBSerialSet.Location = new System.Drawing.Point(561, 4);
            this.btnPCBSerialSet.Name = "btnPCBSerialSet";
            this.btnPCBSerialSet.Size = new System.Drawing.Size(75, 23);
            this.btnPCBSerialSet.TabIndex = 127;
            this.btnPCBSerialSet.Text = "Записать";
            this.toolTip.SetToolTip(this.btnPCBSerialSet, "Записать в устройство данные из текущей вкладки");
            this.btnPCBSerialSet.UseVisualStyleBackColor = true;
            this.btnPCBSerialSet.Click += new System.EventHandler(this.btnPCBSerialSet_Click);
            // 
            // lblCRC32
            // 
            this.lblCRC32.AutoSize = true;
            this.lblCRC32.Location = new System.Drawing.Point(11, 61);
            this.lblCRC32.Name = "lblCRC32";
            this.lblCRC32.Size = new System.Drawing.Size(162, 13);
            this.lblCRC32.TabIndex = 124;
            this.lblCRC32.Text = "Цифровой идентификатор ПО:";
            // 
            // txtCRC32
            // 
            this.txtCRC32.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtCRC32.Location = new System.Drawing.Point(173, 58);
            this.txtCRC32.MaxLength = 15;
            this.txtCRC32.Name = "txtCRC32";
            this.txtCRC32.ReadOnly = true;
            this.txtCRC32.Size = new System.Drawing.Size(118, 20);
            this.txtCRC32.TabIndex = 123;
            this.txtCRC32.Tag = "";
            // 
            // lblMetrologyVersion
            // 
            this.lblMetrologyVersion.AutoSize = true;
            this.lblMetrologyVersion.Location = new System.Drawing.Point(11, 35);
            this.lblMetrologyVersion.Name = "lblMetrologyVersion";
            this.lblMetrologyVersion.Size = new System.Drawing.Size(235, 13);
            this.lblMetrologyVersion.TabIndex = 122;
            this.lblMetrologyVersion.Text = "Версия метрологически значимой части ПО:";
            // 
            // txtMetrologyVersion
            // 
            this.txtMetrologyVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtMetrologyVersion.Location = new System.Drawing.Point(249, 32);
            this.txtMetrologyVersion.MaxLength = 15;
            this.txtMetrologyVersion.Name = "txtMetrologyVersion";
            this.txtMetrologyVersion.ReadOnly = true;
            this.txtMetrologyVersion.Size = new System.Drawing.Size(42, 20);
            this.txtMetrologyVersion.TabIndex = 121;
            this.txtMetrologyVersion.Tag = "";
            // 
            // chkEthernetModuleEnable
            // 
            this.chkEthernetModuleEnable.AutoSize = true;
            this.chkEthernetModuleEnable.Location = new System.Drawing.Point(94, 280);
            this.chkEthernetModuleEnable.Name = "chkEthernetModuleEnable";
            this.chkEthernetModuleEnable.Size = new System.Drawing.Size(106, 17);
            this.chkEthernetModuleEnable.TabIndex = 8;
            this.chkEthernetModuleEnable.Text = "Ethernet модуль";
            this.toolTip.SetToolTip(this.chkEthernetModuleEnable, "Флажок включения модуля Ethernet. При установке флага приложение открывает вкладку и считывает из устройства настройки Ethernet.");
            this.chkEthernetModuleEnable.UseVisualStyleBackColor = true;
            this.chkEthernetModuleEnable.CheckedChanged += new System.EventHandler(this.chkEthernetModuleEnable_CheckedChanged);
            // 
            // chkRS485ModuleEnable
            // 
            this.chkRS485ModuleEnable.AutoSize = true;
            this.chkRS485ModuleEnable.Location = new System.Drawing.Point(94, 261);
            this.chkRS485ModuleEnable.Name = "chkRS485ModuleEnable";
            this.chkRS485ModuleEnable.Size = new System.Drawing.Size(102, 17);
            this.chkRS485ModuleEnable.TabIndex = 7;
            this.chkRS485ModuleEnable.Text = "RS-485 модуль";
            this.toolTip.SetToolTip(this.chkRS485ModuleEnable, "Флажок включения модуля RS-485. При установке флага приложение открывает вкладку и считывает из устройства настройки RS-485.");
            this.chkRS485ModuleEnable.UseVisualStyleBackColor = true;
            this.chkRS485ModuleEnable.CheckedChanged += new System.EventHandler(this.chkRS485ModuleEnable_CheckedChanged);
            // 
            // chkRFModuleEnable
            // 
            this.chkRFModuleEnable.AutoSize = true;
            this.chkRFModuleEnable.Location = new System.Drawing.Point(94, 242);
            this.chkRFModuleEnable.Name = "chkRFModuleEnable";
            this.chkRFModuleEnable.Size = new System.Drawing.Size(80, 17);
            this.chkRFModuleEnable.TabIndex = 6;
            this.chkRFModuleEnable.Text = "RF модуль";
            this.toolTip.SetToolTip(this.chkRFModuleEnable, "Флажок включения модуля RF. При установке флага приложение открывает вкладку и считывает из устройства настройки RF.");
            this.chkRFModuleEnable.UseVisualStyleBackColor = true;
            this.chkRFModuleEnable.CheckedChanged += new System.EventHandler(this.chkRFModuleEnable_CheckedChanged);
            // 
            // chkGSMModuleEnable
            // 
            this.chkGSMModuleEnable.AutoSize = true;
            this.chkGSMModuleEnable.Location = new System.Drawing.Point(94, 223);
            this.chkGSMModuleEnable.Name = "chkGSMModuleEnable";
            this.chkGSMModuleEnable.Size = new System.Drawing.Size(90, 17);
            this.chkGSMModuleEnable.TabIndex = 5;
            this.chkGSMModuleEnable.Text = "GSM модуль";
            this.toolTip.SetToolTip(this.chkGSMModuleEnable, "Флажок включения модуля GSM. При установке флага приложение открывает вкладку и считывает из устройства настройки GSM.");
            this.chkGSMModuleEnable.UseVisualStyleBackColor = true;
            this.chkGSMModuleEnable.CheckedChanged += new System.EventHandler(this.chkGSMModuleEnable_CheckedChanged);
            // 
            // chkPLCModuleEnable
            // 
            this.chkPLCModuleEnable.AutoSize = true;
            this.chkPLCModuleEnable.Location = new System.Drawing.Point(94, 204);
            this.chkPLCModuleEnable.Name = "chkPLCModuleEnable";
            this.chkPLCModuleEnable.Size = new System.Drawing.Size(86, 17);
            this.chkPLCModuleEnable.TabIndex = 4;
            this.chkPLCModuleEnable.Text = "PLC модуль";
            this.toolTip.SetToolTip(this.chkPLCModuleEnable, "Флажок включения модуля PLC. При установке флага приложение открывает вкладку и считывает из устройства настройки PLC.");
            this.chkPLCModuleEnable.UseVisualStyleBackColor = true;
            this.chkPLCModuleEnable.CheckedChanged += new System.EventHandler(this.chkPLCModuleEnable_CheckedChanged);
            // 
            // btnDATAWrite
            // 
            this.btnDATAWrite.Location = new System.Drawing.Point(105, 320);
            this.btnDATAWrite.Name = "btnDATAWrite";
            this.btnDATAWrite.Size = new System.Drawing.Size(75, 23);
            this.btnDATAWrite.TabIndex = 11;
            this.btnDATAWrite.Text = "Записать";
            this.toolTip.SetToolTip(this.btnDATAWrite, "Записать в устройство данные из текущей вкладки");
            this.btnDATAWrite.UseVisualStyleBackColor = true;
            this.btnDATAWrite.Click += new System.EventHandler(this.btnDATAWrite_Click);
            // 
            // btnDATARead
            // 
            this.btnDATARead.Location = new System.Drawing.Point(11, 320);
            this.btnDATARead.Name = "btnDATARead";
            this.btnDATARead.Size = new System.Drawing.Size(75, 23);
            this.btnDATARead.TabIndex = 10;
            this.btnDATARead.Tag = "";
            this.btnDATARead.Text = "Прочитать";
            this.toolTip.SetToolTip(this.btnDATARead, "Прочитать из устройства данные в текущей вкладке");
            this.btnDATARead.UseVisualStyleBackColor = true;
            this.btnDATARead.Click += new System.EventHandler(this.btnDATARead_Click);
            // 
            // lblRouteTable
            // 
            this.lblRouteTable.AutoSize = true;
            this.lblRouteTable.Location = new System.Drawing.Point(229, 171);
            this.lblRouteTable.Name = "lblRouteTable";
            this.lblRouteTable.Size = new System.Drawing.Size(173, 13);
            this.lblRouteTable.TabIndex = 108;
            this.lblRouteTable.Text = "Таблица маршрутизации данных";
            // 
            // lblDeviceModel
            // 
            this.lblDeviceModel.AutoSize = true;
            this.lblDeviceModel.Location = new System.Drawing.Point(315, 61);
            this.lblDeviceModel.Name = "lblDeviceModel";
            this.lblDeviceModel.Size = new System.Drawing.Size(106, 13);
            this.lblDeviceModel.TabIndex = 106;
            this.lblDeviceModel.Text = "Модель устройства";
            // 
            // txtDeviceModel
            // 
            this.txtDeviceModel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtDeviceModel.Location = new System.Drawing.Point(448, 58);
            this.txtDeviceModel.MaxLength = 15;
            this.txtDeviceModel.Name = "txtDeviceModel";
            this.txtDeviceModel.Size = new System.Drawing.Size(107, 20);
            this.txtDeviceModel.TabIndex = 3;
            this.txtDeviceModel.Tag = "";
            // 
            // lblDeviceSerial
            // 
            this.lblDeviceSerial.AutoSize = true;
            this.lblDeviceSerial.Location = new System.Drawing.Point(315, 35);
            this.lblDeviceSerial.Name = "lblDeviceSerial";
            this.lblDeviceSerial.Size = new System.Drawing.Size(133, 13);
            this.lblDeviceSerial.TabIndex = 104;
            this.lblDeviceSerial.Text = "Серийный номер устр-ва";
            // 
            // txtDeviceSerial
            // 
            this.txtDeviceSerial.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtDeviceSerial.Location = new System.Drawing.Point(448, 32);
            this.txtDeviceSerial.MaxLength = 15;
            this.txtDeviceSerial.Name = "txtDeviceSerial";
            this.txtDeviceSerial.Size = new System.Drawing.Size(107, 20);
            this.txtDeviceSerial.TabIndex = 2;
            this.txtDeviceSerial.Tag = "";
            this.txtDeviceSerial.TextChanged += new System.EventHandler(this.txtDeviceSerial_TextChanged);
            // 
            // lblPCBSerial
            // 
            this.lblPCBSerial.AutoSize = true;
            this.lblPCBSerial.Location = new System.Drawing.Point(315, 9);
            this.lblPCBSerial.Name = "lblPCBSerial";
            this.lblPCBSerial.Size = new System.Drawing.Size(127, 13);
            this.lblPCBSerial.TabIndex = 102;
            this.lblPCBSerial.Text = "Серийный номер платы";
            // 
            // txtPCBSerial
            // 
            this.txtPCBSerial.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtPCBSerial.Location = new System.Drawing.Point(448, 6);
            this.txtPCBSerial.MaxLength = 15;
            this.txtPCBSerial.Name = "txtPCBSerial";
            this.txtPCBSerial.Size = new System.Drawing.Size(107, 20);
            this.txtPCBSerial.TabIndex = 1;
            this.txtPCBSerial.Tag = "";
            this.txtPCBSerial.TextChanged += new System.EventHandler(this.txtPCBSerial_TextChanged);
            // 
            // lblDeviceVersion
            // 
            this.lblDeviceVersion.AutoSize = true;
            this.lblDeviceVersion.Location = new System.Drawing.Point(11, 9);
            this.lblDeviceVersion.Name = "lblDeviceVersion";
            this.lblDeviceVersion.Size = new System.Drawing.Size(123, 13);
            this.lblDeviceVersion.TabIndex = 100;
            this.lblDeviceVersion.Text = "Версия ПО устройства";
            // 
            // txtDeviceVersion
            // 
            this.txtDeviceVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtDeviceVersion.Location = new System.Drawing.Point(173, 6);
            this.txtDeviceVersion.MaxLength = 4;
            this.txtDeviceVersion.Name = "txtDeviceVersion";
            this.txtDeviceVersion.ReadOnly = true;
            this.txtDeviceVersion.Size = new System.Drawing.Size(118, 20);
            this.txtDeviceVersion.TabIndex = 0;
            this.txtDeviceVersion.Tag = "";
            // 
            // gridRouteTable
            // 
            this.gridRouteTable.AllowUserToAddRows = false;
            this.gridRouteTable.AllowUserToDeleteRows = false;
            this.gridRouteTable.AllowUserToResizeColumns = false;
            this.gridRouteTable.AllowUserToResizeRows = false;
            this.gridRouteTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridRouteTable.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridRouteTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridRouteTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridRouteTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Interfaces,
            this.PLC,
            this.GSM,
            this.RF,
            this.RS485,
            this.Ethernet,
            this.USB});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridRouteTable.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridRouteTable.EnableHeadersVisualStyles = false;
            this.gridRouteTable.Location = new System.Drawing.Point(232, 187);
            this.gridRouteTable.MultiSelect = false;
            this.gridRouteTable.Name = "gridRouteTable";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridRouteTable.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gridRouteTable.RowHeadersVisible = false;
            this.gridRouteTable.RowTemplate.Height = 18;
            this.gridRouteTable.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.gridRouteTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gridRouteTable.ShowEditingIcon = false;
            this.gridRouteTable.Size = new System.Drawing.Size(408, 126);
            this.gridRouteTable.StandardTab = true;
            this.gridRouteTable.TabIndex = 9;
            this.gridRouteTable.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridRouteTable_CellContentClick);
            this.gridRouteTable.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridRouteTable_CellValueChanged);
            // 
            // Interfaces
            // 
            this.Interfaces.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Interfaces.DataPropertyName = "Interfaces";
            this.Interfaces.FillWeight = 200F;
            this.Interfaces.HeaderText = "Интерфейсы";
            this.Interfaces.Name = "Interfaces";
            this.Interfaces.ReadOnly = true;
            this.Interfaces.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Interfaces.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // PLC
            // 
            this.PLC.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.PLC.DataPropertyName = "PLC";
            this.PLC.HeaderText = "PLC";
            this.PLC.Name = "PLC";
            this.PLC.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // GSM
            // 
            this.GSM.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.GSM.DataPropertyName = "GSM";
            this.GSM.HeaderText = "GSM";
            this.GSM.Name = "GSM";
            // 
            // RF
            // 
            this.RF.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.RF.DataPropertyName = "RF";
            this.RF.HeaderText = "RF";
            this.RF.Name = "RF";
            // 
            // RS485
            // 
            this.RS485.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.RS485.DataPropertyName = "RS485";
            this.RS485.HeaderText = "RS-485";
            this.RS485.Name = "RS485";
            // 
            // Ethernet
            // 
            this.Ethernet.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Ethernet.DataPropertyName = "Ethernet";
            this.Ethernet.HeaderText = "Ethernet";
            this.Ethernet.Name = "Ethernet";
            // 
            // USB
            // 
            this.USB.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.USB.DataPropertyName = "USB";
            this.USB.HeaderText = "USB";
            this.USB.Name = "USB";
            // 
            // tabFiles
            // 
            this.tabFiles.Controls.Add(this.lblBusyDiskSpace);
            this.tabFiles.Controls.Add(this.progressBarDiskSpace);
            this.tabFiles.Controls.Add(this.lblFreeDiskSpace);
            this.tabFiles.Controls.Add(this.lblTotalDiskSpace);
            this.tabFiles.Controls.Add(this.lblBlockDataSizeDim);
            this.tabFiles.Controls.Add(this.lblBlockDataSize);
            this.tabFiles.Controls.Add(this.cboBlockDataSize);
            this.tabFiles.Controls.Add(this.cboFolderPath);
            this.tabFiles.Controls.Add(this.toolStripFiles);
            this.tabFiles.Controls.Add(this.btnFolderUp);
            this.tabFiles.Controls.Add(this.ListViewFilesFolders);
            this.tabFiles.Location = new System.Drawing.Point(4, 22);
            this.tabFiles.Name = "tabFiles";
            this.tabFiles.Size = new System.Drawing.Size(648, 360);
            this.tabFiles.TabIndex = 10;
            this.tabFiles.Text = "Файлы";
            this.tabFiles.UseVisualStyleBackColor = true;
            // 
            // lblBusyDiskSpace
            // 
            this.lblBusyDiskSpace.AutoSize = true;
            this.lblBusyDiskSpace.Location = new System.Drawing.Point(25, 296);
            this.lblBusyDiskSpace.Name = "lblBusyDiskSpace";
            this.lblBusyDiskSpace.Size = new System.Drawing.Size(46, 13);
            this.lblBusyDiskSpace.TabIndex = 11;
            this.lblBusyDiskSpace.Text = "Занято:";
            // 
            // progressBarDiskSpace
            // 
            this.progressBarDiskSpace.Enabled = false;
            this.progressBarDiskSpace.Location = new System.Drawing.Point(260, 270);
            this.progressBarDiskSpace.Name = "progressBarDiskSpace";
            this.progressBarDiskSpace.Size = new System.Drawing.Size(364, 20);
            this.progressBarDiskSpace.Step = 1;
            this.progressBarDiskSpace.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBarDiskSpace.TabIndex = 10;
            // 
            // lblFreeDiskSpace
            // 
            this.lblFreeDiskSpace.AutoSize = true;
            this.lblFreeDiskSpace.Location = new System.Drawing.Point(25, 283);
            this.lblFreeDiskSpace.Name = "lblFreeDiskSpace";
            this.lblFreeDiskSpace.Size = new System.Drawing.Size(59, 13);
            this.lblFreeDiskSpace.TabIndex = 9;
            this.lblFreeDiskSpace.Text = "Свободно:";
            // 
            // lblTotalDiskSpace
            // 
            this.lblTotalDiskSpace.AutoSize = true;
            this.lblTotalDiskSpace.Location = new System.Drawing.Point(25, 270);
            this.lblTotalDiskSpace.Name = "lblTotalDiskSpace";
            this.lblTotalDiskSpace.Size = new System.Drawing.Size(54, 13);
            this.lblTotalDiskSpace.TabIndex = 8;
            this.lblTotalDiskSpace.Text = "Емкость:";
            // 
            // lblBlockDataSizeDim
            // 
            this.lblBlockDataSizeDim.AutoSize = true;
            this.lblBlockDataSizeDim.Location = new System.Drawing.Point(594, 9);
            this.lblBlockDataSizeDim.Name = "lblBlockDataSizeDim";
            this.lblBlockDataSizeDim.Size = new System.Drawing.Size(30, 13);
            this.lblBlockDataSizeDim.TabIndex = 7;
            this.lblBlockDataSizeDim.Text = "байт";
            // 
            // lblBlockDataSize
            // 
            this.lblBlockDataSize.AutoSize = true;
            this.lblBlockDataSize.Location = new System.Drawing.Point(360, 9);
            this.lblBlockDataSize.Name = "lblBlockDataSize";
            this.lblBlockDataSize.Size = new System.Drawing.Size(119, 13);
            this.lblBlockDataSize.TabIndex = 6;
            this.lblBlockDataSize.Text = "Размер блока данных";
            // 
            // cboBlockDataSize
            // 
            this.cboBlockDataSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBlockDataSize.FormattingEnabled = true;
            this.cboBlockDataSize.Items.AddRange(new object[] {
            "По умолчанию",
            "100",
            "200",
            "300",
            "400",
            "500",
            "600",
            "700",
            "800",
            "900",
            "1000"});
            this.cboBlockDataSize.Location = new System.Drawing.Point(490, 6);
            this.cboBlockDataSize.Name = "cboBlockDataSize";
            this.cboBlockDataSize.Size = new System.Drawing.Size(100, 21);
            this.cboBlockDataSize.TabIndex = 5;
            this.toolTip.SetToolTip(this.cboBlockDataSize, "Выбор размера пакета данных для записи и чтения файлов");
            // 
            // cboFolderPath
            // 
            this.cboFolderPath.FormattingEnabled = true;
            this.cboFolderPath.Location = new System.Drawing.Point(51, 33);
            this.cboFolderPath.Name = "cboFolderPath";
            this.cboFolderPath.Size = new System.Drawing.Size(573, 21);
            this.cboFolderPath.TabIndex = 4;
            // 
            // toolStripFiles
            // 
            this.toolStripFiles.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripBtnSDConnect,
            this.toolStripBtnDisconnect,
            this.toolStripSeparatorConnect,
            this.toolStripSeparatorConnect1,
            this.toolStripBtnCreateFolder,
            this.toolStripBtnDeleteFolder,
            this.toolStripBtnChangeAttrFolder,
            this.toolStripBtnRefreshList,
            this.toolStripSeparatorFolder,
            this.toolStripSeparatorFolder1,
            this.toolStripBtnWriteFile,
            this.toolStripBtnReadFile,
            this.toolStripBtnDeleteFile,
            this.toolStripBtnChangeAttrFile});
            this.toolStripFiles.Location = new System.Drawing.Point(0, 0);
            this.toolStripFiles.Name = "toolStripFiles";
            this.toolStripFiles.Size = new System.Drawing.Size(648, 25);
            this.toolStripFiles.TabIndex = 3;
            this.toolStripFiles.Text = "toolStrip1";
            // 
            // toolStripBtnSDConnect
            // 
            this.toolStripBtnSDConnect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnSDConnect.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnSDConnect.Image")));
            this.toolStripBtnSDConnect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnSDConnect.Name = "toolStripBtnSDConnect";
            this.toolStripBtnSDConnect.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnSDConnect.Text = "Подключить SD Card устройства";
            this.toolStripBtnSDConnect.Click += new System.EventHandler(this.toolStripBtnSDConnect_Click);
            // 
            // toolStripBtnDisconnect
            // 
            this.toolStripBtnDisconnect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnDisconnect.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnDisconnect.Image")));
            this.toolStripBtnDisconnect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnDisconnect.Name = "toolStripBtnDisconnect";
            this.toolStripBtnDisconnect.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnDisconnect.Text = "Отключить SD Card устройства";
            this.toolStripBtnDisconnect.Click += new System.EventHandler(this.toolStripBtnDisconnect_Click);
            // 
            // toolStripSeparatorConnect
            // 
            this.toolStripSeparatorConnect.Name = "toolStripSeparatorConnect";
            this.toolStripSeparatorConnect.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparatorConnect1
            // 
            this.toolStripSeparatorConnect1.Name = "toolStripSeparatorConnect1";
            this.toolStripSeparatorConnect1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripBtnCreateFolder
            // 
            this.toolStripBtnCreateFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnCreateFolder.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnCreateFolder.Image")));
            this.toolStripBtnCreateFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnCreateFolder.Name = "toolStripBtnCreateFolder";
            this.toolStripBtnCreateFolder.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnCreateFolder.Text = "Создать папку";
            this.toolStripBtnCreateFolder.Click += new System.EventHandler(this.toolStripBtnCreateFolder_Click);
            // 
            // toolStripBtnDeleteFolder
            // 
            this.toolStripBtnDeleteFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnDeleteFolder.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnDeleteFolder.Image")));
            this.toolStripBtnDeleteFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnDeleteFolder.Name = "toolStripBtnDeleteFolder";
            this.toolStripBtnDeleteFolder.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnDeleteFolder.Text = "Удалить папку";
            this.toolStripBtnDeleteFolder.Click += new System.EventHandler(this.toolStripBtnDeleteFolder_Click);
            // 
            // toolStripBtnChangeAttrFolder
            // 
            this.toolStripBtnChangeAttrFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnChangeAttrFolder.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnChangeAttrFolder.Image")));
            this.toolStripBtnChangeAttrFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnChangeAttrFolder.Name = "toolStripBtnChangeAttrFolder";
            this.toolStripBtnChangeAttrFolder.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnChangeAttrFolder.Text = "Изменить атрибуты папки";
            this.toolStripBtnChangeAttrFolder.Click += new System.EventHandler(this.toolStripBtnChangeAttrFolder_Click);
            // 
            // toolStripBtnRefreshList
            // 
            this.toolStripBtnRefreshList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnRefreshList.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnRefreshList.Image")));
            this.toolStripBtnRefreshList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnRefreshList.Name = "toolStripBtnRefreshList";
            this.toolStripBtnRefreshList.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnRefreshList.Text = "Обновить";
            this.toolStripBtnRefreshList.Click += new System.EventHandler(this.toolStripBtnRefreshList_Click);
            // 
            // toolStripSeparatorFolder
            // 
            this.toolStripSeparatorFolder.Name = "toolStripSeparatorFolder";
            this.toolStripSeparatorFolder.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparatorFolder1
            // 
            this.toolStripSeparatorFolder1.Name = "toolStripSeparatorFolder1";
            this.toolStripSeparatorFolder1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripBtnWriteFile
            // 
            this.toolStripBtnWriteFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnWriteFile.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnWriteFile.Image")));
            this.toolStripBtnWriteFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnWriteFile.Name = "toolStripBtnWriteFile";
            this.toolStripBtnWriteFile.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnWriteFile.Text = "Записать файл в устройство";
            this.toolStripBtnWriteFile.Click += new System.EventHandler(this.toolStripBtnWriteFile_Click);
            // 
            // toolStripBtnReadFile
            // 
            this.toolStripBtnReadFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnReadFile.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnReadFile.Image")));
            this.toolStripBtnReadFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnReadFile.Name = "toolStripBtnReadFile";
            this.toolStripBtnReadFile.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnReadFile.Text = "Выгрузить файл из устройства";
            this.toolStripBtnReadFile.Click += new System.EventHandler(this.toolStripBtnReadFile_Click);
            // 
            // toolStripBtnDeleteFile
            // 
            this.toolStripBtnDeleteFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnDeleteFile.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnDeleteFile.Image")));
            this.toolStripBtnDeleteFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnDeleteFile.Name = "toolStripBtnDeleteFile";
            this.toolStripBtnDeleteFile.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnDeleteFile.Text = "Удалить файл";
            this.toolStripBtnDeleteFile.Click += new System.EventHandler(this.toolStripBtnDeleteFile_Click);
            // 
            // toolStripBtnChangeAttrFile
            // 
            this.toolStripBtnChangeAttrFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnChangeAttrFile.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnChangeAttrFile.Image")));
            this.toolStripBtnChangeAttrFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnChangeAttrFile.Name = "toolStripBtnChangeAttrFile";
            this.toolStripBtnChangeAttrFile.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnChangeAttrFile.Text = "Изменить атрибуты файла";
            this.toolStripBtnChangeAttrFile.Click += new System.EventHandler(this.toolStripBtnChangeAttrFile_Click);
            // 
            // btnFolderUp
            // 
            this.btnFolderUp.Image = ((System.Drawing.Image)(resources.GetObject("btnFolderUp.Image")));
            this.btnFolderUp.Location = new System.Drawing.Point(25, 34);
            this.btnFolderUp.Name = "btnFolderUp";
            this.btnFolderUp.Size = new System.Drawing.Size(20, 20);
            this.btnFolderUp.TabIndex = 2;
            this.btnFolderUp.UseVisualStyleBackColor = true;
            this.btnFolderUp.Click += new System.EventHandler(this.btnFolderUp_Click);
            // 
            // ListViewFilesFolders
            // 
            this.ListViewFilesFolders.FullRowSelect = true;
            this.ListViewFilesFolders.HideSelection = false;
            this.ListViewFilesFolders.Location = new System.Drawing.Point(25, 60);
            this.ListViewFilesFolders.MultiSelect = false;
            this.ListViewFilesFolders.Name = "ListViewFilesFolders";
            this.ListViewFilesFolders.Size = new System.Drawing.Size(599, 203);
            this.ListViewFilesFolders.SmallImageList = this.FoldersFilesImageList;
            this.ListViewFilesFolders.TabIndex = 0;
            this.ListViewFilesFolders.UseCompatibleStateImageBehavior = false;
            this.ListViewFilesFolders.View = System.Windows.Forms.View.Details;
            // 
            // FoldersFilesImageList
            // 
            this.FoldersFilesImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("FoldersFilesImageList.ImageStream")));
            this.FoldersFilesImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.FoldersFilesImageList.Images.SetKeyName(0, "folder16.png");
            this.FoldersFilesImageList.Images.SetKeyName(1, "txt16.png");
            this.FoldersFilesImageList.Images.SetKeyName(2, "bin16.png");
            this.FoldersFilesImageList.Images.SetKeyName(3, "csv16.png");
            this.FoldersFilesImageList.Images.SetKeyName(4, "doc16.png");
            this.FoldersFilesImageList.Images.SetKeyName(5, "docx16.png");
            this.FoldersFilesImageList.Images.SetKeyName(6, "xls16.png");
            this.FoldersFilesImageList.Images.SetKeyName(7, "xlsx16.png");
            this.FoldersFilesImageList.Images.SetKeyName(8, "pdf16.png");
            this.FoldersFilesImageList.Images.SetKeyName(9, "file16.png");
            // 
            // tabRTC
            // 
            this.tabRTC.Controls.Add(this.lblCalibarateCoefficient);
            this.tabRTC.Controls.Add(this.txtCalibarateCoefficient);
            this.tabRTC.Controls.Add(this.chkSeasonTimeEnable);
            this.tabRTC.Controls.Add(this.btnWriteDateTime);
            this.tabRTC.Controls.Add(this.btnReadDateTime);
            this.tabRTC.Controls.Add(this.lblTimeDifference);
            this.tabRTC.Controls.Add(this.lblDeviceTime);
            this.tabRTC.Controls.Add(this.lblHostTime);
            this.tabRTC.Controls.Add(this.txtTimeDifference);
            this.tabRTC.Controls.Add(this.txtDeviceTime);
            this.tabRTC.Controls.Add(this.cboHostTime);
            this.tabRTC.Location = new System.Drawing.Point(4, 22);
            this.tabRTC.Name = "tabRTC";
            this.tabRTC.Size = new System.Drawing.Size(648, 360);
            this.tabRTC.TabIndex = 7;
            this.tabRTC.Text = "Часы";
            this.tabRTC.UseVisualStyleBackColor = true;
            // 
            // lblCalibarateCoefficient
            // 
            this.lblCalibarateCoefficient.AutoSize = true;
            this.lblCalibarateCoefficient.Enabled = false;
            this.lblCalibarateCoefficient.Location = new System.Drawing.Point(333, 52);
            this.lblCalibarateCoefficient.Name = "lblCalibarateCoefficient";
            this.lblCalibarateCoefficient.Size = new System.Drawing.Size(159, 13);
            this.lblCalibarateCoefficient.TabIndex = 124;
            this.lblCalibarateCoefficient.Text = "Калибровочный коэффициент";
            this.lblCalibarateCoefficient.Visible = false;
            // 
            // txtCalibarateCoefficient
            // 
            this.txtCalibarateCoefficient.BackColor = System.Drawing.SystemColors.Window;
            this.txtCalibarateCoefficient.Location = new System.Drawing.Point(336, 68);
            this.txtCalibarateCoefficient.Name = "txtCalibarateCoefficient";
            this.txtCalibarateCoefficient.ReadOnly = true;
            this.txtCalibarateCoefficient.Size = new System.Drawing.Size(141, 20);
            this.txtCalibarateCoefficient.TabIndex = 123;
            this.txtCalibarateCoefficient.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip.SetToolTip(this.txtCalibarateCoefficient, "Калибровочный коэффициент по времени");
            this.txtCalibarateCoefficient.Visible = false;
            // 
            // chkSeasonTimeEnable
            // 
            this.chkSeasonTimeEnable.AutoSize = true;
            this.chkSeasonTimeEnable.Location = new System.Drawing.Point(338, 18);
            this.chkSeasonTimeEnable.Name = "chkSeasonTimeEnable";
            this.chkSeasonTimeEnable.Size = new System.Drawing.Size(157, 17);
            this.chkSeasonTimeEnable.TabIndex = 121;
            this.chkSeasonTimeEnable.Text = "Автопереход Зима / Лето";
            this.toolTip.SetToolTip(this.chkSeasonTimeEnable, "Флаг автоматического перехода на летнее/зимнее время");
            this.chkSeasonTimeEnable.UseVisualStyleBackColor = true;
            this.chkSeasonTimeEnable.Visible = false;
            // 
            // btnWriteDateTime
            // 
            this.btnWriteDateTime.Location = new System.Drawing.Point(105, 320);
            this.btnWriteDateTime.Name = "btnWriteDateTime";
            this.btnWriteDateTime.Size = new System.Drawing.Size(75, 23);
            this.btnWriteDateTime.TabIndex = 120;
            this.btnWriteDateTime.Text = "Записать";
            this.toolTip.SetToolTip(this.btnWriteDateTime, "Записать в устройство данные из текущей вкладки");
            this.btnWriteDateTime.UseVisualStyleBackColor = true;
            this.btnWriteDateTime.Click += new System.EventHandler(this.btnWriteDateTime_Click);
            // 
            // btnReadDateTime
            // 
            this.btnReadDateTime.Location = new System.Drawing.Point(11, 320);
            this.btnReadDateTime.Name = "btnReadDateTime";
            this.btnReadDateTime.Size = new System.Drawing.Size(75, 23);
            this.btnReadDateTime.TabIndex = 119;
            this.btnReadDateTime.Text = "Прочитать";
            this.toolTip.SetToolTip(this.btnReadDateTime, "Прочитать из устройства данные в текущей вкладке");
            this.btnReadDateTime.UseVisualStyleBackColor = true;
            this.btnReadDateTime.Click += new System.EventHandler(this.btnReadDateTime_Click);
            // 
            // lblTimeDifference
            // 
            this.lblTimeDifference.AutoSize = true;
            this.lblTimeDifference.Location = new System.Drawing.Point(6, 44);
            this.lblTimeDifference.Name = "lblTimeDifference";
            this.lblTimeDifference.Size = new System.Drawing.Size(100, 13);
            this.lblTimeDifference.TabIndex = 118;
            this.lblTimeDifference.Text = "Рассогласование:";
            // 
            // lblDeviceTime
            // 
            this.lblDeviceTime.AutoSize = true;
            this.lblDeviceTime.Location = new System.Drawing.Point(6, 18);
            this.lblDeviceTime.Name = "lblDeviceTime";
            this.lblDeviceTime.Size = new System.Drawing.Size(131, 13);
            this.lblDeviceTime.TabIndex = 117;
            this.lblDeviceTime.Text = "Дата/Время устройства";
            // 
            // lblHostTime
            // 
            this.lblHostTime.AutoSize = true;
            this.lblHostTime.Location = new System.Drawing.Point(6, 71);
            this.lblHostTime.Name = "lblHostTime";
            this.lblHostTime.Size = new System.Drawing.Size(135, 13);
            this.lblHostTime.TabIndex = 116;
            this.lblHostTime.Text = "Устанавливаемое время";
            // 
            // txtTimeDifference
            // 
            this.txtTimeDifference.BackColor = System.Drawing.SystemColors.Window;
            this.txtTimeDifference.Enabled = false;
            this.txtTimeDifference.Location = new System.Drawing.Point(168, 41);
            this.txtTimeDifference.Name = "txtTimeDifference";
            this.txtTimeDifference.ReadOnly = true;
            this.txtTimeDifference.Size = new System.Drawing.Size(141, 20);
            this.txtTimeDifference.TabIndex = 114;
            this.txtTimeDifference.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtDeviceTime
            // 
            this.txtDeviceTime.BackColor = System.Drawing.SystemColors.Window;
            this.txtDeviceTime.Enabled = false;
            this.txtDeviceTime.Location = new System.Drawing.Point(168, 15);
            this.txtDeviceTime.Name = "txtDeviceTime";
            this.txtDeviceTime.ReadOnly = true;
            this.txtDeviceTime.Size = new System.Drawing.Size(141, 20);
            this.txtDeviceTime.TabIndex = 113;
            this.txtDeviceTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip.SetToolTip(this.txtDeviceTime, "Дата и время устройства");
            // 
            // cboHostTime
            // 
            this.cboHostTime.Checked = false;
            this.cboHostTime.CustomFormat = "dd.MM.yyyy HH:mm:ss";
            this.cboHostTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.cboHostTime.Location = new System.Drawing.Point(168, 68);
            this.cboHostTime.Name = "cboHostTime";
            this.cboHostTime.ShowCheckBox = true;
            this.cboHostTime.Size = new System.Drawing.Size(141, 20);
            this.cboHostTime.TabIndex = 115;
            this.toolTip.SetToolTip(this.cboHostTime, "Время, устанавливаемое в устройство");
            // 
            // tabDownload
            // 
            this.tabDownload.Controls.Add(this.chkSelectAllDevices);
            this.tabDownload.Controls.Add(this.pctWaiting);
            this.tabDownload.Controls.Add(this.btnOpenListUpdate);
            this.tabDownload.Controls.Add(this.btnFWUpdateGroup);
            this.tabDownload.Controls.Add(this.lblGroupUpdate);
            this.tabDownload.Controls.Add(this.gridGroupUpdate);
            this.tabDownload.Controls.Add(this.grpInfoFileInformation);
            this.tabDownload.Controls.Add(this.lblDataBlockSize);
            this.tabDownload.Controls.Add(this.udnDataBlockSize);
            this.tabDownload.Controls.Add(this.label7);
            this.tabDownload.Controls.Add(this.btnFWUpdate);
            this.tabDownload.Controls.Add(this.grpBinaryFileInformation);
            this.tabDownload.Controls.Add(this.btnOpenBinaryFile);
            this.tabDownload.Controls.Add(this.lblBinaryInfoFile);
            this.tabDownload.Controls.Add(this.lblBinaryFile);
            this.tabDownload.Controls.Add(this.txtBinaryInfoFile);
            this.tabDownload.Controls.Add(this.txtBinaryFile);
            this.tabDownload.Location = new System.Drawing.Point(4, 22);
            this.tabDownload.Name = "tabDownload";
            this.tabDownload.Size = new System.Drawing.Size(648, 360);
            this.tabDownload.TabIndex = 9;
            this.tabDownload.Text = "FW Update";
            this.tabDownload.UseVisualStyleBackColor = true;
            // 
            // chkSelectAllDevices
            // 
            this.chkSelectAllDevices.AutoSize = true;
            this.chkSelectAllDevices.Location = new System.Drawing.Point(515, 245);
            this.chkSelectAllDevices.Name = "chkSelectAllDevices";
            this.chkSelectAllDevices.Size = new System.Drawing.Size(91, 17);
            this.chkSelectAllDevices.TabIndex = 146;
            this.chkSelectAllDevices.Text = "Выбрать все";
            this.chkSelectAllDevices.UseVisualStyleBackColor = true;
            this.chkSelectAllDevices.CheckedChanged += new System.EventHandler(this.chkSelectAllDevices_CheckedChanged);
            // 
            // pctWaiting
            // 
            this.pctWaiting.Image = ((System.Drawing.Image)(resources.GetObject("pctWaiting.Image")));
            this.pctWaiting.Location = new System.Drawing.Point(515, 212);
            this.pctWaiting.Name = "pctWaiting";
            this.pctWaiting.Size = new System.Drawing.Size(100, 20);
            this.pctWaiting.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pctWaiting.TabIndex = 145;
            this.pctWaiting.TabStop = false;
            this.pctWaiting.Visible = false;
            // 
            // btnOpenListUpdate
            // 
            this.btnOpenListUpdate.Location = new System.Drawing.Point(515, 268);
            this.btnOpenListUpdate.Name = "btnOpenListUpdate";
            this.btnOpenListUpdate.Size = new System.Drawing.Size(100, 23);
            this.btnOpenListUpdate.TabIndex = 144;
            this.btnOpenListUpdate.Text = "Открыть список";
            this.toolTip.SetToolTip(this.btnOpenListUpdate, "Открыть список устройств для обновления прошивки");
            this.btnOpenListUpdate.UseVisualStyleBackColor = true;
            this.btnOpenListUpdate.Click += new System.EventHandler(this.btnOpenListUpdate_Click);
            // 
            // btnFWUpdateGroup
            // 
            this.btnFWUpdateGroup.Enabled = false;
            this.btnFWUpdateGroup.Location = new System.Drawing.Point(515, 297);
            this.btnFWUpdateGroup.Name = "btnFWUpdateGroup";
            this.btnFWUpdateGroup.Size = new System.Drawing.Size(100, 41);
            this.btnFWUpdateGroup.TabIndex = 143;
            this.btnFWUpdateGroup.Text = "Обновить по списку";
            this.toolTip.SetToolTip(this.btnFWUpdateGroup, "Обновить прошивку в устройствах, отмеченных в списке устройств для обновления про" +
        "шивки");
            this.btnFWUpdateGroup.UseVisualStyleBackColor = true;
            this.btnFWUpdateGroup.Click += new System.EventHandler(this.btnFWUpdateGroup_Click);
            // 
            // lblGroupUpdate
            // 
            this.lblGroupUpdate.AutoSize = true;
            this.lblGroupUpdate.Location = new System.Drawing.Point(14, 196);
            this.lblGroupUpdate.Name = "lblGroupUpdate";
            this.lblGroupUpdate.Size = new System.Drawing.Size(391, 13);
            this.lblGroupUpdate.TabIndex = 142;
            this.lblGroupUpdate.Text = "Список устройств для обновления прошивки. Формат файла: IP; Port; Serial";
            // 
            // gridGroupUpdate
            // 
            this.gridGroupUpdate.AllowUserToAddRows = false;
            this.gridGroupUpdate.AllowUserToDeleteRows = false;
            this.gridGroupUpdate.AllowUserToResizeColumns = false;
            this.gridGroupUpdate.AllowUserToResizeRows = false;
            this.gridGroupUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridGroupUpdate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridGroupUpdate.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.gridGroupUpdate.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridGroupUpdate.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colNumber,
            this.colIPAddress,
            this.colPort,
            this.colSerial,
            this.colState,
            this.colRun});
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridGroupUpdate.DefaultCellStyle = dataGridViewCellStyle5;
            this.gridGroupUpdate.EnableHeadersVisualStyles = false;
            this.gridGroupUpdate.Location = new System.Drawing.Point(11, 212);
            this.gridGroupUpdate.MultiSelect = false;
            this.gridGroupUpdate.Name = "gridGroupUpdate";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridGroupUpdate.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.gridGroupUpdate.RowHeadersVisible = false;
            this.gridGroupUpdate.RowTemplate.Height = 18;
            this.gridGroupUpdate.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.gridGroupUpdate.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridGroupUpdate.ShowEditingIcon = false;
            this.gridGroupUpdate.Size = new System.Drawing.Size(486, 126);
            this.gridGroupUpdate.StandardTab = true;
            this.gridGroupUpdate.TabIndex = 141;
            this.gridGroupUpdate.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridGroupUpdate_CellClick);
            this.gridGroupUpdate.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridGroupUpdate_CellContentClick);
            this.gridGroupUpdate.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.gridGroupUpdate_CellFormatting);
            this.gridGroupUpdate.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridGroupUpdate_CellValueChanged);
            // 
            // colNumber
            // 
            this.colNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colNumber.DataPropertyName = "colNumber";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.colNumber.DefaultCellStyle = dataGridViewCellStyle7;
            this.colNumber.FillWeight = 30F;
            this.colNumber.HeaderText = "№";
            this.colNumber.Name = "colNumber";
            this.colNumber.ReadOnly = true;
            this.colNumber.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colNumber.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colIPAddress
            // 
            this.colIPAddress.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colIPAddress.DataPropertyName = "colIPAddress";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.colIPAddress.DefaultCellStyle = dataGridViewCellStyle8;
            this.colIPAddress.FillWeight = 80F;
            this.colIPAddress.HeaderText = "IP Адрес";
            this.colIPAddress.Name = "colIPAddress";
            this.colIPAddress.ReadOnly = true;
            this.colIPAddress.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colIPAddress.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colPort
            // 
            this.colPort.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colPort.DataPropertyName = "colPort";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.colPort.DefaultCellStyle = dataGridViewCellStyle9;
            this.colPort.FillWeight = 50F;
            this.colPort.HeaderText = "Порт";
            this.colPort.Name = "colPort";
            this.colPort.ReadOnly = true;
            this.colPort.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colPort.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colSerial
            // 
            this.colSerial.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSerial.DataPropertyName = "colSerial";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.colSerial.DefaultCellStyle = dataGridViewCellStyle10;
            this.colSerial.FillWeight = 80F;
            this.colSerial.HeaderText = "Серийный номер";
            this.colSerial.Name = "colSerial";
            this.colSerial.ReadOnly = true;
            this.colSerial.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colSerial.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colState
            // 
            this.colState.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colState.DataPropertyName = "colState";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.colState.DefaultCellStyle = dataGridViewCellStyle11;
            this.colState.FillWeight = 60F;
            this.colState.HeaderText = "Статус";
            this.colState.Name = "colState";
            this.colState.ReadOnly = true;
            this.colState.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colState.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colRun
            // 
            this.colRun.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colRun.DataPropertyName = "colRun";
            this.colRun.FillWeight = 30F;
            this.colRun.HeaderText = "Вкл";
            this.colRun.Name = "colRun";
            this.colRun.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // grpInfoFileInformation
            // 
            this.grpInfoFileInformation.Controls.Add(this.lblCRC32InfoFileValue);
            this.grpInfoFileInformation.Controls.Add(this.lblSizeInfoFileValue);
            this.grpInfoFileInformation.Controls.Add(this.lblDateCreateInfoFileValue);
            this.grpInfoFileInformation.Controls.Add(this.lblCRC32InfoFile);
            this.grpInfoFileInformation.Controls.Add(this.lblInfoFileSize);
            this.grpInfoFileInformation.Controls.Add(this.lblDateTimeInfoFile);
            this.grpInfoFileInformation.Location = new System.Drawing.Point(235, 100);
            this.grpInfoFileInformation.Name = "grpInfoFileInformation";
            this.grpInfoFileInformation.Size = new System.Drawing.Size(211, 85);
            this.grpInfoFileInformation.TabIndex = 140;
            this.grpInfoFileInformation.TabStop = false;
            this.grpInfoFileInformation.Text = "Файл контрольных данных";
            // 
            // lblCRC32InfoFileValue
            // 
            this.lblCRC32InfoFileValue.AutoSize = true;
            this.lblCRC32InfoFileValue.Location = new System.Drawing.Point(96, 60);
            this.lblCRC32InfoFileValue.Name = "lblCRC32InfoFileValue";
            this.lblCRC32InfoFileValue.Size = new System.Drawing.Size(35, 13);
            this.lblCRC32InfoFileValue.TabIndex = 84;
            this.lblCRC32InfoFileValue.Text = "Crc32";
            // 
            // lblSizeInfoFileValue
            // 
            this.lblSizeInfoFileValue.AutoSize = true;
            this.lblSizeInfoFileValue.Location = new System.Drawing.Point(96, 40);
            this.lblSizeInfoFileValue.Name = "lblSizeInfoFileValue";
            this.lblSizeInfoFileValue.Size = new System.Drawing.Size(27, 13);
            this.lblSizeInfoFileValue.TabIndex = 83;
            this.lblSizeInfoFileValue.Text = "Size";
            // 
            // lblDateCreateInfoFileValue
            // 
            this.lblDateCreateInfoFileValue.AutoSize = true;
            this.lblDateCreateInfoFileValue.Location = new System.Drawing.Point(96, 20);
            this.lblDateCreateInfoFileValue.Name = "lblDateCreateInfoFileValue";
            this.lblDateCreateInfoFileValue.Size = new System.Drawing.Size(30, 13);
            this.lblDateCreateInfoFileValue.TabIndex = 82;
            this.lblDateCreateInfoFileValue.Text = "Date";
            // 
            // lblCRC32InfoFile
            // 
            this.lblCRC32InfoFile.AutoSize = true;
            this.lblCRC32InfoFile.Location = new System.Drawing.Point(6, 60);
            this.lblCRC32InfoFile.Name = "lblCRC32InfoFile";
            this.lblCRC32InfoFile.Size = new System.Drawing.Size(44, 13);
            this.lblCRC32InfoFile.TabIndex = 81;
            this.lblCRC32InfoFile.Text = "CRC32:";
            // 
            // lblInfoFileSize
            // 
            this.lblInfoFileSize.AutoSize = true;
            this.lblInfoFileSize.Location = new System.Drawing.Point(6, 40);
            this.lblInfoFileSize.Name = "lblInfoFileSize";
            this.lblInfoFileSize.Size = new System.Drawing.Size(84, 13);
            this.lblInfoFileSize.TabIndex = 80;
            this.lblInfoFileSize.Text = "Размер файла:";
            // 
            // lblDateTimeInfoFile
            // 
            this.lblDateTimeInfoFile.AutoSize = true;
            this.lblDateTimeInfoFile.Location = new System.Drawing.Point(6, 20);
            this.lblDateTimeInfoFile.Name = "lblDateTimeInfoFile";
            this.lblDateTimeInfoFile.Size = new System.Drawing.Size(87, 13);
            this.lblDateTimeInfoFile.TabIndex = 79;
            this.lblDateTimeInfoFile.Text = "Дата создания:";
            // 
            // lblDataBlockSize
            // 
            this.lblDataBlockSize.AutoSize = true;
            this.lblDataBlockSize.Location = new System.Drawing.Point(575, 125);
            this.lblDataBlockSize.Name = "lblDataBlockSize";
            this.lblDataBlockSize.Size = new System.Drawing.Size(30, 13);
            this.lblDataBlockSize.TabIndex = 139;
            this.lblDataBlockSize.Text = "байт";
            // 
            // udnDataBlockSize
            // 
            this.udnDataBlockSize.Items.Add("1300");
            this.udnDataBlockSize.Items.Add("1200");
            this.udnDataBlockSize.Items.Add("1100");
            this.udnDataBlockSize.Items.Add("1000");
            this.udnDataBlockSize.Items.Add("900");
            this.udnDataBlockSize.Items.Add("800");
            this.udnDataBlockSize.Items.Add("700");
            this.udnDataBlockSize.Items.Add("600");
            this.udnDataBlockSize.Items.Add("500");
            this.udnDataBlockSize.Items.Add("400");
            this.udnDataBlockSize.Items.Add("300");
            this.udnDataBlockSize.Items.Add("200");
            this.udnDataBlockSize.Items.Add("100");
            this.udnDataBlockSize.Items.Add("По умолчанию");
            this.udnDataBlockSize.Location = new System.Drawing.Point(469, 123);
            this.udnDataBlockSize.Name = "udnDataBlockSize";
            this.udnDataBlockSize.Size = new System.Drawing.Size(100, 20);
            this.udnDataBlockSize.TabIndex = 138;
            this.toolTip.SetToolTip(this.udnDataBlockSize, "Размер блока данных, отсылаемых в пакете данных");
            this.udnDataBlockSize.SelectedItemChanged += new System.EventHandler(this.udnDataBlockSize_SelectedItemChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(466, 105);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(119, 13);
            this.label7.TabIndex = 137;
            this.label7.Text = "Размер блока данных";
            // 
            // btnFWUpdate
            // 
            this.btnFWUpdate.Enabled = false;
            this.btnFWUpdate.Location = new System.Drawing.Point(469, 155);
            this.btnFWUpdate.Name = "btnFWUpdate";
            this.btnFWUpdate.Size = new System.Drawing.Size(100, 23);
            this.btnFWUpdate.TabIndex = 121;
            this.btnFWUpdate.Text = "Обновить";
            this.toolTip.SetToolTip(this.btnFWUpdate, "Обновить прошивку в устройстве с указанным серийным номером");
            this.btnFWUpdate.UseVisualStyleBackColor = true;
            this.btnFWUpdate.Click += new System.EventHandler(this.btnFWUpdate_Click);
            // 
            // grpBinaryFileInformation
            // 
            this.grpBinaryFileInformation.Controls.Add(this.lblCRC32BinaryFileValue);
            this.grpBinaryFileInformation.Controls.Add(this.lblSizeBinaryFileValue);
            this.grpBinaryFileInformation.Controls.Add(this.lblDateCreateBinaryFileValue);
            this.grpBinaryFileInformation.Controls.Add(this.lblCRC32File);
            this.grpBinaryFileInformation.Controls.Add(this.lblFileSize);
            this.grpBinaryFileInformation.Controls.Add(this.lblDateTimeFile);
            this.grpBinaryFileInformation.Location = new System.Drawing.Point(11, 100);
            this.grpBinaryFileInformation.Name = "grpBinaryFileInformation";
            this.grpBinaryFileInformation.Size = new System.Drawing.Size(211, 85);
            this.grpBinaryFileInformation.TabIndex = 78;
            this.grpBinaryFileInformation.TabStop = false;
            this.grpBinaryFileInformation.Text = "Файл образа прошивки";
            // 
            // lblCRC32BinaryFileValue
            // 
            this.lblCRC32BinaryFileValue.AutoSize = true;
            this.lblCRC32BinaryFileValue.Location = new System.Drawing.Point(96, 60);
            this.lblCRC32BinaryFileValue.Name = "lblCRC32BinaryFileValue";
            this.lblCRC32BinaryFileValue.Size = new System.Drawing.Size(35, 13);
            this.lblCRC32BinaryFileValue.TabIndex = 84;
            this.lblCRC32BinaryFileValue.Text = "Crc32";
            // 
            // lblSizeBinaryFileValue
            // 
            this.lblSizeBinaryFileValue.AutoSize = true;
            this.lblSizeBinaryFileValue.Location = new System.Drawing.Point(96, 40);
            this.lblSizeBinaryFileValue.Name = "lblSizeBinaryFileValue";
            this.lblSizeBinaryFileValue.Size = new System.Drawing.Size(27, 13);
            this.lblSizeBinaryFileValue.TabIndex = 83;
            this.lblSizeBinaryFileValue.Text = "Size";
            // 
            // lblDateCreateBinaryFileValue
            // 
            this.lblDateCreateBinaryFileValue.AutoSize = true;
            this.lblDateCreateBinaryFileValue.Location = new System.Drawing.Point(96, 20);
            this.lblDateCreateBinaryFileValue.Name = "lblDateCreateBinaryFileValue";
            this.lblDateCreateBinaryFileValue.Size = new System.Drawing.Size(30, 13);
            this.lblDateCreateBinaryFileValue.TabIndex = 82;
            this.lblDateCreateBinaryFileValue.Text = "Date";
            // 
            // lblCRC32File
            // 
            this.lblCRC32File.AutoSize = true;
            this.lblCRC32File.Location = new System.Drawing.Point(6, 60);
            this.lblCRC32File.Name = "lblCRC32File";
            this.lblCRC32File.Size = new System.Drawing.Size(44, 13);
            this.lblCRC32File.TabIndex = 81;
            this.lblCRC32File.Text = "CRC32:";
            // 
            // lblFileSize
            // 
            this.lblFileSize.AutoSize = true;
            this.lblFileSize.Location = new System.Drawing.Point(6, 40);
            this.lblFileSize.Name = "lblFileSize";
            this.lblFileSize.Size = new System.Drawing.Size(84, 13);
            this.lblFileSize.TabIndex = 80;
            this.lblFileSize.Text = "Размер файла:";
            // 
            // lblDateTimeFile
            // 
            this.lblDateTimeFile.AutoSize = true;
            this.lblDateTimeFile.Location = new System.Drawing.Point(6, 20);
            this.lblDateTimeFile.Name = "lblDateTimeFile";
            this.lblDateTimeFile.Size = new System.Drawing.Size(87, 13);
            this.lblDateTimeFile.TabIndex = 79;
            this.lblDateTimeFile.Text = "Дата создания:";
            // 
            // btnOpenBinaryFile
            // 
            this.btnOpenBinaryFile.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenBinaryFile.Image")));
            this.btnOpenBinaryFile.Location = new System.Drawing.Point(591, 21);
            this.btnOpenBinaryFile.Name = "btnOpenBinaryFile";
            this.btnOpenBinaryFile.Size = new System.Drawing.Size(45, 38);
            this.btnOpenBinaryFile.TabIndex = 77;
            this.btnOpenBinaryFile.Text = "...";
            this.toolTip.SetToolTip(this.btnOpenBinaryFile, "Выбор файла образа прошивки");
            this.btnOpenBinaryFile.UseVisualStyleBackColor = true;
            this.btnOpenBinaryFile.Click += new System.EventHandler(this.btnOpenBinaryFile_Click);
            // 
            // lblBinaryInfoFile
            // 
            this.lblBinaryInfoFile.AutoSize = true;
            this.lblBinaryInfoFile.Location = new System.Drawing.Point(14, 57);
            this.lblBinaryInfoFile.Name = "lblBinaryInfoFile";
            this.lblBinaryInfoFile.Size = new System.Drawing.Size(237, 13);
            this.lblBinaryInfoFile.TabIndex = 76;
            this.lblBinaryInfoFile.Text = "Файл контрольных данных образа прошивки";
            // 
            // lblBinaryFile
            // 
            this.lblBinaryFile.AutoSize = true;
            this.lblBinaryFile.Location = new System.Drawing.Point(11, 15);
            this.lblBinaryFile.Name = "lblBinaryFile";
            this.lblBinaryFile.Size = new System.Drawing.Size(128, 13);
            this.lblBinaryFile.TabIndex = 75;
            this.lblBinaryFile.Text = "Файл образа прошивки";
            // 
            // txtBinaryInfoFile
            // 
            this.txtBinaryInfoFile.Location = new System.Drawing.Point(11, 73);
            this.txtBinaryInfoFile.Name = "txtBinaryInfoFile";
            this.txtBinaryInfoFile.ReadOnly = true;
            this.txtBinaryInfoFile.Size = new System.Drawing.Size(625, 20);
            this.txtBinaryInfoFile.TabIndex = 1;
            this.toolTip.SetToolTip(this.txtBinaryInfoFile, "Файл контрольных данных образа прошивки. (Выбирается автоматически)");
            this.txtBinaryInfoFile.TextChanged += new System.EventHandler(this.txtBinaryInfoFile_TextChanged);
            // 
            // txtBinaryFile
            // 
            this.txtBinaryFile.Location = new System.Drawing.Point(11, 31);
            this.txtBinaryFile.Name = "txtBinaryFile";
            this.txtBinaryFile.ReadOnly = true;
            this.txtBinaryFile.Size = new System.Drawing.Size(574, 20);
            this.txtBinaryFile.TabIndex = 0;
            this.toolTip.SetToolTip(this.txtBinaryFile, "Файл образа прошивки (Обычно имеет расширение *.bin)");
            this.txtBinaryFile.TextChanged += new System.EventHandler(this.txtBinaryFile_TextChanged);
            // 
            // tabMonitoring
            // 
            this.tabMonitoring.Controls.Add(this.btnSend);
            this.tabMonitoring.Controls.Add(this.txtCommand);
            this.tabMonitoring.Controls.Add(this.rtfLog);
            this.tabMonitoring.Location = new System.Drawing.Point(4, 22);
            this.tabMonitoring.Name = "tabMonitoring";
            this.tabMonitoring.Padding = new System.Windows.Forms.Padding(3);
            this.tabMonitoring.Size = new System.Drawing.Size(648, 360);
            this.tabMonitoring.TabIndex = 6;
            this.tabMonitoring.Text = "Мониторинг";
            this.tabMonitoring.UseVisualStyleBackColor = true;
            // 
            // btnSend
            // 
            this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSend.Location = new System.Drawing.Point(354, 323);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(99, 24);
            this.btnSend.TabIndex = 4;
            this.btnSend.Text = "Передать";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // txtCommand
            // 
            this.txtCommand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtCommand.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtCommand.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txtCommand.Location = new System.Drawing.Point(11, 325);
            this.txtCommand.Name = "txtCommand";
            this.txtCommand.Size = new System.Drawing.Size(333, 20);
            this.txtCommand.TabIndex = 2;
            // 
            // rtfLog
            // 
            this.rtfLog.BackColor = System.Drawing.SystemColors.Window;
            this.rtfLog.Location = new System.Drawing.Point(11, 19);
            this.rtfLog.MaxLength = 500;
            this.rtfLog.Name = "rtfLog";
            this.rtfLog.ReadOnly = true;
            this.rtfLog.Size = new System.Drawing.Size(625, 295);
            this.rtfLog.TabIndex = 1;
            this.rtfLog.Text = "";
            // 
            // tabPLC
            // 
            this.tabPLC.Controls.Add(this.lblHighFreq);
            this.tabPLC.Controls.Add(this.lblLowFreq);
            this.tabPLC.Controls.Add(this.lblHighFreqHz);
            this.tabPLC.Controls.Add(this.lblLowFreqHz);
            this.tabPLC.Controls.Add(this.numUpDownHighFreq);
            this.tabPLC.Controls.Add(this.lblWorkFreqPLC);
            this.tabPLC.Controls.Add(this.numUpDownLowFreq);
            this.tabPLC.Controls.Add(this.btnPLCWrite);
            this.tabPLC.Controls.Add(this.btnPLCRead);
            this.tabPLC.Controls.Add(this.label5);
            this.tabPLC.Controls.Add(this.label4);
            this.tabPLC.Controls.Add(this.label3);
            this.tabPLC.Controls.Add(this.label2);
            this.tabPLC.Controls.Add(this.label1);
            this.tabPLC.Controls.Add(this.trackBarOutputPower);
            this.tabPLC.Controls.Add(this.lblPLCOutPower);
            this.tabPLC.Controls.Add(this.lblPLCModulation);
            this.tabPLC.Controls.Add(this.cboPLCModulation);
            this.tabPLC.Controls.Add(this.chkPLCTableEnable);
            this.tabPLC.Controls.Add(this.chkPLCRetranslateEnable);
            this.tabPLC.Controls.Add(this.lblPLCSerial);
            this.tabPLC.Controls.Add(this.txtPLCSerial);
            this.tabPLC.Controls.Add(this.lblPLCVersion);
            this.tabPLC.Controls.Add(this.txtPLCVersion);
            this.tabPLC.Location = new System.Drawing.Point(4, 22);
            this.tabPLC.Name = "tabPLC";
            this.tabPLC.Padding = new System.Windows.Forms.Padding(3);
            this.tabPLC.Size = new System.Drawing.Size(648, 360);
            this.tabPLC.TabIndex = 1;
            this.tabPLC.Text = "PLC";
            this.tabPLC.UseVisualStyleBackColor = true;
            // 
            // lblHighFreq
            // 
            this.lblHighFreq.AutoSize = true;
            this.lblHighFreq.Location = new System.Drawing.Point(352, 107);
            this.lblHighFreq.Name = "lblHighFreq";
            this.lblHighFreq.Size = new System.Drawing.Size(29, 13);
            this.lblHighFreq.TabIndex = 107;
            this.lblHighFreq.Text = "High";
            // 
            // lblLowFreq
            // 
            this.lblLowFreq.AutoSize = true;
            this.lblLowFreq.Location = new System.Drawing.Point(352, 82);
            this.lblLowFreq.Name = "lblLowFreq";
            this.lblLowFreq.Size = new System.Drawing.Size(27, 13);
            this.lblLowFreq.TabIndex = 106;
            this.lblLowFreq.Text = "Low";
            // 
            // lblHighFreqHz
            // 
            this.lblHighFreqHz.AutoSize = true;
            this.lblHighFreqHz.Location = new System.Drawing.Point(457, 107);
            this.lblHighFreqHz.Name = "lblHighFreqHz";
            this.lblHighFreqHz.Size = new System.Drawing.Size(19, 13);
            this.lblHighFreqHz.TabIndex = 105;
            this.lblHighFreqHz.Text = "Гц";
            // 
            // lblLowFreqHz
            // 
            this.lblLowFreqHz.AutoSize = true;
            this.lblLowFreqHz.Location = new System.Drawing.Point(457, 82);
            this.lblLowFreqHz.Name = "lblLowFreqHz";
            this.lblLowFreqHz.Size = new System.Drawing.Size(19, 13);
            this.lblLowFreqHz.TabIndex = 104;
            this.lblLowFreqHz.Text = "Гц";
            // 
            // numUpDownHighFreq
            // 
            this.numUpDownHighFreq.Location = new System.Drawing.Point(385, 105);
            this.numUpDownHighFreq.Maximum = new decimal(new int[] {
            150000,
            0,
            0,
            0});
            this.numUpDownHighFreq.Minimum = new decimal(new int[] {
            9000,
            0,
            0,
            0});
            this.numUpDownHighFreq.Name = "numUpDownHighFreq";
            this.numUpDownHighFreq.Size = new System.Drawing.Size(66, 20);
            this.numUpDownHighFreq.TabIndex = 103;
            this.numUpDownHighFreq.Value = new decimal(new int[] {
            115000,
            0,
            0,
            0});
            this.numUpDownHighFreq.ValueChanged += new System.EventHandler(this.numUpDownHighFreq_ValueChanged);
            this.numUpDownHighFreq.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numUpDownHighFreq_KeyDown);
            // 
            // lblWorkFreqPLC
            // 
            this.lblWorkFreqPLC.AutoSize = true;
            this.lblWorkFreqPLC.Location = new System.Drawing.Point(352, 64);
            this.lblWorkFreqPLC.Name = "lblWorkFreqPLC";
            this.lblWorkFreqPLC.Size = new System.Drawing.Size(160, 13);
            this.lblWorkFreqPLC.TabIndex = 102;
            this.lblWorkFreqPLC.Text = "Рабочая частота модема PLC:";
            // 
            // numUpDownLowFreq
            // 
            this.numUpDownLowFreq.Location = new System.Drawing.Point(385, 80);
            this.numUpDownLowFreq.Maximum = new decimal(new int[] {
            150000,
            0,
            0,
            0});
            this.numUpDownLowFreq.Minimum = new decimal(new int[] {
            9000,
            0,
            0,
            0});
            this.numUpDownLowFreq.Name = "numUpDownLowFreq";
            this.numUpDownLowFreq.Size = new System.Drawing.Size(66, 20);
            this.numUpDownLowFreq.TabIndex = 101;
            this.numUpDownLowFreq.Value = new decimal(new int[] {
            98000,
            0,
            0,
            0});
            this.numUpDownLowFreq.ValueChanged += new System.EventHandler(this.numUpDownLowFreq_ValueChanged);
            this.numUpDownLowFreq.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numUpDownLowFreq_KeyDown);
            // 
            // btnPLCWrite
            // 
            this.btnPLCWrite.Location = new System.Drawing.Point(105, 320);
            this.btnPLCWrite.Name = "btnPLCWrite";
            this.btnPLCWrite.Size = new System.Drawing.Size(75, 23);
            this.btnPLCWrite.TabIndex = 100;
            this.btnPLCWrite.Text = "Записать";
            this.toolTip.SetToolTip(this.btnPLCWrite, "Записать в устройство данные из текущей вкладки");
            this.btnPLCWrite.UseVisualStyleBackColor = true;
            this.btnPLCWrite.Click += new System.EventHandler(this.btnPLCWrite_Click);
            // 
            // btnPLCRead
            // 
            this.btnPLCRead.Location = new System.Drawing.Point(11, 320);
            this.btnPLCRead.Name = "btnPLCRead";
            this.btnPLCRead.Size = new System.Drawing.Size(75, 23);
            this.btnPLCRead.TabIndex = 99;
            this.btnPLCRead.Text = "Прочитать";
            this.toolTip.SetToolTip(this.btnPLCRead, "Прочитать из устройства данные в текущей вкладке");
            this.btnPLCRead.UseVisualStyleBackColor = true;
            this.btnPLCRead.Click += new System.EventHandler(this.btnPLCRead_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(148, 130);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(27, 13);
            this.label5.TabIndex = 98;
            this.label5.Text = "90%";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(105, 130);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(27, 13);
            this.label4.TabIndex = 97;
            this.label4.Text = "80%";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(57, 130);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(27, 13);
            this.label3.TabIndex = 96;
            this.label3.Text = "70%";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(191, 130);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 13);
            this.label2.TabIndex = 95;
            this.label2.Text = "100%";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 130);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(27, 13);
            this.label1.TabIndex = 94;
            this.label1.Text = "60%";
            // 
            // trackBarOutputPower
            // 
            this.trackBarOutputPower.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.trackBarOutputPower.Location = new System.Drawing.Point(11, 146);
            this.trackBarOutputPower.Maximum = 100;
            this.trackBarOutputPower.Minimum = 60;
            this.trackBarOutputPower.Name = "trackBarOutputPower";
            this.trackBarOutputPower.Size = new System.Drawing.Size(207, 45);
            this.trackBarOutputPower.SmallChange = 5;
            this.trackBarOutputPower.TabIndex = 93;
            this.trackBarOutputPower.TickFrequency = 5;
            this.trackBarOutputPower.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBarOutputPower.Value = 60;
            this.trackBarOutputPower.Scroll += new System.EventHandler(this.trackBarOutputPower_Scroll);
            // 
            // lblPLCOutPower
            // 
            this.lblPLCOutPower.AutoSize = true;
            this.lblPLCOutPower.Location = new System.Drawing.Point(8, 107);
            this.lblPLCOutPower.Name = "lblPLCOutPower";
            this.lblPLCOutPower.Size = new System.Drawing.Size(254, 13);
            this.lblPLCOutPower.TabIndex = 88;
            this.lblPLCOutPower.Text = "Управление выходной мощностью передатчика:";
            // 
            // lblPLCModulation
            // 
            this.lblPLCModulation.AutoSize = true;
            this.lblPLCModulation.Location = new System.Drawing.Point(6, 71);
            this.lblPLCModulation.Name = "lblPLCModulation";
            this.lblPLCModulation.Size = new System.Drawing.Size(150, 13);
            this.lblPLCModulation.TabIndex = 86;
            this.lblPLCModulation.Text = "Управление модуляцей PLC";
            // 
            // cboPLCModulation
            // 
            this.cboPLCModulation.FormattingEnabled = true;
            this.cboPLCModulation.Items.AddRange(new object[] {
            "Автоматический выбор",
            "B-PSK-9600",
            "Q-PSK-19200",
            "8-PSK-28800",
            "B-PSK coded-4800",
            "Q-PSK coded-9600",
            "B-PSK coded PNA-2400",
            "FSK 1200-1200",
            "FSK 2400-2400",
            "FSK 4800-4800",
            "FSK 9600-9600"});
            this.cboPLCModulation.Location = new System.Drawing.Point(168, 68);
            this.cboPLCModulation.Name = "cboPLCModulation";
            this.cboPLCModulation.Size = new System.Drawing.Size(162, 21);
            this.cboPLCModulation.TabIndex = 85;
            // 
            // chkPLCTableEnable
            // 
            this.chkPLCTableEnable.AutoSize = true;
            this.chkPLCTableEnable.Enabled = false;
            this.chkPLCTableEnable.Location = new System.Drawing.Point(354, 35);
            this.chkPLCTableEnable.Name = "chkPLCTableEnable";
            this.chkPLCTableEnable.Size = new System.Drawing.Size(259, 17);
            this.chkPLCTableEnable.TabIndex = 83;
            this.chkPLCTableEnable.Text = "Использовать таблицу соответствия адресов";
            this.toolTip.SetToolTip(this.chkPLCTableEnable, "Таблица соответствия адресов устанавливает соответствие между 1-байтовыми и 4-бай" +
        "товыми адресами");
            this.chkPLCTableEnable.UseVisualStyleBackColor = true;
            this.chkPLCTableEnable.CheckedChanged += new System.EventHandler(this.chkPLCTableEnable_CheckedChanged);
            // 
            // chkPLCRetranslateEnable
            // 
            this.chkPLCRetranslateEnable.AutoSize = true;
            this.chkPLCRetranslateEnable.Location = new System.Drawing.Point(354, 15);
            this.chkPLCRetranslateEnable.Name = "chkPLCRetranslateEnable";
            this.chkPLCRetranslateEnable.Size = new System.Drawing.Size(231, 17);
            this.chkPLCRetranslateEnable.TabIndex = 81;
            this.chkPLCRetranslateEnable.Text = "Управление ретрансляцией данных PLC";
            this.chkPLCRetranslateEnable.UseVisualStyleBackColor = true;
            this.chkPLCRetranslateEnable.CheckedChanged += new System.EventHandler(this.chkPLCRetranslateEnable_CheckedChanged);
            // 
            // lblPLCSerial
            // 
            this.lblPLCSerial.AutoSize = true;
            this.lblPLCSerial.Location = new System.Drawing.Point(6, 44);
            this.lblPLCSerial.Name = "lblPLCSerial";
            this.lblPLCSerial.Size = new System.Drawing.Size(156, 13);
            this.lblPLCSerial.TabIndex = 80;
            this.lblPLCSerial.Text = "Серийный номер PLC модуля";
            // 
            // txtPLCSerial
            // 
            this.txtPLCSerial.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtPLCSerial.Location = new System.Drawing.Point(168, 41);
            this.txtPLCSerial.MaxLength = 15;
            this.txtPLCSerial.Name = "txtPLCSerial";
            this.txtPLCSerial.Size = new System.Drawing.Size(162, 20);
            this.txtPLCSerial.TabIndex = 79;
            this.txtPLCSerial.Tag = "";
            // 
            // lblPLCVersion
            // 
            this.lblPLCVersion.AutoSize = true;
            this.lblPLCVersion.Location = new System.Drawing.Point(6, 18);
            this.lblPLCVersion.Name = "lblPLCVersion";
            this.lblPLCVersion.Size = new System.Drawing.Size(126, 13);
            this.lblPLCVersion.TabIndex = 78;
            this.lblPLCVersion.Text = "Версия ПО PLC модуля";
            // 
            // txtPLCVersion
            // 
            this.txtPLCVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtPLCVersion.Location = new System.Drawing.Point(168, 15);
            this.txtPLCVersion.MaxLength = 4;
            this.txtPLCVersion.Name = "txtPLCVersion";
            this.txtPLCVersion.Size = new System.Drawing.Size(162, 20);
            this.txtPLCVersion.TabIndex = 77;
            this.txtPLCVersion.Tag = "";
            // 
            // tabGSM
            // 
            this.tabGSM.Controls.Add(this.btnProfile1);
            this.tabGSM.Controls.Add(this.btnProfile2);
            this.tabGSM.Controls.Add(this.btnProfile3);
            this.tabGSM.Controls.Add(this.btnGSMWrite);
            this.tabGSM.Controls.Add(this.btnGSMRead);
            this.tabGSM.Controls.Add(this.gridGSM);
            this.tabGSM.Location = new System.Drawing.Point(4, 22);
            this.tabGSM.Name = "tabGSM";
            this.tabGSM.Padding = new System.Windows.Forms.Padding(3);
            this.tabGSM.Size = new System.Drawing.Size(648, 360);
            this.tabGSM.TabIndex = 2;
            this.tabGSM.Text = "GSM";
            this.tabGSM.UseVisualStyleBackColor = true;
            // 
            // btnProfile1
            // 
            this.btnProfile1.Location = new System.Drawing.Point(279, 320);
            this.btnProfile1.Name = "btnProfile1";
            this.btnProfile1.Size = new System.Drawing.Size(75, 23);
            this.btnProfile1.TabIndex = 108;
            this.btnProfile1.Text = "Профиль 1";
            this.toolTip.SetToolTip(this.btnProfile1, "Загрузить в таблицу данные профиля 1");
            this.btnProfile1.UseVisualStyleBackColor = true;
            // 
            // btnProfile2
            // 
            this.btnProfile2.Location = new System.Drawing.Point(369, 320);
            this.btnProfile2.Name = "btnProfile2";
            this.btnProfile2.Size = new System.Drawing.Size(75, 23);
            this.btnProfile2.TabIndex = 107;
            this.btnProfile2.Text = "Профиль 2";
            this.toolTip.SetToolTip(this.btnProfile2, "Загрузить в таблицу данные профиля 2");
            this.btnProfile2.UseVisualStyleBackColor = true;
            // 
            // btnProfile3
            // 
            this.btnProfile3.Location = new System.Drawing.Point(459, 320);
            this.btnProfile3.Name = "btnProfile3";
            this.btnProfile3.Size = new System.Drawing.Size(75, 23);
            this.btnProfile3.TabIndex = 106;
            this.btnProfile3.Text = "Профиль 3";
            this.toolTip.SetToolTip(this.btnProfile3, "Загрузить в таблицу данные профиля 3");
            this.btnProfile3.UseVisualStyleBackColor = true;
            // 
            // btnGSMWrite
            // 
            this.btnGSMWrite.Location = new System.Drawing.Point(105, 320);
            this.btnGSMWrite.Name = "btnGSMWrite";
            this.btnGSMWrite.Size = new System.Drawing.Size(75, 23);
            this.btnGSMWrite.TabIndex = 102;
            this.btnGSMWrite.Text = "Записать";
            this.toolTip.SetToolTip(this.btnGSMWrite, "Записать в устройство данные из текущей вкладки");
            this.btnGSMWrite.UseVisualStyleBackColor = true;
            this.btnGSMWrite.Click += new System.EventHandler(this.btnGSMWrite_Click);
            // 
            // btnGSMRead
            // 
            this.btnGSMRead.Location = new System.Drawing.Point(11, 320);
            this.btnGSMRead.Name = "btnGSMRead";
            this.btnGSMRead.Size = new System.Drawing.Size(75, 23);
            this.btnGSMRead.TabIndex = 101;
            this.btnGSMRead.Text = "Прочитать";
            this.toolTip.SetToolTip(this.btnGSMRead, "Прочитать из устройства данные в текущей вкладке");
            this.btnGSMRead.UseVisualStyleBackColor = true;
            this.btnGSMRead.Click += new System.EventHandler(this.btnGSMRead_Click);
            // 
            // gridGSM
            // 
            this.gridGSM.AllowUserToAddRows = false;
            this.gridGSM.AllowUserToDeleteRows = false;
            this.gridGSM.AllowUserToResizeColumns = false;
            this.gridGSM.AllowUserToResizeRows = false;
            this.gridGSM.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridGSM.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridGSM.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle12;
            this.gridGSM.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridGSM.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GSMParameter,
            this.GSMValue});
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridGSM.DefaultCellStyle = dataGridViewCellStyle13;
            this.gridGSM.EnableHeadersVisualStyles = false;
            this.gridGSM.Location = new System.Drawing.Point(10, 16);
            this.gridGSM.MultiSelect = false;
            this.gridGSM.Name = "gridGSM";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle14.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle14.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridGSM.RowHeadersDefaultCellStyle = dataGridViewCellStyle14;
            this.gridGSM.RowHeadersVisible = false;
            this.gridGSM.RowTemplate.Height = 18;
            this.gridGSM.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.gridGSM.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gridGSM.ShowEditingIcon = false;
            this.gridGSM.Size = new System.Drawing.Size(524, 270);
            this.gridGSM.StandardTab = true;
            this.gridGSM.TabIndex = 98;
            this.gridGSM.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridGSM_CellClick);
            this.gridGSM.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridGSM_CellValueChanged);
            this.gridGSM.CurrentCellDirtyStateChanged += new System.EventHandler(this.gridGSM_CurrentCellDirtyStateChanged);
            // 
            // GSMParameter
            // 
            this.GSMParameter.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.GSMParameter.DataPropertyName = "GSMParameter";
            dataGridViewCellStyle15.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GSMParameter.DefaultCellStyle = dataGridViewCellStyle15;
            this.GSMParameter.HeaderText = "Параметр";
            this.GSMParameter.Name = "GSMParameter";
            this.GSMParameter.ReadOnly = true;
            this.GSMParameter.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.GSMParameter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // GSMValue
            // 
            this.GSMValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.GSMValue.DataPropertyName = "GSMValue";
            dataGridViewCellStyle16.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GSMValue.DefaultCellStyle = dataGridViewCellStyle16;
            this.GSMValue.FillWeight = 80F;
            this.GSMValue.HeaderText = "Значение";
            this.GSMValue.Name = "GSMValue";
            this.GSMValue.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.GSMValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tabRF
            // 
            this.tabRF.Controls.Add(this.udnBandwidth);
            this.tabRF.Controls.Add(this.lblBandwidthkHz);
            this.tabRF.Controls.Add(this.lblNumHeaderBytes);
            this.tabRF.Controls.Add(this.cboNumHeaderBytes);
            this.tabRF.Controls.Add(this.lblNumSyncBytes);
            this.tabRF.Controls.Add(this.cboNumSyncBytes);
            this.tabRF.Controls.Add(this.lblBandwidth);
            this.tabRF.Controls.Add(this.lblMessageHeader);
            this.tabRF.Controls.Add(this.txtMessageHeader);
            this.tabRF.Controls.Add(this.lblSynchroBytes);
            this.tabRF.Controls.Add(this.txtSynchroBytes);
            this.tabRF.Controls.Add(this.lblFDKhZ);
            this.tabRF.Controls.Add(this.udnFrequencyDeviation);
            this.tabRF.Controls.Add(this.lblFrequencyDeviation);
            this.tabRF.Controls.Add(this.lblFNMhz);
            this.tabRF.Controls.Add(this.lblNominalFrequency);
            this.tabRF.Controls.Add(this.txtNominalFrequency);
            this.tabRF.Controls.Add(this.rbtn866MHz);
            this.tabRF.Controls.Add(this.rbtn433MHz);
            this.tabRF.Controls.Add(this.lblFrequencyBand);
            this.tabRF.Controls.Add(this.lblFCMHz);
            this.tabRF.Controls.Add(this.lblFrequencyChannel);
            this.tabRF.Controls.Add(this.cboFrequencyChannel);
            this.tabRF.Controls.Add(this.lbl1dBm);
            this.tabRF.Controls.Add(this.lbl2dBm);
            this.tabRF.Controls.Add(this.lbl5dBm);
            this.tabRF.Controls.Add(this.lbl8dBm);
            this.tabRF.Controls.Add(this.lbl11dBm);
            this.tabRF.Controls.Add(this.lbl14dBm);
            this.tabRF.Controls.Add(this.lbl17dBm);
            this.tabRF.Controls.Add(this.lbl20dBm);
            this.tabRF.Controls.Add(this.lblRFOutputPower);
            this.tabRF.Controls.Add(this.trackBarRFOutputPower);
            this.tabRF.Controls.Add(this.lblRFSerial);
            this.tabRF.Controls.Add(this.txtRFSerial);
            this.tabRF.Controls.Add(this.lblRFVersion);
            this.tabRF.Controls.Add(this.txtRFVersion);
            this.tabRF.Controls.Add(this.chkRFTableEnable);
            this.tabRF.Controls.Add(this.btnRFWrite);
            this.tabRF.Controls.Add(this.btnRFRead);
            this.tabRF.Location = new System.Drawing.Point(4, 22);
            this.tabRF.Name = "tabRF";
            this.tabRF.Padding = new System.Windows.Forms.Padding(3);
            this.tabRF.Size = new System.Drawing.Size(648, 360);
            this.tabRF.TabIndex = 3;
            this.tabRF.Text = "RF";
            this.tabRF.UseVisualStyleBackColor = true;
            // 
            // udnBandwidth
            // 
            this.udnBandwidth.Location = new System.Drawing.Point(150, 173);
            this.udnBandwidth.Name = "udnBandwidth";
            this.udnBandwidth.Size = new System.Drawing.Size(143, 20);
            this.udnBandwidth.TabIndex = 149;
            this.udnBandwidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.udnBandwidth_KeyDown);
            this.udnBandwidth.Leave += new System.EventHandler(this.udnBandwidth_Leave);
            // 
            // lblBandwidthkHz
            // 
            this.lblBandwidthkHz.AutoSize = true;
            this.lblBandwidthkHz.Location = new System.Drawing.Point(299, 175);
            this.lblBandwidthkHz.Name = "lblBandwidthkHz";
            this.lblBandwidthkHz.Size = new System.Drawing.Size(25, 13);
            this.lblBandwidthkHz.TabIndex = 148;
            this.lblBandwidthkHz.Text = "кГц";
            // 
            // lblNumHeaderBytes
            // 
            this.lblNumHeaderBytes.AutoSize = true;
            this.lblNumHeaderBytes.Location = new System.Drawing.Point(343, 228);
            this.lblNumHeaderBytes.Name = "lblNumHeaderBytes";
            this.lblNumHeaderBytes.Size = new System.Drawing.Size(121, 13);
            this.lblNumHeaderBytes.TabIndex = 147;
            this.lblNumHeaderBytes.Text = "Число байт заголовка";
            // 
            // cboNumHeaderBytes
            // 
            this.cboNumHeaderBytes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNumHeaderBytes.FormattingEnabled = true;
            this.cboNumHeaderBytes.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4"});
            this.cboNumHeaderBytes.Location = new System.Drawing.Point(299, 225);
            this.cboNumHeaderBytes.Name = "cboNumHeaderBytes";
            this.cboNumHeaderBytes.Size = new System.Drawing.Size(38, 21);
            this.cboNumHeaderBytes.TabIndex = 146;
            // 
            // lblNumSyncBytes
            // 
            this.lblNumSyncBytes.AutoSize = true;
            this.lblNumSyncBytes.Location = new System.Drawing.Point(343, 203);
            this.lblNumSyncBytes.Name = "lblNumSyncBytes";
            this.lblNumSyncBytes.Size = new System.Drawing.Size(145, 13);
            this.lblNumSyncBytes.TabIndex = 145;
            this.lblNumSyncBytes.Text = "Число байт синхронизации";
            // 
            // cboNumSyncBytes
            // 
            this.cboNumSyncBytes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNumSyncBytes.FormattingEnabled = true;
            this.cboNumSyncBytes.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
            this.cboNumSyncBytes.Location = new System.Drawing.Point(299, 200);
            this.cboNumSyncBytes.Name = "cboNumSyncBytes";
            this.cboNumSyncBytes.Size = new System.Drawing.Size(38, 21);
            this.cboNumSyncBytes.TabIndex = 144;
            // 
            // lblBandwidth
            // 
            this.lblBandwidth.AutoSize = true;
            this.lblBandwidth.Location = new System.Drawing.Point(14, 175);
            this.lblBandwidth.Name = "lblBandwidth";
            this.lblBandwidth.Size = new System.Drawing.Size(113, 13);
            this.lblBandwidth.TabIndex = 143;
            this.lblBandwidth.Text = "Полоса пропускания";
            // 
            // lblMessageHeader
            // 
            this.lblMessageHeader.AutoSize = true;
            this.lblMessageHeader.Location = new System.Drawing.Point(14, 229);
            this.lblMessageHeader.Name = "lblMessageHeader";
            this.lblMessageHeader.Size = new System.Drawing.Size(121, 13);
            this.lblMessageHeader.TabIndex = 141;
            this.lblMessageHeader.Text = "Заголовок сообщения";
            // 
            // txtMessageHeader
            // 
            this.txtMessageHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtMessageHeader.Location = new System.Drawing.Point(150, 225);
            this.txtMessageHeader.MaxLength = 15;
            this.txtMessageHeader.Name = "txtMessageHeader";
            this.txtMessageHeader.Size = new System.Drawing.Size(143, 20);
            this.txtMessageHeader.TabIndex = 140;
            this.txtMessageHeader.Tag = "";
            this.txtMessageHeader.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMessageHeader_KeyDown);
            // 
            // lblSynchroBytes
            // 
            this.lblSynchroBytes.AutoSize = true;
            this.lblSynchroBytes.Location = new System.Drawing.Point(14, 203);
            this.lblSynchroBytes.Name = "lblSynchroBytes";
            this.lblSynchroBytes.Size = new System.Drawing.Size(113, 13);
            this.lblSynchroBytes.TabIndex = 139;
            this.lblSynchroBytes.Text = "Байты сихронизации";
            // 
            // txtSynchroBytes
            // 
            this.txtSynchroBytes.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtSynchroBytes.Location = new System.Drawing.Point(150, 199);
            this.txtSynchroBytes.MaxLength = 15;
            this.txtSynchroBytes.Name = "txtSynchroBytes";
            this.txtSynchroBytes.Size = new System.Drawing.Size(143, 20);
            this.txtSynchroBytes.TabIndex = 138;
            this.txtSynchroBytes.Tag = "";
            this.txtSynchroBytes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSynchroBytes_KeyDown);
            // 
            // lblFDKhZ
            // 
            this.lblFDKhZ.AutoSize = true;
            this.lblFDKhZ.Location = new System.Drawing.Point(299, 149);
            this.lblFDKhZ.Name = "lblFDKhZ";
            this.lblFDKhZ.Size = new System.Drawing.Size(25, 13);
            this.lblFDKhZ.TabIndex = 137;
            this.lblFDKhZ.Text = "кГц";
            // 
            // udnFrequencyDeviation
            // 
            this.udnFrequencyDeviation.Location = new System.Drawing.Point(150, 147);
            this.udnFrequencyDeviation.Name = "udnFrequencyDeviation";
            this.udnFrequencyDeviation.Size = new System.Drawing.Size(143, 20);
            this.udnFrequencyDeviation.TabIndex = 136;
            this.udnFrequencyDeviation.KeyDown += new System.Windows.Forms.KeyEventHandler(this.udnFrequencyDeviation_KeyDown);
            this.udnFrequencyDeviation.Leave += new System.EventHandler(this.udnFrequencyDeviation_Leave);
            // 
            // lblFrequencyDeviation
            // 
            this.lblFrequencyDeviation.AutoSize = true;
            this.lblFrequencyDeviation.Location = new System.Drawing.Point(14, 150);
            this.lblFrequencyDeviation.Name = "lblFrequencyDeviation";
            this.lblFrequencyDeviation.Size = new System.Drawing.Size(102, 13);
            this.lblFrequencyDeviation.TabIndex = 135;
            this.lblFrequencyDeviation.Text = "Девиация частоты";
            // 
            // lblFNMhz
            // 
            this.lblFNMhz.AutoSize = true;
            this.lblFNMhz.Location = new System.Drawing.Point(299, 124);
            this.lblFNMhz.Name = "lblFNMhz";
            this.lblFNMhz.Size = new System.Drawing.Size(28, 13);
            this.lblFNMhz.TabIndex = 133;
            this.lblFNMhz.Text = "МГц";
            // 
            // lblNominalFrequency
            // 
            this.lblNominalFrequency.AutoSize = true;
            this.lblNominalFrequency.Location = new System.Drawing.Point(14, 125);
            this.lblNominalFrequency.Name = "lblNominalFrequency";
            this.lblNominalFrequency.Size = new System.Drawing.Size(119, 13);
            this.lblNominalFrequency.TabIndex = 132;
            this.lblNominalFrequency.Text = "Номинальная частота";
            // 
            // txtNominalFrequency
            // 
            this.txtNominalFrequency.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtNominalFrequency.Location = new System.Drawing.Point(150, 121);
            this.txtNominalFrequency.MaxLength = 15;
            this.txtNominalFrequency.Name = "txtNominalFrequency";
            this.txtNominalFrequency.Size = new System.Drawing.Size(143, 20);
            this.txtNominalFrequency.TabIndex = 131;
            this.txtNominalFrequency.Tag = "";
            this.txtNominalFrequency.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNominalFrequency_KeyDown);
            this.txtNominalFrequency.Leave += new System.EventHandler(this.txtNominalFrequency_Leave);
            // 
            // rbtn866MHz
            // 
            this.rbtn866MHz.AutoSize = true;
            this.rbtn866MHz.Location = new System.Drawing.Point(223, 70);
            this.rbtn866MHz.Name = "rbtn866MHz";
            this.rbtn866MHz.Size = new System.Drawing.Size(67, 17);
            this.rbtn866MHz.TabIndex = 130;
            this.rbtn866MHz.Text = "866 МГц";
            this.rbtn866MHz.UseVisualStyleBackColor = true;
            this.rbtn866MHz.Visible = false;
            this.rbtn866MHz.CheckedChanged += new System.EventHandler(this.rbtn866MHz_CheckedChanged);
            // 
            // rbtn433MHz
            // 
            this.rbtn433MHz.AutoSize = true;
            this.rbtn433MHz.Location = new System.Drawing.Point(150, 71);
            this.rbtn433MHz.Name = "rbtn433MHz";
            this.rbtn433MHz.Size = new System.Drawing.Size(67, 17);
            this.rbtn433MHz.TabIndex = 129;
            this.rbtn433MHz.Text = "433 МГц";
            this.rbtn433MHz.UseVisualStyleBackColor = true;
            this.rbtn433MHz.CheckedChanged += new System.EventHandler(this.rbtn433MHz_CheckedChanged);
            // 
            // lblFrequencyBand
            // 
            this.lblFrequencyBand.AutoSize = true;
            this.lblFrequencyBand.Location = new System.Drawing.Point(14, 75);
            this.lblFrequencyBand.Name = "lblFrequencyBand";
            this.lblFrequencyBand.Size = new System.Drawing.Size(94, 13);
            this.lblFrequencyBand.TabIndex = 128;
            this.lblFrequencyBand.Text = "Диапазон частот";
            // 
            // lblFCMHz
            // 
            this.lblFCMHz.AutoSize = true;
            this.lblFCMHz.Location = new System.Drawing.Point(299, 97);
            this.lblFCMHz.Name = "lblFCMHz";
            this.lblFCMHz.Size = new System.Drawing.Size(28, 13);
            this.lblFCMHz.TabIndex = 127;
            this.lblFCMHz.Text = "МГц";
            // 
            // lblFrequencyChannel
            // 
            this.lblFrequencyChannel.AutoSize = true;
            this.lblFrequencyChannel.Location = new System.Drawing.Point(14, 98);
            this.lblFrequencyChannel.Name = "lblFrequencyChannel";
            this.lblFrequencyChannel.Size = new System.Drawing.Size(96, 13);
            this.lblFrequencyChannel.TabIndex = 126;
            this.lblFrequencyChannel.Text = "Частотный канал";
            // 
            // cboFrequencyChannel
            // 
            this.cboFrequencyChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFrequencyChannel.FormattingEnabled = true;
            this.cboFrequencyChannel.Location = new System.Drawing.Point(150, 94);
            this.cboFrequencyChannel.Name = "cboFrequencyChannel";
            this.cboFrequencyChannel.Size = new System.Drawing.Size(143, 21);
            this.cboFrequencyChannel.TabIndex = 125;
            // 
            // lbl1dBm
            // 
            this.lbl1dBm.AutoSize = true;
            this.lbl1dBm.Location = new System.Drawing.Point(363, 51);
            this.lbl1dBm.Name = "lbl1dBm";
            this.lbl1dBm.Size = new System.Drawing.Size(28, 13);
            this.lbl1dBm.TabIndex = 124;
            this.lbl1dBm.Text = "+0.5";
            // 
            // lbl2dBm
            // 
            this.lbl2dBm.AutoSize = true;
            this.lbl2dBm.Location = new System.Drawing.Point(404, 51);
            this.lbl2dBm.Name = "lbl2dBm";
            this.lbl2dBm.Size = new System.Drawing.Size(19, 13);
            this.lbl2dBm.TabIndex = 123;
            this.lbl2dBm.Text = "+1";
            // 
            // lbl5dBm
            // 
            this.lbl5dBm.AutoSize = true;
            this.lbl5dBm.Location = new System.Drawing.Point(432, 51);
            this.lbl5dBm.Name = "lbl5dBm";
            this.lbl5dBm.Size = new System.Drawing.Size(28, 13);
            this.lbl5dBm.TabIndex = 122;
            this.lbl5dBm.Text = "+2.5";
            // 
            // lbl8dBm
            // 
            this.lbl8dBm.AutoSize = true;
            this.lbl8dBm.Location = new System.Drawing.Point(475, 51);
            this.lbl8dBm.Name = "lbl8dBm";
            this.lbl8dBm.Size = new System.Drawing.Size(19, 13);
            this.lbl8dBm.TabIndex = 121;
            this.lbl8dBm.Text = "+4";
            // 
            // lbl11dBm
            // 
            this.lbl11dBm.AutoSize = true;
            this.lbl11dBm.Location = new System.Drawing.Point(502, 51);
            this.lbl11dBm.Name = "lbl11dBm";
            this.lbl11dBm.Size = new System.Drawing.Size(28, 13);
            this.lbl11dBm.TabIndex = 120;
            this.lbl11dBm.Text = "+5.5";
            // 
            // lbl14dBm
            // 
            this.lbl14dBm.AutoSize = true;
            this.lbl14dBm.Location = new System.Drawing.Point(541, 51);
            this.lbl14dBm.Name = "lbl14dBm";
            this.lbl14dBm.Size = new System.Drawing.Size(19, 13);
            this.lbl14dBm.TabIndex = 119;
            this.lbl14dBm.Text = "+7";
            // 
            // lbl17dBm
            // 
            this.lbl17dBm.AutoSize = true;
            this.lbl17dBm.Location = new System.Drawing.Point(571, 51);
            this.lbl17dBm.Name = "lbl17dBm";
            this.lbl17dBm.Size = new System.Drawing.Size(28, 13);
            this.lbl17dBm.TabIndex = 118;
            this.lbl17dBm.Text = "+8.5";
            // 
            // lbl20dBm
            // 
            this.lbl20dBm.AutoSize = true;
            this.lbl20dBm.Location = new System.Drawing.Point(612, 51);
            this.lbl20dBm.Name = "lbl20dBm";
            this.lbl20dBm.Size = new System.Drawing.Size(25, 13);
            this.lbl20dBm.TabIndex = 117;
            this.lbl20dBm.Text = "+10";
            // 
            // lblRFOutputPower
            // 
            this.lblRFOutputPower.AutoSize = true;
            this.lblRFOutputPower.Location = new System.Drawing.Point(445, 20);
            this.lblRFOutputPower.Name = "lblRFOutputPower";
            this.lblRFOutputPower.Size = new System.Drawing.Size(139, 13);
            this.lblRFOutputPower.TabIndex = 116;
            this.lblRFOutputPower.Text = "Выходная мощность, dBm";
            // 
            // trackBarRFOutputPower
            // 
            this.trackBarRFOutputPower.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.trackBarRFOutputPower.LargeChange = 1;
            this.trackBarRFOutputPower.Location = new System.Drawing.Point(364, 68);
            this.trackBarRFOutputPower.Maximum = 7;
            this.trackBarRFOutputPower.Name = "trackBarRFOutputPower";
            this.trackBarRFOutputPower.Size = new System.Drawing.Size(272, 45);
            this.trackBarRFOutputPower.TabIndex = 115;
            this.trackBarRFOutputPower.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBarRFOutputPower.Value = 7;
            // 
            // lblRFSerial
            // 
            this.lblRFSerial.AutoSize = true;
            this.lblRFSerial.Location = new System.Drawing.Point(14, 49);
            this.lblRFSerial.Name = "lblRFSerial";
            this.lblRFSerial.Size = new System.Drawing.Size(133, 13);
            this.lblRFSerial.TabIndex = 114;
            this.lblRFSerial.Text = "Серийный номер модуля";
            // 
            // txtRFSerial
            // 
            this.txtRFSerial.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtRFSerial.Location = new System.Drawing.Point(150, 46);
            this.txtRFSerial.MaxLength = 15;
            this.txtRFSerial.Name = "txtRFSerial";
            this.txtRFSerial.Size = new System.Drawing.Size(143, 20);
            this.txtRFSerial.TabIndex = 112;
            this.txtRFSerial.Tag = "";
            // 
            // lblRFVersion
            // 
            this.lblRFVersion.AutoSize = true;
            this.lblRFVersion.Location = new System.Drawing.Point(14, 24);
            this.lblRFVersion.Name = "lblRFVersion";
            this.lblRFVersion.Size = new System.Drawing.Size(120, 13);
            this.lblRFVersion.TabIndex = 113;
            this.lblRFVersion.Text = "Версия ПО RF модуля";
            // 
            // txtRFVersion
            // 
            this.txtRFVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtRFVersion.Location = new System.Drawing.Point(150, 20);
            this.txtRFVersion.MaxLength = 4;
            this.txtRFVersion.Name = "txtRFVersion";
            this.txtRFVersion.Size = new System.Drawing.Size(143, 20);
            this.txtRFVersion.TabIndex = 111;
            this.txtRFVersion.Tag = "";
            // 
            // chkRFTableEnable
            // 
            this.chkRFTableEnable.AutoSize = true;
            this.chkRFTableEnable.Enabled = false;
            this.chkRFTableEnable.Location = new System.Drawing.Point(365, 128);
            this.chkRFTableEnable.Name = "chkRFTableEnable";
            this.chkRFTableEnable.Size = new System.Drawing.Size(259, 17);
            this.chkRFTableEnable.TabIndex = 109;
            this.chkRFTableEnable.Text = "Использовать таблицу соответствия адресов";
            this.toolTip.SetToolTip(this.chkRFTableEnable, "Таблица соответствия адресов устанавливает соответствие между 1-байтовыми и 4-бай" +
        "товыми адресами");
            this.chkRFTableEnable.UseVisualStyleBackColor = true;
            this.chkRFTableEnable.CheckedChanged += new System.EventHandler(this.chkRFTableEnable_CheckedChanged);
            // 
            // btnRFWrite
            // 
            this.btnRFWrite.Location = new System.Drawing.Point(105, 320);
            this.btnRFWrite.Name = "btnRFWrite";
            this.btnRFWrite.Size = new System.Drawing.Size(75, 23);
            this.btnRFWrite.TabIndex = 104;
            this.btnRFWrite.Text = "Записать";
            this.toolTip.SetToolTip(this.btnRFWrite, "Записать в устройство данные из текущей вкладки");
            this.btnRFWrite.UseVisualStyleBackColor = true;
            this.btnRFWrite.Click += new System.EventHandler(this.btnRFWrite_Click);
            // 
            // btnRFRead
            // 
            this.btnRFRead.Location = new System.Drawing.Point(11, 320);
            this.btnRFRead.Name = "btnRFRead";
            this.btnRFRead.Size = new System.Drawing.Size(75, 23);
            this.btnRFRead.TabIndex = 103;
            this.btnRFRead.Tag = "";
            this.btnRFRead.Text = "Прочитать";
            this.toolTip.SetToolTip(this.btnRFRead, "Прочитать из устройства данные в текущей вкладке");
            this.btnRFRead.UseVisualStyleBackColor = true;
            this.btnRFRead.Click += new System.EventHandler(this.btnRFRead_Click);
            // 
            // tabRS485
            // 
            this.tabRS485.Controls.Add(this.chkRS485TableEnable);
            this.tabRS485.Controls.Add(this.gridRS485);
            this.tabRS485.Controls.Add(this.btnRS485Write);
            this.tabRS485.Controls.Add(this.btnRS485Read);
            this.tabRS485.Location = new System.Drawing.Point(4, 22);
            this.tabRS485.Name = "tabRS485";
            this.tabRS485.Padding = new System.Windows.Forms.Padding(3);
            this.tabRS485.Size = new System.Drawing.Size(648, 360);
            this.tabRS485.TabIndex = 4;
            this.tabRS485.Text = "RS-485";
            this.tabRS485.UseVisualStyleBackColor = true;
            // 
            // chkRS485TableEnable
            // 
            this.chkRS485TableEnable.AutoSize = true;
            this.chkRS485TableEnable.Location = new System.Drawing.Point(10, 145);
            this.chkRS485TableEnable.Name = "chkRS485TableEnable";
            this.chkRS485TableEnable.Size = new System.Drawing.Size(259, 17);
            this.chkRS485TableEnable.TabIndex = 107;
            this.chkRS485TableEnable.Text = "Использовать таблицу соответствия адресов";
            this.toolTip.SetToolTip(this.chkRS485TableEnable, "Таблица соответствия адресов устанавливает соответствие между 1-байтовыми и 4-бай" +
        "товыми адресами");
            this.chkRS485TableEnable.UseVisualStyleBackColor = true;
            this.chkRS485TableEnable.CheckedChanged += new System.EventHandler(this.chkRS485TableEnable_CheckedChanged);
            // 
            // gridRS485
            // 
            this.gridRS485.AllowUserToAddRows = false;
            this.gridRS485.AllowUserToDeleteRows = false;
            this.gridRS485.AllowUserToResizeColumns = false;
            this.gridRS485.AllowUserToResizeRows = false;
            this.gridRS485.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridRS485.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle17.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle17.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle17.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle17.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle17.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridRS485.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle17;
            this.gridRS485.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridRS485.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.RS485Parameter,
            this.RS485Value});
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle18.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle18.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle18.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle18.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle18.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridRS485.DefaultCellStyle = dataGridViewCellStyle18;
            this.gridRS485.EnableHeadersVisualStyles = false;
            this.gridRS485.Location = new System.Drawing.Point(10, 16);
            this.gridRS485.MultiSelect = false;
            this.gridRS485.Name = "gridRS485";
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle19.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle19.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle19.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle19.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle19.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridRS485.RowHeadersDefaultCellStyle = dataGridViewCellStyle19;
            this.gridRS485.RowHeadersVisible = false;
            this.gridRS485.RowTemplate.Height = 18;
            this.gridRS485.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.gridRS485.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gridRS485.ShowEditingIcon = false;
            this.gridRS485.Size = new System.Drawing.Size(434, 108);
            this.gridRS485.StandardTab = true;
            this.gridRS485.TabIndex = 106;
            this.gridRS485.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridRS485_CellClick);
            this.gridRS485.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridRS485_CellValueChanged);
            this.gridRS485.CurrentCellDirtyStateChanged += new System.EventHandler(this.gridRS485_CurrentCellDirtyStateChanged);
            // 
            // RS485Parameter
            // 
            this.RS485Parameter.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.RS485Parameter.DataPropertyName = "RS485Parameter";
            dataGridViewCellStyle20.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.RS485Parameter.DefaultCellStyle = dataGridViewCellStyle20;
            this.RS485Parameter.HeaderText = "Параметр";
            this.RS485Parameter.Name = "RS485Parameter";
            this.RS485Parameter.ReadOnly = true;
            this.RS485Parameter.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.RS485Parameter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // RS485Value
            // 
            this.RS485Value.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.RS485Value.DataPropertyName = "RS485Value";
            dataGridViewCellStyle21.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.RS485Value.DefaultCellStyle = dataGridViewCellStyle21;
            this.RS485Value.FillWeight = 80F;
            this.RS485Value.HeaderText = "Значение";
            this.RS485Value.Name = "RS485Value";
            this.RS485Value.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.RS485Value.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnRS485Write
            // 
            this.btnRS485Write.Location = new System.Drawing.Point(105, 320);
            this.btnRS485Write.Name = "btnRS485Write";
            this.btnRS485Write.Size = new System.Drawing.Size(75, 23);
            this.btnRS485Write.TabIndex = 104;
            this.btnRS485Write.Text = "Записать";
            this.toolTip.SetToolTip(this.btnRS485Write, "Записать в устройство данные из текущей вкладки");
            this.btnRS485Write.UseVisualStyleBackColor = true;
            this.btnRS485Write.Click += new System.EventHandler(this.btnRS485Write_Click);
            // 
            // btnRS485Read
            // 
            this.btnRS485Read.Location = new System.Drawing.Point(11, 320);
            this.btnRS485Read.Name = "btnRS485Read";
            this.btnRS485Read.Size = new System.Drawing.Size(75, 23);
            this.btnRS485Read.TabIndex = 103;
            this.btnRS485Read.Text = "Прочитать";
            this.toolTip.SetToolTip(this.btnRS485Read, "Прочитать из устройства данные в текущей вкладке");
            this.btnRS485Read.UseVisualStyleBackColor = true;
            this.btnRS485Read.Click += new System.EventHandler(this.btnRS485Read_Click);
            // 
            // tabEthernet
            // 
            this.tabEthernet.Controls.Add(this.gridEthernet);
            this.tabEthernet.Controls.Add(this.btnEthernetWrite);
            this.tabEthernet.Controls.Add(this.btnEthernetRead);
            this.tabEthernet.Location = new System.Drawing.Point(4, 22);
            this.tabEthernet.Name = "tabEthernet";
            this.tabEthernet.Padding = new System.Windows.Forms.Padding(3);
            this.tabEthernet.Size = new System.Drawing.Size(648, 360);
            this.tabEthernet.TabIndex = 5;
            this.tabEthernet.Text = "Ethernet";
            this.tabEthernet.UseVisualStyleBackColor = true;
            // 
            // gridEthernet
            // 
            this.gridEthernet.AllowUserToAddRows = false;
            this.gridEthernet.AllowUserToDeleteRows = false;
            this.gridEthernet.AllowUserToResizeColumns = false;
            this.gridEthernet.AllowUserToResizeRows = false;
            this.gridEthernet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridEthernet.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle22.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle22.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle22.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle22.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle22.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle22.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridEthernet.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle22;
            this.gridEthernet.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridEthernet.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.EthernetParameter,
            this.EthernetValue});
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle23.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle23.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle23.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle23.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle23.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle23.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridEthernet.DefaultCellStyle = dataGridViewCellStyle23;
            this.gridEthernet.EnableHeadersVisualStyles = false;
            this.gridEthernet.Location = new System.Drawing.Point(11, 16);
            this.gridEthernet.MultiSelect = false;
            this.gridEthernet.Name = "gridEthernet";
            dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle24.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle24.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle24.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle24.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle24.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle24.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridEthernet.RowHeadersDefaultCellStyle = dataGridViewCellStyle24;
            this.gridEthernet.RowHeadersVisible = false;
            this.gridEthernet.RowTemplate.Height = 18;
            this.gridEthernet.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.gridEthernet.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gridEthernet.ShowEditingIcon = false;
            this.gridEthernet.Size = new System.Drawing.Size(434, 270);
            this.gridEthernet.StandardTab = true;
            this.gridEthernet.TabIndex = 105;
            this.gridEthernet.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridEthernet_CellClick);
            this.gridEthernet.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridEthernet_CellValueChanged);
            this.gridEthernet.CurrentCellDirtyStateChanged += new System.EventHandler(this.gridEthernet_CurrentCellDirtyStateChanged);
            // 
            // EthernetParameter
            // 
            this.EthernetParameter.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.EthernetParameter.DataPropertyName = "EthernetParameter";
            dataGridViewCellStyle25.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.EthernetParameter.DefaultCellStyle = dataGridViewCellStyle25;
            this.EthernetParameter.HeaderText = "Параметр";
            this.EthernetParameter.Name = "EthernetParameter";
            this.EthernetParameter.ReadOnly = true;
            this.EthernetParameter.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.EthernetParameter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // EthernetValue
            // 
            this.EthernetValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.EthernetValue.DataPropertyName = "EthernetValue";
            dataGridViewCellStyle26.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.EthernetValue.DefaultCellStyle = dataGridViewCellStyle26;
            this.EthernetValue.FillWeight = 80F;
            this.EthernetValue.HeaderText = "Значение";
            this.EthernetValue.Name = "EthernetValue";
            this.EthernetValue.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.EthernetValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnEthernetWrite
            // 
            this.btnEthernetWrite.Location = new System.Drawing.Point(105, 320);
            this.btnEthernetWrite.Name = "btnEthernetWrite";
            this.btnEthernetWrite.Size = new System.Drawing.Size(75, 23);
            this.btnEthernetWrite.TabIndex = 104;
            this.btnEthernetWrite.Text = "Записать";
            this.toolTip.SetToolTip(this.btnEthernetWrite, "Записать в устройство данные из текущей вкладки");
            this.btnEthernetWrite.UseVisualStyleBackColor = true;
            this.btnEthernetWrite.Click += new System.EventHandler(this.btnEthernetWrite_Click);
            // 
            // btnEthernetRead
            // 
            this.btnEthernetRead.Location = new System.Drawing.Point(11, 320);
            this.btnEthernetRead.Name = "btnEthernetRead";
            this.btnEthernetRead.Size = new System.Drawing.Size(75, 23);
            this.btnEthernetRead.TabIndex = 103;
            this.btnEthernetRead.Tag = "";
            this.btnEthernetRead.Text = "Прочитать";
            this.toolTip.SetToolTip(this.btnEthernetRead, "Прочитать из устройства данные в текущей вкладке");
            this.btnEthernetRead.UseVisualStyleBackColor = true;
            this.btnEthernetRead.Click += new System.EventHandler(this.btnEthernetRead_Click);
            // 
            // tabAddresses
            // 
            this.tabAddresses.Controls.Add(this.btnATBLClearTable);
            this.tabAddresses.Controls.Add(this.btnATBLWriteTable);
            this.tabAddresses.Controls.Add(this.btnATBLReadTable);
            this.tabAddresses.Controls.Add(this.btnATBLExport);
            this.tabAddresses.Controls.Add(this.btnATBLImport);
            this.tabAddresses.Controls.Add(this.gridAddressTable);
            this.tabAddresses.Controls.Add(this.lblAddressTable);
            this.tabAddresses.Location = new System.Drawing.Point(4, 22);
            this.tabAddresses.Name = "tabAddresses";
            this.tabAddresses.Padding = new System.Windows.Forms.Padding(3);
            this.tabAddresses.Size = new System.Drawing.Size(648, 360);
            this.tabAddresses.TabIndex = 8;
            this.tabAddresses.Text = "Таблица адресов";
            this.tabAddresses.UseVisualStyleBackColor = true;
            // 
            // btnATBLClearTable
            // 
            this.btnATBLClearTable.Location = new System.Drawing.Point(299, 224);
            this.btnATBLClearTable.Name = "btnATBLClearTable";
            this.btnATBLClearTable.Size = new System.Drawing.Size(75, 23);
            this.btnATBLClearTable.TabIndex = 110;
            this.btnATBLClearTable.Text = "Очистить";
            this.toolTip.SetToolTip(this.btnATBLClearTable, "Очистка таблицы соответствия адресов");
            this.btnATBLClearTable.UseVisualStyleBackColor = true;
            this.btnATBLClearTable.Click += new System.EventHandler(this.btnATBLClearTable_Click);
            // 
            // btnATBLWriteTable
            // 
            this.btnATBLWriteTable.Location = new System.Drawing.Point(105, 320);
            this.btnATBLWriteTable.Name = "btnATBLWriteTable";
            this.btnATBLWriteTable.Size = new System.Drawing.Size(75, 23);
            this.btnATBLWriteTable.TabIndex = 109;
            this.btnATBLWriteTable.Text = "Записать";
            this.toolTip.SetToolTip(this.btnATBLWriteTable, "Записать в устройство данные из текущей вкладки");
            this.btnATBLWriteTable.UseVisualStyleBackColor = true;
            this.btnATBLWriteTable.Click += new System.EventHandler(this.btnATBLWriteTable_Click);
            // 
            // btnATBLReadTable
            // 
            this.btnATBLReadTable.Location = new System.Drawing.Point(11, 320);
            this.btnATBLReadTable.Name = "btnATBLReadTable";
            this.btnATBLReadTable.Size = new System.Drawing.Size(75, 23);
            this.btnATBLReadTable.TabIndex = 108;
            this.btnATBLReadTable.Text = "Прочитать";
            this.toolTip.SetToolTip(this.btnATBLReadTable, "Прочитать из устройства данные в текущей вкладке");
            this.btnATBLReadTable.UseVisualStyleBackColor = true;
            this.btnATBLReadTable.Click += new System.EventHandler(this.btnATBLReadTable_Click);
            // 
            // btnATBLExport
            // 
            this.btnATBLExport.Location = new System.Drawing.Point(299, 282);
            this.btnATBLExport.Name = "btnATBLExport";
            this.btnATBLExport.Size = new System.Drawing.Size(75, 23);
            this.btnATBLExport.TabIndex = 107;
            this.btnATBLExport.Text = "Экспорт...";
            this.toolTip.SetToolTip(this.btnATBLExport, "Экпорт таблицы соответствия адресов в файл Excel");
            this.btnATBLExport.UseVisualStyleBackColor = true;
            this.btnATBLExport.Click += new System.EventHandler(this.btnATBLExport_Click);
            // 
            // btnATBLImport
            // 
            this.btnATBLImport.Location = new System.Drawing.Point(299, 253);
            this.btnATBLImport.Name = "btnATBLImport";
            this.btnATBLImport.Size = new System.Drawing.Size(75, 23);
            this.btnATBLImport.TabIndex = 106;
            this.btnATBLImport.Text = "Импорт...";
            this.toolTip.SetToolTip(this.btnATBLImport, "Импорт таблицы соответствия адресов из файла Excel");
            this.btnATBLImport.UseVisualStyleBackColor = true;
            this.btnATBLImport.Click += new System.EventHandler(this.btnATBLImport_Click);
            // 
            // gridAddressTable
            // 
            this.gridAddressTable.AllowUserToAddRows = false;
            this.gridAddressTable.AllowUserToDeleteRows = false;
            this.gridAddressTable.AllowUserToResizeColumns = false;
            this.gridAddressTable.AllowUserToResizeRows = false;
            this.gridAddressTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridAddressTable.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle27.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle27.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle27.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle27.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle27.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle27.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridAddressTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle27;
            this.gridAddressTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridAddressTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.AddressIndex,
            this.AddressValue});
            dataGridViewCellStyle28.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle28.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle28.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle28.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle28.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle28.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle28.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridAddressTable.DefaultCellStyle = dataGridViewCellStyle28;
            this.gridAddressTable.EnableHeadersVisualStyles = false;
            this.gridAddressTable.Location = new System.Drawing.Point(11, 22);
            this.gridAddressTable.MultiSelect = false;
            this.gridAddressTable.Name = "gridAddressTable";
            dataGridViewCellStyle29.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle29.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle29.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle29.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle29.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle29.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle29.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridAddressTable.RowHeadersDefaultCellStyle = dataGridViewCellStyle29;
            this.gridAddressTable.RowHeadersVisible = false;
            this.gridAddressTable.RowTemplate.Height = 18;
            this.gridAddressTable.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.gridAddressTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gridAddressTable.ShowEditingIcon = false;
            this.gridAddressTable.Size = new System.Drawing.Size(282, 283);
            this.gridAddressTable.StandardTab = true;
            this.gridAddressTable.TabIndex = 105;
            this.gridAddressTable.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridAddressTable_CellValueChanged);
            // 
            // AddressIndex
            // 
            this.AddressIndex.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.AddressIndex.DataPropertyName = "AddressIndex";
            dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.AddressIndex.DefaultCellStyle = dataGridViewCellStyle30;
            this.AddressIndex.FillWeight = 50F;
            this.AddressIndex.HeaderText = "1-байтовый адрес";
            this.AddressIndex.Name = "AddressIndex";
            this.AddressIndex.ReadOnly = true;
            this.AddressIndex.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.AddressIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // AddressValue
            // 
            this.AddressValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.AddressValue.DataPropertyName = "AddressValue";
            dataGridViewCellStyle31.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.AddressValue.DefaultCellStyle = dataGridViewCellStyle31;
            this.AddressValue.HeaderText = "4-байтовый адрес";
            this.AddressValue.Name = "AddressValue";
            this.AddressValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // lblAddressTable
            // 
            this.lblAddressTable.AutoSize = true;
            this.lblAddressTable.Location = new System.Drawing.Point(8, 6);
            this.lblAddressTable.Name = "lblAddressTable";
            this.lblAddressTable.Size = new System.Drawing.Size(167, 13);
            this.lblAddressTable.TabIndex = 104;
            this.lblAddressTable.Text = "Таблица соответствия адресов";
            // 
            // toolStripMain
            // 
            this.toolStripMain.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripConnect,
            this.toolStripDisconnect,
            this.toolStripSave,
            this.toolStripSaveToFlash,
            this.toolStripSeparator1,
            this.toolStripReset,
            this.toolStripEraseFlash,
            this.toolStripRestart,
            this.toolStripSeparator2,
            this.toolStripSetSerial,
            this.toolStripProgressBar,
            this.toolStripSeparator3,
            this.toolStripGetSerial,
            this.toolStripSeparator4,
            this.toolStripAbout});
            this.toolStripMain.Location = new System.Drawing.Point(0, 0);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.Size = new System.Drawing.Size(680, 25);
            this.toolStripMain.TabIndex = 64;
            this.toolStripMain.Text = "toolStrip1";
            // 
            // toolStripConnect
            // 
            this.toolStripConnect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripConnect.Image = ((System.Drawing.Image)(resources.GetObject("toolStripConnect.Image")));
            this.toolStripConnect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripConnect.Name = "toolStripConnect";
            this.toolStripConnect.Size = new System.Drawing.Size(23, 22);
            this.toolStripConnect.Text = "Подключить";
            this.toolStripConnect.ToolTipText = "Прочитать все данные из устройства";
            this.toolStripConnect.Click += new System.EventHandler(this.toolStripConnect_Click);
            // 
            // toolStripDisconnect
            // 
            this.toolStripDisconnect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDisconnect.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDisconnect.Image")));
            this.toolStripDisconnect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDisconnect.Name = "toolStripDisconnect";
            this.toolStripDisconnect.Size = new System.Drawing.Size(23, 22);
            this.toolStripDisconnect.Text = "Отключить";
            this.toolStripDisconnect.ToolTipText = "Отключить соединение";
            this.toolStripDisconnect.Click += new System.EventHandler(this.toolStripDisconnect_Click);
            // 
            // toolStripSave
            // 
            this.toolStripSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSave.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSave.Image")));
            this.toolStripSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSave.Name = "toolStripSave";
            this.toolStripSave.Size = new System.Drawing.Size(23, 22);
            this.toolStripSave.Text = "Сохранить";
            this.toolStripSave.ToolTipText = "Сохранить все данные в RAM устройства";
            this.toolStripSave.Click += new System.EventHandler(this.toolStripSave_Click);
            // 
            // toolStripSaveToFlash
            // 
            this.toolStripSaveToFlash.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSaveToFlash.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSaveToFlash.Image")));
            this.toolStripSaveToFlash.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSaveToFlash.Name = "toolStripSaveToFlash";
            this.toolStripSaveToFlash.Size = new System.Drawing.Size(23, 22);
            this.toolStripSaveToFlash.Text = "Сохранить в Flash";
            this.toolStripSaveToFlash.ToolTipText = "Запись данных в Flash память устройства";
            this.toolStripSaveToFlash.Click += new System.EventHandler(this.toolStripSaveToFlash_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripReset
            // 
            this.toolStripReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripReset.Image = ((System.Drawing.Image)(resources.GetObject("toolStripReset.Image")));
            this.toolStripReset.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripReset.Name = "toolStripReset";
            this.toolStripReset.Size = new System.Drawing.Size(23, 22);
            this.toolStripReset.Text = "Сброс параметров";
            this.toolStripReset.ToolTipText = "Сброс параметров устройства на заводские значения";
            this.toolStripReset.Click += new System.EventHandler(this.toolStripReset_Click);
            // 
            // toolStripEraseFlash
            // 
            this.toolStripEraseFlash.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripEraseFlash.Image = ((System.Drawing.Image)(resources.GetObject("toolStripEraseFlash.Image")));
            this.toolStripEraseFlash.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripEraseFlash.Name = "toolStripEraseFlash";
            this.toolStripEraseFlash.Size = new System.Drawing.Size(23, 22);
            this.toolStripEraseFlash.Text = "Очистка Flash";
            this.toolStripEraseFlash.ToolTipText = "Очистка Flash памяти устройства";
            this.toolStripEraseFlash.Click += new System.EventHandler(this.toolStripEraseFlash_Click);
            // 
            // toolStripRestart
            // 
            this.toolStripRestart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripRestart.Image = ((System.Drawing.Image)(resources.GetObject("toolStripRestart.Image")));
            this.toolStripRestart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripRestart.Name = "toolStripRestart";
            this.toolStripRestart.Size = new System.Drawing.Size(23, 22);
            this.toolStripRestart.Text = "Рестарт устройства";
            this.toolStripRestart.ToolTipText = "Рестарт устройства";
            this.toolStripRestart.Click += new System.EventHandler(this.toolStripRestart_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSetSerial
            // 
            this.toolStripSetSerial.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSetSerial.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSetSerial.Image")));
            this.toolStripSetSerial.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSetSerial.Name = "toolStripSetSerial";
            this.toolStripSetSerial.Size = new System.Drawing.Size(23, 22);
            this.toolStripSetSerial.Text = "Установить адрес устройства";
            this.toolStripSetSerial.ToolTipText = "Установить серийный номер";
            this.toolStripSetSerial.Click += new System.EventHandler(this.toolStripSetSerial_Click);
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.AutoSize = false;
            this.toolStripProgressBar.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripProgressBar.ForeColor = System.Drawing.SystemColors.Control;
            this.toolStripProgressBar.MarqueeAnimationSpeed = 0;
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Size = new System.Drawing.Size(200, 22);
            this.toolStripProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.toolStripProgressBar.ToolTipText = "Индикатор выполнения";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripGetSerial
            // 
            this.toolStripGetSerial.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripGetSerial.Image = ((System.Drawing.Image)(resources.GetObject("toolStripGetSerial.Image")));
            this.toolStripGetSerial.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripGetSerial.Name = "toolStripGetSerial";
            this.toolStripGetSerial.Size = new System.Drawing.Size(23, 22);
            this.toolStripGetSerial.Text = "Получить адрес устройства";
            this.toolStripGetSerial.Click += new System.EventHandler(this.toolStripGetSerial_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripAbout
            // 
            this.toolStripAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripAbout.Image = ((System.Drawing.Image)(resources.GetObject("toolStripAbout.Image")));
            this.toolStripAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripAbout.Name = "toolStripAbout";
            this.toolStripAbout.Size = new System.Drawing.Size(23, 22);
            this.toolStripAbout.Text = "О программе";
            this.toolStripAbout.Click += new System.EventHandler(this.toolStripAbout_Click);
            // 
            // timerCOMRefresh
            // 
            this.timerCOMRefresh.Enabled = true;
            this.timerCOMRefresh.Interval = 500;
            this.timerCOMRefresh.Tick += new System.EventHandler(this.timerCOMRefresh_Tick);
            // 
            // HostTimer
            // 
            this.HostTimer.Enabled = true;
            this.HostTimer.Tick += new System.EventHandler(this.HostTimer_Tick);
            // 
            // OpenExcelFileDialog
            // 
            this.OpenExcelFileDialog.Filter = "Файлы Excel|*.xlsx|Файлы Excel 97-2003|*.xls|Все файлы|*.*";
            // 
            // SaveExcelFileDialog
            // 
            this.SaveExcelFileDialog.Filter = "Файлы Excel|*.xlsx|Файлы Excel 97-2003|*.xls|Все файлы|*.*";
            // 
            // OpenFWUpdateFileDialog
            // 
            this.OpenFWUpdateFileDialog.DefaultExt = "bin";
            this.OpenFWUpdateFileDialog.Filter = "Файлы образа прошивки|*.bin|Все файлы|*.*";
            this.OpenFWUpdateFileDialog.Title = "Открыть файл образа прошивки";
            // 
            // dlgOpenUpdateList
            // 
            this.dlgOpenUpdateList.DefaultExt = "txt";
            this.dlgOpenUpdateList.Filter = "Файлы списка устройств|*.txt|Все файлы|*.*";
            this.dlgOpenUpdateList.Title = "Открыть файлы списка устройств для обновления прошивки";
            // 
            // tmrGroupUpdate
            // 
            this.tmrGroupUpdate.Interval = 5000;
            this.tmrGroupUpdate.Tick += new System.EventHandler(this.tmrGroupUpdate_Tick);
            // 
            // toolTip
            // 
            this.toolTip.AutomaticDelay = 100;
            this.toolTip.AutoPopDelay = 5000;
            this.toolTip.InitialDelay = 100;
            this.toolTip.ReshowDelay = 20;
            // 
            // FSSDCardWatcher
            // 
            this.FSSDCardWatcher.EnableRaisingEvents = true;
            this.FSSDCardWatcher.SynchronizingObject = this;
            // 
            // openFileToWriteDialog
            // 
            this.openFileToWriteDialog.Filter = "Все Файлы|*.*";
            // 
            // saveFileFromDeviceDialog
            // 
            this.saveFileFromDeviceDialog.Filter = "Все файлы|*.*";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(680, 536);
            this.Controls.Add(this.toolStripMain);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.grpSession);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DalteLin";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.grpSession.ResumeLayout(false);
            this.grpSession.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabData.ResumeLayout(false);
            this.tabData.PerformLayout();
            this.grpSetPassword.ResumeLayout(false);
            this.grpSetPassword.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridRouteTable)).EndInit();
            this.tabFiles.ResumeLayout(false);
            this.tabFiles.PerformLayout();
            this.toolStripFiles.ResumeLayout(false);
            this.toolStripFiles.PerformLayout();
            this.tabRTC.ResumeLayout(false);
            this.tabRTC.PerformLayout();
            this.tabDownload.ResumeLayout(false);
            this.tabDownload.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctWaiting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridGroupUpdate)).EndInit();
            this.grpInfoFileInformation.ResumeLayout(false);
            this.grpInfoFileInformation.PerformLayout();
            this.grpBinaryFileInformation.ResumeLayout(false);
            this.grpBinaryFileInformation.PerformLayout();
            this.tabMonitoring.ResumeLayout(false);
            this.tabMonitoring.PerformLayout();
            this.tabPLC.ResumeLayout(false);
            this.tabPLC.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownHighFreq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownLowFreq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarOutputPower)).EndInit();
            this.tabGSM.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridGSM)).EndInit();
            this.tabRF.ResumeLayout(false);
            this.tabRF.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarRFOutputPower)).EndInit();
            this.tabRS485.ResumeLayout(false);
            this.tabRS485.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRS485)).EndInit();
            this.tabEthernet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridEthernet)).EndInit();
            this.tabAddresses.ResumeLayout(false);
            this.tabAddresses.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAddressTable)).EndInit();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FSSDCardWatcher)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
