/*
 * Runs a request and reply exchange with one device over a serial port or a TCP connection.
 * Callers queue frames with SendCmd or SendOneCmd, and SendNext sends the frame at the head of the
 * queue; timer_send repeats it until a reply arrives or the limit is passed. received_data_handler
 * checks each incoming frame, and HandlePacket stores its data in the per-class objects or raises
 * FileManagerDataReady, then removes the answered request. Failures go through
 * interface_disconnect, abort_session and AbortQueue, which close the link and empty the queue.
 * The parameterless interface_init hooks the events and must run before an overload opens the
 * link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;

namespace DalteLin
{
    /// <summary>
    /// Holds the protocol tables, the outgoing frame queue, both links and the per-class objects.
    /// The fields state, generation, group_update_flag, abort_message and abort_alert_request are
    /// static, so every instance shares them. state is a bit mask of open links: bit 0 (0x01) is
    /// kept by com_state_handle and bit 1 (0x02) by tcp_state_handle. Any nonzero value makes both
    /// interface_init overloads return true at once, and interface_disconnect sets it back to 0.
    /// </summary>
    internal class Interface
    {
        //
        // constrants, enumerators
        //
        #region Constants END Enums

        private static Byte state = 0;   //  0000 0000 - сессия закрыта
                                        //  0000 0001 - COM порт открыт
                                        //  0000 0010 - TCP сервер открыт

        private static bool group_update_flag = false;   //  факт проведения групповой операции
        /// <summary>
        /// Compared by skipping_frame with each object's GenerationInclude and GenerationExclude to
        /// decide whether a queued request suits the device; set_generation and get_generation
        /// write and read it, and being static it applies to every instance.
        /// </summary>
        private static UInt32 generation = 0;            //  бит текущего сгенерированного поколения

        /// <summary>
        /// Reason text stored by interface_disconnect; the abort itself happens later, when
        /// SendNext finds SessionAbortRequest set and passes this text to abort_session.
        /// </summary>
        private static string abort_message = "";
        /// <summary>
        /// Passed with abort_message as alert_request to abort_session, deciding whether that
        /// delayed abort raises QueueChange and the message box.
        /// </summary>
        private static bool abort_alert_request = false;
        #region Exceptions message
    
        /// <summary>
        /// Texts indexed by the reply code in the low six bits of a reply's service byte, in the
        /// same order as IExceptions (0 to 9). HandlePacket uses a generic text for any code of 10
        /// or more, so the table must grow with IExceptions to keep the texts aligned.
        /// </summary>
        private string[] exception_message = new string[]
        {
            "OK",
            "Недопустимый класс",
            "Недопустимый объект",
            "Недопустимый метод",
            "Недопустимое значение атрибута",
            "Недопустимая длина атрибута",
            "Устройство занято",
            "Доступ запрещён",
            "Сеанс связи закрыт",
            "Неверный пароль"
        };

        /// <summary>
        /// Status texts for file manager object 48. In this table and the next six, index 1 is the
        /// success status that HandlePacket expects at offset 10 of a file manager reply, and index
        /// 0 is a generic error. A status at or past the table's end gets the generic
        /// unidentified-error text instead.
        /// </summary>
        private string[] files_exception_obj48 = new string[]
        {
            "Неопределенная ошибка",
            "OK",
            "Папка не существует",
            "Некорректная строка пути"
        };

        /// <summary>
        /// Status texts for object 49, indexed like the table for object 48.
        /// </summary>
        private string[] files_exception_obj49 = new string[]
        {
            "Неопределенная ошибка",
            "OK",
            "Элемент не существует",
            "Не удалось посчитать CRC32"
        };

        /// <summary>
        /// Status texts for object 50; for example status 3 selects the invalid file name text.
        /// </summary>
        private string[] files_exception_obj50 = new string[]
        {
            "Неопределенная ошибка",
            "OK",
            "Файл не существует",
            "Некорректное имя файла",
            "Не удалось посчитать CRC32"
        };

        /// <summary>
        /// Status texts for object 51, the longest of these tables with indexes 0 to 12.
        /// </summary>
        private string[] files_exception_obj51 = new string[]
        {
            "Неопределенная ошибка",
            "OK",
            "Файл занят или не существует",
            "Нет свободного места на диске",
            "Слишком много открытых файлов",
            "Диск не существует",
            "Неверная строка параметров",
            "Файл не найден или ошибка чтения-записи",
            "Диск не поддерживается",
            "Ошибка удаления папки(файла)",
            "Папка(файл) не существует",
            "Папка не пустая",
            "Не удалось вычислить CRC файла для чтения"
        };

        /// <summary>
        /// Status texts for object 52, indexes 0 to 6.
        /// </summary>
        private string[] files_exception_obj52 = new string[]
        {
            "Неопределенная ошибка",
            "OK",
            "Вместо чтения выбрано другое действие",
            "Файл не существует",
            "Размер сектора больше допустимого",
            "Курсор вышел за пределы файла",
            "Ошибка при чтении файла"
        };

        /// <summary>
        /// Status texts for object 53, indexes 0 to 7.
        /// </summary>
        private string[] files_exception_obj53 = new string[]
        {
            "Неопределенная ошибка",
            "OK",
            "Вместо записи выбрано другое действие",
            "Файл для записи не создан",
            "Размер сектора больше допустимого",
            "Курсор вышел за пределы файла",
            "Ошибка при записи файла",
            "Ошибка CRC32 записанного файла"
        };

        /// <summary>
        /// Status texts for object 54, indexes 0 to 2.
        /// </summary>
        private string[] files_exception_obj54 = new string[]
        {
            "Неопределенная ошибка",
            "OK",
            "Диск не существует"
        };
        #endregion

        #region Device Configuration enumeration

        /// <summary>
        /// Its numbers match the bit positions skipping_frame tests in device_config: bit i there
        /// stands for class i + 2, so DCFG_PLC (0) lines up with ICPlc (0x02) and DCFG_Ethernet (4)
        /// with ICEthernet (0x06). Bits 5 and 6 are not tested.
        /// </summary>
        public enum DeviceConfig
        {
            DCFG_PLC = 0,
            DCFG_GSM = 1,
            DCFG_RF = 2,
            DCFG_RS485 = 3,
            DCFG_Ethernet = 4,
            DCFG_SDCard = 5,
            DCFG_USB = 6
        };
        #endregion

        #region GSMModes enumeration

        /// <summary>
        /// GprsCsd is Gprs | Csd, so value 3 has both low bits set.
        /// </summary>
        private enum GSMModes
        {
            GSMMODE_Off = 0,
            GSMMODE_Gprs = 1,
            GSMMODE_Csd = 2,
            GSMMODE_GprsCsd = 3
        }
        #endregion

        #region PLC Modem control Modulation type enumeration

        /// <summary>
        /// Consecutive codes 0 to 10, one per modulation named.
        /// </summary>
        public enum PLCCtrlModulation
        {
            PLCMDL_Auto = 0,
            PLCMDL_B_PSK_9600 = 1,
            PLCMDL_Q_PSK_19200 = 2,
            PLCMDL_8_PSK_28800 = 3,
            PLCMDL_B_PSK_coded_4800 = 4,
            PLCMDL_Q_PSK_coded_9600 = 5,
            PLCMDL_B_PSK_coded_PNA_2400 = 6,
            PLCMDL_FSK_1200_1200 = 7,
            PLCMDL_FSK_2400_2400 = 8,
            PLCMDL_FSK_4800_4800 = 9,
            PLCMDL_FSK_9600_9600 = 10
        }
        #endregion
        #region Interface Methods enumeration

        /// <summary>
        /// Method codes, carried in byte 6 of a request frame and byte 7 of a reply. HandlePacket
        /// treats any other method code in a reply as an error and ends the session.
        /// </summary>
        public enum IMethods
        {
            IGet = 0x01,
            ISet = 0x02,
            IClear = 0x03,
            IGetFlash = 0x04
        }
        #endregion

        #region Interface Services enumeration

        /// <summary>
        /// These values use only the top two bits of the service byte. Requests OR one of them with
        /// a class code, which fits in the low six bits, so a GSM request starts with 0xC0 | 0x03 =
        /// 0xC3; Erase and Save frames carry 0x00 or 0x40 with no class.
        /// </summary>
        public enum IServices
        {
            ISErase = 0x00,
            ISSave = 0x40,
            ISAresponse = 0x80,
            ISARequest = 0xC0
        }
        #endregion

        #region Interface Classes enumeration

        /// <summary>
        /// Class codes 0x01 to 0x14. get_objects returns a table for each except the reserved 0x0E
        /// to 0x13, and IClasses_Len (0x15) is the exclusive upper bound of the class loops in
        /// skipping_frame.
        /// </summary>
        public enum IClasses
        {
            ICData = 0x01,
            ICPlc = 0x02,
            ICGsm = 0x03,
            ICRf = 0x04,
            ICRS485 = 0x05,
            ICEthernet = 0x06,
            ICSDCard = 0x07,
            ICUSB = 0x08,
            ICRTC = 0x09,
            ICReset = 0x0A,
            ICRF1 = 0x0B,
            ICAES = 0x0C,
            ICATBL = 0x0D,
            ICReserve14 = 0x0E,
            ICReserve15 = 0x0F,
            ICReserve16 = 0x10,
            ICReserve17 = 0x11,
            ICReserve18 = 0x12,
            ICReserve19 = 0x13,
            ICFiles = 0x14,
            IClasses_Len = 0x15
        }

        /// <summary>
        /// Byte constants equal to the GSM, RS-485 and Ethernet class codes, for use where a byte
        /// rather than the enum is needed.
        /// </summary>
        public static class ANIL_IFACE_TYPE
        {
            public const byte GSM = (byte)IClasses.ICGsm, RS485 = (byte)IClasses.ICRS485, ETHERNET = (byte)IClasses.ICEthernet;
        }
        /// <summary>
        /// Its one value equals IClasses.ICEthernet.
        /// </summary>
        public enum BLOCK_IDENTIFIER { ETHERNET = 0x06 }
        #endregion

        #region Frame Bytes Structure enumeration

        /// <summary>
        /// Byte offsets in a reply frame: four address bytes, a service byte that also carries the
        /// reply code, then class, object, method, a length byte and the data. Request frames built
        /// by SendCmd have no separate class byte, so their object and method sit one position
        /// earlier, at 5 and 6; HandlePacket relies on this shift when it matches replies to
        /// requests.
        /// </summary>
        private enum FrameStruct
        {
            FS_ADDRESS = 0,
            FS_SERVICE_CL = 4,
            FS_CLASS = 5,
            FS_OBJECT = 6,
            FS_METHOD = 7,
            FS_LENDATA = 8,
            FS_DATA = 9
        }
        #endregion

        #region Interface Exceptions enumeration

        /// <summary>
        /// Reply codes taken from the low six bits of the service byte; each value also indexes
        /// exception_message. Note that success in a reply is code 0x02, the device_ok_reply
        /// constant in HandlePacket, not EXPT_Ok.
        /// </summary>
        public enum IExceptions
        {
            EXPT_Ok = 0,
            EXPT_ClassIncorrect = 1,
            EXPT_ObjectIncorrect = 2,
            EXPT_MethodIncorrect = 3,
            EXPT_AttribIncorrect = 4,
            EXPT_AttribLenIncorrect = 5,
            EXPT_DeviceBusy = 6,
            EXPT_AccessDenied = 7,
            EXPT_SessionClosed = 8,
            EXPT_PasswIncorrect = 9
        }
        #endregion

        #region Interface Generations enumeration
        
        /// <summary>
        /// GF is 0x0FFFFFFF, the value every object table row passes as its last constructor
        /// argument.
        /// </summary>
        public enum Generation

        {
            G0 = 0, //  базовое поколение соответствует минимальной функциональности
            G1 = 1,
            G2 = 2,
            G3 = 3,
            G4 = 4,
            G5 = 5,
            GF = 0x0FFFFFFF //  обслуживает все поколения - полная функциональность
        }
        #endregion

        #region Object Availability types for filtering

        /// <summary>
        /// Object table for class ICData. In every table below, each row's first argument equals
        /// its position, row 0 is an Unknown placeholder that SendCmd skips, and the fourth
        /// argument is the IfaceObj.DataType. SendCmd walks these rows to build one frame per
        /// object for a whole-class request, and skipping_frame reads their GenerationInclude and
        /// GenerationExclude. Row 7 here is never requested in bulk.
        /// </summary>
        private static  IfaceObj[] ICDataObjects = new IfaceObj[]
        {
            new  IfaceObj  (0,  "Unknown",                                  0,  IfaceObj.DataType.Other,    0,  0x0FFFFFFF)
          , new  IfaceObj  (1,  "Версия ПО устройства",                     4,  IfaceObj.DataType.String,   0,  0x0FFFFFFF)
          , new  IfaceObj  (2,  "Серийный номер платы",                     15, IfaceObj.DataType.String,   0,  0x0FFFFFFF)
          , new  IfaceObj  (3,  "Серийный номер устройства",                15, IfaceObj.DataType.String,   0,  0x0FFFFFFF)
          , new  IfaceObj  (4,  "Наименование модели",                     15, IfaceObj.DataType.String,   0,  0x0FFFFFFF)
          , new  IfaceObj  (5,  "Интерфейсы устройства",                    1,  IfaceObj.DataType.UInt1,    0,  0x0FFFFFFF)
          , new  IfaceObj  (6,  "Таблица маршрутизации данных",             6,  IfaceObj.DataType.Other,    0,  0x0FFFFFFF)
          , new  IfaceObj  (7,  "Разрешение сеанса связи с устройством",    7,  IfaceObj.DataType.Other,    3,  0x0FFFFFFF)
          , new  IfaceObj  (8,  "Версия метрологически значимой части ПО",  4,  IfaceObj.DataType.String,   3,  0x0FFFFFFF)
          , new  IfaceObj  (9,  "Цифровой идентификатор ПО",                4,  IfaceObj.DataType.String,   3,  0x0FFFFFFF)
          , new  IfaceObj  (10, "Пароль уровня Пользователь",               6,  IfaceObj.DataType.Other,    3,  0x0FFFFFFF)
          , new  IfaceObj  (11, "Пароль уровня Администратор",              6,  IfaceObj.DataType.Other,    3,  0x0FFFFFFF)
          , new  IfaceObj  (12, "Пароль уровня Разработчик",                6,  IfaceObj.DataType.Other,    3,  0x0FFFFFFF)
        };

        /// <summary>
        /// Object table for class ICPlc; row 3 is left out of whole-class requests by SendCmd.
        /// </summary>
        public static  IfaceObj[] ICPLCObjects = new IfaceObj[]
        {
            new  IfaceObj  (0,  "Unknown",                                  0,  IfaceObj.DataType.Other,    0,  0x0FFFFFFF)
          , new  IfaceObj  (1,  "Версия ПО PLC модуля",                     4,  IfaceObj.DataType.String,   0,  0x0FFFFFFF)
          , new  IfaceObj  (2,  "Серийный номер PLC модуля",                15, IfaceObj.DataType.String,   0,  0x0FFFFFFF)
          , new  IfaceObj  (3,  "Не используется",                          1,  IfaceObj.DataType.Other,    0,  0x0FFFFFFF)
          , new  IfaceObj  (4,  "Управление ретрансляцией данных PLC",      1,  IfaceObj.DataType.Other,    0,  0x0FFFFFFF)
          , new  IfaceObj  (5,  "Управление модуляцей",                     1,  IfaceObj.DataType.Int1,     0,  0x0FFFFFFF)
          , new  IfaceObj  (6,  "Управление выходной мощностью передатчика",1,  IfaceObj.DataType.Int1,     0,  0x0FFFFFFF)
          , new  IfaceObj  (7,  "Использовать таблицу соответствия адресов",1,  IfaceObj.DataType.Other,    1,  0x0FFFFFFF)
          , new  IfaceObj  (8,  "Верхняя рабочая частота модема PLC",       4,  IfaceObj.DataType.UInt4,    1,  0x0FFFFFFF)
          , new  IfaceObj  (9,  "Нижняя рабочая частота модема PLC",        4,  IfaceObj.DataType.UInt4,    1,  0x0FFFFFFF)
        };

        /// <summary>
        /// Object table for class ICGsm. Row 18 is left out of every whole-class request, and a
        /// single request for object 18 only queues the optional fixed frame; other rows are
        /// filtered by SendCmd according to mode, method and access level.
        /// </summary>
        private static IfaceObj[] ICGSMObjects = new IfaceObj[]
        {
              new IfaceObj (0, "Unknown",                                           0,   IfaceObj.DataType.Other,  0, 0x0FFFFFFF)
            , new IfaceObj (1, "Версия ПО GSM модуля",                              4,   IfaceObj.DataType.String, 0, 0x0FFFFFFF)
            , new IfaceObj (2, "Серийный номер GSM модуля",                         15,  IfaceObj.DataType.String, 0, 0x0FFFFFFF)
            , new IfaceObj (3, "Режим GSM",                                         1,   IfaceObj.DataType.UInt1,  0, 0x0FFFFFFF)
            , new IfaceObj (4, "Номер телефона дозвона в режиме CSD",               20,  IfaceObj.DataType.String, 0, 0x0FFFFFFF)
            , new IfaceObj (5, "Имя пользователя GPRS",                             30,  IfaceObj.DataType.String, 0, 0x0FFFFFFF)
            , new IfaceObj (6, "Пароль GPRS",                                       30,  IfaceObj.DataType.String, 0, 0x0FFFFFFF)
            , new IfaceObj (7, "Точка доступа APN GPRS",                            30,  IfaceObj.DataType.String, 0, 0x0FFFFFFF)
            , new IfaceObj (8, "IP адрес TCP сервера",                              15,  IfaceObj.DataType.String, 0, 0x0FFFFFFF)
            , new IfaceObj (9, "IP порт TCP сервера",                               2,   IfaceObj.DataType.UInt2,  0, 0x0FFFFFFF)
            , new IfaceObj (10,"Имя пользователя TCP сервера",                      30,  IfaceObj.DataType.String, 0, 0x0FFFFFFF)
            , new IfaceObj (11,"Пароль пользователя TCP сервера",                   30,  IfaceObj.DataType.String, 0, 0x0FFFFFFF)
            , new IfaceObj (12,"IMEI",                                              15,  IfaceObj.DataType.String, 0, 0x0FFFFFFF)
            , new IfaceObj (13,"Аккаунт пользователя TCP сервера",                  172, IfaceObj.DataType.String, 0, 0x0FFFFFFF)
            , new IfaceObj (14,"Период посылки ping TCP серверу",                   1,   IfaceObj.DataType.UInt1,  0, 0x0FFFFFFF)
            , new IfaceObj (15,"",                                                  15,  IfaceObj.DataType.String, 3, 0x0FFFFFFF)
            , new IfaceObj (16,"Не отправлять идентификатор ПУ",                    2,   IfaceObj.DataType.UInt2,  3, 0x0FFFFFFF)
            , new IfaceObj (17,"Режим Клиент/Сервер",                               1,   IfaceObj.DataType.UInt1,  3, 0x0FFFFFFF)
            , new IfaceObj (18,"Управляющая процедура GSM",                         1,   IfaceObj.DataType.UInt1,  1, 0x0FFFFFFF)
        };


        /// <summary>
        /// Object table for class ICRf.
        /// </summary>
        private static  IfaceObj[] ICRFObjects = new IfaceObj[]
        {
            new  IfaceObj  (0,  "Unknown",                      0,  IfaceObj.DataType.Other,    0,  0x0FFFFFFF)
          , new  IfaceObj  (1,  "Версия ПО RF модуля",          4,  IfaceObj.DataType.String,   0,  0x0FFFFFFF)
          , new  IfaceObj  (2,  "Серийный номер RF модуля",     15, IfaceObj.DataType.String,   0,  0x0FFFFFFF)
          , new  IfaceObj  (3,  "Ключ сети RF",                 2,  IfaceObj.DataType.UInt2,    0,  0x0FFFFFFF)
        };

        /// <summary>
        /// Object table for class ICRS485.
        /// </summary>
        private static  IfaceObj[] ICRS485Objects = new IfaceObj[]
        {
            new  IfaceObj  (0,  "Unknown",                            0,  IfaceObj.DataType.Other,    0,  0x0FFFFFFF)
          , new  IfaceObj  (1,  "Версия ПО RS485 модуля",             4,  IfaceObj.DataType.String,   0,  0x0FFFFFFF)
          , new  IfaceObj  (2,  "Серийный номер RS-485 модуля",       15, IfaceObj.DataType.String,   0,  0x0FFFFFFF)
          , new  IfaceObj  (3,  "Адрес устройства RS-485",            4,  IfaceObj.DataType.UInt4,    0,  0x0FFFFFFF)
          , new  IfaceObj  (4,  "Скорость обмена, бит/с",             1,  IfaceObj.DataType.UInt1,    0,  0x0FFFFFFF)
          , new  IfaceObj  (5,  "Задержка ответа, с",                 1,  IfaceObj.DataType.UInt1,    0,  0x0FFFFFFF)
          , new  IfaceObj  (6,  "Использовать таблицу соответствия адресов", 1, IfaceObj.DataType.Other, 1,  0x0FFFFFFF)
        };

        /// <summary>
        /// Object table for class ICEthernet, the largest of the interface tables with rows 0 to
        /// 20.
        /// </summary>
        private static IfaceObj[] ICEthernetObjects = new IfaceObj[]
        {
              new IfaceObj (0, "Unknown",                                          0,   IfaceObj.DataType.Other,   0, 0x0FFFFFFF)
            , new IfaceObj (1, "Версия ПО Ethernet модуля",                        4,   IfaceObj.DataType.String,  0, 0x0FFFFFFF)
            , new IfaceObj (2, "Серийный номер Ethernet модуля",                   15,  IfaceObj.DataType.String,  0, 0x0FFFFFFF)
            , new IfaceObj (3, "IP Адрес",                                         15,  IfaceObj.DataType.String,  0, 0x0FFFFFFF)
            , new IfaceObj (4, "Маска подсети",                                    15,  IfaceObj.DataType.String,  0, 0x0FFFFFFF)
            , new IfaceObj (5, "Шлюз",                                             15,  IfaceObj.DataType.String,  0, 0x0FFFFFFF)
            , new IfaceObj (6, "Первичный DNS сервер",                             15,  IfaceObj.DataType.String,  0, 0x0FFFFFFF)
            , new IfaceObj (7, "Вторичный DNS сервер",                             15,  IfaceObj.DataType.String,  0, 0x0FFFFFFF)
            , new IfaceObj (8, "DHCP",                                             1,   IfaceObj.DataType.UInt1,   0, 0x0FFFFFFF)
            , new IfaceObj (9, "Номер порта FTP",                                  2,   IfaceObj.DataType.UInt2,   0, 0x0FFFFFFF)
            , new IfaceObj (10,"MAC адрес",                                        17,  IfaceObj.DataType.String,  0, 0x0FFFFFFF)
            , new IfaceObj (11,"IP адрес TCP сервера",                             15,  IfaceObj.DataType.String,  0, 0x0FFFFFFF)
            , new IfaceObj (12,"IP порт TCP сервера",                              2,   IfaceObj.DataType.UInt2,   0, 0x0FFFFFFF)
            , new IfaceObj (13,"Имя пользователя TCP сервера",                     30,  IfaceObj.DataType.String,  0, 0x0FFFFFFF)
            , new IfaceObj (14,"Пароль пользователя TCP сервера",                  30,  IfaceObj.DataType.String,  0, 0x0FFFFFFF)
            , new IfaceObj (15,"Аккаунт пользователя TCP сервера",                 172, IfaceObj.DataType.String,  0, 0x0FFFFFFF)
            , new IfaceObj (16,"Период посылки ping TCP серверу",                  1,   IfaceObj.DataType.UInt1,   0, 0x0FFFFFFF)
            , new IfaceObj (17,"Пароль FTP сервера",                               20,  IfaceObj.DataType.String,  0, 0x0FFFFFFF)
            , new IfaceObj (18,"Пароль HTTP сервера",                              20,  IfaceObj.DataType.String,  0, 0x0FFFFFFF)
            , new IfaceObj (19,"Резервный IP адрес TCP Сервера",                   15,  IfaceObj.DataType.String,  3, 0x0FFFFFFF)
            , new IfaceObj (20,"Резервный IP порт TCP сервера",                    2,   IfaceObj.DataType.UInt2,   3, 0x0FFFFFFF)
        };

        /// <summary>
        /// Only the placeholder row, so a whole-class request for this class queues nothing.
        /// </summary>
        private static  IfaceObj[] ICSDCardObjects = new IfaceObj[]
        {
            new  IfaceObj  (0,  "Unknown",                  0,  IfaceObj.DataType.Other,    0,  0x0FFFFFFF)
        };

        /// <summary>
        /// Only the placeholder row, so a whole-class request for this class queues nothing.
        /// </summary>
        private static  IfaceObj[] ICUSBObjects = new IfaceObj[]
        {
            new  IfaceObj  (0,  "Unknown",                  0,  IfaceObj.DataType.Other,    0,  0x0FFFFFFF)
        };

        /// <summary>
        /// Object table for class ICRTC.
        /// </summary>
        private static  IfaceObj[] ICRTCObjects = new IfaceObj[]
        {
             new  IfaceObj  (0,  "Unknown",                 0,  IfaceObj.DataType.Other,    0,  0x0FFFFFFF)
           , new  IfaceObj  (1,  "Время устройства",        6,  IfaceObj.DataType.String,   0,  0x0FFFFFFF)
           , new  IfaceObj  (2,  "Дата устройства",         9,  IfaceObj.DataType.String,   0,  0x0FFFFFFF)
        };

        /// <summary>
        /// Object table for class ICReset.
        /// </summary>
        private static  IfaceObj[] ICResetObjects = new IfaceObj[]
        {
             new  IfaceObj  (0,  "Unknown",                 0,  IfaceObj.DataType.Other,    0,  0x0FFFFFFF)
           , new  IfaceObj  (1,  "Сброс устройства",        1,  IfaceObj.DataType.UInt1,    0,  0x0FFFFFFF)
        };

        /// <summary>
        /// Object table for class ICRF1.
        /// </summary>
        private static  IfaceObj[] ICRF1Objects = new IfaceObj[]
        {
             new  IfaceObj  (0,  "Unknown",                                 0,  IfaceObj.DataType.Other,    0,  0x0FFFFFFF)
           , new  IfaceObj  (1,  "Версия ПО RF модуля",                     4,  IfaceObj.DataType.String,   0,  0x0FFFFFFF)
           , new  IfaceObj  (2,  "Серийный номер RF модуля",                15, IfaceObj.DataType.String,   0,  0x0FFFFFFF)
           , new  IfaceObj  (3,  "Выходная мощность передатчика ('PA'), дБ/м,", 1, IfaceObj.DataType.UInt1,   0,  0x0FFFFFFF)
           , new  IfaceObj  (4,  "Частотный канал ('FC'), МГц",             1,  IfaceObj.DataType.UInt1,    0,  0x0FFFFFFF)
           , new  IfaceObj  (5,  "Номинальная частота ('FNOM'), МГц",       4,  IfaceObj.DataType.UInt4,    0,  0x0FFFFFFF)
           , new  IfaceObj  (6,  "Девиация частоты ('Fd'), ",               1,  IfaceObj.DataType.UInt1,    0,  0x0FFFFFFF)
           , new  IfaceObj  (7,  "Полоса пропускания ('IFBW'),",            1,  IfaceObj.DataType.UInt1,    0,  0x0FFFFFFF)
           , new  IfaceObj  (8,  "Байты синхронизации ('SYNW'),",           4,  IfaceObj.DataType.Other,    0,  0x0FFFFFFF)
           , new  IfaceObj  (9, "Заголовок сообщения ('HD'),",              4,  IfaceObj.DataType.Other,    0,  0x0FFFFFFF)
           , new  IfaceObj  (10, "Число байтов синхронизации ('SWC'),",     1,  IfaceObj.DataType.UInt1,    0,  0x0FFFFFFF)
           , new  IfaceObj  (11, "Число заголовочных байтов ('HC'),",       1,  IfaceObj.DataType.UInt1,    0,  0x0FFFFFFF)
           , new  IfaceObj  (12, "Использовать таблицу соответствия адресов",1, IfaceObj.DataType.Other,   1,  0x0FFFFFFF)
        };

        /// <summary>
        /// Object table for class ICAES, with a single real object.
        /// </summary>
        private static  IfaceObj[] ICAESObjects = new IfaceObj[]
        {
             new  IfaceObj  (0,  "Unknown",                                 0,  IfaceObj.DataType.Other,    0,  0x0FFFFFFF)
           , new  IfaceObj  (1,  "",     1,  IfaceObj.DataType.UInt1,    0,  0x0FFFFFFF)
        };

        /// <summary>
        /// Object table for class ICATBL; SendCmd leaves the ADR_Table_Iface.GET_SINGLE_TABLE
        /// object out of whole-class requests and queues it only when asked for by number.
        /// </summary>
        private static  IfaceObj[] ICATBLObjects = new IfaceObj[]
        {
             new  IfaceObj  (0,  "Unknown",                                                     0,     IfaceObj.DataType.Other,    1,  0x0FFFFFFF)
           , new  IfaceObj  (1,  "Таблица соответствия адресов",                                1020,  IfaceObj.DataType.Other,    1,  0x0FFFFFFF)
        };

        /// <summary>
        /// Object table for class ICFiles. Rows 48 to 54 are the file manager objects: their
        /// replies carry a two-byte length, a status byte at offset 10, and their payload is handed
        /// to FileManagerDataReady instead of being stored in the Files instance.
        /// </summary>
        private static IfaceObj[] ICFilesObjects = new IfaceObj[]
        {
              new IfaceObj (0, "Unknown",                                                           0, IfaceObj.DataType.Other, 1, 0x0FFFFFFF)
            , new IfaceObj (1, "Подготовка записи файла конфигурации",                             3, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (2, "Запись файла конфигурации",                                        5, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (3, "Подготовка записи файла образа прошивки",                          3, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (4, "Запись файла образа прошивки",                                     5, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (5, "Подготовка записи файла контрольных данных образа прошивки",       3, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (6, "Запись файла контрольных данных образа прошивки",                  5, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (7, "Подготовка чтения файла с данными опроса прибора учета",           0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (8, "Чтение файла с данными опроса прибора учета",                      0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (9, "Удаление файла с данными опроса",                                  0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (10, "Поиск в архиве полученных со счетчиков импульсов данных",         0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (11, "Подготовка записи файла бинарного образа для обновления прошивки интерфейсных модулей счетчиков", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (12, "Запись файла бинарного образа для обновления прошивки интерфейсных модулей счетчиков",            0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (13, "Подготовка записи файла конфигурации для обновления",                                             0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (14, "TODO",                                                                                            0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (15, "Запись файла конфигурации для обновления прошивки интерфейсных модулей счетчиков",                 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (16, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (17, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (18, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (19, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (20, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (21, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (22, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (23, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (24, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (25, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (26, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (27, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (28, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (29, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (30, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (31, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (32, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (33, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (34, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (35, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (36, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (37, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (38, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (39, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (40, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (41, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (42, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (43, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (44, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (45, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (46, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (47, "TODO", 0, IfaceObj.DataType.Other, 0, 0x0FFFFFFF)
            , new IfaceObj (48, "Файловый менеджер. Выбор папки",                                  0, IfaceObj.DataType.Other, 2, 0x0FFFFFFF)
            , new IfaceObj (49, "Файловый менеджер. Запрос вложенного элемента",                   0, IfaceObj.DataType.Other, 2, 0x0FFFFFFF)
            , new IfaceObj (50, "Файловый менеджер. Выбор файла",                                  0, IfaceObj.DataType.Other, 2, 0x0FFFFFFF)
            , new IfaceObj (51, "Файловый менеджер. Выбор действия",                               0, IfaceObj.DataType.Other, 2, 0x0FFFFFFF)
            , new IfaceObj (52, "Файловый менеджер. Чтение сектора файла",                         0, IfaceObj.DataType.Other, 2, 0x0FFFFFFF)
            , new IfaceObj (53, "Файловый менеджер. Запись сектора файла",                         0, IfaceObj.DataType.Other, 2, 0x0FFFFFFF)
            , new IfaceObj (54, "Файловый менеджер. Информация о диске",                           0, IfaceObj.DataType.Other, 2, 0x0FFFFFFF)
        };

        #endregion
        #region file Manager enumerations

        /// <summary>
        /// Values 0 to 6 are the same as System.IO.DriveType; CDCard (7) is an extra member.
        /// </summary>
        public enum DriveType
        {
            Unknown = 0,
            NoRootDirectory = 1,
            Removable = 2,
            Fixed = 3,
            Network = 4,
            CDRom = 5,
            Ram = 6,
            CDCard = 7
        }

        /// <summary>
        /// As in the status tables above, 1 means success and 0 an unspecified error.
        /// </summary>
        public enum DriveError
        {
            UnknownError = 0,
            Ok = 1,
            DriveNotExist = 2,
            ReadError = 3,
            WriteError = 4
        }

        /// <summary>
        /// Flag values identical to System.IO.FileAttributes, so they combine with |; for example
        /// Hidden | System is 6.
        /// </summary>
        public enum StrFileAttributes
        {
            ReadOnly = 1,
            Hidden = 2,
            System = 4,
            Directory = 16,
            Archive = 32,
            Device = 64,
            Normal = 128,
            Temporary = 256,
            SparseFile = 512,
            ReparsePoint = 1024,
            Compressed = 2048,
            Offline = 4096,
            NotContentIndexed = 8192,
            Encrypted = 16384
        }

        /// <summary>
        /// Action codes 0 to 7, with 0 meaning no action.
        /// </summary>
        public enum FMAction
        {
            NO_ACTION = 0,
            WRITE_FILE = 1,
            READ_FILE = 2,
            DELETE_FILE = 3,
            CREATE_FOLDER = 4,
            DELETE_FOLDER = 5,
            SET_ATTRIB_FOLDER = 6,
            SET_ATTRIB_FILE = 7
        }

        /// <summary>
        /// LENGTH (10) counts the codes FOLDER to OTHER; all (0xFF) lies outside that range, and
        /// other is an alias with the same value as OTHER.
        /// </summary>
        public enum FExt
        {
            FOLDER = 0,
            TXT = 1,
            BIN = 2,
            CSV = 3,
            DOC = 4,
            DOCX = 5,
            XLS = 6,
            XLSX = 7,
            PDF = 8,
            OTHER = 9,
            LENGTH = 10,
            all = 0xFF,
            other = OTHER
        }

        /// <summary>
        /// Names for some of the file manager object numbers in the 48 to 54 range that
        /// HandlePacket treats specially; 50 has no name here.
        /// </summary>
        public enum Object
        {
            fl_cell_Items = 48,
            fl_item_props = 49,
            file_download_ctrl = 51,
            file_wr_rd_sector = 52,
            file_delete = 53,
            drive_info = 54
        }

        /// <summary>
        /// 0xC0 equals IServices.ISARequest.
        /// </summary>
        public enum Command { MSG_ANSWER = 0xC0 }
        /// <summary>
        /// 0x14 equals IClasses.ICFiles.
        /// </summary>
        public enum Subsystem { FILE_MANAGER = 0x14 }
        /// <summary>
        /// Two packet kinds, 1 and 2.
        /// </summary>
        public enum PackageType { ASK = 0x01, DATA = 0x02 }

        /// <summary>
        /// One name for each file manager object 48 to 54, the same numbers used by ICFilesObjects
        /// and by the files_exception_obj tables.
        /// </summary>
        public enum FileManType
        {
            FMGR_MSG_SET_PATH = 48,
            FMGR_MSG_GET_ITEM_INFO = 49,
            FMGR_MSG_SET_FILE = 50,
            FMGR_MSG_SET_FW = 51,
            FMGR_MSG_DOWNLOAD_FILE = 52,
            FMGR_MSG_UPLOAD_FILE = 53,
            FMGR_MSG_GET_DRIVE_INFO = 54
        }

        /// <summary>
        /// SET_ACCESS_LEVEL_SEQUENCE and SINGLE_PACKET both equal IMethods.ISet (2);
        /// GET_SN_SIGNATURE equals IMethods.IGet (1).
        /// </summary>
        public static class PacketType
        {
            public const byte SET_ACCESS_LEVEL_SEQUENCE = (byte)IMethods.ISet, GET_SN_SIGNATURE = (byte)IMethods.IGet, SINGLE_PACKET = (byte)IMethods.ISet;
        }

        /// <summary>
        /// Sentinels passed to QueueChange in place of a queue count: Error for failures and
        /// critical aborts, Invalid for a non-critical AbortQueue with alert.
        /// </summary>
        public enum UpdateDataType { Error = 65535, Invalid = 65534 }
        #endregion

        #region RS-485 Bitrate enumeration

        /// <summary>
        /// Consecutive codes 0 to 9 in rising order of the rate in each name.
        /// </summary>
        private enum RS485Bitrate
        {
            BRATE_300 = 0,
            BRATE_600 = 1,
            BRATE_1200 = 2,
            BRATE_2400 = 3,
            BRATE_4800 = 4,
            BRATE_9600 = 5,
            BRATE_19200 = 6,
            BRATE_38400 = 7,
            BRATE_57600 = 8,
            BRATE_115200 = 9
        };
        #endregion
        
        #region Session type

        /// <summary>
        /// SINGLE_SESSION makes HandlePacket close the link once the queue drains; abort_session
        /// with a non-empty message sets NO_SESSION.
        /// </summary>
        public enum SessionType
        {
            NO_SESSION          = 0,
            SINGLE_SESSION      = 1,
            PERMANENT_SESSION   = 2
        }

        #endregion

        #region Session interface

        /// <summary>
        /// Chooses which of com_port and client is used by SendFrame, received_data_handler,
        /// SendNext and abort_session.
        /// </summary>
        public enum SessionInterface
        {
            IF_COM = 0,
            IF_TCP = 1
        }

        #endregion

        #endregion
        //
        // declaration global variables
        //
        private TCPClient client = new TCPClient();
        /// <summary>
        /// Serial link. It and client deliver received bytes into received_data_handler through the
        /// subscriptions made in the parameterless interface_init.
        /// </summary>
        private COMPort com_port = new COMPort();
        
        /// <summary>
        /// Receives every sent and received frame and every status text; some strings carry RTF
        /// control words that switch to colour 1 and bold and back.
        /// </summary>
        public Logger interface_logger = new Logger();
        
        /// <summary>
        /// Multiplied by 1000 for timer_send and for the port's or client's receive timeout, so the
        /// default 5 gives 5000 ms between repeats.
        /// </summary>
        private UInt32 receive_timeout = 5;  // sec
        /// <summary>
        /// Name handed to com_port.Init by the COM overload; the TCP overload sets it empty.
        /// </summary>
        private string port_name = "";
        /// <summary>
        /// Copied to client.ping_timeout by the TCP overload; the COM overload sets it to 0.
        /// </summary>
        private UInt32 ping_timeout = 5;
        /// <summary>
        /// Written as the first four bytes of every frame by MakeFrame, and CheckPacket drops any
        /// reply whose first four bytes differ, so it must match the device before anything is
        /// exchanged.
        /// </summary>
        private UInt32 device_address = 0xFFFFFFFF;

        /// <summary>
        /// Interface bit mask read by skipping_frame; a clear bit i marks class i + 2 as absent, so
        /// requests for it are dropped from the head of the queue.
        /// </summary>
        public byte device_config = 0;

        /// <summary>
        /// Six bytes appended after the service byte in Erase and Save frames; both interface_init
        /// overloads replace the whole array with the caller's.
        /// </summary>
        private byte[] device_password = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };


        /// <summary>
        /// Passed through to Change, QueueChange and BlockControls, and compared with
        /// AccessLevel.USER and AccessLevel.ADMIN in SendCmd's GSM filtering.
        /// </summary>
        private int access_level = 0;
        /// <summary>
        /// When set, HandlePacket raises SaveToFlashOffer once a single session's queue drains, and
        /// clears it afterwards.
        /// </summary>
        private bool save_to_flash_offer = false;
        
        /// <summary>
        /// Set by interface_disconnect and cleared by both interface_init overloads and by SendNext
        /// once it has acted on it by aborting the session.
        /// </summary>
        private bool SessionAbortRequest = false;
        
        /// <summary>
        /// Number of times the head of the queue has been sent. HandlePacket only accepts a reply
        /// as an answer when this is above 0, and both a matched reply and AbortQueue reset it.
        /// </summary>
        private int retransmission = 0;
        /// <summary>
        /// SendNext aborts when the count exceeds this, so one request goes out at most 8 times.
        /// </summary>
        private int max_retransmission = 7;

        /// <summary>
        /// When set and the head has been sent at least once, SendNext discards the head instead of
        /// sending it again; HandlePacket clears it on every matched reply.
        /// </summary>
        private bool drop_Command = false;
        /// <summary>
        /// Given a 100 ms interval by interface_init; started when a single session's queue drains,
        /// and stopped by SendFrame and by its own Elapsed handler.
        /// </summary>
        private System.Timers.Timer timer_close_port = new System.Timers.Timer();
        /// <summary>
        /// Repeat timer: SendFrame restarts it after each transmission, and when it fires
        /// timer_send_Elapsed runs SendNext, which sends the same head frame again if no reply
        /// removed it.
        /// </summary>
        private System.Timers.Timer timer_send = new System.Timers.Timer();
        /// <summary>
        /// Set true by SendNext when it finds the queue empty with no abort pending, and false
        /// after an abort.
        /// </summary>
        private bool sent = false;

        /// <summary>
        /// Reported with every Change, QueueChange and BlockControls event; set on each
        /// interface_init call, even when the early return skips everything else.
        /// </summary>
        private SessionType session_type;
        /// <summary>
        /// Set by the interface_init overload used to open the link.
        /// </summary>
        private SessionInterface active_interface;
        /// <summary>
        /// TCP server address and port; the COM overload sets them to null and 0.
        /// </summary>
        private IPAddress ip_address;
        private int ip_port;

        /// <summary>
        /// Per-class instances built from the static tables; HandlePacket writes reply data into
        /// them through set, and the Get...Class methods return them.
        /// </summary>
        private ICData clData = new ICData(ICDataObjects);
        private ICPLC clPLC = new ICPLC(ICPLCObjects);
        private ICGSM clGSM = new ICGSM(ICGSMObjects);
        private ICRF clRF = new ICRF(ICRFObjects);
        private ICRS485 clRS485 = new ICRS485(ICRS485Objects);
        private ICEthernet clEthernet = new ICEthernet(ICEthernetObjects);
        private ICSDCard clSDCard = new ICSDCard(ICSDCardObjects);
        private ICUSB clUSB = new ICUSB(ICUSBObjects);
        private ICRTC clRTC = new ICRTC(ICRTCObjects);
        private ICReset clReset = new ICReset(ICResetObjects);
        private ICRF1 clRF1 = new ICRF1(ICRF1Objects);
        private ICAES clAES = new ICAES(ICAESObjects);
        private ICATBL clATBL = new ICATBL(ICATBLObjects);
        private ICFiles clFiles = new ICFiles(ICFilesObjects);

        private List<byte> data = new List<byte>(0xFF);
        /// <summary>
        /// Frames awaiting a reply, head first; the head is the frame in flight and is only removed
        /// by HandlePacket, SendNext, skipping_frame or AbortQueue. The queue object is also the
        /// lock taken by both receive subscriptions and by timer_send_Elapsed.
        /// </summary>
        private Queue<byte[]> queue = new Queue<byte[]>();
        //
        // define events
        //
        #region events

        //
        // events
        //
        public event Action<SessionType, Int32, Byte> Change;
        /// <summary>
        /// Raised with false when a group update fails: on a dead TCP connection in SendFrame and
        /// on a requested abort in SendNext.
        /// </summary>
        public event Action<bool> UpdateFinish;
        /// <summary>
        /// Carries the object number, method code and payload of replies for file manager objects
        /// 48 to 54.
        /// </summary>
        public event Action<byte, byte, byte[]> FileManagerDataReady;

        #endregion

        #region interface_object_get_objects_methods

        /// <summary>
        /// Returns the instance HandlePacket fills from ICData replies; the other getters below do
        /// the same for their classes.
        /// </summary>
        public ICData GetDATAClass()
        {
            return(clData);
        }

        public ICPLC GetPLCClass()
        {
            return (clPLC);
        }
        public ICGSM GetGSMClass()
        {
            return (clGSM);
        }
        public ICRF GetRFClass()
        {
            return (clRF);
        }
        public ICRS485 GetRS485Class()
        {
            return (clRS485);
        }
        public ICEthernet GetETHERNETClass()
        {
            return (clEthernet);
        }
        public ICSDCard GetSDCARDClass()
        {
            return (clSDCard);
        }
        public ICUSB GetUSBClass()
        {
            return (clUSB);
        }
        public ICRTC GetRTCClass()
        {
            return (clRTC);
        }
        public ICReset GetResetClass()
        {
            return (clReset);
        }
        public ICRF1 GetRF1Class()
        {
            return (clRF1);
        }
        public ICAES GetAESClass()
        {
            return (clAES);
        }
        public ICATBL GetATBLClass()
        {
            return (clATBL);
        }

        /// <summary>
        /// Returns the Files instance, which receives replies for file objects outside 48 to 54
        /// and, in a failed group update, the fixed bytes written by SendNext.
        /// </summary>
        public ICFiles GetFilesClass()
        {
            return (clFiles);
        }

        /// <summary>
        /// Maps a class code to its object table. The reserved classes 0x0E to 0x13 and any code
        /// outside 0x01 to 0x14 give null, which makes SendCmd return without queuing and makes
        /// skipping_frame pass over the class.
        /// </summary>
        public IfaceObj[] get_objects(byte  cl_index)
        {
            IfaceObj[] ret_value = null;
            
            switch (cl_index)
            {
                case (byte)IClasses.ICData:
                    ret_value = ICDataObjects;
                    break;

                case (byte)IClasses.ICPlc:
                    ret_value = ICPLCObjects;
                    break;

                case (byte)IClasses.ICGsm:
                    ret_value = ICGSMObjects;
                    break;

                case (byte)IClasses.ICRf:
                    ret_value = ICRFObjects;
                    break;

                case (byte)IClasses.ICRS485:
                    ret_value = ICRS485Objects;
                    break;

                case (byte)IClasses.ICEthernet:
                    ret_value = ICEthernetObjects;
                    break;

                case (byte)IClasses.ICSDCard:
                    ret_value = ICSDCardObjects;
                    break;

                case (byte)IClasses.ICUSB:
                    ret_value = ICUSBObjects;
                    break;

                case (byte)IClasses.ICRTC:
                    ret_value = ICRTCObjects;
                    break;

                case (byte)IClasses.ICReset:
                    ret_value = ICResetObjects;
                    break;

                case (byte)IClasses.ICRF1:
                    ret_value = ICRF1Objects;
                    break;

                case (byte)IClasses.ICAES:
                    ret_value = ICAESObjects;
                    break;

                case (byte)IClasses.ICATBL:
                    ret_value = ICATBLObjects;
                    break;
                case (byte)IClasses.ICReserve14:
                    ret_value = null;
                    break;
                case (byte)IClasses.ICReserve15:
                    ret_value = null;
                    break;
                case (byte)IClasses.ICReserve16:
                    ret_value = null;
                    break;
                case (byte)IClasses.ICReserve17:
                    ret_value = null;
                    break;
                case (byte)IClasses.ICReserve18:
                    ret_value = null;
                    break;
                case (byte)IClasses.ICReserve19:
                    ret_value = null;
                    break;
                case (byte)IClasses.ICFiles:
                    ret_value = ICFilesObjects;
                    break;
            }
            
            return(ret_value);
        }
        #endregion

        #region QSL_Old_CODE
        /// <summary>
        /// Hooks the serial port, the TCP client and both timers. Call it once before either
        /// overload, since each call adds another set of handlers and every event would then run
        /// its handler once per call.
        /// </summary>
        public void interface_init()
        {
            // Received bytes and the timeout flag are handled inside lock(queue), the same lock
            // timer_send_Elapsed takes, so handling a reply and repeating a request never overlap.
            com_port.DataChange += (data, timeout) => { lock (queue) this.received_data_handler(data, timeout); };
            com_port.State += (com_state) => com_state_handle(com_state);
        
            timer_close_port.Elapsed += timer_close_port_Elapsed;

            client.DataChange += (data, timeout) => { lock (queue) this.received_data_handler(data, timeout); };
            client.State += (tcp_state) => tcp_state_handle(tcp_state);
            timer_send.Elapsed += timer_send_Elapsed;
        }

        /// <summary>
        /// Stops the timer before changing its interval, so it stays stopped until something calls
        /// Start.
        /// </summary>
        private void timer_init(System.Timers.Timer tmr, int tmr_interval)
        {
            tmr.Stop();
            tmr.Interval = (double) tmr_interval;
        }

        private void timer_start(System.Timers.Timer timer_to_start)
        {
            timer_to_start.Start();
        }

        private void timer_stop(System.Timers.Timer timer_to_stop)
        {
            timer_to_stop.Stop();
        }

        /// <summary>
        /// Writes the static field, so every instance filters with the new value from its next
        /// skipping_frame pass.
        /// </summary>
        public void set_generation(UInt32 gen)
        {
            generation = gen;
        }

        public UInt32 get_generation()
        {
            return generation;
        }

        /// <summary>
        /// Stores the TCP settings and starts the client connection, returning what
        /// tcp_connection_init reports. When a link bit is already set in state it returns true
        /// after changing only session_type, so the new address, password and timeouts take no
        /// effect until the link closes.
        /// </summary>
        public bool interface_init(bool group_flag, UInt32 dev_gen, SessionInterface iface, UInt32 timeout,
            IPAddress ip_addr, int ip_prt, UInt32 ping, UInt32 addr, int acc_level, byte[] password, SessionType session_type)
        {

            this.session_type = session_type;

            if (state > 0)
            {
                return (true);
            }
            
            // group_update_flag is static, and the COM overload leaves it as this call set it.
            group_update_flag = group_flag; 
            active_interface = iface;
            receive_timeout = timeout;
            port_name = "";
            ip_address = ip_addr;
            ip_port = ip_prt;
            ping_timeout = ping;
            device_address = addr;
            access_level = acc_level;
            device_password = password;

            // A timeout of 5 gives timer_send 5000 ms; SendCmd later replaces this with 5000 ms
            // for Erase and Save frames.
            timer_init(timer_send, (int)receive_timeout * 1000);
            timer_init(timer_close_port, 100);

            // Login and password of the client are emptied here.
            client.cl_login = "";
            client.cl_passw = "";
            client.server_ip_address = ip_address;
            client.server_ip_port = ip_port;
            client.ping_timeout = ping_timeout;

            // Clears an abort left from an earlier session so the first SendNext sends instead of
            // aborting.
            SessionAbortRequest = false;

            // The connect timeout is passed in milliseconds, the same value timer_send uses.
            return client.tcp_connection_init(client, ((int) receive_timeout * 1000));
        }

        /// <summary>
        /// Opens a serial link with the same early return when state is nonzero. The result is
        /// com_port.IsOpen after PortOpen; bit 0 of state itself is set when com_port reports its
        /// state through com_state_handle.
        /// </summary>
        public bool interface_init(UInt32 dev_gen, SessionInterface iface, UInt32 timeout, string prt, UInt32 addr,
            int acc_level, byte[] password, SessionType session_type)
        {
            this.session_type = session_type;

            if (state > 0)
            { 
                return (true);
            }
            active_interface = iface;
            receive_timeout = timeout;
            port_name = prt;

            // Ethernet
            ip_address = null;
            ip_port = 0;
            ping_timeout = 0;

            device_address = addr;
            access_level = acc_level;
            device_password = password;

            timer_init(timer_send, (int)receive_timeout * 1000);
            timer_init(timer_close_port, 100);

            // As in the TCP overload, an abort left over from a previous session is cleared.
            SessionAbortRequest = false;

            // Init comes before PortOpen so the port opens with this name and with the timeout in
            // milliseconds.
            com_port.Init(port_name, (int) receive_timeout * 1000);

            //Interface settings
            device_address = addr;
            device_password = password;
            
            com_port.PortOpen();
            return com_port.IsOpen;
        }

        private void com_port_ChangeCOMPort()
        { 
        
        }

        /*
            Сообщает об исключительной ситуации, вызвавшей остановку работы интерфейса
        */
        public void interface_disconnect(string message, bool alert_request)
        {
            // Clears the status bits without raising Change and without closing anything. The link
            // is closed later, when SendNext sees SessionAbortRequest: right after HandlePacket
            // returns if requests remain, or at the next timer_send tick otherwise.
            state = 0;
            SessionAbortRequest = true;
            
            abort_message = message;
            abort_alert_request = alert_request;
        }

        /// <summary>
        /// Sets or clears bit 1 of state, logs the change and raises Change with the new mask. 253
        /// is 0xFD, so a mask of 0x03 becomes 0x01 and the COM bit survives.
        /// </summary>
        private void tcp_state_handle(bool tcp_state)
        {
            if(tcp_state)
            {
                state |= 0x02;
            }
            else
            {
                state &= 253;
            } 

            if (tcp_state)
            {
                interface_logger.add_string_to_rtf("TCP соединение открыто");
                interface_logger.add_spacing_to_rtf();
            }
            else
            {
                interface_logger.add_string_to_rtf("TCP соединение закрыто");
                interface_logger.add_spacing_to_rtf();
            }

            if (Change != null)
            {
                Change(session_type, access_level, state);
            }
        }

        /// <summary>
        /// Sets or clears bit 0 of state, logs it and raises Change. 254 is 0xFE, so a mask of 0x03
        /// becomes 0x02.
        /// </summary>
        private void com_state_handle(bool com_state)
        {
            if (com_state)
            {
                state |= 0x01;
            }
            else
            {
                state &= 254;
            }
            
            if (com_state)
            {
                interface_logger.add_string_to_rtf("COM порт открыт");
                interface_logger.add_spacing_to_rtf();
            }
            else
            {
                interface_logger.add_string_to_rtf("COM порт закрыт");
                interface_logger.add_spacing_to_rtf();
            }

            if (Change != null)
            {
                Change(session_type, access_level, state);
            }
        }
        
        /*
           Строит массив байтов из значений типов int, byte, bool, uint, ushort, double, float и byte[],
           а также из вложенных массивов object[] с такими значениями.
           Значения int и bool дают по одному байту, остальные числа - свои байты в порядке BitConverter.
        */
        private byte[] MakeArray(params object[] values)
        {
            // Each argument type has its own branch. An int is cut to its low byte, so 300 adds
            // 44, while UInt32, UInt16, double and float add 4, 2, 8 and 4 bytes in the machine's
            // byte order.
            List<byte> result_list = new List<byte>();
            foreach (object arg in values)
            {
                if (arg is int)
                {
                    result_list.Add((byte)(int)arg);
                    continue;
                }
                if (arg is byte)
                {
                    result_list.Add((byte)arg);
                    continue;
                }
                if (arg is byte[])
                {
                    result_list.AddRange((byte[])arg);
                    continue;
                }
                // Nested object arrays are flattened recursively, which is how the params array
                // that MakeFrame passes ends up inline in the frame.
                if (arg is object[])
                {
                    result_list.AddRange(MakeArray((object[])arg));
                    continue;
                }
                if (arg is bool)
                {
                    result_list.Add((bool)arg ? (byte)1 : (byte)0);
                    continue;
                }
                if (arg is UInt32)
                {
                    result_list.AddRange(BitConverter.GetBytes((UInt32)arg));
                    continue;
                }
                if (arg is UInt16)
                {
                    result_list.AddRange(BitConverter.GetBytes((UInt16)arg));
                    continue;
                }
                if (arg is double)
                {
                    result_list.AddRange(BitConverter.GetBytes((double)arg));
                    continue;
                }
                if (arg is float)
                {
                    result_list.AddRange(BitConverter.GetBytes((float)arg));
                    continue;
                }
                // A null or any other type, such as a long or a string, stops the build with an
                // exception; a null data_to_write passed to SendCmd ends up here.
                throw new ApplicationException("MakeArray: cannot include " + (arg == null ? "null" : arg.GetType().Name));
            }
            return result_list.ToArray();
        }

        // построение пакета для передачи в контроллер (добавление адреса и вычисление контрольной суммы)
        private byte[] MakeFrame(params object[] values)
        {
            // Layout: four address bytes, the caller's values flattened, then two zero bytes that
            // reserve room for the checksum. For a GSM Get of object 12 the values are 0xC3, 12
            // and 1, giving 4 + 3 + 2 = 9 bytes.
            byte[] result =  MakeArray( device_address, values, (UInt16)0 );
            // The CRC-16 of everything except the last two bytes overwrites those two, the same
            // split CheckPacket uses when it verifies replies.
            BitConverter.GetBytes(CRC.Components.Hasher.Crc16(result, result.Length-2)).CopyTo(result, result.Length-2);
            return(result);
        }

        //отправка данных
        private void SendFrame(byte[] data)
        {
            // Exceptions from either branch, including the port-not-open one thrown below, land in
            // the catch, which marks the link closed and empties the queue.
            try
            {
                switch (active_interface)
                {
                    case SessionInterface.IF_COM:
                        {
                            if (!com_port.IsOpen)
                            {
                                throw new ApplicationException("порт не открыт.");
                            }

                            com_port.WriteToPort(data);
                            // The hex dump goes to the console, while the logger records the frame
                            // itself.
                            string outputString = "";
                            for (int i = 0; i < data.Length; i++)
                            {
                                outputString = outputString + data[i].ToString("X2") + " ";
                            }
                            Console.WriteLine(outputString);

                            interface_logger.add_log_to_rtf(data, Logger.LogRecordType.TxOK);

                            // Restarting timer_send puts the next repeat one full interval after
                            // this transmission, and stopping timer_close_port keeps a pending
                            // close from running during the exchange.
                            timer_send.Stop();
                            timer_send.Start();
                            timer_close_port.Stop();
                            break;
                        }
                    case SessionInterface.IF_TCP:
                        {
                            // A missing or disconnected socket ends the session instead of
                            // throwing, and a group update is told it failed.
                            if ( (client.server != null) && client.server.Connected)
                            {
                                // The frame is copied into the client's transmit buffer with its
                                // length before BeginWriteTcpServer sends it.
                                data.CopyTo(client.transmit_buffer, 0);
                                client.transmit_len = data.Length;
                                client.BeginWriteTcpServer();

                                interface_logger.add_log_to_rtf(data, Logger.LogRecordType.TxOK);
                                timer_send.Stop();
                                timer_send.Start();
                                timer_close_port.Stop();
                            }
                            else
                            {
                                timer_send.Stop();
                                timer_close_port.Stop();
                                abort_session("TCP соединение неактивно", true);
                                if (group_update_flag && (this.UpdateFinish != null))
                                {
                                    this.UpdateFinish(false);
                                }
                            }
                            break;
                        }
                }
            }
            catch (Exception e)
            {
                // Calling the state handler clears the link's bit and raises Change; AbortQueue
                // then empties the queue with a critical alert.
                timer_close_port.Stop();
                timer_send.Stop();
                if (active_interface == SessionInterface.IF_COM)
                {
                    com_state_handle(false);
                }
                else
                {
                    tcp_state_handle(false);
                }
                AbortQueue(e.Message, true, true);
            }
        }

        //таймаут закрытия порта
        private void timer_close_port_Elapsed(object sender, EventArgs e)
        {
            // Only stops the timer; nothing else happens when it elapses.
            timer_stop(timer_close_port);
        }

        // обработчик данных, полученных по COM порту или по TCP
        // Разбор и анализ ответа
        private void received_data_handler(List<byte> input_data, bool interface_timeout)
        {
            // input_data holds the bytes gathered so far. A frame that passes CheckPacket stops
            // the receive timer, is logged and handled, and the list is emptied; then QueueIsEmpty
            // fires or SendNext sends the head at once, which is the next request if HandlePacket
            // removed the answered one and the same request again if it did not.
            if (CheckPacket(input_data.ToArray()) == true)
            {
                switch (active_interface)
                {
                    case SessionInterface.IF_COM:
                        {
                            com_port.timerReceiveStop();
                            break;
                        }
                    case SessionInterface.IF_TCP:
                        {
                            client.timerReceiveStop();
                            break;
                        }
                }

                interface_logger.add_log_to_rtf(input_data.ToArray(), Logger.LogRecordType.RxOK);
                HandlePacket(input_data.ToArray());
                interface_logger.add_spacing_to_rtf();
                // Clearing the port's list makes the next frame start from empty.
                input_data.Clear();
                if (queue.Count == 0)
                {
                    if (QueueIsEmpty != null) QueueIsEmpty(true);
                }
                else
                {
                    SendNext();
                }
            }
            else
            {
                // An invalid frame is discarded when the port reports a timeout or more than 255
                // bytes have gathered; otherwise the receive timer restarts to wait for the rest.
                // For example, 6 bytes and no timeout keep waiting.
                if ((interface_timeout) || (input_data.Count > 255))
                {
                    //PACKET BAD
                    interface_logger.add_log_to_rtf(input_data.ToArray(), Logger.LogRecordType.RxBad);
                    if (active_interface == SessionInterface.IF_COM) com_port.timerReceiveStop(); else client.timerReceiveStop();
                    input_data.Clear();
                }
                else
                {
                    switch (active_interface)
                    {
                        case SessionInterface.IF_COM:
                            {
                                com_port.timerReceiveStop();
                                com_port.timerReceiveStart();
                                break;
                            }
                        case SessionInterface.IF_TCP:
                            {
                                client.timerReceiveStop();
                                client.timerReceiveStart();
                                break;
                            }
                    }
                }
            }
        }

        //контроль входящего пакета
        public bool CheckPacket(byte[] data)
        {
            if (data == null)
                return false;

            bool result = false;
            int data_len = data.Length;
            // Needs at least 7 bytes, the first four read as UInt32 equal to device_address, and
            // the last two read as UInt16 equal to the CRC-16 of the rest. Both reads use
            // BitConverter, so the byte order matches MakeFrame's.
            result = (data_len >= 7) && ( BitConverter.ToUInt32(data, 0) == device_address ) && (CRC.Components.Hasher.Crc16(data, data_len - 2) == BitConverter.ToUInt16(data, data_len - 2));
            return result;
        }

        //обработка входящего пакета
        public void HandlePacket(Byte[] data)
        {
            // The reply code in the low six bits of the service byte that means success; 0x82
            // carries it.
            const Byte device_ok_reply  = 0x02;
            Boolean check_request = true;
            // A frame whose first nine bytes equal this fixed sequence is ignored entirely:
            // nothing is stored and the queue is not touched.
            Byte[] request = { 0xFF, 0xFF, 0xFF, 0xFF, (byte)((byte)IServices.ISARequest | (byte)IClasses.ICGsm), 0x0C, 0x01, 0x10, 0xFC };
            if (check_request == true)
            {
                for (int i = 0; i < 9; i++)
                {
                    if (data[i] != request[i])
                    {
                        check_request = false;
                        break;
                    }
                }
            }
            if (check_request == true)
                return;
                
            // During a repeat, meaning a request is queued and has already been sent, a service
            // byte of 0x80, or of 0xFF with 0xFF at offset 5 and 1 at offset 8, is not treated as
            // a failure although its code is not 0x02.
            bool let_through_on_retry = ((queue.Count > 0) && (retransmission > 0) && ((data[4] == 128) || ((data[4] == 255) && (data[5] == 0xFF) && (data[8] == 0x01))));
            // The low six bits of the service byte hold the reply code, and 0x02 means success.
            // Any other code ends the session with the matching text from exception_message, or
            // with a generic text for a code beyond that table.
            if ( !let_through_on_retry && ( (data[4] & 0x3F) != device_ok_reply ) )
            {
                //discard frame, closesession

                if (QueueChange != null)
                     QueueChange(session_type, access_level, (Int32)UpdateDataType.Error);

                // Example: service byte 0x86 gives code 6, which selects the device busy text.
                // interface_disconnect only flags the abort; the SendNext that
                // received_data_handler calls next carries it out when requests remain.
                interface_disconnect((data[4] & 0x3F) < exception_message.Length ? exception_message[data[4] & 0x3F] : "Ошибка не идентифицирована", true);
                return;
            }

                
            if ( (data[4] & 0x3F) == device_ok_reply ) 
            {
                // Keeping only bit 7 turns 0x82 into 0x80, the ISAresponse value the matching
                // tests below compare with; 0x42 becomes 0x00.
                data[4] &= (byte) IServices.ISAresponse;
            }

            //
            // Exception
            //
            if (data.Length != 7 || (queue.Count > 0 && (queue.Peek())[4] != (byte)(IServices.ISSave) && (queue.Peek())[4] != (byte)(IServices.ISErase)))
            {
                // Data is parsed unless the frame is the bare 7-byte form and either nothing is
                // queued or the head is an Erase or Save frame. Fields are read at the FrameStruct
                // offsets.
                switch (data[(int)FrameStruct.FS_METHOD])
                {               
                    // Clear and GetFlash replies carry nothing to store.
                    case (byte)IMethods.IClear:
                    case (byte)IMethods.IGetFlash:
                    {
                        break;
                    }
                    case (byte)IMethods.IGet:
                    {
                        if (!frame_holds(data, (int)FrameStruct.FS_LENDATA, 2))
                        {
                            return;
                        }
                        // File manager objects 48 to 54 use a two-byte length at offsets 8 and 9
                        // with data from offset 10; every other reply uses the single byte at 8
                        // with data from 9. Example: a GSM reply with 15 at offset 8 copies bytes
                        // 9 to 23.
                        UInt16 length = BitConverter.ToUInt16(data, (int)FrameStruct.FS_LENDATA);
                        byte[] buffer;
                        if ((data[5] == (byte)IClasses.ICFiles) && (data[6] >= 48 && data[6] <= 54)) 
                        {
                            buffer = new byte[length];
                        }
                        else
                        {
                            buffer = new byte[data[8]];
                        }
                        int data_offset = ((data[5] == (byte)IClasses.ICFiles) && (data[6] >= 48 && data[6] <= 54))
                            ? (int)FrameStruct.FS_DATA + 1 : (int)FrameStruct.FS_DATA;
                        // frame_holds rejects a length that runs past the end of the frame, and
                        // the reply is then dropped before anything is stored or dequeued.
                        if (!frame_holds(data, data_offset, buffer.Length))
                        {
                            return;
                        }
                        //
                        if ((data[5] == (byte)IClasses.ICFiles) && (data[6] >= 48 && data[6] <= 54) )
                        {
                            Array.Copy(data, (int)FrameStruct.FS_DATA + 1, buffer, 0, buffer.Length);
                        }
                        else
                        {
                            Array.Copy(data, (int)FrameStruct.FS_DATA, buffer, 0, buffer.Length);
                        }
                        //
                        switch (data[(int)FrameStruct.FS_CLASS])
                        {
                            case (byte)IClasses.ICData:     { GetDATAClass().set(data[(int)FrameStruct.FS_OBJECT], buffer);                     break; }
                            case (byte)IClasses.ICPlc:      { GetPLCClass().set(data[(int)FrameStruct.FS_OBJECT], buffer);                      break; }
                            case (byte)IClasses.ICGsm:      { GetGSMClass().set(data[(int)FrameStruct.FS_OBJECT], buffer);                      break; }
                            case (byte)IClasses.ICRf:       { GetRFClass().set(data[(int)FrameStruct.FS_OBJECT], buffer);                       break; }
                            case (byte)IClasses.ICRS485:    { GetRS485Class().set(data[(int)FrameStruct.FS_OBJECT], buffer);                    break; }
                            case (byte)IClasses.ICEthernet: { GetETHERNETClass().set(data[(int)FrameStruct.FS_OBJECT], buffer);                 break; }
                            case (byte)IClasses.ICSDCard:   { GetSDCARDClass().set(data[(int)FrameStruct.FS_OBJECT], buffer);                   break; }
                            case (byte)IClasses.ICUSB:      { GetUSBClass().set(data[(int)FrameStruct.FS_OBJECT], buffer);                      break; }
                            case (byte)IClasses.ICRTC:      { GetRTCClass().set(data[(int)FrameStruct.FS_OBJECT], buffer);                      break; }
                            case (byte)IClasses.ICReset:    { GetResetClass().set(data[(int)FrameStruct.FS_OBJECT], buffer);                    break; }
                            case (byte)IClasses.ICRF1:      { GetRF1Class().set(data[(int)FrameStruct.FS_OBJECT], buffer);                      break; }
                            case (byte)IClasses.ICAES:      { GetAESClass().set(data[(int)FrameStruct.FS_OBJECT], buffer);                      break; }
                            case (byte)IClasses.ICATBL:
                                {
                                    // Address table replies need at least five bytes: the first
                                    // byte minus one is passed as the third argument to set, and
                                    // the next four as the data.
                                    if (buffer.Length < 5)
                                    {
                                        break;
                                    }
                                    byte[] data_to_add = new byte[4];
                                    Array.Copy(buffer, 1, data_to_add, 0, 4);
                                    GetATBLClass().set(data[(int)FrameStruct.FS_OBJECT], data_to_add, buffer[0] - 1);
                                    break;
                                }

                            case (byte)IClasses.ICFiles:
                                {
                                    // File manager payloads go to FileManagerDataReady with the
                                    // object and method; Get replies for other Files objects are
                                    // not stored here.
                                    if (data[6] >= 48 && data[6] <= 54)
                                    {
                                        if (FileManagerDataReady != null)
                                        { 
                                            FileManagerDataReady(data[6], data[7], buffer);
                                        }

                                    }
                                    break;
                                }

                        }
                        break;
                    }
                    case (byte)IMethods.ISet:
                    {
                        // For Set, only Files replies carry data; a Set reply for any other class
                        // counts as an acknowledgement and is used only by the queue matching
                        // below.
                        if (data[(int)FrameStruct.FS_CLASS] == (byte)(IClasses.ICFiles))
                        {
                            byte[] buffer;
                            if (data[6] >= 48 && data[6] <= 54)
                            {
                                if (!frame_holds(data, (int)FrameStruct.FS_LENDATA, 2))
                                {
                                    return;
                                }
                                // The two-byte length from offsets 8 and 9 sizes the buffer, and
                                // the data is copied from offset 10, as in the Get branch.
                                buffer = new byte[BitConverter.ToUInt16(data, (int)FrameStruct.FS_LENDATA)];
                                if (!frame_holds(data, (int)FrameStruct.FS_DATA + 1, buffer.Length))
                                {
                                    return;
                                }
                                Array.Copy(data, (int)FrameStruct.FS_DATA + 1, buffer, 0, buffer.Length);
                                if (FileManagerDataReady != null)
                                {
                                    FileManagerDataReady(data[6], data[7], buffer);
                                }
                            }
                            else
                            {
                                // Other Files objects use the one-byte length at offset 8 and
                                // store their data through the Files instance.
                                if (!frame_holds(data, (int)FrameStruct.FS_LENDATA, 1) || !frame_holds(data, (int)FrameStruct.FS_DATA, data[8]))
                                {
                                    return;
                                }
                                buffer = new byte[data[8]];
                                Array.Copy(data, (int)FrameStruct.FS_DATA, buffer, 0, data[8]);
                                GetFilesClass().set(data[(int)FrameStruct.FS_OBJECT], buffer);
                            }
                        }
                        break;
                    }
                    default:
                    {
                        // A method code outside the four IMethods clears the queue with a
                        // non-critical alert, reports Error and flags a disconnect without a
                        // second alert.
                        AbortQueue(exception_message[(int)IExceptions.EXPT_MethodIncorrect], false, true);

                        if (QueueChange != null)
                            QueueChange(session_type, access_level, (Int32)UpdateDataType.Error);

                        interface_disconnect(exception_message[(int)IExceptions.EXPT_MethodIncorrect], false);
                        break;
                    }

                }
            }
		
            // A reply completes the head request only after a send (retransmission above 0) and in
            // one of four cases: the head is an Erase or Save frame; a Files reply outside 48 to
            // 54 has status 1 at offset 9 and method Set; a file manager reply has status 1 at
            // offset 10 with Get or Set; or another class's reply has class, object and method
            // equal to the head's low six service bits, byte 5 and byte 6, all nonzero. Example:
            // head C3 0C 01 matches class 3, object 12, method 1.
            if (
                ((queue.Count > 0) && (retransmission > 0) && (((queue.Peek())[4] == (byte)(IServices.ISSave))  || ((queue.Peek())[4] == (byte)(IServices.ISErase) /* данные были записаны, но сообщение об ошибке пришло из-за потери связи */ ))) 
                || ((queue.Count > 0) && (retransmission > 0) && (data[4] == (byte)(IServices.ISAresponse)) && (data[5] == (byte)(IClasses.ICFiles)) && (data[9] == 1) && (data[6] == (queue.Peek())[5]) && (data[6] > 0) && (data[7] == (byte)(IMethods.ISet)))
                || ((queue.Count > 0) && (retransmission > 0) && (data[4] == (byte)(IServices.ISAresponse)) && (data[5] == (byte)(IClasses.ICFiles)) && (data[10] == 1) && (data[6] == (queue.Peek())[5]) && (data[6] >= 48 && data[6] <= 54) && ((data[7] == (byte)(IMethods.ISet)) || (data[7] == (byte)(IMethods.IGet))))
                || ((queue.Count > 0) && (retransmission > 0) && (data[4] == (byte)(IServices.ISAresponse)) && (data[5] == ((queue.Peek())[4] & 0x3F)) && (data[5] > 0) && (data[5] != (byte)(IClasses.ICFiles)) && (data[6] == (queue.Peek())[5]) && (data[6] > 0) && (data[7] == (queue.Peek())[6]) && (data[7] > 0)))
            {
                // Resetting the count gives the next request its own 8 attempts.
                queue.Dequeue();
                drop_Command = false;
                retransmission = 0;   		
                
                if (QueueChange != null)
                    QueueChange(session_type, access_level, queue.Count);

                if (queue.Count == 0)
                {
                    timer_stop(timer_send);

                    // A single session ends once its last request is answered: the close timer
                    // starts, a pending save offer is raised, and abort_session with an empty
                    // message closes the link without clearing session_type or the queue and
                    // without an alert.
                    if (session_type == SessionType.SINGLE_SESSION)
                    {
                        timer_start(timer_close_port);
                        if (save_to_flash_offer && (SaveToFlashOffer != null))
                        {
                            SaveToFlashOffer(true);
                        }
                        save_to_flash_offer = false;
                        abort_session("", false);
                    }
                }
            }
            else if (queue.Count > 0)
            {
                // The request is left queued, and the mismatch is only logged, so timer_send
                // resends the same frame. A reply with nothing queued (a late one) is dropped.
                String unknown_error_message = "Ошибка не идентифицирована";
                
                // Each mismatch with the head request is logged in red; the head stays queued.
                if (data[5] != ((queue.Peek())[4] & 0x3F))
                {
                    interface_logger.add_string_to_rtf(@"\cf1\b1 Класс ответа не соответствует классу запроса \b0\cf0");
                }

                if (data[6] != ((queue.Peek())[5]))
                {
                     interface_logger.add_string_to_rtf(@"\cf1\b1 Объект ответа не соответствует объекту запроса \b0\cf0");
                }

                if (data[7] != (queue.Peek())[6])
                {
                    interface_logger.add_string_to_rtf(@"\cf1\b1 Метод ответа не соответствует методу запроса \b0\cf0");
                }

                // A Files reply whose status at offset 10 is not 1 maps that status through the
                // table for its object and then clears the queue with a non-critical alert. Status
                // 3 for object 50 picks the invalid file name text, while 200 picks the generic
                // text.
                if (data[5] == (byte)(IClasses.ICFiles) && data[10] != 1)
                {
                    String files_exception_message = "";
                    switch (data[6])
                    {
                        case 48:
                            {
                                files_exception_message = (files_exception_obj48.Length <= data[10]) ? unknown_error_message : files_exception_obj48[data[10]];
                                break;
                            }

                        case 49:
                            {
                                files_exception_message = (files_exception_obj49.Length <= data[10]) ? unknown_error_message : files_exception_obj49[data[10]];
                                break;
                            }
                        case 50:
                            {
                                files_exception_message = (files_exception_obj50.Length <= data[10]) ? unknown_error_message : files_exception_obj50[data[10]];
                                break;
                            }
                        case 51:
                            {
                                files_exception_message = (files_exception_obj51.Length <= data[10]) ? unknown_error_message : files_exception_obj51[data[10]];
                                break;
                            }
                        case 52:
                            {
                                files_exception_message = (files_exception_obj52.Length <= data[10]) ? unknown_error_message : files_exception_obj52[data[10]];
                                break;
                            }
                        case 53:
                            { 
                                files_exception_message = (files_exception_obj53.Length <= data[10]) ? unknown_error_message : files_exception_obj53[data[10]];
                                break;
                            }
                        case 54:
                            { 
                                files_exception_message = (files_exception_obj54.Length <= data[10]) ? unknown_error_message : files_exception_obj54[data[10]];
                                break;
                            }
                    }

                    AbortQueue(files_exception_message, false, true);
                }
                // The blank line separates this reply's messages from the next entry in the log.
                interface_logger.add_spacing_to_rtf();
            }
        }

        // проверка, что поле данных указанной длины помещается в пакет
        private bool frame_holds(byte[] frame, int offset, int length)
        {
            // Example: a 20-byte frame holds 10 bytes at offset 10, since 10 + 10 = 20, but not
            // 11; a failing check is logged before returning false.
            if (offset >= 0 && length >= 0 && offset + length <= frame.Length)
            {
                return true;
            }
            interface_logger.add_string_to_rtf(@"\cf1\b1 Длина данных ответа не соответствует размеру пакета \b0\cf0");
            interface_logger.add_spacing_to_rtf();
            return false;
        }

        //
        // Transmission Handling part
        //

        public event Action<SessionType, Int32, Int32> QueueChange;
        /// <summary>
        /// Raised with true by received_data_handler when a handled reply leaves the queue empty.
        /// </summary>
        public event Action<bool> QueueIsEmpty;
        /// <summary>
        /// Raised with true when a single session drains its queue while save_to_flash_offer is
        /// set.
        /// </summary>
        public event Action<bool> SaveToFlashOffer;
        /// <summary>
        /// Raised with true by SendCmd and SendOneCmd whenever frames are queued.
        /// </summary>
        public event Action<SessionType, Int32, bool> BlockControls;

        //формирование пакета запроса
        public void SendCmd(byte id_serice, byte id_class, byte id_object, byte id_method, byte[] data_to_write = null, bool optoPort = false)
        {
            // This fixed frame is queued exactly as written, without an address or CRC from
            // MakeFrame, ahead of a request when the global mode string is "GSM", the link is
            // serial and optoPort is true.
            byte[] optoPortInit = { 0xff, 0xff, 0xff, 0xff, 0xF1, 0x00, 0x45, 0xb4 };
            // SendCmd only queues frames; nothing is sent until SendNext runs, either called by
            // the owner or from timer_send after a first transmission.
            switch (id_serice)
            {
                // Erase frame
                case (byte)IServices.ISErase:
                case (byte)IServices.ISSave:
                    {
                        // Erase and Save frames set the repeat interval to 5000 ms for the rest of
                        // the session, whatever receive_timeout says, until the next
                        // interface_init call sets it again.
                        timer_send.Interval = 5000;
                        if (frmMain.g_Mode == "GSM")
                        {
                            if (this.active_interface == SessionInterface.IF_COM)
                            {
                                if (optoPort == true)
                                    queue.Enqueue(optoPortInit);
                            }
                        }
                        // These frames carry the bare service byte without a class, followed by
                        // the password bytes.
                        queue.Enqueue(MakeFrame(id_serice, device_password));
                        break;
                    }
                // Request frame
                case (byte)IServices.ISARequest:
                    {
                        // An unknown or reserved class ends the call before anything is queued, so
                        // BlockControls is not raised either.
                        IfaceObj[] iface_objects = get_objects(id_class);
                        if (iface_objects == null)
                        {
                            return;
                        }

                        // Object 0 asks for every object of the class, one frame each, skipping
                        // the placeholder row and the objects excluded below.
                        if (id_object == 0)
                        {
                            foreach (IfaceObj obj in iface_objects)
                            {
                                System.Console.WriteLine("device_config = " + device_config);
                                if (obj.Id != 0)
                                {
                                    if ((id_class == (byte)IClasses.ICData) && (obj.Id == 7))
                                    {
                                        continue;
                                    }
                                    if ((id_class == (byte)IClasses.ICPlc) && (obj.Id == 3))
                                    {
                                        continue;
                                    }
                                    if ((id_class == (byte)IClasses.ICATBL) && (obj.Id == (byte)ADR_Table_Iface.GET_SINGLE_TABLE))
                                    {
                                        continue;
                                    }
                                    if (frmMain.g_Mode == "GSM")
                                    {
                                        // In GSM mode, GSM objects SERVER_ACCOUNT and 18 are never
                                        // requested in bulk, IMEI is left out of Set, and
                                        // SERIAL_NUMBER is left out of Set at USER and ADMIN
                                        // levels.
                                        if ((id_class == (byte)IClasses.ICGsm) && (((obj.Id == (byte)GSM_Iface.IMEI) && (id_method == (byte)IMethods.ISet))
                                            || (obj.Id == (byte)GSM_Iface.SERVER_ACCOUNT) || (obj.Id == 18)))
                                        {
                                            continue;
                                        }
                                        if ((id_class == (byte)IClasses.ICGsm) && (obj.Id == (byte)GSM_Iface.SERIAL_NUMBER) && (id_method == (byte)IMethods.ISet)
                                            && ((access_level == (int)AccessLevel.USER) || (access_level == (int)AccessLevel.ADMIN)))
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        // Outside GSM mode, object 18 is always left out, and IMEI
                                        // and SERIAL_NUMBER are left out of Set.
                                        if ((id_class == (byte)IClasses.ICGsm) && ((obj.Id == 18)
                                            || (((obj.Id == (byte)GSM_Iface.IMEI) || (obj.Id == (byte)GSM_Iface.SERIAL_NUMBER) || (obj.Id == 18)) && (id_method == (byte)IMethods.ISet))))
                                        {
                                            continue;
                                        }
                                    }
                                    // A method code other than the four IMethods queues nothing
                                    // for this object.
                                    switch (id_method)
                                    {
                                        case (byte)IMethods.IGet:
                                        case (byte)IMethods.IClear:
                                        case (byte)IMethods.IGetFlash:
                                            {
                                                if (frmMain.g_Mode == "GSM")
                                               {
                                                        if (this.active_interface == SessionInterface.IF_COM)
                                                        {
                                                            if (optoPort == true)
                                                                queue.Enqueue(optoPortInit);
                                                        }
                                                }
                                                queue.Enqueue(MakeFrame((byte)(id_serice | id_class), obj.Id, id_method));
                                                break;
                                            }
                                        
                                        case (byte)IMethods.ISet:
                                            {
                                                if (frmMain.g_Mode == "GSM")
                                                {
                                                    if (this.active_interface == SessionInterface.IF_COM)
                                                    {
                                                        if (optoPort == true)
                                                            queue.Enqueue(optoPortInit);
                                                    }
                                                }
                                                // A bulk Set sends each object's own AsBytes value,
                                                // not data_to_write.
                                                queue.Enqueue(MakeFrame((byte)(id_serice | id_class), obj.Id, id_method, obj.AsBytes));

                                                break;
                                            }
                                            

                                    }
                                }
                            }
                        }
                        else
                        {
                            // A single object is queued only for ICData, for ICATBL's
                            // GET_SINGLE_TABLE and for ICFiles; for GSM object 18 only the
                            // optional fixed frame is queued, and other classes queue nothing.
                            if (id_class == (byte)IClasses.ICData)
                            {
                                if (id_method == (byte)IMethods.IGetFlash || id_method == (byte)IMethods.IGet || id_method == (byte)IMethods.IClear)
                                {
                                    if (frmMain.g_Mode == "GSM")
                                    {
                                        if (this.active_interface == SessionInterface.IF_COM)
                                            if (optoPort == true)
                                                queue.Enqueue(optoPortInit);
                                    }
                                    queue.Enqueue(MakeFrame((byte)(id_serice | id_class), id_object, id_method));
                                }
                                else if (id_method == (byte)IMethods.ISet)
                                {
                                    if (frmMain.g_Mode == "GSM")
                                    {
                                        if (this.active_interface == SessionInterface.IF_COM)
                                            if (optoPort == true)
                                                queue.Enqueue(optoPortInit);
                                    }
                                    // data_to_write must not be null here, since MakeArray throws
                                    // on null.
                                    queue.Enqueue(MakeFrame((byte)(id_serice | id_class), id_object, id_method, data_to_write));
                                }
                            }

                            if (( id_class == (byte)IClasses.ICGsm ) && ( id_object == 18 ))
                            {
                                if (frmMain.g_Mode == "GSM")
                                {
                                    if (this.active_interface == SessionInterface.IF_COM)
                                        if (optoPort == true)
                                            queue.Enqueue(optoPortInit);
                                }
                            }

                            if ( ( id_class == (byte)IClasses.ICATBL ) && ( id_object == (byte)ADR_Table_Iface.GET_SINGLE_TABLE ) )
                            {
                                if (id_method == (byte)IMethods.IClear)
                                {
                                    // Clear sends no data; the other three methods append
                                    // data_to_write.
                                    queue.Enqueue(MakeFrame((byte)(id_serice | id_class), id_object, id_method));
                                }
                                else if (id_method == (byte)IMethods.ISet || id_method == (byte)IMethods.IGet || id_method == (byte)IMethods.IGetFlash )
                                {
                                    queue.Enqueue(MakeFrame((byte)(id_serice | id_class), id_object, id_method, data_to_write));
                                }
                            }

                            if (id_class == (byte)IClasses.ICFiles)
                            {
                                queue.Enqueue(MakeFrame((byte)(id_serice | id_class), id_object, id_method, data_to_write));
                            }
                        }
                        break;
                    }
            } 

            
            // Raised whenever the queue is not empty after queuing, including frames left from
            // earlier calls.
            if (GetQueueCount() > 0)
            {
                BlockControls(session_type, access_level, true);
            }
        }

        public void SendOneCmd( byte[] packet, bool optoPort )
        {
            byte[] optoPortInit = { 0xff, 0xff, 0xff, 0xff, 0xF1, 0x00, 0x45, 0xb4 };
            
            if (frmMain.g_Mode == "GSM")
            {
                if (this.active_interface == SessionInterface.IF_COM)
                {
                    if (optoPort == true)
                        queue.Enqueue(optoPortInit);
                }
            }
            // packet is placed after the address and followed by the CRC, so it must already start
            // with the service byte.
            queue.Enqueue(MakeFrame(packet));

            // Unlike SendCmd, this raises BlockControls only when a handler is attached.
            if (GetQueueCount() > 0 && (BlockControls != null))
            {
                BlockControls(session_type, access_level, true);
            }
        }

        //Корректировка очереди обмена пакетов таким образом чтобы не обращатсья к классам объектам
        // не поддерживаемым устройством
        private void skipping_frame()
        {
            // Drops leading frames the device cannot serve: those for interfaces missing from
            // device_config and those whose object falls outside the current generation. Only the
            // head of the queue is examined at each step, so a frame behind one that is kept stays
            // queued.
            if (queue.Count == 0) return;
            
            byte[] absent_class_service = new byte[5];
            int i;
            for (i = 0; i < 5; i++)
            {
                // Example: device_config 0x05 has bits 1, 3 and 4 clear, giving 0xC3, 0xC5 and
                // 0xC6; entries for set bits stay 0.
                if ( (device_config & ( 1 <<  i) ) == 0 )
                {
                    absent_class_service[i] = (byte)( (byte)IServices.ISARequest | (byte) (i + 2) );
                }
            }

            for (int k = 0; k < 5; k++)
            {
                // Each class value removes a run of matching frames from the head before the next
                // one is tested.
                while ((queue.Count > 0) && (queue.Peek()[4] == absent_class_service[k]))
                {
                    queue.Dequeue();
                }
            }

            // A head request for object obj.Id is removed when generation is below
            // GenerationInclude or at or above GenerationExclude. With generation 2, an object
            // with GenerationInclude 3 is removed, and a GenerationExclude of 0x0FFFFFFF removes
            // nothing.
            for (byte index_class = (byte)IClasses.ICData; index_class < (byte)IClasses.IClasses_Len; index_class++)
            {
                IfaceObj[] iface_objects = get_objects(index_class);
                if (iface_objects != null)
                {
                    foreach (IfaceObj obj in iface_objects)
                    {
                        if ((queue.Count > 0) && ((queue.Peek())[4] == ((byte)IServices.ISARequest | index_class)) && ((queue.Peek())[5] == obj.Id))
                        {
                            if ((obj.GenerationInclude > generation) || (obj.GenerationExclude <= generation))
                            {
                                queue.Dequeue();
                            }
                        }
                    }
                }
            }

            // The same pass runs a second time, so it can also remove a frame that became the head
            // during the first pass after its class had already been checked.
            for (Byte index_class = (byte)IClasses.ICData; index_class < (byte)IClasses.IClasses_Len; index_class++)
            {
                IfaceObj[] iface_objects = get_objects(index_class);
                if (iface_objects != null)
                {
                    foreach (IfaceObj obj in iface_objects)
                    {
                        if ((queue.Count > 0) && ((queue.Peek())[4] == ((byte)IServices.ISARequest | index_class)) && ((queue.Peek())[5] == obj.Id))
                        {
                            if ((obj.GenerationInclude > generation) || (obj.GenerationExclude <= generation))
                            {
                                queue.Dequeue();
                            }
                        }
                    }
                }
            }
        }

        public int GetQueueCount()
        {
            return queue.Count;
        }

        /// <summary>
        /// Returns true when the queue is empty; otherwise logs a request to wait and returns
        /// false.
        /// </summary>
        public bool AssertEmptyQueue()
        {
            if (queue.Count == 0)
            {
                return true;
            }
            interface_logger.add_string_to_rtf("Дождитесь окончания операции");
            return false;
        }

        private void AbortQueue(string message, bool critical, bool alert)
        {
            // Logs the reason, empties the queue and resets the repeat count. QueueChange and the
            // message box follow only when alert is set and no group update runs; critical picks
            // Error and an error icon, otherwise Invalid and a warning icon.
            interface_logger.add_string_to_rtf(@"\cf1\b1 Выполнение прекращено: " + message + @"\b0\cf0"); 
            interface_logger.add_spacing_to_rtf();
            queue.Clear();
            retransmission = 0;
            if (alert && !group_update_flag)
            {
                if( QueueChange != null )
                {
                    if (critical)
                    {
                        QueueChange(session_type, access_level, (Int32)UpdateDataType.Error);
                    }
                    else
                    {
                        QueueChange(session_type, access_level, (Int32)UpdateDataType.Invalid);
                    }
                }
                MessageBox.Show("Выполнение прекращено: " + message,
                    "Abort Queue message", MessageBoxButtons.OK, (critical ? MessageBoxIcon.Error
                    : MessageBoxIcon.Warning));
            }
        }

        /// <summary>
        /// Runs on a pool thread, so it waits while a reply is handled: the two never change the
        /// queue and the retry count at once.
        /// </summary>
        private void timer_send_Elapsed(object sender, EventArgs e)
        {
            lock (queue)
                SendNext();
        }

        /// <summary>
        /// Public entry that starts or continues the exchange; unlike timer_send_Elapsed it does
        /// not take the queue lock itself.
        /// </summary>
        public void SendNext()
        {
            SendNext(true);
        }

        /// <summary>
        /// Sends the head frame again, or ends the session when the repeat limit is passed or an
        /// abort was requested.
        /// </summary>
        private void SendNext(bool catchExceptions)
        {
            try
            {
                if (this.queue.Count > 0)
                {
                    if (retransmission > 0 && drop_Command)
                    {
                        queue.Dequeue();
                        retransmission = 0;
                    }



                    // retransmission counts sends already made: with max 7 the sends raise it from
                    // 1 to 8, and the call that then finds 8 aborts with the device-not-responding
                    // text.
                    if (retransmission > max_retransmission || SessionAbortRequest)
                    {
                        if (this.QueueChange != null)
                        {
                            QueueChange(session_type, access_level, (Int32)UpdateDataType.Error);
                        }

                        timer_stop(timer_send);

                        switch (active_interface)
                        {
                            case SessionInterface.IF_COM:
                                {
                                    com_port.timerReceiveStop();
                                    break;
                                }
                            case SessionInterface.IF_TCP:
                                {
                                    client.timerReceiveStop();
                                    break;
                                }
                        }

                        if (retransmission > max_retransmission)
                        {
                        
                            abort_session("Устройство не отвечает", true);

                            if (group_update_flag)
                            {
                                // In a group update the Files instance receives fixed bytes for
                                // the BINARY_FILE_WRITE object, and the abort flag is cleared.
                                GetFilesClass().set((byte)FirmwareUpdate_Iface.BINARY_FILE_WRITE, new byte[] { 0x00, 0x01, 0x00, 0x01, 0x00 });
                                SessionAbortRequest = false;
                            }

                        }
                        else if (SessionAbortRequest)
                        {
                            // Clearing the flag before abort_session keeps a later call from
                            // aborting again.
                            SessionAbortRequest = false;
                            abort_session(abort_message, abort_alert_request);
                            
                            if (group_update_flag && (this.UpdateFinish != null))
                            {
                                this.UpdateFinish(false);
                            }

                        }

                       
                        sent = false;

                        return;
                    }

                    if (queue.Count > 0)
                    {
                        // Peek, not Dequeue: the frame stays at the head until HandlePacket
                        // matches a reply to it, so each timer tick resends it and counts one more
                        // attempt.
                        SendFrame(queue.Peek());
                        retransmission++;
                    }
                }
                else // if packets already send
                {
                    // With an empty queue a pending abort is still carried out, so
                    // interface_disconnect takes effect even after the last reply.
                    if (SessionAbortRequest)
                    {
                        SessionAbortRequest = false;
                        abort_session(abort_message, abort_alert_request);

                        if (group_update_flag && (this.UpdateFinish != null))
                        {
                            this.UpdateFinish(false);
                        }
                        sent = false;
                    }
                    else
                    {
                        sent = true;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception here ends the session with its message and a critical alert.
                abort_session(e.Message, true);
            }
        }

        private void abort_session(string message, bool alert_request)
        {     
            try
            {
                // Stops repeats and closes the active link. The queue is only cleared, and
                // session_type set to NO_SESSION, when message is non-empty; an empty message, as
                // used when a single session ends normally, closes the link silently.
                timer_stop(timer_send);

                switch (active_interface)
                {
                    case SessionInterface.IF_COM :
                    {
                        com_port.timerReceiveStop();
                        com_port.PortClose();
                        com_port.Close();
                        
                        break;
                    }
                    case SessionInterface.IF_TCP :
                    {
                        client.timerReceiveStop();
                        // The socket is closed only if one exists, before the client is deleted.
                        if (client.server != null)
                            client.server.Close();
                        client.Delete();
                        
                        break;
                    }
                }

                if (message.Length > 0)
                {
                    session_type = SessionType.NO_SESSION;
                    AbortQueue(message, true, alert_request);
                }
                
            }
            catch ( System.Exception exp)
            {
                // Errors while closing are shown in a message box instead of being passed to the
                // caller.
                MessageBox.Show("Модуль интерфейса: '" + exp.Message + "'", "Text",
                MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);


            }
        }
    }
}
#endregion
