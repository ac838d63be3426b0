// Stand-in for the controller device: the TCP side. Accepts one connection at a time on
// 127.0.0.1, optionally sends the identification request, and cuts the byte stream into frames.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CRC.Components;

namespace DalteLin.Controller
{
    public partial class Device
    {
        /// <summary>A partial frame left this long without new bytes is given up.</summary>
        private const int IdleMilliseconds = 200;

        private TcpListener listener;
        private Socket current;
        private Thread accept_thread;
        private volatile bool running;
        private bool send_identification;
        private int connections;

        /// <summary>Number of connections accepted so far.</summary>
        public int Connections { get { lock (sync) return connections; } }

        /// <summary>
        /// Listens on 127.0.0.1:port (0 = any free port) and serves connections one after another
        /// on a background thread. Returns the bound port.
        /// </summary>
        public int Listen(int port, bool sendIdentification)
        {
            send_identification = sendIdentification;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            running = true;
            accept_thread = new Thread(AcceptLoop) { IsBackground = true, Name = "Controller stand-in" };
            accept_thread.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>Stops listening and drops the current connection.</summary>
        public void Stop()
        {
            running = false;
            try { if (listener != null) listener.Stop(); } catch (Exception) { }
            Socket s = current;
            try { if (s != null) s.Close(); } catch (Exception) { }
            if (accept_thread != null && accept_thread != Thread.CurrentThread) accept_thread.Join(2000);
        }

        private void AcceptLoop()
        {
            while (running)
            {
                Socket s;
                try { s = listener.AcceptSocket(); }
                catch (Exception) { break; }
                lock (sync) connections++;
                current = s;
                try { Serve(s); }
                catch (Exception) { }
                finally
                {
                    try { s.Close(); } catch (Exception) { }
                    current = null;
                }
            }
        }

        private void Serve(Socket s)
        {
            s.NoDelay = true;
            if (send_identification) s.Send(IdentificationRequest);
            List<byte> buffer = new List<byte>();
            byte[] chunk = new byte[4096];
            while (running)
            {
                bool idle = !s.Poll(IdleMilliseconds * 1000, SelectMode.SelectRead);
                if (!idle)
                {
                    int n = s.Receive(chunk);
                    if (n <= 0) return;                 // closed by the tool
                    for (int i = 0; i < n; i++) buffer.Add(chunk[i]);
                }
                else if (buffer.Count == 0) continue;

                byte[] frame;
                while ((frame = NextFrame(buffer, idle)) != null)
                {
                    byte[] reply = Request(frame);
                    if (reply != null) s.Send(reply);  // one write per reply
                }
                if (idle) buffer.Clear();               // nothing sensible left: drop the rest
                if (buffer.Count > 8192) buffer.Clear();
            }
        }

        /// <summary>
        /// Takes the first whole frame out of the buffer (and any junk in front of it), or returns
        /// null to wait for more bytes. Requests carry no length byte, so for each possible start the
        /// lengths that the header allows are tried, the expected one first, and a frame is taken
        /// where the CRC-16 matches. While a longer expected frame is still arriving only the short
        /// no-data form is tried; once the line is idle every allowed length is tried.
        /// </summary>
        public static byte[] NextFrame(List<byte> buffer, bool idle)
        {
            byte[] buf = buffer.ToArray();
            int n = buf.Length;
            for (int s = 0; s + 7 <= n; s++)
            {
                List<int> cands = Candidates(buf, s);
                if (cands == null) continue;
                int pref = cands[0];
                int found = -1;
                if (s + pref <= n)
                {
                    if (CrcAt(buf, s, pref)) found = pref;
                }
                else if (!idle)
                {
                    if (pref > 9 && s + 9 <= n && cands.Contains(9) && CrcAt(buf, s, 9)) found = 9;
                    if (found < 0) return null;         // wait for the rest
                }
                if (found < 0)
                    foreach (int len in cands)
                        if (len != pref && s + len <= n && CrcAt(buf, s, len)) { found = len; break; }
                if (found < 0) continue;
                byte[] frame = new byte[found];
                Array.Copy(buf, s, frame, 0, found);
                buffer.RemoveRange(0, s + found);
                return frame;
            }
            return null;
        }

        /// <summary>Frame lengths allowed by the header at start s, expected length first; null if s cannot start a frame.</summary>
        private static List<int> Candidates(byte[] b, int s)
        {
            int n = b.Length - s;
            byte svc = b[s + 4];
            List<int> c = new List<int>();
            if (svc == ServiceSave || svc == ServiceErase) { c.Add(13); return c; }
            if ((svc & 0xC0) == ServiceReply)
            {
                // a reply frame from the tool (its answer to the identification request)
                if (n < 9) return null;
                c.Add(11 + b[s + 8]);
                return c;
            }
            if ((svc & 0xC0) != ServiceRequest || n < 7) return null;
            byte cls = (byte)(svc & 0x3F);
            byte obj = b[s + 5];
            byte method = b[s + 6];
            if (cls == 0x31) { c.Add(8); return c; }   // optical-port wake-up frame
            if (method < MethodGet || method > MethodGetFlash) { c.Add(9); return c; }
            if (cls == ClassFiles)
            {
                if (n < 9) { c.Add(11); c.Add(9); return c; }
                c.Add(11 + BitConverter.ToUInt16(b, s + 7));   // two-byte length
                c.Add(10 + b[s + 7]);                          // one-byte length (firmware prepare)
                c.Add(9);
                return c;
            }
            int len = ObjectLength(cls, obj);
            if (cls == ClassATBL) len = 5;
            if (len < 0) len = 16;                      // unknown object: it is answered with an error anyway
            if (method == MethodSet) c.Add(9 + len);
            else c.Add(cls == ClassATBL && method != MethodClear ? 10 : 9);
            for (int l = 9; l <= 9 + len; l++) if (!c.Contains(l)) c.Add(l);
            return c;
        }

        private static bool CrcAt(byte[] b, int s, int len)
        {
            if (len < 7) return false;
            byte[] f = new byte[len];
            Array.Copy(b, s, f, 0, len);
            return Hasher.Crc16(f, len - 2) == BitConverter.ToUInt16(f, len - 2);
        }
    }
}
