// Stand-in for the controller device (written from the tool's own callers, not from the product).
// Keeps a value and a saved (flash) copy of every object of every class in the tool's tables,
// answers request frames computed from that state, takes firmware files and serves a folder as
// the SD card.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using CRC.Components;

namespace DalteLin.Controller
{
    public partial class Device
    {
        #region Constants

        /// <summary>Sent on each accepted TCP connection unless identification is off.</summary>
        public static readonly byte[] IdentificationRequest = { 0xFF, 0xFF, 0xFF, 0xFF, 0xC1, 0x03, 0x01, 0xB4, 0xCC };

        /// <summary>Block size (the update item's length field: counter, total and data) offered for firmware files.</summary>
        public const ushort FirmwareBlockSize = 260;

        /// <summary>Sector size offered for SD card file reads and writes (keeps a reply under 255 bytes).</summary>
        public const ushort SectorSize = 200;

        public const byte ServiceErase = 0x00;
        public const byte ServiceSave = 0x40;
        public const byte ServiceReply = 0x80;
        public const byte ServiceRequest = 0xC0;
        public const byte ReplyOk = 0x02;

        public const byte MethodGet = 1, MethodSet = 2, MethodClear = 3, MethodGetFlash = 4;

        public const byte ExClass = 1, ExObject = 2, ExMethod = 3, ExAttrib = 4, ExAttribLen = 5, ExPassword = 9;

        public const byte ClassData = 0x01, ClassGsm = 0x03, ClassRTC = 0x09, ClassReset = 0x0A, ClassATBL = 0x0D, ClassFiles = 0x14;

        /// <summary>
        /// Object lengths per class, index = object id, as in the tool's tables (Interface.cs).
        /// Classes not listed are answered with "class incorrect".
        /// </summary>
        private static readonly Dictionary<byte, short[]> Lengths = new Dictionary<byte, short[]>
        {
            { 0x01, new short[] { 0, 4, 15, 15, 15, 1, 6, 7, 4, 4, 6, 6, 6 } },
            { 0x02, new short[] { 0, 4, 15, 1, 1, 1, 1, 1, 4, 4 } },
            { 0x03, new short[] { 0, 4, 15, 1, 20, 30, 30, 30, 15, 2, 30, 30, 15, 172, 1, 15, 2, 1, 1 } },
            { 0x04, new short[] { 0, 4, 15, 2 } },
            { 0x05, new short[] { 0, 4, 15, 4, 1, 1, 1 } },
            { 0x06, new short[] { 0, 4, 15, 15, 15, 15, 15, 15, 1, 2, 17, 15, 2, 30, 30, 172, 1, 20, 20, 15, 2 } },
            { 0x07, new short[] { 0 } },
            { 0x08, new short[] { 0 } },
            { 0x09, new short[] { 0, 6, 9 } },
            { 0x0A, new short[] { 0, 1 } },
            { 0x0B, new short[] { 0, 4, 15, 1, 1, 4, 1, 1, 4, 4, 1, 1, 1 } },
            { 0x0C, new short[] { 0, 1 } },
            { 0x0D, new short[] { 0, 1020 } },
            { 0x14, FilesLengths() },
        };

        private static short[] FilesLengths()
        {
            short[] len = new short[55];            // 7..54 have no fixed length
            len[1] = 3; len[2] = 5; len[3] = 3; len[4] = 5; len[5] = 3; len[6] = 5;
            return len;
        }

        #endregion

        #region State

        private readonly object sync = new object();
        private Dictionary<int, byte[]> values = new Dictionary<int, byte[]>();
        private Dictionary<int, byte[]> saved = new Dictionary<int, byte[]>();
        private TimeSpan clock_offset = TimeSpan.Zero;
        private int access_level = -1;
        private int restarts = 0;
        private readonly SdCard sd;

        // firmware update transfers, index = prepare object (1 config, 3 image, 5 image control data)
        private readonly Dictionary<byte, Transfer> transfers = new Dictionary<byte, Transfer>();
        private byte[] firmware_image, info_file, config_file;

        private class Transfer
        {
            public uint Crc;
            public List<byte> Data = new List<byte>();
            public int LastItem;
        }

        #endregion

        public Device(string sdFolder)
        {
            sd = new SdCard(sdFolder);
            SetDefaults();
            foreach (KeyValuePair<int, byte[]> kv in values)
                saved[kv.Key] = (byte[])kv.Value.Clone();
        }

        #region Public state for tests

        public string SdFolder { get { return sd.Root; } }

        /// <summary>Current value of an object (a copy), or null if the class/object is unknown.
        /// Clock objects give the stand-in's current time/date strings.</summary>
        public byte[] Value(byte cls, byte obj)
        {
            lock (sync)
            {
                if (cls == ClassRTC && (obj == 1 || obj == 2)) return ClockValue(obj);
                byte[] v;
                return values.TryGetValue(Key(cls, obj), out v) ? (byte[])v.Clone() : null;
            }
        }

        /// <summary>Saved (flash) copy of an object, or null if unknown.</summary>
        public byte[] Saved(byte cls, byte obj)
        {
            lock (sync)
            {
                byte[] v;
                return saved.TryGetValue(Key(cls, obj), out v) ? (byte[])v.Clone() : null;
            }
        }

        /// <summary>Sets an object's current value (zero padded to its length).</summary>
        public void SetValue(byte cls, byte obj, byte[] value)
        {
            lock (sync)
            {
                int len = ObjectLength(cls, obj);
                if (len < 0 || value.Length > len) throw new ArgumentException("no such object or value too long");
                values[Key(cls, obj)] = Pad(value, len);
            }
        }

        /// <summary>The 4 bytes of address table row 1..255.</summary>
        public byte[] AddressRow(int row)
        {
            lock (sync)
            {
                byte[] r = new byte[4];
                Array.Copy(values[Key(ClassATBL, 1)], (row - 1) * 4, r, 0, 4);
                return r;
            }
        }

        /// <summary>Last firmware image received whole with a matching CRC-32 (object 4), or null.</summary>
        public byte[] FirmwareImage { get { lock (sync) return firmware_image; } }

        /// <summary>Last image control data ("_prop" info file) received whole with a matching CRC-32 (object 6), or null.</summary>
        public byte[] InfoFile { get { lock (sync) return info_file; } }

        /// <summary>Last configuration file received whole with a matching CRC-32 (object 2), or null.</summary>
        public byte[] ConfigFile { get { lock (sync) return config_file; } }

        /// <summary>The stand-in's clock (host clock plus the offset set through class 9).</summary>
        public DateTime Clock { get { lock (sync) return DateTime.Now + clock_offset; } }

        /// <summary>Access level of the last good login (0 user, 1 admin, 2 developer), -1 when none.</summary>
        public int AccessLevel { get { lock (sync) return access_level; } }

        /// <summary>Number of restarts (class 0x0A object 1 set) handled.</summary>
        public int Restarts { get { lock (sync) return restarts; } }

        /// <summary>CRC-16/MODBUS as used in frames (forwards to the shared helper).</summary>
        public static ushort Crc16(byte[] data, int length)
        {
            return Hasher.Crc16(data, length);
        }

        /// <summary>Builds a frame: address (LE) | body | CRC16 (LE).</summary>
        public static byte[] MakeFrame(uint address, params byte[] body)
        {
            byte[] f = new byte[4 + body.Length + 2];
            BitConverter.GetBytes(address).CopyTo(f, 0);
            body.CopyTo(f, 4);
            BitConverter.GetBytes(Hasher.Crc16(f, f.Length - 2)).CopyTo(f, f.Length - 2);
            return f;
        }

        #endregion

        #region Defaults

        private void SetDefaults()
        {
            values.Clear();
            foreach (KeyValuePair<byte, short[]> kv in Lengths)
                for (int obj = 1; obj < kv.Value.Length; obj++)
                    values[Key(kv.Key, (byte)obj)] = new byte[kv.Value[obj]];

            // Data (class 1). "6.00" gives generation 3 in the tool (sw_versions_array), so objects
            // 7..12 and the file manager are used.
            Str(1, 1, "6.00");
            Str(1, 2, "100200300400500");
            Str(1, 3, "000004294967295");          // same as the tool's default session address
            Str(1, 4, "DL-STANDIN");
            Bytes(1, 5, 0x7F);                      // PLC, GSM, RF, RS485, Ethernet, SD card, USB
            Bytes(1, 6, 0x12, 0x09, 0x00, 0x02, 0x01, 0x00);   // symmetric routes: PLC-GSM, PLC-Eth, GSM-RS485
            Str(1, 8, "1.00");
            Str(1, 9, "A5C3");
            byte[] ff = { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };  // the tool's default password "255.255.255.255.255.255"
            Bytes(1, 10, ff); Bytes(1, 11, ff); Bytes(1, 12, ff);

            // PLC (class 2)
            Str(2, 1, "2.10");
            Str(2, 2, "200000000000001");
            Bytes(2, 3, 0);
            Bytes(2, 4, 1);                         // retranslation on
            Bytes(2, 5, 0);                         // modulation: automatic
            Bytes(2, 6, 15);                        // output power 0..31
            Bytes(2, 7, 0);
            UInt4(2, 8, 115000);                    // upper frequency, Hz
            UInt4(2, 9, 98000);                     // lower frequency, Hz

            // GSM (class 3)
            Str(3, 1, "3.05");
            Str(3, 2, "300000000000001");
            Bytes(3, 3, 1);                         // GPRS on, CSD off
            Str(3, 4, "+70000000000");
            Str(3, 5, "gdata");
            Str(3, 6, "gdata");
            Str(3, 7, "internet");
            Str(3, 8, "192.168.1.100");
            UInt2(3, 9, 5000);
            Str(3, 10, "user");
            Str(3, 11, "pass");
            Str(3, 12, "356938035643809");
            Str(3, 13, "user:pass@192.168.1.100:5000");
            Bytes(3, 14, 1);
            Str(3, 15, "192.168.1.101");
            UInt2(3, 16, 0);
            Bytes(3, 17, 0);                        // client
            Bytes(3, 18, 0);

            // RF (class 4)
            Str(4, 1, "1.20");
            Str(4, 2, "400000000000001");
            UInt2(4, 3, 0x1234);

            // RS-485 (class 5)
            Str(5, 1, "1.30");
            Str(5, 2, "500000000000001");
            UInt4(5, 3, 1);
            Bytes(5, 4, 5);                         // 9600 bit/s
            Bytes(5, 5, 1);
            Bytes(5, 6, 0);

            // Ethernet (class 6)
            Str(6, 1, "1.40");
            Str(6, 2, "600000000000001");
            Str(6, 3, "192.168.0.10");
            Str(6, 4, "255.255.255.0");
            Str(6, 5, "192.168.0.1");
            Str(6, 6, "8.8.8.8");
            Str(6, 7, "8.8.4.4");
            Bytes(6, 8, 0);                         // DHCP off
            UInt2(6, 9, 21);
            Str(6, 10, "00:1A:2B:3C:4D:5E");
            Str(6, 11, "192.168.0.100");
            UInt2(6, 12, 5001);
            Str(6, 13, "user");
            Str(6, 14, "pass");
            Str(6, 15, "user:pass@192.168.0.100:5001");
            Bytes(6, 16, 1);
            Str(6, 17, "ftppass");
            Str(6, 18, "httppass");
            Str(6, 19, "192.168.0.101");
            UInt2(6, 20, 5002);

            // RF1 (class 11)
            Str(11, 1, "1.50");
            Str(11, 2, "110000000000001");
            Bytes(11, 3, 5);                        // power 0..7
            Bytes(11, 4, 43);                       // 866 MHz band, index 19 (860 - 879.9)
            UInt4(11, 5, 867840);                   // 867.84 MHz
            Bytes(11, 6, 31);                       // deviation index
            Bytes(11, 7, 30);                       // bandwidth index
            Bytes(11, 8, 0x00, 0x00, 0xD4, 0x2D);   // shown reversed: 2D D4 00 00
            Bytes(11, 9, 0x46, 0x52, 0x44, 0x4D);   // shown reversed: 4D 44 52 46
            Bytes(11, 10, 1);
            Bytes(11, 11, 4);
            Bytes(11, 12, 0);

            // Address table (class 13): rows 1 and 2 filled
            byte[] tbl = values[Key(ClassATBL, 1)];
            BitConverter.GetBytes(100001u).CopyTo(tbl, 0);
            BitConverter.GetBytes(100002u).CopyTo(tbl, 4);
        }

        private void Str(byte cls, byte obj, string s) { values[Key(cls, obj)] = Pad(Encoding.ASCII.GetBytes(s), ObjectLength(cls, obj)); }
        private void Bytes(byte cls, byte obj, params byte[] b) { values[Key(cls, obj)] = Pad(b, ObjectLength(cls, obj)); }
        private void UInt2(byte cls, byte obj, ushort v) { Bytes(cls, obj, BitConverter.GetBytes(v)); }
        private void UInt4(byte cls, byte obj, uint v) { Bytes(cls, obj, BitConverter.GetBytes(v)); }

        #endregion

        #region Helpers

        private static int Key(byte cls, byte obj) { return (cls << 8) | obj; }

        /// <summary>Length of an object, -1 for an unknown class or object (object 0 included).</summary>
        public static int ObjectLength(byte cls, byte obj)
        {
            short[] len;
            if (!Lengths.TryGetValue(cls, out len)) return -1;
            if (obj == 0 || obj >= len.Length) return -1;
            return len[obj];
        }

        private static byte[] Pad(byte[] data, int len)
        {
            byte[] r = new byte[len];
            Array.Copy(data, r, Math.Min(data.Length, len));
            return r;
        }

        private static byte[] Sub(byte[] data, int offset, int count)
        {
            byte[] r = new byte[count];
            Array.Copy(data, offset, r, 0, count);
            return r;
        }

        private static bool CrcOk(byte[] f)
        {
            return f.Length >= 7 && Hasher.Crc16(f, f.Length - 2) == BitConverter.ToUInt16(f, f.Length - 2);
        }

        /// <summary>address | service | class | object | method | length (1 byte) | data | CRC</summary>
        private static byte[] Reply(byte[] req, byte code, byte cls, byte obj, byte method, byte[] data)
        {
            List<byte> r = new List<byte>(Sub(req, 0, 4));
            r.Add((byte)(ServiceReply | code));
            r.Add(cls); r.Add(obj); r.Add(method);
            r.Add((byte)data.Length);
            r.AddRange(data);
            return Finish(r);
        }

        /// <summary>Files objects 48..54: address | 0x82 | 0x14 | object | method | length (2 bytes) | data | CRC</summary>
        private static byte[] FilesReply(byte[] req, byte obj, byte method, byte[] data)
        {
            List<byte> r = new List<byte>(Sub(req, 0, 4));
            r.Add(ServiceReply | ReplyOk);
            r.Add(ClassFiles); r.Add(obj); r.Add(method);
            r.AddRange(BitConverter.GetBytes((ushort)data.Length));
            r.AddRange(data);
            return Finish(r);
        }

        /// <summary>Save/erase answer: address | service | CRC</summary>
        private static byte[] ShortReply(byte[] req, byte code)
        {
            List<byte> r = new List<byte>(Sub(req, 0, 4));
            r.Add((byte)(ServiceReply | code));
            return Finish(r);
        }

        private static byte[] Error(byte[] req, byte code, byte cls, byte obj, byte method)
        {
            return Reply(req, code, cls, obj, method, new byte[0]);
        }

        private static byte[] Finish(List<byte> r)
        {
            r.Add(0); r.Add(0);
            byte[] f = r.ToArray();
            BitConverter.GetBytes(Hasher.Crc16(f, f.Length - 2)).CopyTo(f, f.Length - 2);
            return f;
        }

        #endregion

        #region Requests

        /// <summary>
        /// Handles one whole frame (address .. CRC) and returns the reply frame, or null when the
        /// frame gets no answer (bad CRC, a reply frame from the tool, an optical-port wake-up frame).
        /// </summary>
        public byte[] Request(byte[] frame)
        {
            if (frame == null || !CrcOk(frame)) return null;
            lock (sync)
            {
                byte svc = frame[4];
                if (svc == ServiceSave || svc == ServiceErase)
                    return SaveErase(frame, svc);
                if ((svc & 0xC0) != ServiceRequest || frame.Length < 9)
                    return null;                    // replies (e.g. the tool's identification answer) and unknown services
                byte cls = (byte)(svc & 0x3F);
                byte obj = frame[5];
                byte method = frame[6];
                byte[] body = Sub(frame, 7, frame.Length - 9);
                if (cls == 0x31) return null;       // optical-port wake-up frame FF FF FF FF F1 00 45 B4
                if (!Lengths.ContainsKey(cls)) return Error(frame, ExClass, cls, obj, method);
                if (ObjectLength(cls, obj) < 0) return Error(frame, ExObject, cls, obj, method);
                if (method < MethodGet || method > MethodGetFlash) return Error(frame, ExMethod, cls, obj, method);

                if (cls == ClassFiles && obj >= 48) return FileManager(frame, obj, method, body);
                if (cls == ClassFiles && obj <= 6) return Firmware(frame, obj, method, body);
                if (cls == ClassATBL) return AddressTable(frame, method, body);
                if (cls == ClassRTC) return RealTimeClock(frame, obj, method, body);
                if (cls == ClassData && obj == 7) return Login(frame, method, body);
                return Plain(frame, cls, obj, method, body);
            }
        }

        private byte[] SaveErase(byte[] frame, byte svc)
        {
            if (frame.Length != 13) return ShortReply(frame, ExAttribLen);
            byte[] pw = Sub(frame, 5, 6);
            if (!PasswordKnown(pw)) return ShortReply(frame, ExPassword);
            if (svc == ServiceSave) Save(); else Erase();
            return ShortReply(frame, ReplyOk);
        }

        private bool PasswordKnown(byte[] pw)
        {
            for (byte obj = 10; obj <= 12; obj++)
                if (Equal(values[Key(ClassData, obj)], pw)) return true;
            return false;
        }

        private static bool Equal(byte[] a, byte[] b)
        {
            if (a.Length != b.Length) return false;
            for (int i = 0; i < a.Length; i++) if (a[i] != b[i]) return false;
            return true;
        }

        private void Save()
        {
            foreach (KeyValuePair<int, byte[]> kv in values)
                saved[kv.Key] = (byte[])kv.Value.Clone();
        }

        private void Erase()
        {
            foreach (KeyValuePair<int, byte[]> kv in values)
                saved[kv.Key] = new byte[kv.Value.Length];
        }

        /// <summary>Restart: the values start afresh from the saved copy and the login is dropped.</summary>
        private void Restart()
        {
            foreach (KeyValuePair<int, byte[]> kv in saved)
                values[kv.Key] = (byte[])kv.Value.Clone();
            access_level = -1;
            transfers.Clear();
            restarts++;
        }

        private byte[] Plain(byte[] frame, byte cls, byte obj, byte method, byte[] body)
        {
            int key = Key(cls, obj);
            int len = ObjectLength(cls, obj);
            switch (method)
            {
                case MethodGet:
                    return Reply(frame, ReplyOk, cls, obj, method, values[key]);
                case MethodGetFlash:
                    return Reply(frame, ReplyOk, cls, obj, method, saved[key]);
                case MethodClear:
                    // A cleared password is the factory one, so the next login still passes.
                    values[key] = cls == ClassData && obj >= 10 ? Pad(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }, len) : new byte[len];
                    return Reply(frame, ReplyOk, cls, obj, method, new byte[0]);
                default:
                    if (body.Length > len) return Error(frame, ExAttribLen, cls, obj, method);
                    values[key] = Pad(body, len);
                    byte[] reply = Reply(frame, ReplyOk, cls, obj, method, new byte[0]);
                    if (cls == ClassReset && obj == 1) Restart();
                    // GSM object 18 over the optical port: 1 = save to flash, 2 = erase flash
                    if (cls == ClassGsm && obj == 18 && body.Length > 0)
                    {
                        if (body[0] == 1) Save();
                        else if (body[0] == 2) Erase();
                    }
                    return reply;
            }
        }

        /// <summary>
        /// Class 1 object 7: set [level 0..2][6-byte password] logs in against the password object
        /// 10 + level; clear logs out; get gives [level or 0xFF][6 zero bytes].
        /// </summary>
        private byte[] Login(byte[] frame, byte method, byte[] body)
        {
            switch (method)
            {
                case MethodSet:
                    if (body.Length != 7) return Error(frame, ExAttribLen, ClassData, 7, method);
                    if (body[0] > 2) return Error(frame, ExAttrib, ClassData, 7, method);
                    if (!Equal(values[Key(ClassData, (byte)(10 + body[0]))], Sub(body, 1, 6)))
                    {
                        access_level = -1;
                        return Error(frame, ExPassword, ClassData, 7, method);
                    }
                    access_level = body[0];
                    return Reply(frame, ReplyOk, ClassData, 7, method, new byte[0]);
                case MethodClear:
                    access_level = -1;
                    return Reply(frame, ReplyOk, ClassData, 7, method, new byte[0]);
                default:
                    byte[] v = new byte[7];
                    v[0] = access_level < 0 ? (byte)0xFF : (byte)access_level;
                    return Reply(frame, ReplyOk, ClassData, 7, method, v);
            }
        }

        /// <summary>
        /// Class 0x0D object 1: 255 rows of 4 bytes. Get/get-flash [row] -> [row][4 bytes];
        /// set [row][4 bytes]; clear empties the table. Rows are numbered from 1.
        /// </summary>
        private byte[] AddressTable(byte[] frame, byte method, byte[] body)
        {
            int key = Key(ClassATBL, 1);
            if (method == MethodClear)
            {
                values[key] = new byte[1020];
                return Reply(frame, ReplyOk, ClassATBL, 1, method, new byte[0]);
            }
            if (method == MethodSet ? body.Length != 5 : body.Length != 1)
                return Error(frame, ExAttribLen, ClassATBL, 1, method);
            int row = body[0];
            if (row < 1 || row > 255) return Error(frame, ExAttrib, ClassATBL, 1, method);
            if (method == MethodSet)
            {
                Array.Copy(body, 1, values[key], (row - 1) * 4, 4);
                return Reply(frame, ReplyOk, ClassATBL, 1, method, new byte[0]);
            }
            byte[] table = method == MethodGetFlash ? saved[key] : values[key];
            byte[] data = new byte[5];
            data[0] = (byte)row;
            Array.Copy(table, (row - 1) * 4, data, 1, 4);
            return Reply(frame, ReplyOk, ClassATBL, 1, method, data);
        }

        #endregion

        #region Clock

        /// <summary>Object 1: "HHmmss"; object 2: "yyyyMMdd" + day of week (Sunday = 0).</summary>
        private byte[] ClockValue(byte obj)
        {
            DateTime now = DateTime.Now + clock_offset;
            string s = obj == 1
                ? now.ToString("HHmmss", CultureInfo.InvariantCulture)
                : now.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + ((int)now.DayOfWeek).ToString(CultureInfo.InvariantCulture);
            return Encoding.ASCII.GetBytes(s);
        }

        private byte[] RealTimeClock(byte[] frame, byte obj, byte method, byte[] body)
        {
            switch (method)
            {
                case MethodClear:
                    clock_offset = TimeSpan.Zero;
                    return Reply(frame, ReplyOk, ClassRTC, obj, method, new byte[0]);
                case MethodSet:
                    {
                        string s = Encoding.ASCII.GetString(body).TrimEnd('\0');
                        DateTime now = DateTime.Now + clock_offset;
                        DateTime t;
                        try
                        {
                            if (obj == 1 && s.Length == 6)
                                t = new DateTime(now.Year, now.Month, now.Day, int.Parse(s.Substring(0, 2)), int.Parse(s.Substring(2, 2)), int.Parse(s.Substring(4, 2)));
                            else if (obj == 2 && (s.Length == 8 || s.Length == 9))
                                t = new DateTime(int.Parse(s.Substring(0, 4)), int.Parse(s.Substring(4, 2)), int.Parse(s.Substring(6, 2)), now.Hour, now.Minute, now.Second);
                            else
                                return Error(frame, ExAttrib, ClassRTC, obj, method);
                        }
                        catch (Exception)
                        {
                            return Error(frame, ExAttrib, ClassRTC, obj, method);
                        }
                        clock_offset = t - DateTime.Now;
                        return Reply(frame, ReplyOk, ClassRTC, obj, method, new byte[0]);
                    }
                default:
                    return Reply(frame, ReplyOk, ClassRTC, obj, method, ClockValue(obj));
            }
        }

        #endregion

        #region Firmware update (Files objects 1..6)

        /// <summary>
        /// Prepare (objects 1, 3, 5): body [length 4 (one byte)][CRC-32 LE] -> [1][block size LE].
        /// Write (objects 2, 4, 6): body [length LE][item LE][items LE][data] -> [status][item][items],
        /// status 1, or 0 when the last item leaves the file with a CRC-32 other than announced.
        /// </summary>
        private byte[] Firmware(byte[] frame, byte obj, byte method, byte[] body)
        {
            byte[] data;
            if (method == MethodGet || method == MethodGetFlash)
                return Reply(frame, ReplyOk, ClassFiles, obj, method, method == MethodGet ? values[Key(ClassFiles, obj)] : saved[Key(ClassFiles, obj)]);
            if (method == MethodClear)
            {
                values[Key(ClassFiles, obj)] = new byte[ObjectLength(ClassFiles, obj)];
                transfers.Remove((byte)(obj | 1));
                return Reply(frame, ReplyOk, ClassFiles, obj, method, new byte[0]);
            }
            if ((obj & 1) == 1)
            {
                uint crc;
                if (body.Length == 5 && body[0] == 4) crc = BitConverter.ToUInt32(body, 1);
                else if (body.Length == 6 && BitConverter.ToUInt16(body, 0) == 4) crc = BitConverter.ToUInt32(body, 2);
                else return Error(frame, ExAttribLen, ClassFiles, obj, method);
                transfers[obj] = new Transfer { Crc = crc };
                data = new byte[] { 1, (byte)(FirmwareBlockSize & 0xFF), (byte)(FirmwareBlockSize >> 8) };
            }
            else
            {
                Transfer tr;
                if (body.Length < 6 || BitConverter.ToUInt16(body, 0) != body.Length - 2)
                    return Error(frame, ExAttribLen, ClassFiles, obj, method);
                int item = BitConverter.ToUInt16(body, 2);
                int items = BitConverter.ToUInt16(body, 4);
                byte status = 1;
                if (!transfers.TryGetValue((byte)(obj - 1), out tr) || item < 1 || item > items || body.Length - 6 > FirmwareBlockSize - 4)
                    status = 0;
                else if (item == tr.LastItem + 1)
                {
                    tr.Data.AddRange(Sub(body, 6, body.Length - 6));
                    tr.LastItem = item;
                }
                else if (item != tr.LastItem)       // a resent item is taken once; a gap is an error
                    status = 0;
                if (status == 1 && item == items)
                {
                    byte[] file = tr.Data.ToArray();
                    if (Crc32(file) != tr.Crc) status = 0;
                    else if (obj == 2) config_file = file;
                    else if (obj == 4) firmware_image = file;
                    else info_file = file;
                }
                data = new byte[] { status, (byte)item, (byte)(item >> 8), (byte)items, (byte)(items >> 8) };
            }
            values[Key(ClassFiles, obj)] = data;
            return Reply(frame, ReplyOk, ClassFiles, obj, method, data);
        }

        private static uint[] crc32_table;

        /// <summary>CRC-32 (IEEE, as zip) of a byte array.</summary>
        public static uint Crc32(byte[] data)
        {
            if (crc32_table == null)
            {
                uint[] t = new uint[256];
                for (uint i = 0; i < 256; i++)
                {
                    uint c = i;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    t[i] = c;
                }
                crc32_table = t;
            }
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data) crc = crc32_table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return ~crc;
        }

        #endregion

        #region File manager (Files objects 48..54)

        private byte[] FileManager(byte[] frame, byte obj, byte method, byte[] body)
        {
            // the tool handles only get and set replies for these objects
            if (method != MethodGet && method != MethodSet) return Error(frame, ExMethod, ClassFiles, obj, method);
            if (body.Length < 2 || BitConverter.ToUInt16(body, 0) != body.Length - 2)
                return FilesReply(frame, obj, method, new byte[] { 0 });
            return FilesReply(frame, obj, method, sd.Handle(obj, Sub(body, 2, body.Length - 2)));
        }

        #endregion
    }
}
