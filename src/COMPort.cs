/*
 * Wraps a serial port at 9600 baud, 8 data bits, no parity and one stop bit, and turns incoming
 * bytes into DataChange events. Init must run before PortOpen, because it attaches the
 * DataReceived handler and the receive timer. WriteToPort keeps a copy of each packet and starts
 * the timer. Incoming bytes gather in one shared list, where filtered_packet strips a leading echo
 * of the last packet. The DataReceived path reports the list with false and the timer path with
 * true, while State reports opening and closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Timers;

namespace DalteLin
{
    class COMPort : SerialPort
    {
        
        #region StateProperty
        /// <summary>
        /// Raised with the open state after PortOpen opens the port, and with false after PortClose
        /// closes it; it is not raised when opening throws.
        /// </summary>
        public event Action<bool> State;
        #endregion

        #region DataChangeProperty
        /// <summary>
        /// Carries the shared receive list itself, not a copy, plus true when it comes from the
        /// receive timer; handlers run while that list is locked.
        /// </summary>
        public event Action<List<byte>, bool> DataChange;
        #endregion

        public COMPort() : base()
        {
        }

        /// <summary>
        /// May be called again to switch ports, since it closes an open port first and re-attaches
        /// its handlers.
        /// </summary>
        public void Init(string port_name, int timeout)
        {
            // SerialPort refuses a PortName change while the port is open, so the port is closed
            // first.
            if (IsOpen)
                Close();
            PortName = port_name;
            Close();
            BaudRate = 9600;
            Parity = System.IO.Ports.Parity.None;
            StopBits = System.IO.Ports.StopBits.One;
            DataBits = 8;

            timerReceive.Stop();
            // The receive timeout is 80% of timeout, e.g. 1000 gives 800 ms; the timer is stopped
            // first so no countdown from before Init keeps running.
            timerReceive.Interval = timeout*0.8;
            // The handlers are taken off first, so a repeated Init leaves one of each.
            this.DataReceived -= DataReceivedHandler;
            timerReceive.Elapsed -= timerReceive_Elapsed;
            this.DataReceived += DataReceivedHandler;
            timerReceive.Elapsed += timerReceive_Elapsed;
        }

        /// <summary>
        /// Does nothing on a port that is already open. Any exception from Open outside the Mono
        /// case propagates, and then State is not raised.
        /// </summary>
        public void PortOpen()
        {
            if (!IsOpen)
            {
                try { Open(); }
                // Mono lets a pseudo terminal open only when the modem line ioctl fails with EINVAL; Linux
                // 5.13 and later give ENOTTY. Its serial stream is then made without setting the lines.
                catch (System.IO.IOException) when (Type.GetType("Mono.Runtime") != null) { if (!OpenWithoutModemLines()) throw; }
                if (State != null)
                    State(IsOpen);
            }
        }

        /// <summary>
        /// Repeats the open step through reflection on Mono's SerialPortStream: open_serial returns
        /// a descriptor, or -1 on failure, and set_attributes applies this port's line settings.
        /// Returning false lets PortOpen rethrow the original IOException.
        /// </summary>
        private bool OpenWithoutModemLines()
        {
            BindingFlags any = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
            Type type = typeof(SerialPort).Assembly.GetType("System.IO.Ports.SerialPortStream");
            int fd = (int)type.GetMethod("open_serial", any).Invoke(null, new object[] { PortName });
            if (fd == -1 || !(bool)type.GetMethod("set_attributes", any).Invoke(null, new object[] { fd, BaudRate, Parity, DataBits, StopBits, Handshake }))
                return false;
            // GetUninitializedObject runs no constructor, so the stream holds only the descriptor
            // and the timeouts set below, and every other field keeps its default.
            object stream = FormatterServices.GetUninitializedObject(type);
            type.GetField("fd", any).SetValue(stream, fd);
            type.GetField("read_timeout", any).SetValue(stream, ReadTimeout);
            type.GetField("write_timeout", any).SetValue(stream, WriteTimeout);
            // The base class's private stream and is_open fields are set so that the port reads as
            // open afterwards.
            typeof(SerialPort).GetField("stream", any).SetValue(this, stream);
            typeof(SerialPort).GetField("is_open", any).SetValue(this, true);
            return true;
        }

        /// <summary>
        /// Raises State(false) only when the port was actually open.
        /// </summary>
        public void PortClose()
        {
            if (IsOpen)
            {
                Close();
                if (State != null)
                    State(false);
            }
        }

        /// <summary>
        /// Copy of the most recent packet written; filtered_packet strips it from the front of
        /// received data. It stays null until the first write on an open port.
        /// </summary>
        byte[] last_send_packet;
        

        /// <summary>
        /// On a closed port nothing is written and no copy is kept. Copying protects echo removal
        /// from later changes to the caller's array, and restarting the timer makes the timeout
        /// count from this write.
        /// </summary>
        public void WriteToPort(byte[] data)
        {
            if (IsOpen)
            {
                last_send_packet = new byte[data.Length];
                data.CopyTo(last_send_packet, 0);
                Write(data, 0, data.Length);
                timerReceive.Stop();
                timerReceive.Start();
            }
        }


        /// <summary>
        /// Bytes received since setup. It is only rewritten with the filtered result and is not
        /// emptied between events, and both receive paths lock on it.
        /// </summary>
        private List<byte> data = new List<byte>(255);

        private void DataReceivedHandler(
                            object sender,
                            SerialDataReceivedEventArgs e)
        {
            // The receive timer's handler fills the same list on another thread.
            lock (this.data)
            try
            {   
                // Loops because more bytes can arrive while a batch is read; each pass reads
                // exactly the count BytesToRead reported at that moment.
                while (BytesToRead > 0)
                {
                    byte[] buf = new byte[BytesToRead];
                    Read(buf, 0, buf.Length);
                    this.data.AddRange(buf);
                }
                // Filtering the whole accumulated list lets an echo that arrives in pieces still
                // be removed: with {1,2,3} sent, a first event {1,2} is kept as is, and a second
                // bringing {3,9} makes {1,2,3,9}, which becomes {9}.
                byte[] filtered_data = filtered_packet(this.data.ToArray());
                this.data.Clear();
                this.data.AddRange(filtered_data.ToList());
                if (DataChange != null)
                    DataChange(this.data, false);
            }
            catch (Exception ex)
            {   }          
        }

        /// <summary>
        /// AutoReset is left at its default of true, but the handler stops the timer first, so each
        /// start yields one elapsed call.
        /// </summary>
        private System.Timers.Timer timerReceive = new System.Timers.Timer();

       

        /// <summary>
        /// Runs on a thread-pool thread. It drains bytes still pending after the timeout and
        /// reports each batch with true; when nothing is pending, no DataChange is raised.
        /// </summary>
        public void timerReceive_Elapsed(object sender, EventArgs e)
        {
            timerReceive.Stop();            
            lock (this.data)
            if (IsOpen)
            {
                while (BytesToRead > 0)
                {
                    byte[] buf = new byte[BytesToRead];
                    Read(buf, 0, buf.Length);
                    this.data.AddRange(buf);
                    byte[] filtered_data = filtered_packet(this.data.ToArray());
                    this.data.Clear();
                    this.data.AddRange(filtered_data.ToList());
                    if (DataChange != null)
                        DataChange(this.data, true);
                }
            }
        }

        public void timerReceiveStop()
        {
            if (timerReceive.Enabled)
                timerReceive.Stop();
        }

        /// <summary>
        /// The guards mean that starting a running timer does not restart its countdown, and
        /// stopping an idle one changes nothing.
        /// </summary>
        public void timerReceiveStart()
        {
            if(!timerReceive.Enabled)
                timerReceive.Start();
        }

        //отсекает внутренний контрольный пакет на приеме
        private byte[] filtered_packet(byte[] received_data)
        {
            // i ends as the count of leading bytes that match last_send_packet, capped at that
            // packet's length.
            int i = 0;
            try
            {
                // This is negative when fewer bytes arrived than were sent; then nothing is cut.
                int received_data_crop_len = received_data.Length - last_send_packet.Length;
                for (; i < received_data.Length; i++)
                {
                    if (i >= last_send_packet.Length)
                        break;
                    if (received_data[i] != last_send_packet[i])
                        break;
                }
                // Data comes back unchanged unless the whole sent packet is a prefix: with {1,2,3}
                // sent, {1,5,3,9} stops at i = 1 and is kept.
                if ((i < last_send_packet.Length) || (received_data_crop_len < 0))
                {
                    byte[] result = new byte[received_data.Length];
                    received_data.CopyTo(result, 0);
                    return result;
                }
                // Here i equals the sent length, so with {1,2,3} sent and {1,2,3,9,8} received,
                // the crop length is 2 and the result is {9,8}.
                byte[] cropped_data = new byte[received_data_crop_len];
                Array.Copy(received_data, i, cropped_data, 0, received_data_crop_len);
                return cropped_data;
            }
            catch
            {   byte[] result = new byte[received_data.Length];
                // Reached when no packet has been sent yet and last_send_packet is null; the data
                // comes back unchanged as a new array.
                received_data.CopyTo(result, 0);
                return result;
            }
        }

    }
}
