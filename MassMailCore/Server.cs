/*
 * Holds one SMTP server's settings (host, port, credentials and From address, keyed by Guid) and
 * persists them to SQL Server. The password is encrypted with Utilities.Encryption on Save and
 * decrypted in Fill, so the Password property holds the usable form in memory. GetDefault and
 * Servers.Load both build instances through Fill. ToSmtpClient and GetFromAddress turn a loaded
 * server into the SmtpClient and From address that SendMail uses.
 */
using System;

using System.Data.SqlClient;
using System.Configuration;
using System.Net;
using System.Net.Mail;

namespace MassMail.Core
{
    public class Server
    {

        public Server(string host, int port, bool auth, string username, string password, string from)
        {
            //Create server from supplied information.
            Authentication = auth;
            Host = host;
            Password = password;
            Port = port;
            Username = username;
            From = from;
            // Both constructors assign a fresh Guid, so a new server already has the key Save and
            // Delete use.
            Guid = System.Guid.NewGuid();
        }

        public Server()
        {
            // Create empty server.
            Authentication = false;
            Host = string.Empty;
            Password = string.Empty;
            // Port 25 is the standard SMTP port.
            Port = 25;
            Username = string.Empty;
            From = string.Empty;
            Guid = System.Guid.NewGuid();
        }

        public Guid Guid { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
        public bool Authentication { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string From { get; set; }

        public static Server GetDefault()
        {
            Server server = null;

            // Inline query for rows flagged as default; if several are flagged the last row read
            // wins, and with none the result is null.
            SqlCommand command = new SqlCommand("SELECT * FROM Servers WHERE [Default]=1",
                new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));
            command.CommandType = System.Data.CommandType.Text;
            command.Connection.Open();
            try
            {
                SqlDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    server = Server.Fill(reader);
                }

                reader.Close();
                reader.Dispose();
            }
            finally
            {
                command.Connection.Close();
                command.Dispose();
            }

            return server;
        }

        public void Save()
        {
            SqlCommand command = new SqlCommand("SaveServer",
                            new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));
            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("ServerGuid", Guid));
            command.Parameters.Add(new SqlParameter("ServerHost", Host));
            command.Parameters.Add(new SqlParameter("ServerPort", Port));
            command.Parameters.Add(new SqlParameter("ServerAuthentication", Authentication));
            command.Parameters.Add(new SqlParameter("ServerUsername", Username));
            // Encrypted here and decrypted with the matching call in Fill; changing one without
            // the other leaves stored passwords unreadable.
            command.Parameters.Add(new SqlParameter("ServerPassword", Utilities.Encryption.Encrypt(Password, true)));
            command.Parameters.Add(new SqlParameter("ServerFrom", From));

            command.Connection.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                command.Connection.Close();
                command.Dispose();
            }
        }

        public void Delete()
        {
            SqlCommand command = new SqlCommand("DeleteServer",
                            new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));
            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("ServerGuid", Guid));
            command.Connection.Open();
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                command.Connection.Close();
                command.Dispose();
            }
        }

        internal static Server Fill(SqlDataReader reader)
        {
            Server server = new Server();

            // Authentication becomes true only when the column's text is exactly "1"; any other
            // value keeps the constructor's false.
            if (reader["ServerAuthentication"].ToString() == "1")
            {
                server.Authentication = true;
            }
            server.From = (string)reader["ServerFrom"];
            server.Guid = new Guid(reader["ServerGuid"].ToString());
            server.Host = (string)reader["ServerHost"];
            server.Password = Utilities.Encryption.Decrypt((string)reader["ServerPassword"], true);
            // Port goes through its text form and int.Parse, which throws FormatException on
            // non-numeric text.
            server.Port = int.Parse(reader["ServerPort"].ToString());
            server.Username = (string)reader["ServerUsername"];

            return server;
        }

        public SmtpClient ToSmtpClient()
        {
            SmtpClient client = new SmtpClient();
            client.DeliveryMethod = SmtpDeliveryMethod.Network;
            client.UseDefaultCredentials = false;
            // Credentials are set from Username and Password in every case; this method does not
            // read Authentication.
            client.Credentials = new NetworkCredential(this.Username, this.Password);
            client.Host = this.Host;
            client.Port = this.Port;

            return client;
        }

        internal MailAddress GetFromAddress()
        {
            // MailAddress throws FormatException when From is empty or not a valid address, and
            // neither SendTemplate nor Send catches it at its call.
            return new MailAddress(this.From);
        }

    }
}
