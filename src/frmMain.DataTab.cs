/*
 * Keeps the main form's device controls in step with the user's access level, the connection state
 * and the device's data. The checkbox handlers and gridRoute_cell_freeze keep the route grid
 * consistent with which modules are enabled. Device data comes in as bytes: a module bitmask and
 * six route bytes. These are unpacked into the checkboxes and the route grid, and packed back
 * whenever the user edits them. DATARead and btnDATAWrite_Click queue three DATA commands on
 * device_interface, size the progress bar to the queue and start sending. Handlers are detached
 * during programmatic updates so that filling a control does not write back to the device.
 */
using System;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using static DalteLin.Interface;
using System.Data;
using System.Reflection;
using static DalteLin.Properties.Settings;
using static DalteLin.Properties.Resources;

namespace DalteLin
{
    public partial class frmMain : Form
    {
        #region Buttons_set_state
        #region Buttons_set_state_tab_buttons
        /// <summary>
        /// Read buttons simply follow enabled. Write, set and firmware controls are gated by
        /// cboAccessLevel: USER gets none, ADMIN gets the write buttons and password set, and
        /// DEVELOPER gets everything. If the selected index matches no case, those controls keep
        /// their previous state.
        /// </summary>
        private void set_tab_buttons_state(bool enabled)
        {
            btnDATARead.Enabled = enabled;
            btnReadDateTime.Enabled = enabled;
            btnPLCRead.Enabled = enabled;
            btnGSMRead.Enabled = enabled;
            btnRFRead.Enabled = enabled;
            btnRS485Read.Enabled = enabled;
            btnEthernetRead.Enabled = enabled;

            // Only DEVELOPER can enable btnSend. ADMIN stays locked out of calibration, season
            // time, firmware update, serial and model setting, and the PLC frequency range.
            switch (cboAccessLevel.SelectedIndex)
            {
                case (int)AccessLevel.USER: //user
                    btnSend.Enabled = false;
                    btnDATAWrite.Enabled = false;
                    btnWriteDateTime.Enabled = false;
                    btnPLCWrite.Enabled = false;
                    btnGSMWrite.Enabled = false;
                    btnProfile1.Enabled = false;
                    btnProfile2.Enabled = false;
                    btnProfile3.Enabled = false;
                    btnRFWrite.Enabled = false;
                    btnRS485Write.Enabled = false;
                    btnEthernetWrite.Enabled = false;
                    txtCalibarateCoefficient.Enabled = false;
                    lblCalibarateCoefficient.Enabled = false;
                    chkSeasonTimeEnable.Enabled = false;
                    btnFWUpdate.Enabled = false;
                    btnOpenBinaryFile.Enabled = false;
                    btnFWUpdateGroup.Enabled = false;
                    btnOpenListUpdate.Enabled = false;
                    btnPCBSerialSet.Enabled = false;
                    btnDeviceSerialSet.Enabled = false;
                    btnDeviceModelSet.Enabled = false;
                    btnPasswordSet.Enabled = false;

                    lblWorkFreqPLC.Enabled = false;
                    lblLowFreq.Enabled = false;
                    numUpDownLowFreq.Enabled = false;
                    lblLowFreqHz.Enabled = false;
                    lblHighFreq.Enabled = false;
                    numUpDownHighFreq.Enabled = false;
                    lblHighFreqHz.Enabled = false;
                    break;

                case (int)AccessLevel.ADMIN: //dispatcher
                    btnSend.Enabled = false;
                    btnDATAWrite.Enabled = enabled;
                    btnWriteDateTime.Enabled = enabled;
                    btnPLCWrite.Enabled = enabled;
                    btnGSMWrite.Enabled = enabled;
                    btnProfile1.Enabled = enabled;
                    btnProfile2.Enabled = enabled;
                    btnProfile3.Enabled = enabled;
                    btnRFWrite.Enabled = enabled;
                    btnRS485Write.Enabled = enabled;
                    btnEthernetWrite.Enabled = enabled;
                    txtCalibarateCoefficient.Enabled = false;
                    lblCalibarateCoefficient.Enabled = false;
                    chkSeasonTimeEnable.Enabled = false;
                    btnFWUpdate.Enabled = false;
                    btnOpenBinaryFile.Enabled = false;
                    btnFWUpdateGroup.Enabled = false;
                    btnOpenListUpdate.Enabled = false;
                    btnPCBSerialSet.Enabled = false;
                    btnDeviceSerialSet.Enabled = false;
                    btnDeviceModelSet.Enabled = false;
                    btnPasswordSet.Enabled = enabled;

                    lblWorkFreqPLC.Enabled = false;
                    lblLowFreq.Enabled = false;
                    numUpDownLowFreq.Enabled = false;
                    lblLowFreqHz.Enabled = false;
                    lblHighFreq.Enabled = false;
                    numUpDownHighFreq.Enabled = false;
                    lblHighFreqHz.Enabled = false;
                    break;

                case (int)AccessLevel.DEVELOPER: //developer
                    btnSend.Enabled = enabled;
                    btnDATAWrite.Enabled = enabled;
                    btnWriteDateTime.Enabled = enabled;
                    btnPLCWrite.Enabled = enabled;
                    btnGSMWrite.Enabled = enabled;
                    btnRFWrite.Enabled = enabled;
                    btnRS485Write.Enabled = enabled;
                    btnProfile1.Enabled = enabled;
                    btnProfile2.Enabled = enabled;
                    btnProfile3.Enabled = enabled;
                    btnEthernetWrite.Enabled = enabled;
                    txtCalibarateCoefficient.Enabled = enabled;
                    lblCalibarateCoefficient.Enabled = enabled;
                    chkSeasonTimeEnable.Enabled = enabled;
                    // Single firmware update needs both file paths filled in. With either path
                    // empty, the button stays disabled even when enabled is true.
                    btnFWUpdate.Enabled = (txtBinaryFile.Text.Length > 0 && txtBinaryInfoFile.Text.Length > 0) ? enabled : false;
                    btnOpenBinaryFile.Enabled = enabled;
                    // Group update also needs get_group_update_enable and connection type index 1.
                    // For example, with index 0 it is disabled however the files are set.
                    btnFWUpdateGroup.Enabled = (get_group_update_enable() && cboConnectionType.SelectedIndex == 1 &&
                        txtBinaryFile.Text.Length > 0 && txtBinaryInfoFile.Text.Length > 0) ? enabled : false;
                    // Select-all is only offered for connection type 1 with at least one row in
                    // update_table. chkSelectAllDevices is not touched in the other access levels.
                    chkSelectAllDevices.Enabled = ((update_table.Rows.Count > 0) && (cboConnectionType.SelectedIndex == 1)) ? enabled : false;
                    // Switching to connection type 0 empties the group update list. This runs as a
                    // side effect each time the buttons are refreshed at developer level.
                    if (cboConnectionType.SelectedIndex == 0) update_table.Rows.Clear();
                    btnOpenListUpdate.Enabled = (cboConnectionType.SelectedIndex == 1) ? enabled : false;
                    btnPCBSerialSet.Enabled = enabled;
                    btnDeviceSerialSet.Enabled = enabled;
                    btnDeviceModelSet.Enabled = enabled;
                    btnPasswordSet.Enabled = enabled;

                    lblWorkFreqPLC.Enabled = enabled;
                    lblLowFreq.Enabled = enabled;
                    numUpDownLowFreq.Enabled = enabled;
                    lblLowFreqHz.Enabled = enabled;
                    lblHighFreq.Enabled = enabled;
                    numUpDownHighFreq.Enabled = enabled;
                    lblHighFreqHz.Enabled = enabled;
                    break;
            }
        }
        #endregion
        #region set_tab_controls
        /// <summary>
        /// The labels, module checkboxes and serial fields always follow enabled. ReadOnly flags
        /// and the RF parameter controls are then decided by access level.
        /// </summary>
        private void set_controls_device_tab(bool enabled)
        {
            lblDeviceVersion.Enabled = enabled;
            txtPCBSerial.Enabled = enabled;
            lblPCBSerial.Enabled = enabled;
            lblDeviceSerial.Enabled = enabled;
            txtDeviceModel.Enabled = enabled;
            lblDeviceModel.Enabled = enabled;
            chkPLCModuleEnable.Enabled = enabled;
            chkGSMModuleEnable.Enabled = enabled;
            chkRFModuleEnable.Enabled = enabled;
            chkRS485ModuleEnable.Enabled = enabled;
            chkEthernetModuleEnable.Enabled = enabled;
            // USER sees the serial and model fields as read-only with all RF settings locked.
            // ADMIN can additionally open the serial tool strip, set passwords, and edit nominal
            // frequency and bandwidth. Those ADMIN grants are set to true regardless of enabled.
            // DEVELOPER gets every field following enabled.
            switch (cboAccessLevel.SelectedIndex)
            {
                case (int)AccessLevel.USER: //user
                    toolStripGetSerial.Enabled = false;
                    txtPCBSerial.ReadOnly = true;
                    txtDeviceSerial.ReadOnly = true;
                    // The background is recomputed right after ReadOnly changes, so a read-only
                    // serial box shows the system colour and an editable one shows white.
                    txtDeviceSerial.BackColor = txtDeviceSerial.ReadOnly ? Control.DefaultBackColor : Color.White;
                    txtDeviceModel.ReadOnly = true;
                    cboAccLevelForPaswSet.Enabled = false;
                    txtPasswordToSet.Enabled = false;

                    txtRFVersion.Enabled = false;
                    txtRFSerial.Enabled = false;
                    rbtn433MHz.Enabled = false;
                    cboFrequencyChannel.Enabled = false;
                    txtNominalFrequency.Enabled = false;
                    // Nominal frequency colours by Enabled rather than ReadOnly. It is white only
                    // when the field is enabled.
                    txtNominalFrequency.BackColor = txtNominalFrequency.Enabled ? Color.White : Control.DefaultBackColor;
                    udnFrequencyDeviation.Enabled = false;
                    udnBandwidth.Enabled = false;
                    txtSynchroBytes.Enabled = false;
                    txtMessageHeader.Enabled = false;
                    cboNumSyncBytes.Enabled = false;
                    cboNumHeaderBytes.Enabled = false;

                    lblRFVersion.Enabled = false;
                    lblRFSerial.Enabled = false;
                    lblFrequencyBand.Enabled = false;
                    lblFrequencyChannel.Enabled = false;
                    lblNominalFrequency.Enabled = false;
                    lblFrequencyDeviation.Enabled = false;
                    lblBandwidth.Enabled = false;
                    lblSynchroBytes.Enabled = false;
                    lblMessageHeader.Enabled = false;
                    lblFCMHz.Enabled = false;
                    lblFNMhz.Enabled = false;
                    lblFDKhZ.Enabled = false;
                    lblBandwidthkHz.Enabled = false;
                    lblNumSyncBytes.Enabled = false;
                    lblNumHeaderBytes.Enabled = false;
                    break;

                case (int)AccessLevel.ADMIN: //dispatcher
                    toolStripGetSerial.Enabled = true;
                    txtPCBSerial.ReadOnly = true;
                    txtDeviceSerial.ReadOnly = true;
                    txtDeviceSerial.BackColor = txtDeviceSerial.ReadOnly ? Control.DefaultBackColor : Color.White;
                    txtDeviceModel.ReadOnly = true;
                    cboAccLevelForPaswSet.Enabled = enabled;
                    txtPasswordToSet.Enabled = true;

                    txtRFVersion.Enabled = false;
                    txtRFSerial.Enabled = false;
                    rbtn433MHz.Enabled = false;
                    cboFrequencyChannel.Enabled = false;
                    txtNominalFrequency.Enabled = true;
                    txtNominalFrequency.BackColor = txtNominalFrequency.Enabled ? Color.White : Control.DefaultBackColor;
                    udnFrequencyDeviation.Enabled = false;
                    udnBandwidth.Enabled = true;
                    txtSynchroBytes.Enabled = false;
                    txtMessageHeader.Enabled = false;
                    cboNumSyncBytes.Enabled = false;
                    cboNumHeaderBytes.Enabled = false;

                    lblRFVersion.Enabled = false;
                    lblRFSerial.Enabled = false;
                    lblFrequencyBand.Enabled = false;
                    lblFrequencyChannel.Enabled = false;
                    lblNominalFrequency.Enabled = true;
                    lblFrequencyDeviation.Enabled = false;
                    lblBandwidth.Enabled = true;
                    lblSynchroBytes.Enabled = false;
                    lblMessageHeader.Enabled = false;
                    lblFCMHz.Enabled = false;
                    lblFNMhz.Enabled = true;
                    lblFDKhZ.Enabled = false;
                    lblBandwidthkHz.Enabled = true;
                    lblNumSyncBytes.Enabled = false;
                    lblNumHeaderBytes.Enabled = false;
                    break;

                case (int)AccessLevel.DEVELOPER: //developer
                    toolStripGetSerial.Enabled = true;
                    txtPCBSerial.ReadOnly = !enabled;
                    txtDeviceSerial.ReadOnly = !enabled;
                    txtDeviceSerial.BackColor = txtDeviceSerial.ReadOnly ? Control.DefaultBackColor : Color.White;
                    txtDeviceModel.ReadOnly = !enabled;
                    cboAccLevelForPaswSet.Enabled = enabled;
                    txtPasswordToSet.Enabled = enabled;

                    txtRFVersion.Enabled = enabled;
                    txtRFSerial.Enabled = enabled;
                    rbtn433MHz.Enabled = enabled;
                    cboFrequencyChannel.Enabled = enabled;
                    txtNominalFrequency.Enabled = enabled;
                    txtNominalFrequency.BackColor = txtNominalFrequency.Enabled ? Color.White : Control.DefaultBackColor;
                    udnFrequencyDeviation.Enabled = enabled;
                    udnBandwidth.Enabled = enabled;
                    txtSynchroBytes.Enabled = enabled;
                    txtMessageHeader.Enabled = enabled;
                    cboNumSyncBytes.Enabled = enabled;
                    cboNumHeaderBytes.Enabled = enabled;

                    lblRFVersion.Enabled = enabled;
                    lblRFSerial.Enabled = enabled;
                    lblFrequencyBand.Enabled = enabled;
                    lblFrequencyChannel.Enabled = enabled;
                    lblNominalFrequency.Enabled = enabled;
                    lblFrequencyDeviation.Enabled = enabled;
                    lblBandwidth.Enabled = enabled;
                    lblSynchroBytes.Enabled = enabled;
                    lblMessageHeader.Enabled = enabled;
                    lblFCMHz.Enabled = enabled;
                    lblFNMhz.Enabled = enabled;
                    lblFDKhZ.Enabled = enabled;
                    lblBandwidthkHz.Enabled = enabled;
                    lblNumSyncBytes.Enabled = enabled;
                    lblNumHeaderBytes.Enabled = enabled;

                    break;
            }
        }
        #endregion
        #endregion
        #region progressBar
        /// <summary>
        /// Runs on the UI thread through Invoke, so callers on other threads can use it. Invoke
        /// blocks until the reset is done. The maximum becomes the number of queued commands and
        /// the bar starts at 0. Any exception is shown as a warning rather than propagated.
        /// </summary>
        private void progress_bar_init(int queue_max)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                try
                {
                    toolStripProgressBar.AutoSize = false;
                    toolStripProgressBar.Maximum = queue_max;
                    toolStripProgressBar.Minimum = 0;
                    toolStripProgressBar.Value = 0;
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message, sw_name,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }));
        }

        /// <summary>
        /// queue_value is the number of commands still queued. The Error and Invalid values are
        /// sentinels that only turn the bar red and leave its position alone.
        /// </summary>
        private void set_progress_bar_value(int queue_value)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                if ((queue_value == (int)UpdateDataType.Error) || (queue_value == (int)UpdateDataType.Invalid))
                {
                    toolStripProgressBar.ForeColor = Color.Red;
                }
                else
                {
                    // Progress is the maximum minus what remains. For example, with maximum 3 and
                    // 1 left, the value is 2. When nothing remains the bar turns green; while
                    // commands are pending it is navy.
                    toolStripProgressBar.Value = toolStripProgressBar.Maximum - queue_value;
                    if (queue_value == 0) toolStripProgressBar.ForeColor = Color.ForestGreen;
                    else toolStripProgressBar.ForeColor = Color.Navy;
                }
            }));
        }
        #endregion
        #region Logs
        /// <summary>
        /// Appends one line to rtfLog. The line is either a bare paragraph break or a timestamped
        /// entry. Errors are reported in an information box instead of being thrown to the caller.
        /// </summary>
        private void add_data_to_rtf(string data_to_rtf)
        {
            // Defines red as colour index 1 for each appended fragment, so message text passed in
            // can switch colour with the RTF colour control word for that index.
            string LogColorTable = @"{\colortbl;\red255\green0\blue0;}";
            try
            {
                // Prefix format is day.month.year hour:minute:second.millisecond followed by a
                // space. The backslashes make the dots and colons literal, whatever the culture.
                string time_log = DateTime.Now.ToString(@"dd\.MM\.yyyy HH\:mm\:ss\.fff ");
                // The form is asked, not rtfLog: rtfLog has no handle while the Monitoring tab is detached.
                if (InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        // Caps the log. Past 500 lines the box is cleared, leaving one newline. On
                        // the emptied box GetFirstCharIndexFromLine(2) returns -1, so Math.Max
                        // makes the selection zero-length at position 0.
                        if (rtfLog.Lines.Length > 500)
                        {
                            rtfLog.Clear();
                            rtfLog.Select(0, Math.Max(0, rtfLog.GetFirstCharIndexFromLine(2)));
                            rtfLog.SelectedText = "\n";
                        }
                        // Placing the caret at the end and writing before the closing brace of the
                        // (empty) selection's RTF turns the SelectedRtf replacement into an append.
                        rtfLog.SelectionStart = rtfLog.Text.Length;
                        // A bare line break is appended without timestamp or colour table. Any
                        // other text gets both and is closed with a paragraph mark.
                        if (data_to_rtf.Equals("\r\n")) rtfLog.SelectedRtf = rtfLog.SelectedRtf.Remove(rtfLog.SelectedRtf.LastIndexOf('}')) + @data_to_rtf + @"\par}";
                        else rtfLog.SelectedRtf = rtfLog.SelectedRtf.Remove(rtfLog.SelectedRtf.LastIndexOf('}')) + LogColorTable + @time_log + @data_to_rtf + @"\par}";
                        rtfLog.ScrollToCaret();
                    }));
                }
                else
                {
                    // Same steps as the marshalled branch, run directly when already on the UI
                    // thread.
                    if (rtfLog.Lines.Length > 500)
                    {
                        rtfLog.Clear();
                        rtfLog.Select(0, Math.Max(0, rtfLog.GetFirstCharIndexFromLine(2)));
                        rtfLog.SelectedText = "\n";
                    }
                    rtfLog.SelectionStart = rtfLog.Text.Length;
                    if (data_to_rtf.Equals("\r\n")) rtfLog.SelectedRtf = rtfLog.SelectedRtf.Remove(rtfLog.SelectedRtf.LastIndexOf('}')) + @data_to_rtf + @"\par}";
                    else rtfLog.SelectedRtf = rtfLog.SelectedRtf.Remove(rtfLog.SelectedRtf.LastIndexOf('}')) + LogColorTable + @time_log + @data_to_rtf + @"\par}";
                    rtfLog.ScrollToCaret();
                }
            }
            catch (Exception exception) { MessageBox.Show(exception.Message, sw_name, MessageBoxButtons.OK, MessageBoxIcon.Information); }
        }
        #endregion
        #region Device_tab
        /// <summary>
        /// Unpacks value[0] into the five module checkboxes. Bit 0 is PLC, bit 1 GSM, bit 2 RF, bit
        /// 3 RS485 and bit 4 Ethernet. For example, 0x05 checks PLC and RF. Bits 5 to 7 are
        /// ignored. value must hold at least one byte.
        /// </summary>
        private void gridConfigTable_Set(byte[] value)
        {
            // Handlers are removed first. Otherwise each Checked assignment would call
            // set_device_config and possibly start a module read while the device's own value is
            // being shown.
            chkPLCModuleEnable.CheckedChanged -= new EventHandler(this.chkPLCModuleEnable_CheckedChanged);
            chkGSMModuleEnable.CheckedChanged -= new EventHandler(this.chkGSMModuleEnable_CheckedChanged);
            chkRFModuleEnable.CheckedChanged -= new EventHandler(this.chkRFModuleEnable_CheckedChanged);
            chkRS485ModuleEnable.CheckedChanged -= new EventHandler(this.chkRS485ModuleEnable_CheckedChanged);
            chkEthernetModuleEnable.CheckedChanged -= new EventHandler(this.chkEthernetModuleEnable_CheckedChanged);

            CheckBox[] checkBox = { chkPLCModuleEnable, chkGSMModuleEnable, chkRFModuleEnable, chkRS485ModuleEnable, chkEthernetModuleEnable };
            for (byte i = 0; i < 5; i++) checkBox[i].Checked = (value[0] & (1 << i)) != 0;

            chkPLCModuleEnable.CheckedChanged += new EventHandler(this.chkPLCModuleEnable_CheckedChanged);
            chkGSMModuleEnable.CheckedChanged += new EventHandler(this.chkGSMModuleEnable_CheckedChanged);
            chkRFModuleEnable.CheckedChanged += new EventHandler(this.chkRFModuleEnable_CheckedChanged);
            chkRS485ModuleEnable.CheckedChanged += new EventHandler(this.chkRS485ModuleEnable_CheckedChanged);
            chkEthernetModuleEnable.CheckedChanged += new EventHandler(this.chkEthernetModuleEnable_CheckedChanged);
            // The grid lock is refreshed once, after all five boxes hold the new state.
            gridRoute_cell_freeze();
        }

        /// <summary>
        /// Packs the five checkboxes into a one-byte array using the same bit order as
        /// gridConfigTable_Set. For example, PLC and RF checked gives 0x05. Bits 5 to 7 are always
        /// zero.
        /// </summary>
        private byte[] get_device_config()
        {
            CheckBox[] checkBox = { chkPLCModuleEnable, chkGSMModuleEnable, chkRFModuleEnable, chkRS485ModuleEnable, chkEthernetModuleEnable };
            byte[] value = { 0 };

            for (int i = 0; i < 5; i++) if (checkBox[i].Checked) value[0] |= (byte)(1 << i);

            return value;
        }

        /// <summary>
        /// Each module checkbox handler follows the same order. It relocks the route grid for the
        /// new module set, pushes the rebuilt config byte, and reads that module only when it was
        /// just enabled.
        /// </summary>
        private void chkPLCModuleEnable_CheckedChanged(object sender, EventArgs e)
        {
            gridRoute_cell_freeze();
            set_device_config(get_device_config());
            if (chkPLCModuleEnable.Checked) PLCRead();
        }

        private void chkGSMModuleEnable_CheckedChanged(object sender, EventArgs e)
        {
            gridRoute_cell_freeze();
            set_device_config(get_device_config());
            if (chkGSMModuleEnable.Checked) GSMRead();
        }

        private void chkRFModuleEnable_CheckedChanged(object sender, EventArgs e)
        {
            gridRoute_cell_freeze();
            set_device_config(get_device_config());
            if (chkRFModuleEnable.Checked) RFRead();
        }

        private void chkRS485ModuleEnable_CheckedChanged(object sender, EventArgs e)
        {
            gridRoute_cell_freeze();
            set_device_config(get_device_config());
            if (chkRS485ModuleEnable.Checked) RS485Read();
        }

        private void chkEthernetModuleEnable_CheckedChanged(object sender, EventArgs e)
        {
            gridRoute_cell_freeze();
            set_device_config(get_device_config());
            if (chkEthernetModuleEnable.Checked) EthernetRead();
        }

        /// <summary>
        /// Unpacks six route bytes into device_route_table, one per row. Bit 0 is PLC up to bit 5
        /// USB. For example, value[2] = 0x21 sets PLC and USB in row 2. value needs at least six
        /// bytes and the table at least six rows.
        /// </summary>
        private void gridRouteTable_Set(byte[] value)
        {
            // With the handler detached, filling the table neither mirrors cells nor stores the
            // route back to the device.
            gridRouteTable.CellValueChanged -= new DataGridViewCellEventHandler(this.gridRouteTable_CellValueChanged);
            for (byte i = 0; i < 6; i++)
            {
                device_route_table.Rows[i]["PLC"] = ((value[i] & 0x01) == 0x01) ? true : false;
                device_route_table.Rows[i]["GSM"] = (((value[i] >> 1) & 0x01) == 0x01) ? true : false;
                device_route_table.Rows[i]["RF"] = (((value[i] >> 2) & 0x01) == 0x01) ? true : false;
                device_route_table.Rows[i]["RS485"] = (((value[i] >> 3) & 0x01) == 0x01) ? true : false;
                device_route_table.Rows[i]["Ethernet"] = (((value[i] >> 4) & 0x01) == 0x01) ? true : false;
                device_route_table.Rows[i]["USB"] = (((value[i] >> 5) & 0x01) == 0x01) ? true : false;
            }
            gridRouteTable.CellValueChanged += new DataGridViewCellEventHandler(this.gridRouteTable_CellValueChanged);
        }

        /// <summary>
        /// Inverse of gridRouteTable_Set. It returns six zero bytes when the grid has no data
        /// source.
        /// </summary>
        private byte[] get_device_route()
        {
            byte[] value = { 0, 0, 0, 0, 0, 0 };
            if (null == gridRouteTable.DataSource) return value;
            // Rebinds the field to whatever table the grid currently shows, so later writes go to
            // the same object.
            device_route_table = (System.Data.DataTable)gridRouteTable.DataSource;
            for (byte i = 0; i < 6; i++)
            {
                // Equals(true) treats false and any non-boolean cell value, such as DBNull, alike:
                // the bit stays clear.
                if (device_route_table.Rows[i]["PLC"].Equals(true)) value[i] |= 0x01;
                if (device_route_table.Rows[i]["GSM"].Equals(true)) value[i] |= 0x02;
                if (device_route_table.Rows[i]["RF"].Equals(true)) value[i] |= 0x04;
                if (device_route_table.Rows[i]["RS485"].Equals(true)) value[i] |= 0x08;
                if (device_route_table.Rows[i]["Ethernet"].Equals(true)) value[i] |= 0x10;
                if (device_route_table.Rows[i]["USB"].Equals(true)) value[i] |= 0x20;
            }
            return value;
        }

        /// <summary>
        /// A checkbox cell stays dirty until focus leaves it. Committing on click makes
        /// CellValueChanged fire immediately. Column 0 holds the row labels and is skipped.
        /// The click is committed whether or not the cell reports itself dirty yet (under Mono
        /// it does not).
        /// </summary>
        private void gridRouteTable_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != 0)
            {
                gridRouteTable.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Keeps the route matrix symmetric. A change at grid column c, row r is copied into data
        /// row c-1, column r+1. For example, grid cell (column 2, row 0) is copied to data row 1,
        /// column 1.
        /// </summary>
        private void gridRouteTable_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells (index -1) and the label column carry no route bit.
            if ((e.RowIndex == -1) || (e.ColumnIndex == -1) || (e.ColumnIndex == 0)) return;
            // Detached so the partner write and the focus move below do not call this handler
            // again.
            gridRouteTable.CellValueChanged -= new DataGridViewCellEventHandler(this.gridRouteTable_CellValueChanged);
            // The partner is written in the table the grid shows, which get_device_route reads.
            device_route_table.Rows[e.ColumnIndex - 1][e.RowIndex + 1] = (gridRouteTable[e.ColumnIndex, e.RowIndex].Value.Equals(true)) ? true : false;
            // The selection is moved away so the changed cell does not stay in edit or
            // highlighted.
            gridRouteTable.CurrentCell = gridRouteTable[0, 0];
            gridRouteTable.CellValueChanged += new DataGridViewCellEventHandler(this.gridRouteTable_CellValueChanged);
            // The updated route bytes are stored under data id 6 after each change. Storing them
            // raises the object's Change, whose gridRouteTable_Set detaches and attaches this
            // handler again, so it must come after the handler is attached back.
            device_interface.GetDATAClass().set((byte)DIface.ROUTE_TABLE, get_device_route());
        }

        /// <summary>
        /// Locks the route grid to the enabled modules. USB, the sixth entry, counts as always
        /// enabled. A disabled module has its grid column i+1 and grid row i cleared and made
        /// read-only. For example, with RF off (i = 2), column 3 and row 2 are cleared. A cell is
        /// editable only when both of its modules are enabled.
        /// </summary>
        private void gridRoute_cell_freeze()
        {
            bool[] config = { chkPLCModuleEnable.Checked, 
                        chkGSMModuleEnable.Checked, 
                        chkRFModuleEnable.Checked,
                        chkRS485ModuleEnable.Checked, 
                        chkEthernetModuleEnable.Checked, 
                        true};

            for (int i = 0; i < 6; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    if (!config[i])
                    {
                        gridRouteTable[i + 1, j].Value = false;
                        gridRouteTable[j + 1, i].Value = false;
                    }
                    gridRouteTable[i + 1, j].ReadOnly = ((config[i] == true) && (config[j] == true)) ? false : true;
                    gridRouteTable[j + 1, i].ReadOnly = ((config[i] == true) && (config[j] == true)) ? false : true;
                }
            }
            // The diagonal is always locked, so a module can never be routed to itself whatever
            // the checkboxes say.
            gridRouteTable[1, 0].ReadOnly = true;
            gridRouteTable[2, 1].ReadOnly = true;
            gridRouteTable[3, 2].ReadOnly = true;
            gridRouteTable[4, 3].ReadOnly = true;
            gridRouteTable[5, 4].ReadOnly = true;
            gridRouteTable[6, 5].ReadOnly = true;
        }
        #endregion
        #region btnDATARead
        private void btnDATARead_Click(object sender, EventArgs e)
        {
            // Refuses to start while commands are still queued, so a new read never interleaves
            // with a running exchange.
            if (!device_interface.AssertEmptyQueue()) 
                return;
            DATARead();
        }
        /// <summary>
        /// Reads the device's DATA objects. It validates the connection fields, opens a single
        /// session, clears local DATA objects, queues three commands, and starts the first one. The
        /// replies are processed outside this method.
        /// </summary>
        private void DATARead()
        {
            try
            {
                if (!connect_parameters_valid()) return;
                // The device address is "00000" followed by the ten characters after the first
                // five of the selected serial. The serial must be at least 15 characters, or
                // Substring throws and the exception is shown as a warning.
                if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text, SessionType.SINGLE_SESSION) == true)
                {
                    foreach (IfaceObj obj in device_interface.get_objects(DevClass.DATA))
                    {
                        // Id 0 is skipped, so every other DATA object starts empty before the read
                        // refills it.
                        if (obj.Id != 0) device_interface.GetDATAClass().clear(obj.Id);
                    }

                    // A box that was checked raises its CheckedChanged handler here, which pushes
                    // a config byte and relocks the grid before the read.
                    chkPLCModuleEnable.Checked = false;
                    chkGSMModuleEnable.Checked = false;
                    chkRFModuleEnable.Checked = false;
                    chkRS485ModuleEnable.Checked = false;
                    chkEthernetModuleEnable.Checked = false;

                    // Byte 0 is the access level index. Bytes 1 to 6 are the first six bytes from
                    // GetBytesFromString. That must return at least six bytes, or Array.Copy
                    // throws.
                    byte[] payload = new byte[7];
                    payload[0] = (byte)cboAccessLevel.SelectedIndex;
                    Array.Copy(GetBytesFromString(txtPassword.Text), 0, payload, 1, 6);
                    // Queued in order: set object 7 with the credentials, get object 0, then clear
                    // object 7. The last argument selects the optical port only when its checkbox
                    // is both visible and checked.
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DATA, 0x07, (byte)Interface.IMethods.ISet, payload, (chkOpticPort.Visible && chkOpticPort.Checked));
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DATA, 0x00, (byte)Interface.IMethods.IGet, null, (chkOpticPort.Visible && chkOpticPort.Checked));
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DATA, 0x07, (byte)Interface.IMethods.IClear, null, (chkOpticPort.Visible && chkOpticPort.Checked));
                    // The bar is sized after queuing, so its maximum equals the three commands
                    // just added. SendNext then starts processing the queue.
                    progress_bar_init(device_interface.GetQueueCount());
                    device_interface.SendNext();
                }
                else if (MessageBox.Show(connect_failed, sw_name,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK) return;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, sw_name,
                             MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }
        #endregion
        #region btnDATAWrite
        // Записать данные
        private void btnDATAWrite_Click(object sender, EventArgs e)
        {
            // Write counterpart of DATARead. It uses the same queue guard, the same address
            // derivation and the same credential payload. It does not clear local objects or reset
            // the module checkboxes.
            if (!device_interface.AssertEmptyQueue()) 
                return;
            try
            {
                if (!connect_parameters_valid()) return;
                // The write stops here when IsDATA_save_enable returns false, before any
                // connection is opened.
                if (!IsDATA_save_enable()) return;
                if (connect_to_device(cboServerIP.Text, cboServerPort.Text, "00000" + cboDeviceSerialNumber.Text.Substring(5, 10), txtPassword.Text, SessionType.SINGLE_SESSION) == true)
                {
                    byte[] payload = new byte[7];
                    payload[0] = (byte)cboAccessLevel.SelectedIndex;
                    Array.Copy(GetBytesFromString(txtPassword.Text), 0, payload, 1, 6);
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DATA, 0x07, (byte)Interface.IMethods.ISet, payload, (chkOpticPort.Visible && chkOpticPort.Checked));
                    // Object 0 is sent with ISet and no payload, where the read sends IGet. Set 7
                    // before and clear 7 after stay the same.
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DATA, 0x00, (byte)Interface.IMethods.ISet, null, (chkOpticPort.Visible && chkOpticPort.Checked));
                    device_interface.SendCmd((byte)Interface.IServices.ISARequest, DevClass.DATA, 0x07, (byte)Interface.IMethods.IClear, null, (chkOpticPort.Visible && chkOpticPort.Checked));
                    progress_bar_init(device_interface.GetQueueCount());
                    device_interface.SendNext();
                }
                else if (MessageBox.Show(connect_failed, sw_name,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK) return;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, sw_name,
                             MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }
        #endregion

        #region textboxChanged
        /// <summary>
        /// Validates only while the user is typing in the box, so programmatic text changes do not
        /// recolour it. The box turns pink when any letter appears or the length is not 15. For
        /// example, "12345678901234A" turns it pink. Characters that are not letters, such as
        /// punctuation, still pass.
        /// </summary>
        private void txtDeviceSerial_TextChanged(object sender, EventArgs e)
        {
            if (this.txtDeviceSerial.Focused)
                try
                {
                    // A valid value restores the colour that set_controls_device_tab would give
                    // for the current ReadOnly state.
                    if (txtDeviceSerial.Text.Any(c => char.IsLetter(c)) || (txtDeviceSerial.Text.Length != 15))
                        txtDeviceSerial.BackColor = Color.Pink;
                    else txtDeviceSerial.BackColor = txtDeviceSerial.ReadOnly ? Control.DefaultBackColor : Color.White;
                }
                catch (Exception exception)
                {
                    txtDeviceSerial.BackColor = Color.Pink;
                    MessageBox.Show(exception.Message, sw_name,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
        }

        /// <summary>
        /// Same 15-character, no-letter check as the device serial. A valid value here always
        /// restores white, whatever the ReadOnly state.
        /// </summary>
        private void txtPCBSerial_TextChanged(object sender, EventArgs e)
        {
            if (this.txtPCBSerial.Focused)
                try
                {
                    if (txtPCBSerial.Text.Any(c => char.IsLetter(c)) || (txtPCBSerial.Text.Length != 15))
                        txtPCBSerial.BackColor = Color.Pink;
                    else txtPCBSerial.BackColor = Color.White;
                }
                catch (Exception exception) 
                {
                    txtPCBSerial.BackColor = Color.Pink;
                    MessageBox.Show(exception.Message, sw_name, 
                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1); 
                }
        }
        #endregion
    }
}
