/*
 * Describes one device data item by id, name, byte length and data type, and turns its raw bytes
 * into usable values. Bytes enter through the write-only Value setter, which checks their length,
 * converts clock data into an offset from the local clock and raises Change. The As properties
 * read the stored value back as a date, a time span, bytes, an integer, a double or a string, each
 * according to the data type.
 */
using System;
using System.Text;

namespace DalteLin
{
    internal class IfaceObj
    {
        #region NewSignalDetect
        /// <summary>
        /// Raised by the Value setter after each accepted array, including a clock value that could
        /// not be converted and was stored as null.
        /// </summary>
        public event Action<IfaceObj> Change;
        #endregion

        public enum DataType
        {
            Int1,   // 1 byte, signed
            Int2,   // 2 bytes, signed, little endian
            Int3,   // 2 bytes, signed, little endian + 1 byte, signed
            Int4,   // 4 bytes, signed, little endian
            UInt1,  // 1 byte, unsigned
            UInt2,  // 2 bytes, unsigned, little endian
            UInt3,  // 2 bytes, unsigned, little endian + 1 byte, unsigned
            UInt4,  // 4 bytes, unsigned, little endian
            Bcd4,   // 4 bytes, unsigned, reverse BCD
            Clock,  // 7 bytes, clock format
            String, // N bytes, ASCII string
            Other   // N bytes, other format
        };

        private byte id;
        public byte Id { get { return id; } }
        private string name;
        public string Name { get { return name; } }
        /// <summary>
        /// The expected byte count. Zero accepts any length, and a negative value makes the setter
        /// ignore every value.
        /// </summary>
        private Int16 len;
        public Int16 Len { get { return len; } }
        private DataType type;
        public DataType GetDataType { get { return type; } }

        /// <summary>
        /// Holds a byte array; for Clock items with a positive Len it holds a TimeSpan offset, or
        /// null.
        /// </summary>
        private object value;
        public object Value
        {
            // Write-only. Anything other than a byte array is ignored, as is an array whose length
            // does not match a positive Len, and neither case raises Change.
            set
            {
                if (value is byte[])
                {
                    byte[] val = (byte[])value;
                    if (len > 0 && val.Length == len)
                    {
                        if (type == DataType.Clock)
                        {
                            try
                            {
                                // Bytes map as seconds [0], minutes [1], hours [2], day [4], month
                                // [5] and years after 2000 [6], and byte 3 is not read. A month of
                                // 13, or a day 31 in a 30-day month, makes the constructor throw,
                                // and the value becomes null.
                                DateTime device_clock = new DateTime(2000 + val[6], val[5], val[4], val[2],
                                    val[1], val[0], DateTimeKind.Local);
                                // Storing the offset lets AsDateTime add it to the current time
                                // later, so the reported time keeps advancing: a device at
                                // 10:00:05 read while the local clock shows 10:00:00 stores 5 s,
                                // and a minute later reports 10:01:05.
                                this.value = device_clock - DateTime.Now;
                            }
                            catch (Exception ex)
                            {
                                this.value = null;
                            }                        
                        }
                        else
                            this.value = value;
                        if (Change != null)
                            Change(this);
                    }
                    else if (len == 0)
                    {
                        // With Len 0 the array is stored as given, whatever its length, and is not
                        // converted even for Clock items.
                        this.value = value;
                        if (Change != null)
                            Change(this);
                    }
                }
            }
        }

        private uint generation_include;
        public uint GenerationInclude { get { return generation_include; } }
        private uint generation_exclude;
        public uint GenerationExclude { get { return generation_exclude; } }

        public IfaceObj(byte id, string name, Int16 len, DataType type, uint generation_include, uint generation_exclude)
        {
            this.id = id;
            this.name = name;
            this.len = len;
            this.type = type;
            value = null;
            this.generation_include = generation_include;
            this.generation_exclude = generation_exclude;
            if (Change != null)
                Change(this);
        }

        public bool IsNull { get { return value == null; } }
        
        public DateTime? AsDateTime {
            get {
                return value is TimeSpan ? DateTime.Now.Add((TimeSpan)value): (DateTime?)null; }
        }

        public TimeSpan? AsTimeSpan
        {
            get
            {
                return value is TimeSpan ? (TimeSpan)value : (TimeSpan?)null;
            }
        }

        public byte[] AsBytes
        {
            get
            {
                // Null for converted Clock items, whose stored value is a TimeSpan.
                return value as byte[];
            }
        }

        public int AsInt
        {
            get
            {
                // Returns 0 when nothing or a TimeSpan is stored, and for Bcd4, Clock, String and
                // Other. BitConverter reads in the machine's byte order.
                byte[] val = value as byte[];
                if (val == null) return 0;
                switch (type)
                {
                    case DataType.Int1:
                        return (sbyte)val[0];
                    case DataType.Int2:
                        return BitConverter.ToInt16(val, 0);
                    case DataType.Int3:
                        // Bytes 1 and 2 form a signed 16-bit number that is multiplied by 256, and
                        // byte 0 is added unsigned: {0x10, 0xFF, 0xFF} gives -1 * 256 + 16 = -240.
                        return BitConverter.ToInt16(val, 1) * 256 + val[0];
                    case DataType.Int4:
                        return BitConverter.ToInt32(val, 0);
                    case DataType.UInt1:
                        return val[0];
                    case DataType.UInt2:
                        return BitConverter.ToUInt16(val, 0);
                    case DataType.UInt3:
                        return BitConverter.ToUInt16(val, 1) * 256 + val[0];
                    case DataType.UInt4:
                        return BitConverter.ToInt32(val, 0);
                    default:
                        return 0;
                }
            }
        }

        public double AsDouble
        {
            get
            {
                byte[] val = value as byte[];
                if (val == null) return double.NaN;
                double rslt;
                switch (type)
                {
                    case DataType.Int1:
                        rslt = (sbyte)val[0];
                        break;
                    case DataType.Int2:
                        rslt = BitConverter.ToInt16(val, 0);
                        break;
                    case DataType.Int3:
                        rslt = BitConverter.ToInt16(val, 1) * 256 + val[0];
                        break;
                    case DataType.Int4:
                        rslt = BitConverter.ToInt32(val, 0);
                        break;
                    case DataType.UInt1:
                        rslt = val[0];
                        break;
                    case DataType.UInt2:
                        rslt = BitConverter.ToUInt16(val, 0);
                        break;
                    case DataType.UInt3:
                        rslt = BitConverter.ToUInt16(val, 1) * 256 + val[0];
                        break;
                    case DataType.UInt4:
                        rslt = BitConverter.ToUInt32(val, 0);
                        break;
                    case DataType.Bcd4:
                        uint source = BitConverter.ToUInt32(val, 0);
                        // Rejects any nibble from 10 to 15. A nibble with its 8 bit set becomes 2
                        // after the shift and 6 after tripling, which hits its 4 or 2 bit: for 0xA
                        // (1010), 0110 & 1010 = 0010, so the result is NaN, while 8 and 9 pass.
                        bool wrong_hex = (source & (((source & 0x88888888) >> 2) * 3)) != 0;
                        if (wrong_hex)
                            return double.NaN;
                        // Digits are taken from the highest byte down, low nibble before high
                        // within each byte: bytes {0x21, 0x43, 0x65, 0x87} make 0x87654321 and
                        // give 78563412.
                        uint decimal_value = ((source >> 24) & 0xF);
                        decimal_value = decimal_value * 10 + ((source >> 28) & 0xF);
                        decimal_value = decimal_value * 10 + ((source >> 16) & 0xF);
                        decimal_value = decimal_value * 10 + ((source >> 20) & 0xF);
                        decimal_value = decimal_value * 10 + ((source >> 8) & 0xF);
                        decimal_value = decimal_value * 10 + ((source >> 12) & 0xF);
                        decimal_value = decimal_value * 10 + ((source >> 0) & 0xF);
                        decimal_value = decimal_value * 10 + ((source >> 4) & 0xF);
                        rslt = decimal_value;
                        break;
                    default:
                        return double.NaN;
                }
                return rslt;
            }
        }

        public string AsString
        {
            get
            {
                if (value == null) return null;
                if (type == DataType.String)
                    return (System.Text.Encoding.Default.GetString(AsBytes)).Trim(new char[] { '\0' });
                return AsDouble.ToString();
            }
        }

        public override string ToString()
        {
            // Null when no value has been stored.
            return AsString;
        }
    }
}
