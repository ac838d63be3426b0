/*
 * Fields and nested types shared by the partial frmMain class: the application mode and
 * configuration, grid choice menus, the device clock, and records for file transfers, listings and
 * group update states.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using DamienG.Security.Cryptography;
using System.Management;
using Microsoft.Win32;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace DalteLin
{
    public partial class frmMain : Form
    {
public static string g_Mode = "GSM";

private static int menu_strip_shift = 100;
private static bool developer_level = false;
private static bool GetGsmAddress = false;
private AppCFG m_application;
// Choice menus of the GSM, RS-485 and Ethernet grids, created by the constructor.
private ContextMenuStrip GSMModes;
private ContextMenuStrip GSMServer;
private ContextMenuStrip RS485BitRates;
private ContextMenuStrip EthernetDHCP;
// Device clock as last read (device_time_show, device_date_show) and the 100 ms ticks since.
private dt dt_device;
private DateTime dt_Vellalix;
private int time_counter = 0;
public enum AppCFG
{
    DalteLin = 0,
    KCMIC,
    GSMModem,
}

/// <summary>
/// Paired descriptions of a binary file and an info file: names, full paths, sizes, CRC32 as text,
/// creation dates and block sizes.
/// </summary>
struct FWUPD
{
    public string binary_file_name;
    public string info_file_name;
    public string binary_full_file_name;
    public string info_full_file_name;
    public int binary_file_size;
    public int info_file_size;
    public string binary_crc32;
    public string info_crc32;
    public DateTime binary_create_data;
    public DateTime info_create_data;
    public UInt16 binary_block_size;
    public UInt16 info_block_size;
}


struct FileElementItem
{
    public bool IsFolder;
    public FileAttributes Attributes;
    public string item_name;
    public string full_file_name;
}
        /// <summary>
        /// Waiting is 0 and the rest follow in order, so Missing is 4 and Len is 5, the number of
        /// states before it.
        /// </summary>
        public enum GroupUpdateState
        {
            Waiting = 0,
            InProgress,
            Success,
            Error,
            Missing,
            Len
        }
/// <summary>
/// Clock reading split into plain int fields, one per calendar component, with the day of the week
/// alongside.
/// </summary>
struct dt
{
    public int second;
    public int minute;
    public int hour;
    public int day;
    public int month;
    public int year;
    public int day_of_week;
}
    }
}
