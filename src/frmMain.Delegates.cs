/*
 * Connects the form to the device interface and the file manager, so values read from the device
 * appear in the form's controls and tables. For each object group returned by get_objects, Change
 * handlers use Invoke to run on the form's thread, then write the value into a text box, check
 * box, combo box, track bar, grid helper or a row of one of the form's DataTables. Queue, session
 * and block events from the interface decide whether the file controls are enabled. File manager
 * events are passed to form methods. SetDelegates only subscribes; each call adds another full set
 * of handlers, so a second call would apply every update twice.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace DalteLin
{
	public partial class frmMain : Form
	{		
		#region Handlers
		/// <summary>
		/// Array positions come from enum values cast to int, so every array returned by
		/// get_objects must be long enough for the largest index used on it. Nothing is read here;
		/// the lambdas run later, each time an object raises Change with itself as obj.
		/// </summary>
		private void SetDelegates()
		{
			#region Устройство
			// The handlers hang on the elements of this array, so they fire only for changes
			// raised by these same object instances.
			IfaceObj[] iface_device_objects = device_interface.get_objects((int)InterfaceObj.DEVICE);
			// Invoke runs the block on the form's thread and blocks the raising thread until it
			// finishes. The version string is shown and also passed to set_device_generation.
			iface_device_objects[(int)DIface.SOFT_VERSION].Change		+= (obj) => Invoke(new MethodInvoker(() => { txtDeviceVersion.Text = obj.AsString; set_device_generation(obj.AsString); }));
			iface_device_objects[(int)DIface.PCB_SERIAL_NUMBER].Change	+= (obj) => Invoke(new MethodInvoker(() => { txtPCBSerial.Text = obj.AsString; }));
			iface_device_objects[(int)DIface.DEVICE_SERIAL_NUMBER].Change += (obj) => Invoke(new MethodInvoker(() =>
			{
				// GetGsmAddress acts as a one-shot switch. While it is set, the next serial number
				// goes into cboDeviceSerialNumber and the flag is cleared, so the read after that
				// goes back to txtDeviceSerial.
				if (GetGsmAddress)
				{
					GetGsmAddress = false;
					cboDeviceSerialNumber.Text = obj.AsString;
				}
				else
				{
					txtDeviceSerial.Text = obj.AsString;
					// A serial number received here always resets the box's background to white.
					txtDeviceSerial.BackColor = Color.White;
				}
			}));
			iface_device_objects[(int)DIface.TYPE_DEVICE].Change		+= (obj)	=> Invoke(new MethodInvoker(() => { txtDeviceModel.Text = obj.AsString; }));
			// The same byte array is first shown in the config grid and then handed to
			// set_device_config.
			iface_device_objects[(int)DIface.MODE_TAKE_ADDRESS].Change	+= (obj)	=> Invoke(new MethodInvoker(() => { gridConfigTable_Set(obj.AsBytes); set_device_config(obj.AsBytes); }));
			iface_device_objects[(int)DIface.ROUTE_TABLE].Change		+= (obj)	=> Invoke(new MethodInvoker(() => { gridRouteTable_Set(obj.AsBytes); }));
			iface_device_objects[(int)DIface.VERSION_METROLOGY].Change += (obj) => Invoke(new MethodInvoker(() => { txtMetrologyVersion.Text = obj.AsString; }));
			iface_device_objects[(int)DIface.CRC32].Change += (obj) => Invoke(new MethodInvoker(() => { txtCRC32.Text = obj.AsString; }));
			#endregion
			#region PLC
			IfaceObj[] iface_plc_objects = device_interface.get_objects((int)InterfaceObj.PLC);
			iface_plc_objects[(int)PLC_Iface.SOFT_VERSION].Change	+= (obj) => Invoke(new MethodInvoker(() => { txtPLCVersion.Text = obj.AsString; }));
			iface_plc_objects[(int)PLC_Iface.SERIAL_NUMBER].Change	+= (obj) => Invoke(new MethodInvoker(() => { txtPLCSerial.Text = obj.AsString; }));
			// Tri-state mapping: a null object gives Indeterminate, a first byte equal to Flags.ON
			// gives Checked, and any other first byte gives Unchecked. Only byte 0 is examined.
			// The RS485 and RF table-mode handlers below use the same mapping.
			iface_plc_objects[(int)PLC_Iface.MODE_ROUTE].Change		+= (obj) => Invoke(new MethodInvoker(() => { chkPLCRetranslateEnable.CheckState = obj.IsNull ? CheckState.Indeterminate : obj.AsBytes[0] == (byte)Flags.ON ? CheckState.Checked : CheckState.Unchecked; }));
			// The device value is used directly as the item index, so it must be -1 or a valid
			// position in the combo's items; WinForms throws for anything else.
			iface_plc_objects[(int)PLC_Iface.PLC_MODULATION].Change += (obj) => Invoke(new MethodInvoker(() => { cboPLCModulation.SelectedIndex = obj.AsInt; }));
			// Here power goes through trackBarOutputPower_Set. The RF power handler further down
			// assigns the track bar's Value directly instead.
			iface_plc_objects[(int)PLC_Iface.RF_OUTPUT_POWER].Change += (obj) => Invoke(new MethodInvoker(() => { trackBarOutputPower_Set(obj.AsInt); }));
			iface_plc_objects[(int)PLC_Iface.PLC_TABLE_MODE].Change += (obj) => Invoke(new MethodInvoker(() => { chkPLCTableEnable.CheckState = obj.IsNull ? CheckState.Indeterminate : obj.AsBytes[0] == (byte)Flags.ON ? CheckState.Checked : CheckState.Unchecked; }));
			// Only values strictly between 9000 and 150000 are accepted. Anything else, including
			// 9000 and 150000 themselves, shows 115000. The low-frequency object feeds
			// numUpDownHighFreq. The boxes' ValueChanged rules are detached while a device value is
			// shown: the upper value arrives before the lower one, and the rules are for the user's edits.
			iface_plc_objects[(int)PLC_Iface.PLC_HIGH_FREQUENCY].Change += (obj) => Invoke(new MethodInvoker(() => { numUpDownHighFreq.ValueChanged -= numUpDownHighFreq_ValueChanged; numUpDownHighFreq.Value = (obj.AsInt > 9000) && (obj.AsInt < 150000) ? obj.AsInt : 115000; numUpDownHighFreq.ValueChanged += numUpDownHighFreq_ValueChanged; }));
			// The low box uses the same open window as the high box but falls back to 98000. For
			// example, 9001 is shown as 9001, while 9000, 150000 or 0 are shown as 98000.
			iface_plc_objects[(int)PLC_Iface.PLC_LOW_FREQUENCY].Change += (obj) => Invoke(new MethodInvoker(() => { numUpDownLowFreq.ValueChanged -= numUpDownLowFreq_ValueChanged; numUpDownLowFreq.Value = (obj.AsInt > 9000) && (obj.AsInt < 150000) ? obj.AsInt : 98000; numUpDownLowFreq.ValueChanged += numUpDownLowFreq_ValueChanged; }));
			#endregion
			#region GSM
			IfaceObj[] iface_gsm_objects = device_interface.get_objects((int)InterfaceObj.GSM);
			// Each GSM value is written into gsm_table's "GSMValue" column at the row given by
			// GSMTableRows. The table's row order must therefore match that enum.
			iface_gsm_objects[(int)GSM_Iface.SOFT_VERSION].Change		+= (obj) => Invoke(new MethodInvoker(() => { gsm_table.Rows[(int)GSMTableRows.SOFT_VERSION]["GSMValue"] = obj.AsString; }));
			iface_gsm_objects[(int)GSM_Iface.SERIAL_NUMBER].Change		+= (obj) => Invoke(new MethodInvoker(() => { gsm_table.Rows[(int)GSMTableRows.SERIAL_NUMBER]["GSMValue"] = obj.AsString; }));
			// The device sends a mode code, and GSM_modes turns it into the text stored. The code
			// must be a valid index into GSM_modes.
			iface_gsm_objects[(int)GSM_Iface.MODE_TYPE].Change		+= (obj) => Invoke(new MethodInvoker(() => { gsm_table.Rows[(int)GSMTableRows.MODE_TYPE]["GSMValue"] = GSM_modes[obj.AsInt]; }));
			iface_gsm_objects[(int)GSM_Iface.APN_NAME].Change		+= (obj) => Invoke(new MethodInvoker(() =>
			{
				gsm_table.Rows[(int)GSMTableRows.APN_NAME]["GSMValue"] = obj.AsString;
				// After the APN name is stored, and only if the grid has rows, the grid's current
				// cell is put into edit mode.
				if (gridGSM.Rows.Count > 0)
				{
					gridGSM.BeginEdit(true);
					// Cells[1].DataGridView is gridGSM itself, so this gets the grid's active
					// editing control, whichever cell is current. The "as" cast yields null when
					// that control is not a text box.
					DataGridViewTextBoxEditingControl textBox = gridGSM.Rows[(int)GSMTableRows.APN_PASSWORD].Cells[1].DataGridView.EditingControl as DataGridViewTextBoxEditingControl;
					// A zero-length selection starting at TextLength puts the caret after the last
					// character. The null-conditional call skips this when no text editing control
					// exists.
					textBox?.Select(textBox.TextLength, 0);
				}
			}));
			iface_gsm_objects[(int)GSM_Iface.APN_PASSWORD].Change	+= (obj) => Invoke(new MethodInvoker(() => { gsm_table.Rows[(int)GSMTableRows.APN_PASSWORD]["GSMValue"] = obj.AsString; }));
			iface_gsm_objects[(int)GSM_Iface.APN_LOGIN].Change		+= (obj) => Invoke(new MethodInvoker(() => { gsm_table.Rows[(int)GSMTableRows.APN_LOGIN]["GSMValue"] = obj.AsString; }));
			iface_gsm_objects[(int)GSM_Iface.PING_PERIOD].Change	+= (obj) => Invoke(new MethodInvoker(() => { gsm_table.Rows[(int)GSMTableRows.PING_PERIOD]["GSMValue"] = obj.AsString; }));
			iface_gsm_objects[(int)GSM_Iface.ADDRESS_1].Change		+= (obj) => Invoke(new MethodInvoker(() => { gsm_table.Rows[(int)GSMTableRows.ADDRESS_1]["GSMValue"] = obj.AsString; }));
			iface_gsm_objects[(int)GSM_Iface.SERVER_LOGIN].Change		+= (obj) => Invoke(new MethodInvoker(() => { gsm_table.Rows[(int)GSMTableRows.SERVER_LOGIN]["GSMValue"] = obj.AsString; }));
			iface_gsm_objects[(int)GSM_Iface.PHONE_1].Change		+= (obj) => Invoke(new MethodInvoker(() => { gsm_table.Rows[(int)GSMTableRows.PHONE_1]["GSMValue"] = obj.AsString; }));
			iface_gsm_objects[(int)GSM_Iface.SERVER_ACCOUNT].Change		+= (obj) => Invoke(new MethodInvoker(() => { gsm_table.Rows[(int)GSMTableRows.SERVER_ACCOUNT]["GSMValue"] = obj.AsString; }));
			iface_gsm_objects[(int)GSM_Iface.ADDRESS_3].Change		+= (obj) => Invoke(new MethodInvoker(() => { gsm_table.Rows[(int)GSMTableRows.ADDRESS_3]["GSMValue"] = obj.AsString; }));
			iface_gsm_objects[(int)GSM_Iface.SERVER_PASSWORD].Change		+= (obj) => Invoke(new MethodInvoker(() => { gsm_table.Rows[(int)GSMTableRows.SERVER_PASSWORD]["GSMValue"] = obj.AsString; }));
			iface_gsm_objects[(int)GSM_Iface.IMEI].Change		+= (obj) => Invoke(new MethodInvoker(() => { gsm_table.Rows[(int)GSMTableRows.IMEI]["GSMValue"] = obj.AsString; }));
			iface_gsm_objects[(int)GSM_Iface.PORT].Change			+= (obj) => Invoke(new MethodInvoker(() => { gsm_table.Rows[(int)GSMTableRows.PORT]["GSMValue"] = obj.AsString; }));
			iface_gsm_objects[(int)GSM_Iface.NO_METER_ID].Change += (obj) => Invoke(new MethodInvoker(() =>
			{
				// Only the strings "0" and "1" are stored as they are. Anything else, such as "2"
				// or an empty string, is stored as "1".
				if ((obj.AsString == "0") || (obj.AsString == "1"))
				{
					gsm_table.Rows[(int)GSMTableRows.NO_METER_ID]["GSMValue"] = obj.AsString;
				}
				else
				{
					gsm_table.Rows[(int)GSMTableRows.NO_METER_ID]["GSMValue"] = "1";
				}
			}));
			// The server code is turned into text through GSM_server and must be a valid index
			// into it.
			iface_gsm_objects[(int)GSM_Iface.GPRS_SERVER].Change += (obj) => Invoke(new MethodInvoker(() => { gsm_table.Rows[(int)GSMTableRows.GPRS_SERVER]["GSMValue"] = GSM_server[obj.AsInt]; }));
            #endregion
            #region EMU
            IfaceObj[] iface_emu_objects = device_interface.get_objects((int)InterfaceObj.EMU);
            #endregion
            #region COM
            IfaceObj[] iface_com_objects = device_interface.get_objects((int)InterfaceObj.COM_Port);
			// RS485 values go into rs485_table's "RS485Value" column at the row named by
			// RS485TableRows.
			iface_com_objects[(int)COM_PORT.SOFT_VERSION].Change		+= (obj) => Invoke(new MethodInvoker(() => { rs485_table.Rows[(int)RS485TableRows.COM_SOFT_VERSION]["RS485Value"] = obj.AsString; }));
			iface_com_objects[(int)COM_PORT.SERIAL_NUMBER].Change		+= (obj) => Invoke(new MethodInvoker(() => { rs485_table.Rows[(int)RS485TableRows.COM_SERIAL_NUMBER]["RS485Value"] = obj.AsString; }));
			iface_com_objects[(int)COM_PORT.COM_DEVICE_ADDRESS].Change += (obj) => Invoke(new MethodInvoker(() => { rs485_table.Rows[(int)RS485TableRows.COM_DEVICE_ADDRESS]["RS485Value"] = obj.AsString; }));
			// The speed arrives as a code and is stored as the matching RS485_BitRates entry.
			iface_com_objects[(int)COM_PORT.COM_SPEED].Change			+= (obj) => Invoke(new MethodInvoker(() => { rs485_table.Rows[(int)RS485TableRows.COM_SPEED]["RS485Value"] = RS485_BitRates[obj.AsInt]; }));
			// The response delay is stored as an int, not as a string like the neighbouring rows.
			iface_com_objects[(int)COM_PORT.COM_DELAY_TIME_RESPONSE].Change += (obj) => Invoke(new MethodInvoker(() => { rs485_table.Rows[(int)RS485TableRows.COM_DELAY_TIME_RESPONSE]["RS485Value"] = obj.AsInt; }));
			iface_com_objects[(int)COM_PORT.COM_TABLE_MODE].Change		+= (obj) => Invoke(new MethodInvoker(() => { chkRS485TableEnable.CheckState = obj.IsNull ? CheckState.Indeterminate : obj.AsBytes[0] == (byte)Flags.ON ? CheckState.Checked : CheckState.Unchecked; }));
			#endregion
			#region ETH
			IfaceObj[] iface_eth_objects = device_interface.get_objects((int)InterfaceObj.ETH);
			// Ethernet values go into ethernet_table's "EthernetValue" column at the row named by
			// EthernetTableRows.
			iface_eth_objects[(int)ETH.SOFT_VERSION].Change			+= (obj) => Invoke(new MethodInvoker(() => { ethernet_table.Rows[(int)EthernetTableRows.SOFT_VERSION]["EthernetValue"] = obj.AsString; }));
			iface_eth_objects[(int)ETH.SERIAL_NUMBER].Change		+= (obj) => Invoke(new MethodInvoker(() => { ethernet_table.Rows[(int)EthernetTableRows.SERIAL_NUMBER]["EthernetValue"] = obj.AsString; }));
			iface_eth_objects[(int)ETH.ETH_CUR_IP].Change			+= (obj) => Invoke(new MethodInvoker(() => { ethernet_table.Rows[(int)EthernetTableRows.ETH_CUR_IP]["EthernetValue"] = obj.AsString; }));
			iface_eth_objects[(int)ETH.ETH_CUR_SUBNET].Change		+= (obj) => Invoke(new MethodInvoker(() => { ethernet_table.Rows[(int)EthernetTableRows.ETH_CUR_SUBNET]["EthernetValue"] = obj.AsString; }));
			iface_eth_objects[(int)ETH.ETH_CUR_GATEWAY].Change		+= (obj) => Invoke(new MethodInvoker(() => { ethernet_table.Rows[(int)EthernetTableRows.ETH_CUR_GATEWAY]["EthernetValue"] = obj.AsString; }));
			iface_eth_objects[(int)ETH.ETH_CUR_DNS1].Change			+= (obj) => Invoke(new MethodInvoker(() => { ethernet_table.Rows[(int)EthernetTableRows.ETH_CUR_DNS1]["EthernetValue"] = obj.AsString; }));
			iface_eth_objects[(int)ETH.ETH_CUR_DNS2].Change			+= (obj) => Invoke(new MethodInvoker(() => { ethernet_table.Rows[(int)EthernetTableRows.ETH_CUR_DNS2]["EthernetValue"] = obj.AsString; }));
			// The DHCP setting arrives as a code and is stored as the matching Ethernet_DHCP
			// entry.
			iface_eth_objects[(int)ETH.ETH_DHCP].Change				+= (obj) => Invoke(new MethodInvoker(() => { ethernet_table.Rows[(int)EthernetTableRows.ETH_DHCP]["EthernetValue"] = Ethernet_DHCP[obj.AsInt]; }));
			iface_eth_objects[(int)ETH.ETH_FTP_PORT].Change		+= (obj) => Invoke(new MethodInvoker(() => { ethernet_table.Rows[(int)EthernetTableRows.ETH_FTP_PORT]["EthernetValue"] = obj.AsString; }));
			iface_eth_objects[(int)ETH.ETH_MAC].Change	+= (obj) => Invoke(new MethodInvoker(() => { ethernet_table.Rows[(int)EthernetTableRows.ETH_MAC]["EthernetValue"] = obj.AsString; }));
			iface_eth_objects[(int)ETH.ETH_SERVER_IP].Change	+= (obj) => Invoke(new MethodInvoker(() => { ethernet_table.Rows[(int)EthernetTableRows.ETH_SERVER_IP]["EthernetValue"] = obj.AsString; }));
			iface_eth_objects[(int)ETH.ETH_SERVER_PORT].Change		+= (obj) => Invoke(new MethodInvoker(() => { ethernet_table.Rows[(int)EthernetTableRows.ETH_SERVER_PORT]["EthernetValue"] = obj.AsString; }));
			iface_eth_objects[(int)ETH.ETH_SERVER_LOGIN].Change		+= (obj) => Invoke(new MethodInvoker(() => { ethernet_table.Rows[(int)EthernetTableRows.ETH_SERVER_LOGIN]["EthernetValue"] = obj.AsString; }));
			iface_eth_objects[(int)ETH.ETH_SERVER_PASSWORD].Change		+= (obj) => Invoke(new MethodInvoker(() => { ethernet_table.Rows[(int)EthernetTableRows.ETH_SERVER_PASSWORD]["EthernetValue"] = obj.AsString; }));
			iface_eth_objects[(int)ETH.ETH_SERVER_ACCOUNT].Change					+= (obj) => Invoke(new MethodInvoker(() => { ethernet_table.Rows[(int)EthernetTableRows.ETH_SERVER_ACCOUNT]["EthernetValue"] = obj.AsString; }));
			// The Ethernet ping period is stored as an int, while the GSM ping period above is
			// stored as a string.
			iface_eth_objects[(int)ETH.ETH_PING_PERIOD].Change					+= (obj) => Invoke(new MethodInvoker(() => { ethernet_table.Rows[(int)EthernetTableRows.ETH_PING_PERIOD]["EthernetValue"] = obj.AsInt; }));
			iface_eth_objects[(int)ETH.ETH_FTP_PASSWORD].Change					+= (obj) => Invoke(new MethodInvoker(() => { ethernet_table.Rows[(int)EthernetTableRows.ETH_FTP_PASSWORD]["EthernetValue"] = obj.AsString; }));
			iface_eth_objects[(int)ETH.ETH_HTTP_PASSWORD].Change					+= (obj) => Invoke(new MethodInvoker(() => { ethernet_table.Rows[(int)EthernetTableRows.ETH_HTTP_PASSWORD]["EthernetValue"] = obj.AsString; }));
			iface_eth_objects[(int)ETH.ETH_RESERVE_SERVER_IP].Change					+= (obj) => Invoke(new MethodInvoker(() => { ethernet_table.Rows[(int)EthernetTableRows.ETH_RESERVE_SERVER_IP]["EthernetValue"] = obj.AsString; }));
			iface_eth_objects[(int)ETH.ETH_RESERVE_SERVER_PORT].Change					+= (obj) => Invoke(new MethodInvoker(() => { ethernet_table.Rows[(int)EthernetTableRows.ETH_RESERVE_SERVER_PORT]["EthernetValue"] = obj.AsString; }));
			#endregion
			#region TPC
			IfaceObj[] iface_tpc_objects = device_interface.get_objects((int)InterfaceObj.TPC);
			IfaceObj[] iface_relay_objects = device_interface.get_objects((int)InterfaceObj.RELAY);
			#endregion
			#region DateTime
			IfaceObj[] iface_date_time_objects = device_interface.get_objects((int)InterfaceObj.DATE_TIME);
			// Time and date arrive as separate objects and are shown by separate helpers, each
			// getting the device's string unchanged.
			iface_date_time_objects[(int)DateTime_Iface.TIME].Change += (obj) => Invoke(new MethodInvoker(() => { device_time_show(obj.AsString); }));
			iface_date_time_objects[(int)DateTime_Iface.DATE].Change += (obj) => Invoke(new MethodInvoker(() => { device_date_show(obj.AsString); }));
			IfaceObj[] iface_tariff_objects = device_interface.get_objects((int)InterfaceObj.TARIFF);
			#endregion
			#region RF
			IfaceObj[] iface_rf_objects = device_interface.get_objects((int)InterfaceObj.RF);
			iface_rf_objects[(int)RF_Iface.SOFT_VERSION].Change				+= (obj) => Invoke(new MethodInvoker(() => { txtRFVersion.Text = obj.AsString; }));
			iface_rf_objects[(int)RF_Iface.SERIAL_NUMBER].Change			+= (obj) => Invoke(new MethodInvoker(() => { txtRFSerial.Text = obj.AsString; }));
			// TrackBar.Value throws if the value lies outside the bar's Minimum..Maximum range, so
			// the device value must fall inside it.
			iface_rf_objects[(int)RF_Iface.RF_OUTPUT_POWER].Change			+= (obj) => Invoke(new MethodInvoker(() => { trackBarRFOutputPower.Value = obj.AsInt; }));
			iface_rf_objects[(int)RF_Iface.RF_CHANNEL].Change				+= (obj) => Invoke(new MethodInvoker(() => { frequency_channel_set(obj.AsInt); }));
			// The nominal frequency is handed over as raw bytes, and frequency_nominal_set decodes
			// them.
			iface_rf_objects[(int)RF_Iface.RF_NOMINAL_FREQUENCY].Change		+= (obj) => Invoke(new MethodInvoker(() => { frequency_nominal_set(obj.AsBytes); }));
			iface_rf_objects[(int)RF_Iface.RF_FREQUENCY_DEVIATION].Change	+= (obj) => Invoke(new MethodInvoker(() => { udnFrequencyDeviation.SelectedIndex = obj.AsInt; }));
			iface_rf_objects[(int)RF_Iface.RF_MODULATION_BANDWIDTH].Change	+= (obj) => Invoke(new MethodInvoker(() => { udnBandwidth.SelectedIndex = obj.AsInt; }));
			// The array is reversed in place, formatted, and reversed back, so this depends on
			// AsBytes returning the same array on every read. For bytes {0x2D, 0xD4}, BitConverter
			// gives "D4-2D" after the reverse, and Replace turns that into "D4 2D".
			iface_rf_objects[(int)RF_Iface.RF_SYNCHRO_BYTE].Change			+= (obj) => Invoke(new MethodInvoker(() => { Array.Reverse(obj.AsBytes); txtSynchroBytes.Text = BitConverter.ToString(obj.AsBytes).Replace("-", " "); Array.Reverse(obj.AsBytes); }));
			iface_rf_objects[(int)RF_Iface.RF_MESSAGE_HEADER].Change		+= (obj) => Invoke(new MethodInvoker(() => { Array.Reverse(obj.AsBytes); txtMessageHeader.Text = BitConverter.ToString(obj.AsBytes).Replace("-", " "); Array.Reverse(obj.AsBytes); }));
			iface_rf_objects[(int)RF_Iface.RF_NUM_SYNC_BYTES].Change		+= (obj) => Invoke(new MethodInvoker(() => { cboNumSyncBytes.SelectedIndex = obj.AsInt; }));
			iface_rf_objects[(int)RF_Iface.RF_NUM_HEADER_BYTES].Change		+= (obj) => Invoke(new MethodInvoker(() => { cboNumHeaderBytes.SelectedIndex = obj.AsInt; }));
			iface_rf_objects[(int)RF_Iface.RF_TABLE_MODE].Change			+= (obj) => Invoke(new MethodInvoker(() => { chkRFTableEnable.CheckState = obj.IsNull ? CheckState.Indeterminate : obj.AsBytes[0] == (byte)Flags.ON ? CheckState.Checked : CheckState.Unchecked; }));
			IfaceObj[] iface_route_objects = device_interface.get_objects((int)InterfaceObj.ROUTE);
			#endregion
			#region Address Table
			IfaceObj[] iface_address_table_objects = device_interface.get_objects((int)InterfaceObj.ADDRESS_TABLE);
			// A single address table arrives as bytes and is decoded by gridAddressTable_Set.
			iface_address_table_objects[(int)ADR_Table_Iface.GET_SINGLE_TABLE].Change += (obj) => Invoke(new MethodInvoker(() => { gridAddressTable_Set(obj.AsBytes); }));
			#endregion
			#region File manager
			IfaceObj[] iface_firmware_update_objects = device_interface.get_objects((int)InterfaceObj.FILE_MANAGER);

			// Firmware transfer is a chain: each reply starts the next step. An info-prepare reply
			// sends the info file, an info-write reply prepares the binary, a binary-prepare reply
			// starts the binary send, and each binary-write reply continues it.
			iface_firmware_update_objects[(int)FirmwareUpdate_Iface.INFO_FILE_PREPARE].Change += (obj) => Invoke(new MethodInvoker(() => { send_info_file(obj.AsBytes); }));
			iface_firmware_update_objects[(int)FirmwareUpdate_Iface.INFO_FILE_WRITE].Change += (obj) => Invoke(new MethodInvoker(() => { send_prepare_binary_file(obj.AsBytes); }));
			iface_firmware_update_objects[(int)FirmwareUpdate_Iface.BINARY_FILE_PREPARE].Change += (obj) => Invoke(new MethodInvoker(() => { begin_send_binary_file(obj.AsBytes); }));
			iface_firmware_update_objects[(int)FirmwareUpdate_Iface.BINARY_FILE_WRITE].Change += (obj) => Invoke(new MethodInvoker(() => { send_binary_file(obj.AsBytes); }));

			// This handler runs on the interface's thread and is not wrapped in Invoke, except for
			// the message box branch. The queue count picks the case: 0 means everything has been
			// sent, the Invalid value of UpdateDataType is a cancel signal, and any other count
			// means requests are still pending.
			device_interface.QueueChange			+= (session_type, access_level, queue_count) => 
			{
				// The progress bar is updated before the branch, so it also receives the Invalid
				// value when that signal arrives.
				set_progress_bar_value(queue_count);
				if (queue_count == 0) //send all
				{
					// For device generations 0 and 1, a permanent session that drains its queue is
					// dropped to NO_SESSION instead. The method then returns without re-enabling
					// the file controls.
					if ((device_interface.get_generation() == 0) || (device_interface.get_generation() == 1))
					{
                        if (session_type == Interface.SessionType.PERMANENT_SESSION)
                        {
							Invoke(new MethodInvoker(() =>
                            {
								// The session is closed before the message is shown. Because
								// Invoke waits, the interface thread stays blocked until the user
								// dismisses the box.
								form_control_handled(Interface.SessionType.NO_SESSION, cboAccessLevel.SelectedIndex, 0);
								MessageBox.Show("Файловый менеджер в этой версии устройства не поддерживается.", sw_name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
							}));
                            return;
                        }
                    }
					// For every other case with an empty queue, the file controls are re-enabled.
					set_files_control_state(session_type, access_level, true);
				}
				else if (queue_count == (int)Interface.UpdateDataType.Invalid)
				{
					// The file manager's task is cleared before the controls are re-enabled, so a
					// new operation starts from an empty task.
					fm.ClearFMTask();
					set_files_control_state(session_type, access_level, true);
				}
				else
				{
					// While requests remain queued, the file controls stay disabled.
					set_files_control_state(session_type, access_level, false);
				}
			};
			// The empty flag is ignored; the file manager is told about every emptying of the
			// queue.
			device_interface.QueueIsEmpty						+= (empty) => fm.QueueIsEmpty();
			// The offer's argument is ignored; every offer goes to save_to_flash.
			device_interface.SaveToFlashOffer					+= (save_to_flash_offer) => save_to_flash();
			device_interface.interface_logger.AddDataToLog		+= (data_to_rtf) => add_data_to_rtf(data_to_rtf);
			// Session and access changes go to form_control_handled, the same method the
			// generation 0/1 branch calls.
			device_interface.Change								+= (session_type, access_level, interface_state) => form_control_handled(session_type, access_level, interface_state);
			// Device updates report the index held in current_update_device. The form's own
			// UpdateFinish event supplies its index directly, and both end in the same handler.
			// The interface raises its event from its send timer thread, so it is handled on the
			// UI thread, where the grid's table and the group timer live.
			device_interface.UpdateFinish						+= (success) => Invoke(new MethodInvoker(() => { group_update_handled(current_update_device, success); }));
			// Unlike the device's event, this one is not marshalled here, so group_update_handled
			// runs on whatever thread raises it.
			UpdateFinish										+= (index_device, success) => group_update_handled(index_device, success);
			// Blocking requests from the interface set the file control state directly, with the
			// same method the queue handler uses.
			device_interface.BlockControls						+= (session_type, access_level, blocked) => set_files_control_state(session_type, access_level, blocked);

			// Raw file manager replies go to fm, which parses them and raises the events below.
			device_interface.FileManagerDataReady				+= (id_object, id_method, data)	=> fm.SetData(id_object, id_method, data);
			// Each fm event is forwarded unchanged to a form method that updates the disk view,
			// the file lists or a transfer.
			fm.FolderCellItemsUpdated					+= (list_array)	=> get_list_items(list_array);
			fm.MDiskConnect								+= (list_array) => connect_DalteLin_disk(list_array);
			fm.ShowFolderFileList						+= (list_array) => refresh_DalteLin_disk(list_array);
			fm.DownloadFileBegin						+= (dlFileAttr)	=> download_file_begin(dlFileAttr);
			fm.SaveFileContent							+= (file_content, file_start) => save_download_file(file_content, file_start);
			fm.UploadFileBegin							+= (ulFileAttr) => upload_file_begin(ulFileAttr);
			fm.ListRefresh								+= (success)	=> list_refresh(success);
			// Watcher requests from fm go to list_watch.
			fm.WatcherRequest							+= (request)	=> list_watch(request);
			#endregion
		}

		#endregion
    }
}
