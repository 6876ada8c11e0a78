/*
 * Accepts one SMTP client at a time on a free loopback port, answers every command with a success
 * reply, and keeps the text between DATA and the closing dot as one entry in Messages. A
 * background thread started by the constructor runs the accept loop until Dispose stops the
 * listener, which makes the blocked accept throw and ends the thread. Messages is shared with the
 * test thread, so readers take its lock, as Received does.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MassMail.Tests
{
    /// <summary>
    /// A loopback SMTP server that keeps the DATA of each message it is sent.
    /// </summary>
    public sealed class SmtpSink : System.IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port, read back through Port after Start.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly List<string> Messages = new List<string>();

        public SmtpSink()
        {
            _listener.Start();
            // A background thread does not keep the process alive if Dispose is never called.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        /// <summary>
        /// Stores a server that sends to this sink.
        /// </summary>
        public MassMail.Core.Server SaveServer()
        {
            // No authentication and empty credentials, since the sink accepts every command.
            MassMail.Core.Server server = new MassMail.Core.Server("127.0.0.1", Port, false, "", "", "news@example.org");
            server.Save();
            return server;
        }

        /// <summary>
        /// Waits up to ten seconds for count messages.
        /// </summary>
        public bool WaitFor(int count)
        {
            // 100 waits of 100 ms give the ten seconds; it returns as soon as count messages are
            // in.
            for (int i = 0; i < 100 && Received < count; i++) Thread.Sleep(100);
            return Received >= count;
        }

        public int Received
        {
            get { lock (Messages) return Messages.Count; }
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = _listener.AcceptTcpClient())
                    using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                    using (StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
                    {
                        writer.WriteLine("220 sink");
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // Matching ignores case; any command other than DATA or QUIT, such as
                            // EHLO, MAIL or RCPT, just gets 250.
                            string command = line.ToUpperInvariant();
                            if (command.StartsWith("DATA"))
                            {
                                writer.WriteLine("354 go on");
                                // Lines are kept as sent, so a dot-stuffed line keeps its extra
                                // dot, and a connection closed mid-message still stores what
                                // arrived.
                                StringBuilder data = new StringBuilder();
                                while ((line = reader.ReadLine()) != null && line != ".") data.AppendLine(line);
                                lock (Messages) Messages.Add(data.ToString());
                                writer.WriteLine("250 kept");
                            }
                            else if (command.StartsWith("QUIT"))
                            {
                                writer.WriteLine("221 bye");
                                // After QUIT the connection is closed and the loop goes back to
                                // accepting the next client.
                                break;
                            }
                            else writer.WriteLine("250 ok");
                        }
                    }
                }
            }
            catch (SocketException) { }
            catch (System.ObjectDisposedException) { }
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
