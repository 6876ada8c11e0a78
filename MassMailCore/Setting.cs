/*
 * Stores name/value string pairs in SQL Server through stored procedures. Load finds a setting by
 * name, Save writes Name and Value, and Fill maps one reader row to a new instance. Each call
 * opens its own connection from the "Connection" connection string and closes it in a finally
 * block.
 */
using System.Data.SqlClient;
using System.Configuration;

namespace MassMail.Core
{
    public class Setting
    {
        public Setting()
        {
            // Both properties start empty rather than null, so Save sends empty strings for an
            // unset setting.
            Name = string.Empty;
            Value = string.Empty;
        }

        public string Name { get; set; }
        public string Value { get; set; }

        public static Setting Load(string name)
        {
            Setting setting = null;

            SqlCommand command = new SqlCommand("LoadSettingByName",
                new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));
            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("SettingName", name));
            command.Connection.Open();
            try
            {
                SqlDataReader reader = command.ExecuteReader();

                // The last row read wins; a name with no row returns null rather than an empty
                // setting.
                while (reader.Read())
                {
                    setting = Setting.Fill(reader);
                }

                reader.Close();
            }
            finally
            {
                command.Connection.Close();
                command.Dispose();
            }

            return setting;

        }

        public void Save()
        {
            SqlCommand command = new SqlCommand("SaveSetting",
                            new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));
            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("SettingName", Name));
            // Name is the only key sent with the value; settings carry no Guid.
            command.Parameters.Add(new SqlParameter("SettingValue", Value));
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

        internal static Setting Fill(SqlDataReader reader)
        {
            Setting setting = new Setting();
            setting.Name = (string)reader["SettingName"];
            setting.Value = (string)reader["SettingValue"];

            return setting;
        }
    }
}
