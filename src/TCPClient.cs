/*
 * Connects to a TCP server on background threads, reporting data through DataChange and connection
 * state through State. tcp_connection_init copies settings from another instance and starts a
 * connect thread, which starts one read thread. It then blocks until a known request arrives or a
 * static timer gives up. The read chain answers that request with a fixed reply, closes on an
 * empty read or the client-limit message, and passes other data to DataChange with false. A send
 * fills transmit_buffer and transmit_len, then calls BeginWriteTcpServer; its completion starts
 * the receive timer, whose expiry reports a marker with true.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Text;

namespace DalteLin
{
    class TCPClient
    {
        public enum state_client_t
        {
            authorization = 0,
            login = 0x01,
            accepted = 0x02
        }

        public enum tcp_connection_state
        {
            disconnect = 0,
            connect = 1
        }

        /// <summary>
        /// Set to connect by the connect thread, and back to disconnect by init, Delete, an empty
        /// read or a socket error.
        /// </summary>
        public TCPClient.tcp_connection_state tcp_connection_status;

        public delegate void MethodContainer();         // Контейнер для метода

        string server_login_request = "<INFO>Enter login and password</INFO>";    // Сообщение - запрос логина
        string server_incorrect_login = "<INFO>Incorrect login or password</INFO>";   // Сообщение - не верный логин
        string server_welcome_message = "<INFO>Welcome to Vellalix TCP Server</INFO>";  // Сообщение - приветствие
        string server_client_numbers_exceeded_message = "<INFO>The permitted number of client connections has been exceeded</INFO>";  // Превышение короичества соединений

        string account_file_place = System.IO.Directory.GetCurrentDirectory() + "\\";
        string account_file_extension = ".usr";
        int buffer_size = 2048;
        string ping_command = "35";
        string answer_ping = "OK";
        public TcpClient client;
        public IPAddress server_ip_address;
        public int server_ip_port;
        public Socket server;
        public string cl_login;
        public string cl_passw;
        ManualResetEvent eventClientConnected = new ManualResetEvent(true);
        ManualResetEvent eventClientRead = new ManualResetEvent(true);
        ManualResetEvent eventClientWrite = new ManualResetEvent(true);

        /// <summary>
        /// Shared by every receive; ReadTcpServerCallback copies each read out of it before the
        /// next receive is started.
        /// </summary>
        public byte[] received_buffer = new byte[2048];   // Буфер на прием
        public int received_len;                        // Длина принятого пакета
        /// <summary>
        /// BeginWriteTcpServer sends the first transmit_len bytes of this buffer, so both must be
        /// filled before calling it.
        /// </summary>
        public byte[] transmit_buffer = new byte[2048];   // Буфер на передачу
        public int transmit_len;                        // Длина передаваемого пакета
        /// <summary>
        /// In minutes; multiplied by 60000 wherever the ping timer is restarted, e.g. 5 becomes
        /// 300000 ms, and 0 leaves that timer untouched.
        /// </summary>
        public uint ping_timeout;                       //период в мин. между передачами

        System.Timers.Timer ping_timer = new System.Timers.Timer();
        /// <summary>
        /// Started when a send completes; if it elapses, a timeout marker is reported.
        /// </summary>
        System.Timers.Timer timerReceive = new System.Timers.Timer();

        #region StateProperty
        public event Action<bool> State;
        #endregion

        #region DataChangeProperty
        /// <summary>
        /// Each read arrives as a new list holding exactly the bytes that one receive returned,
        /// flagged false, while the timeout marker is flagged true. TCP may split or join messages
        /// across reads.
        /// </summary>
        public event Action<List<byte>, bool> DataChange;
        #endregion
        
        /// <summary>
        /// Copies settings from another instance, starts connecting on a background thread and
        /// blocks until the identification request arrives or about 30 ticks of 100 ms pass.
        /// Returns whether the connection is open then.
        /// </summary>
        public bool tcp_connection_init(TCPClient tcp_client, int timeout)
        {          
            cl_login = tcp_client.cl_login;
            cl_passw = tcp_client.cl_passw;
            ping_timeout = tcp_client.ping_timeout;
            server_ip_address = tcp_client.server_ip_address;
            server_ip_port = tcp_client.server_ip_port;
            tcp_connection_status = TCPClient.tcp_connection_state.disconnect;
            transmit_len = 0;
            received_len = 0;
            timerReceive.Stop();
            // The receive timeout is 80% of timeout, e.g. 2000 gives 1600 ms.
            timerReceive.Interval = timeout * 0.8;
            // The handlers are taken off first, so a repeated call leaves one of each.
            timerReceive.Elapsed -= timerReceive_Elapsed;
            timerReceive.Elapsed += timerReceive_Elapsed;
            // The wait timer, its flag and its counter are static, so every instance shares one
            // countdown.
            timerWaitSWID.Stop();
            timerWaitSWID.Interval = 100;
            timerWaitSWID.Elapsed -= timerWaitSWID_Elapsed;
            timerWaitSWID.Elapsed += timerWaitSWID_Elapsed;
            wait_sw_counter = 0;
            sw_id_mutex = false;

            // A new socket is created on every call.
            server = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // A second connect thread starts only after Delete, or a failed connect, clears
            // connect_thread.
            if (connect_thread == null)
            {
                connect_thread = new Thread(() => BeginConnectToTcpServer());
                connect_thread.Start();
            }


            // wait for swid
            timerWaitSWID.Enabled = false;
            // Toggling Enabled off and on restarts the 100 ms interval from now.
            timerWaitSWID.Enabled = true;
            // The calling thread spins here until sw_id_mutex is set, either by the read callback
            // on the request or by the wait timer when its ticks run out. The counter climbs from
            // 0 to 30 over 30 ticks, and the 31st tick sets the flag, roughly 3.1 s in all.
            while (sw_id_mutex == false)
            {  }
            timerWaitSWID.Enabled = false;
            // False when the connect failed or had not finished within the wait.
            return server.Connected;
        }

        private Thread connect_thread;
        /// <summary>
        /// Connect blocks this background thread, not the caller. The read thread is started once
        /// per instance until Delete clears it.
        /// </summary>
        private void BeginConnectToTcpServer()
        {
            try
            {
                server.Connect(new IPEndPoint(server_ip_address, server_ip_port));
                if (read_thread == null)
                {
                    read_thread = new Thread(() => BeginReadTcpServer());
                    read_thread.Start();      // Запускаем функцию чтения TCP-сервера
                }
                tcp_connection_status = TCPClient.tcp_connection_state.connect;
                if (State != null)
                    State(server.Connected);
            }
            catch (Exception ex)
            {
                // Clearing the field lets the next tcp_connection_init start another connect
                // attempt.
                connect_thread = null;
                if (State != null)
                    State(false);
            }
        }

        // wait for the software id request
        private static volatile System.Timers.Timer timerWaitSWID = new System.Timers.Timer();
        private static volatile bool sw_id_mutex = false;  
        private static int wait_sw_counter = 0;
        private static int max_wait_sw_request = 30;
        private void timerWaitSWID_Elapsed(object sender, EventArgs e)
        {
            // The Enabled check skips a tick that is raised after the waiter has disabled the
            // timer.
            if (timerWaitSWID.Enabled == true)
            {
                if ((wait_sw_counter < max_wait_sw_request) && (sw_id_mutex == false))
                {
                    wait_sw_counter++;
                    timerWaitSWID.Enabled = false;
                    timerWaitSWID.Enabled = true;
                }
                else
                {
                    // Resets the counter for the next wait before releasing the waiter.
                    wait_sw_counter = 0;
                    sw_id_mutex = true;
                }
            }
        }

        private Thread read_thread;
        /// <summary>
        /// Queues one asynchronous receive into received_buffer; ReadTcpServerCallback queues the
        /// next one, so reading runs as a chain of callbacks rather than a loop on this thread.
        /// </summary>
        private void BeginReadTcpServer()
        {
            try
            {
                server.BeginReceive(received_buffer, 0, received_buffer.Length, SocketFlags.None, new AsyncCallback(ReadTcpServerCallback), this);
                eventClientRead.WaitOne();
            }
            catch (Exception ex)
            {   }
        }

        

        public void ReadTcpServerCallback(IAsyncResult ar)
        {
            try
            {
                // AsyncState is the instance passed to BeginReceive, so this is the same object as
                // this.
                TCPClient client = (TCPClient)ar.AsyncState; // Обновляем параметры нашего класса
                client.received_len = client.server.EndReceive(ar); // Фиксируем длину поступившего пакета
                byte[] received_data = new byte[client.received_len];
                for (int i = 0; i < client.received_len; i++)
                    received_data[i] = client.received_buffer[i];
                // A zero-length read means the server closed its side, so the socket is closed and
                // no further receive is queued.
                if (received_data.Length == 0)
                {
                    tcp_connection_status = TCPClient.tcp_connection_state.disconnect;
                    server.Close();
                    return;
                }
                string hex_st = BitConverter.ToString(received_data).Replace('-', ' ');
                string received_text = System.Text.Encoding.ASCII.GetString(received_data).TrimEnd(new char[] { ' ', '\0' });
                // Only a read equal to the nine-byte request is answered; anything else takes the
                // normal path below.
                if (request_serial_msg(received_data))
                {
                    // The fixed reply overwrites whatever transmit_buffer held before it is sent.
                    answer_request_serial_msg.CopyTo(transmit_buffer, 0);
                    transmit_len = answer_request_serial_msg.Length;
                    BeginWriteTcpServer();                    
                    timerReceive.Stop();
                    received_len = 0;
                    // The callback thread sleeps 500 ms after replying, and only then releases the
                    // caller waiting in tcp_connection_init.
                    System.Threading.Thread.Sleep(500);
                    sw_id_mutex = true;
                }
                else
                {
                    // The client-limit text is searched anywhere in the ASCII decoding. On a match
                    // the socket is closed, and a modal box shows the text without its INFO tags,
                    // blocking this thread until dismissed. Delete then clears the instance.
                    if (received_text.IndexOf(server_client_numbers_exceeded_message) >= 0)
                    {
                        server.Close();
                        MessageBox.Show(received_text.Replace("<INFO>", "").Replace("</INFO>", ""), "TCP Server Message",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Delete();
                        return;
                    }
                    // Any other received data restarts the ping countdown when ping_timeout is not
                    // zero.
                    UInt32 ping_ms = ping_timeout * 60000;
                    if (ping_ms != 0)
                    {
                        ping_timer.Stop();
                        ping_timer.Start();
                    }
                    byte[] answer_ping_bytes = System.Text.Encoding.ASCII.GetBytes(answer_ping);
                    if ((received_data.Length == 2) && (received_data[0] == answer_ping_bytes[0]))
                    {
                        byte received_second = received_data[1];
                        byte expected_second = answer_ping_bytes[1];
                    }
                    List<byte> list_buffer = new List<byte>(received_data.Length);
                    list_buffer.AddRange(received_data);
                    if (DataChange != null)
                        DataChange(list_buffer, false);
                }
                // The next receive is queued only from here, so the early returns above, or any
                // exception before this line, end reading.
                BeginReadTcpServer(); // Снова читаем данные из TCP-сервера    
            }
            catch (SocketException ex)
            {
                // A socket error marks the connection lost and reports false to State; other
                // exceptions are dropped without a report.
                tcp_connection_status = TCPClient.tcp_connection_state.disconnect;
                if (State != null)
                    State(false);
            }
            catch (Exception ex)
            {   }
        }

        byte[] cmd_serial_request = new byte[] { 255, 255, 255, 255, 193, 3, 1, 180, 204 };
        byte[] answer_request_serial_msg = new byte[] { 255, 255, 255, 255, 128, 1, 3, 1, 15, 77, 105, 108, 117, 114, 73, 67, 95, 99, 102, 103, 0, 0, 0, 0, 216, 143 };
        /// <summary>
        /// True only for data of the same length whose bytes are all identical to the request.
        /// </summary>
        private bool request_serial_msg(byte[] data)
        {
            if (data.Length != cmd_serial_request.Length)
                return false;
            for (int i = 0; i < cmd_serial_request.Length; i++)
                if (data[i] != cmd_serial_request[i])
                    return false;
            return true;
        }


        /// <summary>
        /// Sends asynchronously, and completion is handled in WriteTcpServerCallback on another
        /// thread. The ping countdown restarts on each send when ping_timeout is not zero.
        /// </summary>
        public void BeginWriteTcpServer()
        {
            int ping_ms = Convert.ToInt32(ping_timeout) * 60000;
            if (ping_ms != 0)
            {
                ping_timer.Stop();
                ping_timer.Start();
            }
            byte[] ping_command_bytes = System.Text.Encoding.ASCII.GetBytes(ping_command);
            if ((transmit_len == 2) && (transmit_buffer[0] == ping_command_bytes[0]))
            {
                byte sent_second = transmit_buffer[1];
                byte ping_second = ping_command_bytes[1];
            }
            // Начинаем передавать данные в TCP-сервер
            server.BeginSend(transmit_buffer, 0, transmit_len, SocketFlags.None, new AsyncCallback(WriteTcpServerCallback), this);
            eventClientWrite.WaitOne();
        }

        /// <summary>
        /// The receive timeout starts only once the send has completed. timerReceiveStart leaves a
        /// countdown that is already running untouched, so a second send does not extend it.
        /// </summary>
        public void WriteTcpServerCallback(IAsyncResult ar)
        {
            try
            {
                TCPClient client = (TCPClient)ar.AsyncState;
                client.server.EndSend(ar);
                client.eventClientWrite.Set();
                timerReceiveStart();
            }
            catch (Exception ex)
            {   }
        }

        /// <summary>
        /// Closes the sockets, stops both timers and clears the settings and thread fields, so a
        /// later tcp_connection_init on this instance starts fresh connect and read threads. Only a
        /// SocketException is caught here; others reach the caller.
        /// </summary>
        public void Delete()
        {
            if (this == null) return;
            try
            {
                if ((client != null) && client.Connected)
                    client.Close();
                if (server != null)
                    server.Close();
                timerReceive.Stop();
                ping_timer.Stop();
                cl_login = null;
                cl_passw = null;
                client = null;
                received_len = 0;
                server_ip_address = null;
                server_ip_port = 0;
                tcp_connection_status = TCPClient.tcp_connection_state.disconnect;
                if (State != null)
                    State((server != null) && server.Connected);
                transmit_len = 0;
                read_thread = null;
                connect_thread = null;
            }
            catch (SocketException ex)
            {   }

        }

        #region Timer_Receive

        public void timerReceiveStop()
        {
            if (timerReceive.Enabled)
                timerReceive.Stop();
        }

        public void timerReceiveStart()
        {
            if (!timerReceive.Enabled)
                timerReceive.Start();
        }

        /// <summary>
        /// One-shot: it stops itself and, if the socket still reports connected, sends a single
        /// zero byte flagged true so handlers can tell a timeout from received data.
        /// </summary>
        private void timerReceive_Elapsed(object sender, EventArgs e)
        {
            timerReceive.Stop();
            if ((this != null) && (server != null) && server.Connected)
            {
                byte[] timeout_marker = new byte[1];
                List<byte> list_buffer = new List<byte>(timeout_marker.Length);
                list_buffer.AddRange(timeout_marker);
                if (DataChange != null)
                    DataChange(list_buffer, true);
            }
        }
        #endregion

    }
}
