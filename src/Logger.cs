using System;
using System.Text;

namespace DalteLin
{
    /// <summary>
    /// Turns the interface's log records into RTF lines and hands each one to AddDataToLog, which the form
    /// writes into its Monitoring log. A bare "\r\n" stands for a spacer line.
    /// </summary>
    class Logger
    {
        public enum LogRecordType
        {
            TxOK,
            RxOK,
            RxBad
        }

        public event Action<string> AddDataToLog;

        // Text may hold RTF control words (\cf1\b1 ...); characters beyond ASCII are written as \uN?.
        public void add_string_to_rtf(string text)
        {
            StringBuilder rtf = new StringBuilder();
            foreach (char c in text)
            {
                if (c > 127) rtf.Append(@"\u" + (short)c + "?");
                else rtf.Append(c);
            }
            AddDataToLog?.Invoke(rtf.ToString());
        }

        public void add_spacing_to_rtf()
        {
            AddDataToLog?.Invoke("\r\n");
        }

        public void add_log_to_rtf(byte[] data, LogRecordType type)
        {
            string hex = BitConverter.ToString(data).Replace("-", " ");
            switch (type)
            {
                case LogRecordType.TxOK:
                    add_string_to_rtf("Tx: " + hex);
                    break;
                case LogRecordType.RxOK:
                    add_string_to_rtf("Rx: " + hex);
                    break;
                default:
                    add_string_to_rtf(@"\cf1 Rx: " + hex + @"\cf0");
                    break;
            }
        }
    }
}
