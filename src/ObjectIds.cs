namespace DalteLin
{
    /// <summary>
    /// Class ids (Interface.IClasses) that the form hands to SendCmd and get_objects.
    /// </summary>
    static class DevClass
    {
        public const byte DEVICE = 0x01;
        public const byte DATA = 0x01;
        public const byte PLC = 0x02;
        public const byte GSM = 0x03;
        public const byte RF = 0x04;
        public const byte RS485 = 0x05;
        public const byte ETHERNET = 0x06;
        public const byte RTC = 0x09;
    }

    /// <summary>
    /// Class ids whose objects SetDelegates hooks. EMU, TPC, RELAY, TARIFF and ROUTE name no class of this
    /// device, so get_objects gives null for them.
    /// </summary>
    enum InterfaceObj
    {
        EMU = 0,
        TPC = 0,
        RELAY = 0,
        TARIFF = 0,
        ROUTE = 0,
        DEVICE = 0x01,
        PLC = 0x02,
        GSM = 0x03,
        COM_Port = 0x05,
        ETH = 0x06,
        DATE_TIME = 0x09,
        RF = 0x0B,
        ADDRESS_TABLE = 0x0D,
        FILE_MANAGER = 0x14
    }

    // Object ids in the tables of Interface.cs, one enum a class.

    enum DIface
    {
        SOFT_VERSION = 1,
        PCB_SERIAL_NUMBER = 2,
        DEVICE_SERIAL_NUMBER = 3,
        TYPE_DEVICE = 4,
        MODE_TAKE_ADDRESS = 5,
        ROUTE_TABLE = 6,
        VERSION_METROLOGY = 8,
        CRC32 = 9
    }

    enum PLC_Iface
    {
        SOFT_VERSION = 1,
        SERIAL_NUMBER = 2,
        MODE_ROUTE = 4,
        PLC_MODULATION = 5,
        RF_OUTPUT_POWER = 6,
        PLC_TABLE_MODE = 7,
        PLC_HIGH_FREQUENCY = 8,
        PLC_LOW_FREQUENCY = 9
    }

    enum GSM_Iface
    {
        SOFT_VERSION = 1,
        SERIAL_NUMBER = 2,
        MODE_TYPE = 3,
        PHONE_1 = 4,
        APN_LOGIN = 5,
        APN_PASSWORD = 6,
        APN_NAME = 7,
        ADDRESS_1 = 8,
        PORT = 9,
        SERVER_LOGIN = 10,
        SERVER_PASSWORD = 11,
        IMEI = 12,
        SERVER_ACCOUNT = 13,
        PING_PERIOD = 14,
        ADDRESS_3 = 15,
        NO_METER_ID = 16,
        GPRS_SERVER = 17
    }

    /// <summary>
    /// Rows of gsm_table: the constructor skips objects 0 and 18, so object n sits in row n - 1.
    /// </summary>
    enum GSMTableRows
    {
        SOFT_VERSION = GSM_Iface.SOFT_VERSION - 1,
        SERIAL_NUMBER = GSM_Iface.SERIAL_NUMBER - 1,
        MODE_TYPE = GSM_Iface.MODE_TYPE - 1,
        PHONE_1 = GSM_Iface.PHONE_1 - 1,
        APN_LOGIN = GSM_Iface.APN_LOGIN - 1,
        APN_PASSWORD = GSM_Iface.APN_PASSWORD - 1,
        APN_NAME = GSM_Iface.APN_NAME - 1,
        ADDRESS_1 = GSM_Iface.ADDRESS_1 - 1,
        PORT = GSM_Iface.PORT - 1,
        SERVER_LOGIN = GSM_Iface.SERVER_LOGIN - 1,
        SERVER_PASSWORD = GSM_Iface.SERVER_PASSWORD - 1,
        IMEI = GSM_Iface.IMEI - 1,
        SERVER_ACCOUNT = GSM_Iface.SERVER_ACCOUNT - 1,
        PING_PERIOD = GSM_Iface.PING_PERIOD - 1,
        ADDRESS_3 = GSM_Iface.ADDRESS_3 - 1,
        NO_METER_ID = GSM_Iface.NO_METER_ID - 1,
        GPRS_SERVER = GSM_Iface.GPRS_SERVER - 1
    }

    enum RF_Iface
    {
        SOFT_VERSION = 1,
        SERIAL_NUMBER = 2,
        RF_OUTPUT_POWER = 3,
        RF_CHANNEL = 4,
        RF_NOMINAL_FREQUENCY = 5,
        RF_FREQUENCY_DEVIATION = 6,
        RF_MODULATION_BANDWIDTH = 7,
        RF_SYNCHRO_BYTE = 8,
        RF_MESSAGE_HEADER = 9,
        RF_NUM_SYNC_BYTES = 10,
        RF_NUM_HEADER_BYTES = 11,
        RF_TABLE_MODE = 12
    }

    enum COM_PORT
    {
        SOFT_VERSION = 1,
        SERIAL_NUMBER = 2,
        COM_DEVICE_ADDRESS = 3,
        COM_SPEED = 4,
        COM_DELAY_TIME_RESPONSE = 5,
        COM_TABLE_MODE = 6
    }

    /// <summary>
    /// Rows of rs485_table: the constructor skips objects 0 and 6, so object n sits in row n - 1.
    /// </summary>
    enum RS485TableRows
    {
        COM_SOFT_VERSION = COM_PORT.SOFT_VERSION - 1,
        COM_SERIAL_NUMBER = COM_PORT.SERIAL_NUMBER - 1,
        COM_DEVICE_ADDRESS = COM_PORT.COM_DEVICE_ADDRESS - 1,
        COM_SPEED = COM_PORT.COM_SPEED - 1,
        COM_DELAY_TIME_RESPONSE = COM_PORT.COM_DELAY_TIME_RESPONSE - 1
    }

    enum ETH
    {
        SOFT_VERSION = 1,
        SERIAL_NUMBER = 2,
        ETH_CUR_IP = 3,
        ETH_CUR_SUBNET = 4,
        ETH_CUR_GATEWAY = 5,
        ETH_CUR_DNS1 = 6,
        ETH_CUR_DNS2 = 7,
        ETH_DHCP = 8,
        ETH_FTP_PORT = 9,
        ETH_MAC = 10,
        ETH_SERVER_IP = 11,
        ETH_SERVER_PORT = 12,
        ETH_SERVER_LOGIN = 13,
        ETH_SERVER_PASSWORD = 14,
        ETH_SERVER_ACCOUNT = 15,
        ETH_PING_PERIOD = 16,
        ETH_FTP_PASSWORD = 17,
        ETH_HTTP_PASSWORD = 18,
        ETH_RESERVE_SERVER_IP = 19,
        ETH_RESERVE_SERVER_PORT = 20
    }

    /// <summary>
    /// Rows of ethernet_table: the constructor skips object 0 only, so object n sits in row n - 1.
    /// </summary>
    enum EthernetTableRows
    {
        SOFT_VERSION = ETH.SOFT_VERSION - 1,
        SERIAL_NUMBER = ETH.SERIAL_NUMBER - 1,
        ETH_CUR_IP = ETH.ETH_CUR_IP - 1,
        ETH_CUR_SUBNET = ETH.ETH_CUR_SUBNET - 1,
        ETH_CUR_GATEWAY = ETH.ETH_CUR_GATEWAY - 1,
        ETH_CUR_DNS1 = ETH.ETH_CUR_DNS1 - 1,
        ETH_CUR_DNS2 = ETH.ETH_CUR_DNS2 - 1,
        ETH_DHCP = ETH.ETH_DHCP - 1,
        ETH_FTP_PORT = ETH.ETH_FTP_PORT - 1,
        ETH_MAC = ETH.ETH_MAC - 1,
        ETH_SERVER_IP = ETH.ETH_SERVER_IP - 1,
        ETH_SERVER_PORT = ETH.ETH_SERVER_PORT - 1,
        ETH_SERVER_LOGIN = ETH.ETH_SERVER_LOGIN - 1,
        ETH_SERVER_PASSWORD = ETH.ETH_SERVER_PASSWORD - 1,
        ETH_SERVER_ACCOUNT = ETH.ETH_SERVER_ACCOUNT - 1,
        ETH_PING_PERIOD = ETH.ETH_PING_PERIOD - 1,
        ETH_FTP_PASSWORD = ETH.ETH_FTP_PASSWORD - 1,
        ETH_HTTP_PASSWORD = ETH.ETH_HTTP_PASSWORD - 1,
        ETH_RESERVE_SERVER_IP = ETH.ETH_RESERVE_SERVER_IP - 1,
        ETH_RESERVE_SERVER_PORT = ETH.ETH_RESERVE_SERVER_PORT - 1
    }

    enum DateTime_Iface
    {
        TIME = 1,
        DATE = 2
    }

    /// <summary>
    /// The address table object: 255 rows of 4 bytes (ICATBL).
    /// </summary>
    enum ADR_Table_Iface
    {
        GET_SINGLE_TABLE = 1
    }

    /// <summary>
    /// Files class objects whose replies drive the firmware update (frmMain.Firmware.cs): the prepare replies
    /// (objects 5 and 3) carry ready flag and block size, the write replies (objects 6 and 4) carry status
    /// and the received and accepted counts.
    /// </summary>
    enum FirmwareUpdate_Iface
    {
        BINARY_FILE_PREPARE = 3,
        BINARY_FILE_WRITE = 4,
        INFO_FILE_PREPARE = 5,
        INFO_FILE_WRITE = 6
    }

    /// <summary>
    /// A one-byte switch object: 1 on (get_use_address_table writes 1 for a checked box).
    /// </summary>
    enum Flags
    {
        ON = 1
    }

    /// <summary>
    /// Indexes of cboAccessLevel (Пользователь, Администратор, Разработчик) as set_device_config reads them:
    /// the first level sets no passwords, the second sets the two lower ones, the third all three and
    /// alone sees the download and monitoring tabs, whose buttons only it may use.
    /// </summary>
    enum AccessLevel
    {
        USER = 0,
        ADMIN = 1,
        DEVELOPER = 2
    }
}
