/*
 * A list of Server objects read in one pass through the LoadServers procedure and saved one by
 * one; SendMail.SendTemplate uses whichever server comes first.
 */
using System.Collections.Generic;

using System.Data.SqlClient;
using System.Configuration;

namespace MassMail.Core
{
    public class Servers: List<Server>
    {
        public static Servers Load()
        {
            Servers servers = new Servers();

            SqlCommand command = new SqlCommand("LoadServers",
                            new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));

            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.Connection.Open();
            try
            {
                SqlDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    // Servers keep the order the procedure returns them in, which decides which
                    // one SendTemplate uses.
                    servers.Add(Server.Fill(reader));
                }

                reader.Close();
            }
            finally
            {
                command.Connection.Close();
                command.Dispose();
            }

            return servers;

        }

        public void Save()
        {
            foreach (Server server in this)
            {
                // Each server opens and closes its own connection, so a failure part-way leaves
                // earlier servers saved.
                server.Save();
            }
        }

    }
}
