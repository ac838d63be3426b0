/*
 * Gives ICObjects table access: GET_SINGLE_TABLE is read and written in 4-byte entries, every
 * other object as a whole byte array.
 */
using System;

using static DalteLin.Interface;

namespace DalteLin
{
    class ICATBL : ICBase
    {
        public ICATBL(IfaceObj[] ICObjects) :
            base(ICObjects)
        {
        }

        /// <summary>
        /// Object 0, an out-of-range object or item_index 255 or more gives null. Entry n is bytes
        /// n*4 to n*4+3, so index 2 returns bytes 8..11; a null object yields four zero bytes.
        /// </summary>
        public override byte[] get(byte id_object, int item_index)
        {
            if (id_object == 0 || id_object >= ICObjects.Length || item_index >= 255)
                return null;

            if (id_object == (byte)ADR_Table_Iface.GET_SINGLE_TABLE)
            {
                byte[] data = new byte[4];
                if (ICObjects[id_object].IsNull) return data;

                Array.Copy(ICObjects[id_object].AsBytes, item_index * 4, data, 0, 4);

                return data;
            }
            else return ICObjects[id_object].AsBytes;
        }

        /// <summary>
        /// Copies data's first 4 bytes over entry item, or for other objects data over the table's
        /// start, then stores the array back through Value.
        /// </summary>
        public override void set(byte id_object, byte[] data, int item)
        {
            if (id_object == 0 || data == null || data.Length == 0 ||
                id_object >= ICObjects.Length)
                return;

            byte[] table_bytes = ICObjects[id_object].AsBytes;

            switch ((ADR_Table_Iface)id_object)
            {
                case ADR_Table_Iface.GET_SINGLE_TABLE:
                    if (item >= 255) return;

                    Array.Copy(data, 0, table_bytes, item * 4, 4);

                    ICObjects[id_object].Value = table_bytes;
                    break;
                default:
                    Array.Copy(data, table_bytes, data.Length);
                    ICObjects[id_object].Value = table_bytes;
                    break;
            }
        }
    }
}
