// Stand-in for the controller device: its SD card, served from a host folder. Handles the file
// manager objects 48..54 of the Files class (0x14) with real reads and writes of that folder.
// Device paths look like "M:\folder\sub"; the drive name maps to the folder's root.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DalteLin.Controller
{
    internal class SdCard
    {
        public const string DriveName = "M:";
        private const long Capacity = 256L * 1024 * 1024;       // size reported for the card
        private const byte DriveTypeSdCard = 7;                  // Interface.DriveType.CDCard

        // actions of object 51 (Interface.FMAction)
        private const byte WriteFile = 1, ReadFile = 2, DeleteFile = 3, CreateFolder = 4, DeleteFolder = 5, SetAttribFolder = 6, SetAttribFile = 7;
        private const byte AttrDirectory = 0x10, AttrArchive = 0x20, AttrReadOnly = 0x01;
        private const byte Ok = 1;

        public readonly string Root;
        private string dir;                 // current folder on the host (may not exist yet)
        private string file;                // current file name
        private string reading;             // file being read after action 2
        private Upload writing;             // file being written after action 1
        private readonly Dictionary<string, byte> attributes = new Dictionary<string, byte>();

        private class Upload
        {
            public string Path;
            public uint Length;
            public uint Crc;
            public Dictionary<uint, int> Sectors = new Dictionary<uint, int>();
            public long Received;
        }

        public SdCard(string folder)
        {
            Root = System.IO.Path.GetFullPath(folder);
            Directory.CreateDirectory(Root);
            dir = Root;
        }

        /// <summary>Handles the data of a request (after its two-byte length); returns the reply data, status first.</summary>
        public byte[] Handle(byte obj, byte[] data)
        {
            try
            {
                switch (obj)
                {
                    case 48: return SetPath(data);
                    case 49: return Item(data);
                    case 50: return SetFile(data);
                    case 51: return Action(data);
                    case 52: return ReadSector(data);
                    case 53: return WriteSector(data);
                    case 54: return DriveInfo();
                }
            }
            catch (Exception)
            {
            }
            return new byte[] { 0 };            // undefined error
        }

        #region Paths and listings

        /// <summary>Host path of a device path, or null when the path is not valid.</summary>
        private string HostPath(string device_path)
        {
            string[] parts = device_path.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || !string.Equals(parts[0], DriveName, StringComparison.OrdinalIgnoreCase)) return null;
            string p = Root;
            for (int i = 1; i < parts.Length; i++)
            {
                if (!ValidName(parts[i])) return null;
                p = System.IO.Path.Combine(p, parts[i]);
            }
            return p;
        }

        private static bool ValidName(string name)
        {
            return name.Length > 0 && name != "." && name != ".." && name.IndexOfAny(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|', '\0' }) < 0;
        }

        /// <summary>Extension code (Interface.FExt): 0 folder, 1 txt .. 8 pdf, 9 other.</summary>
        private static byte ExtCode(string name)
        {
            switch (System.IO.Path.GetExtension(name).ToLowerInvariant())
            {
                case ".txt": return 1;
                case ".bin": return 2;
                case ".csv": return 3;
                case ".doc": return 4;
                case ".docx": return 5;
                case ".xls": return 6;
                case ".xlsx": return 7;
                case ".pdf": return 8;
                default: return 9;
            }
        }

        /// <summary>Items of the current folder by extension code, each list sorted by name.</summary>
        private List<string>[] Listing()
        {
            List<string>[] lists = new List<string>[10];
            for (int i = 0; i < lists.Length; i++) lists[i] = new List<string>();
            foreach (string d in Directory.GetDirectories(dir)) lists[0].Add(System.IO.Path.GetFileName(d));
            foreach (string f in Directory.GetFiles(dir))
            {
                string name = System.IO.Path.GetFileName(f);
                lists[ExtCode(name)].Add(name);
            }
            foreach (List<string> l in lists) l.Sort(StringComparer.Ordinal);
            return lists;
        }

        private byte Attributes(string path, bool folder)
        {
            byte a;
            if (!attributes.TryGetValue(path, out a)) a = folder ? AttrDirectory : AttrArchive;
            return folder ? (byte)(a | AttrDirectory) : (byte)(a & ~AttrDirectory);
        }

        private static void AddTime(List<byte> r, DateTime t)
        {
            r.Add((byte)t.Hour); r.Add((byte)t.Minute); r.Add((byte)t.Second);
            r.Add((byte)t.Day); r.Add((byte)t.Month);
            r.AddRange(BitConverter.GetBytes((ushort)t.Year));
        }

        private static long Used(string folder)
        {
            long used = 0;
            foreach (string f in Directory.GetFiles(folder, "*", SearchOption.AllDirectories)) used += new FileInfo(f).Length;
            return used;
        }

        #endregion

        #region Objects

        /// <summary>48: [path] -> [status][types][type, count LE]... An absent folder whose parent exists
        /// is accepted with an empty listing (the tool sets the path of a folder it is about to create).</summary>
        private byte[] SetPath(byte[] data)
        {
            string p = HostPath(Encoding.ASCII.GetString(data));
            if (p == null) return new byte[] { 3 };
            string parent = p == Root ? Root : System.IO.Path.GetDirectoryName(p);
            if (!Directory.Exists(p) && !Directory.Exists(parent)) return new byte[] { 2 };
            dir = p;
            file = null;
            reading = null;
            writing = null;
            List<byte> r = new List<byte> { Ok, 0 };
            if (!Directory.Exists(dir)) return r.ToArray();
            List<string>[] lists = Listing();
            for (byte ext = 0; ext < lists.Length; ext++)
            {
                if (lists[ext].Count == 0) continue;
                r[1]++;
                r.Add(ext);
                r.AddRange(BitConverter.GetBytes((ushort)lists[ext].Count));
            }
            return r.ToArray();
        }

        /// <summary>49: [type (0xFF = other)][index LE] -> [status][type][index][id][attributes][size][CRC-32][h m s d M][year][name]</summary>
        private byte[] Item(byte[] data)
        {
            if (data.Length != 3 || !Directory.Exists(dir)) return new byte[] { 2 };
            byte ext = data[0] == 0xFF ? (byte)9 : data[0];
            ushort index = BitConverter.ToUInt16(data, 1);
            if (ext > 9) return new byte[] { 2 };
            List<string> list = Listing()[ext];
            if (index >= list.Count) return new byte[] { 2 };
            string name = list[index];
            string path = System.IO.Path.Combine(dir, name);
            bool folder = ext == 0;
            uint size = 0, crc = 0;
            if (!folder)
            {
                byte[] content;
                try { content = File.ReadAllBytes(path); }
                catch (Exception) { return new byte[] { 3 }; }
                size = (uint)content.Length;
                crc = Device.Crc32(content);
            }
            List<byte> r = new List<byte> { Ok, ext };
            r.AddRange(BitConverter.GetBytes(index));
            r.AddRange(BitConverter.GetBytes((ushort)(index + 1)));
            r.Add(Attributes(path, folder));
            r.AddRange(BitConverter.GetBytes(size));
            r.AddRange(BitConverter.GetBytes(crc));
            AddTime(r, folder ? Directory.GetLastWriteTime(path) : File.GetLastWriteTime(path));
            r.AddRange(Encoding.UTF8.GetBytes(name));
            return r.ToArray();
        }

        /// <summary>50: [name] -> [status]</summary>
        private byte[] SetFile(byte[] data)
        {
            string name = Encoding.ASCII.GetString(data);
            if (!ValidName(name)) return new byte[] { 3 };
            file = name;
            reading = null;
            writing = null;
            return new byte[] { Ok };
        }

        /// <summary>51: [action][parameters] on the current folder / file.</summary>
        private byte[] Action(byte[] data)
        {
            if (data.Length < 1) return new byte[] { 6 };
            string path = file == null ? null : System.IO.Path.Combine(dir, file);
            switch (data[0])
            {
                case WriteFile:
                    {
                        // [1][length LE][CRC-32 LE] -> [status][sector size LE]
                        if (data.Length != 9 || path == null) return new byte[] { 6 };
                        if (!Directory.Exists(dir)) return new byte[] { 10 };
                        if (File.Exists(path) && (Attributes(path, false) & AttrReadOnly) != 0) return new byte[] { 2 };
                        uint length = BitConverter.ToUInt32(data, 1);
                        long old = File.Exists(path) ? new FileInfo(path).Length : 0;
                        if (length > Capacity - Used(Root) + old) return new byte[] { 3 };
                        File.WriteAllBytes(path, new byte[0]);
                        writing = new Upload { Path = path, Length = length, Crc = BitConverter.ToUInt32(data, 5) };
                        reading = null;
                        return new byte[] { Ok, (byte)(Device.SectorSize & 0xFF), (byte)(Device.SectorSize >> 8) };
                    }
                case ReadFile:
                    {
                        // -> [status][sector size][id][attributes][size][CRC-32][h m s d M][year]
                        if (path == null) return new byte[] { 6 };
                        if (!File.Exists(path)) return new byte[] { 7 };
                        byte[] content = File.ReadAllBytes(path);
                        List<byte> r = new List<byte> { Ok };
                        r.AddRange(BitConverter.GetBytes(Device.SectorSize));
                        r.AddRange(BitConverter.GetBytes((ushort)1));
                        r.Add(Attributes(path, false));
                        r.AddRange(BitConverter.GetBytes((uint)content.Length));
                        r.AddRange(BitConverter.GetBytes(Device.Crc32(content)));
                        AddTime(r, File.GetLastWriteTime(path));
                        reading = path;
                        writing = null;
                        return r.ToArray();
                    }
                case DeleteFile:
                    if (path == null) return new byte[] { 6 };
                    if (!File.Exists(path)) return new byte[] { 10 };
                    if ((Attributes(path, false) & AttrReadOnly) != 0) return new byte[] { 9 };
                    File.Delete(path);
                    attributes.Remove(path);
                    file = null;
                    return new byte[] { Ok };
                case CreateFolder:
                    if (!Directory.Exists(System.IO.Path.GetDirectoryName(dir) ?? Root)) return new byte[] { 10 };
                    Directory.CreateDirectory(dir);
                    return new byte[] { Ok };
                case DeleteFolder:
                    if (dir == Root) return new byte[] { 9 };
                    if (!Directory.Exists(dir)) return new byte[] { 10 };
                    if (Directory.GetFileSystemEntries(dir).Length > 0) return new byte[] { 11 };
                    if ((Attributes(dir, true) & AttrReadOnly) != 0) return new byte[] { 9 };
                    Directory.Delete(dir);
                    attributes.Remove(dir);
                    return new byte[] { Ok };
                case SetAttribFolder:
                    if (data.Length != 2) return new byte[] { 6 };
                    if (dir == Root || !Directory.Exists(dir)) return new byte[] { 10 };
                    attributes[dir] = (byte)(data[1] | AttrDirectory);
                    return new byte[] { Ok };
                case SetAttribFile:
                    if (data.Length != 2 || path == null) return new byte[] { 6 };
                    if (!File.Exists(path)) return new byte[] { 10 };
                    attributes[path] = (byte)(data[1] & ~AttrDirectory);
                    return new byte[] { Ok };
                default:
                    return new byte[] { 6 };
            }
        }

        /// <summary>52: [sector LE 4][size LE 2] -> [status][sector][data]</summary>
        private byte[] ReadSector(byte[] data)
        {
            if (reading == null) return new byte[] { 2 };
            if (data.Length != 6) return new byte[] { 0 };
            if (!File.Exists(reading)) return new byte[] { 3 };
            uint sector = BitConverter.ToUInt32(data, 0);
            ushort size = BitConverter.ToUInt16(data, 4);
            if (size == 0 || size > Device.SectorSize) return new byte[] { 4 };
            byte[] content = File.ReadAllBytes(reading);
            long offset = (long)sector * size;
            if (offset >= content.Length) return new byte[] { 5 };
            int count = (int)Math.Min(size, content.Length - offset);
            List<byte> r = new List<byte> { Ok };
            r.AddRange(BitConverter.GetBytes(sector));
            for (int i = 0; i < count; i++) r.Add(content[offset + i]);
            return r.ToArray();
        }

        /// <summary>53: [sector LE 4][size LE 2][data] -> [status]; the last sector also checks the file's CRC-32.</summary>
        private byte[] WriteSector(byte[] data)
        {
            if (writing == null) return new byte[] { reading != null ? (byte)2 : (byte)3 };
            if (data.Length < 6) return new byte[] { 0 };
            uint sector = BitConverter.ToUInt32(data, 0);
            ushort size = BitConverter.ToUInt16(data, 4);
            int count = data.Length - 6;
            if (size == 0 || size > Device.SectorSize || count > size) return new byte[] { 4 };
            long offset = (long)sector * size;
            if (offset + count > writing.Length) return new byte[] { 5 };
            try
            {
                using (FileStream fs = new FileStream(writing.Path, FileMode.Open, FileAccess.Write))
                {
                    fs.Seek(offset, SeekOrigin.Begin);
                    fs.Write(data, 6, count);
                }
            }
            catch (Exception) { return new byte[] { 6 }; }
            int before;
            if (writing.Sectors.TryGetValue(sector, out before)) writing.Received -= before;
            writing.Sectors[sector] = count;
            writing.Received += count;
            if (writing.Received >= writing.Length)
            {
                bool good = Device.Crc32(File.ReadAllBytes(writing.Path)) == writing.Crc;
                writing = null;
                if (!good) return new byte[] { 7 };
            }
            return new byte[] { Ok };
        }

        /// <summary>54: -> [status][drive type][total size LE 8][free space LE 8][volume label]</summary>
        private byte[] DriveInfo()
        {
            if (!Directory.Exists(Root)) return new byte[] { 2 };
            List<byte> r = new List<byte> { Ok, DriveTypeSdCard };
            r.AddRange(BitConverter.GetBytes(Capacity));
            r.AddRange(BitConverter.GetBytes(Math.Max(0, Capacity - Used(Root))));
            r.AddRange(Encoding.ASCII.GetBytes("SDCARD"));
            return r.ToArray();
        }

        #endregion
    }
}
