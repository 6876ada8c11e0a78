/*
 * Loads every row that the LoadEmailTemplates stored procedure returns into a list of email
 * templates. EmailTemplate.Fill turns each reader row into an EmailTemplate. If the procedure
 * returns no rows, the list is empty.
 */
#region Using Directives

using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections.Generic;

#endregion

namespace MassMail.Core
{
    public class EmailTemplates : List<EmailTemplate>
    {
        #region Instance Methods

        public EmailTemplates()
        {
        }

        public static EmailTemplates Load()
        {
            EmailTemplates result = new EmailTemplates();
            SqlCommand cmd = new SqlCommand("LoadEmailTemplates", new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection.Open();
            try
            {
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    result.Add(EmailTemplate.Fill(reader));
                }
                reader.Close();
            }
            finally
            {
                // This runs even when ExecuteReader or Fill throws, and in that case reader.Close
                // above is never reached. Closing the connection here then also releases the open
                // reader.
                cmd.Connection.Close();
                cmd.Dispose();
            }

            return result;
        }

        #endregion
    }
}
