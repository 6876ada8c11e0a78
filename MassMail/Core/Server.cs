/*
 * Holds mail server settings (host, port, authentication flag, credentials, sender address and
 * display name) and rebuilds them from Settings.xml in the application's startup folder.
 * LoadFromXML starts from the parameterless defaults and streams the file, remembering the last
 * element name it saw. Each text node that follows is assigned to the matching property, and the
 * string settings go through Encryption.Decrypt first. If the file or an element is missing, the
 * default value stays in place.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml;
using MassMail.Core.Utilities;

namespace MassMail.Core
{
    public class Server
    {
        public Server(string host, int port, bool auth, string username,
                      string password, string from, string fromName)
        {
            Authentication = auth;
            Host = host;
            Password = password;
            Port = port;
            Username = username;
            From = from;
            FromName = fromName;
        }

        /// <summary>
        /// Strings default to empty rather than null and the port to 25, so any setting the file
        /// leaves out still has a usable value.
        /// </summary>
        public Server()
        {
            Authentication = false;
            Host = string.Empty;
            Password = string.Empty;
            Port = 25;
            Username = string.Empty;
            From = string.Empty;
            FromName = string.Empty;
        }

        public string Host { get; set; }
        public int Port { get; set; }
        public bool Authentication { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string From { get; set; }
        public string FromName { get; set; }

        public static Server LoadFromXML()
        {
            Server server = new Server();


            if (File.Exists(Application.StartupPath + "\\Settings.xml"))
            {
                XmlTextReader r;
                r = new XmlTextReader(Application.StartupPath + "\\Settings.xml");

                try
                {
                    // Text is matched to the most recent start tag. For example, in
                    // <Port>587</Port> the text "587" reaches case "Port". Element names the
                    // switch does not list are ignored.
                    string node = string.Empty;
                    while (r.Read())
                    {
                        if (r.NodeType == XmlNodeType.Element)
                        {
                            node = r.Name;
                        }
                        else if (r.NodeType == XmlNodeType.Text)
                        {
                            switch (node)
                            {
                                case "Server":
                                    server.Host = Encryption.Decrypt(r.Value, true);
                                    break;

                                case "Port":
                                    // int.Parse and bool.Parse throw FormatException on bad text,
                                    // and the XmlException handler below does not catch it, so
                                    // that exception leaves this method.
                                    server.Port = int.Parse(r.Value);
                                    break;

                                case "Authentication":
                                    server.Authentication = bool.Parse(r.Value);
                                    break;

                                case "Username":
                                    server.Username = Encryption.Decrypt(r.Value, true);
                                    break;

                                case "Password":
                                    server.Password = Encryption.Decrypt(r.Value, true);
                                    break;

                                case "From":
                                    server.From = Encryption.Decrypt(r.Value, true);
                                    break;

                                case "FromName":
                                    server.FromName = Encryption.Decrypt(r.Value, true);
                                    break;
                            }
                        }
                    }
                }
                catch (XmlException e)
                {
                    // Malformed XML shows an error message, and the method returns the fields read
                    // before the failure, with defaults for the rest.
                    Utilities.MessageBox.ShowError(e.Message);
                }
                finally
                {
                    // The finally block closes the reader on every path, including exceptions this
                    // method does not catch.
                    r.Close();
                }
            }

            return server;
        }
    }

    public enum EmailType
    {
        HTML,
        Plain
    };
}
