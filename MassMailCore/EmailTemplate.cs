/*
 * Keeps mail templates (subject, body and type, keyed by a Guid) in SQL Server through stored
 * procedures. Each data method builds its own connection from the "Connection" connection string
 * and runs one procedure. It then closes the connection and disposes the command in a finally
 * block, so nothing stays open between calls. Load finds a template by type and hands each row to
 * Fill, which turns one reader row into a new instance. SendMail.SendTemplate relies on Load
 * returning null when no template of that type exists.
 */
using System;

using System.Data.SqlClient;
using System.Configuration;


namespace MassMail.Core
{
    public class EmailTemplate
    {

        public EmailTemplate()
        {
            // A new Guid is assigned up front so an unsaved template already carries the key that
            // Save and Delete send to the database.
            Guid = System.Guid.NewGuid();
            Body = string.Empty;
            Subject = string.Empty;
            Type = EmailTemplateType.Subscribe;
        }

        public Guid Guid { get; set; }
        public string Subject { get; set; }
        public EmailTemplateType Type { get; set; }
        public string Body { get; set; }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        public void Save()
        {
            SqlCommand command = new SqlCommand("SaveEmailTemplate",
                new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));

            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("EmailTemplateGuid", Guid));
            command.Parameters.Add(new SqlParameter("EmailTemplateSubject", Subject));
            command.Parameters.Add(new SqlParameter("EmailTemplateBody", Body));
            command.Parameters.Add(new SqlParameter("EmailTemplateType", Type));

            // The connection is opened just before the try, so the finally block closes it whether
            // or not the procedure throws.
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

        /// <summary>
        /// Deletes this instance.
        /// </summary>
        public void Delete()
        {
            SqlCommand command = new SqlCommand("DeleteEmailTemplate",
                new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));
            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("EmailTemplateGuid", Guid));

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



        #region Data Access Code

        /// <summary>
        /// Loads a template by the type specified.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static EmailTemplate Load(EmailTemplateType type)
        {
            EmailTemplate template = null;

            SqlCommand command = new SqlCommand("LoadEmailTemplateByType",
                new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));

            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("EmailTemplateType", type));
            command.Connection.Open();
            try
            {
                SqlDataReader reader = command.ExecuteReader();

                // If the procedure returns several rows, each overwrites the last and the final
                // row wins; with no rows the method returns null.
                while (reader.Read())
                {
                    template = EmailTemplate.Fill(reader);
                }

                reader.Close();
            }
            finally
            {
                command.Connection.Close();
                command.Dispose();
            }

            return template;
        }

        /// <summary>
        /// Fills the EmailTemplate from SQL
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        internal static EmailTemplate Fill(SqlDataReader reader)
        {
            EmailTemplate template = new EmailTemplate();
            // The Guid is rebuilt from the column's text, so the stored value must be in a form
            // the Guid string constructor accepts.
            template.Guid = new Guid(reader["EmailTemplateGuid"].ToString());
            // Direct casts throw InvalidCastException if the column holds DBNull.
            template.Body = (string)reader["EmailTemplateBody"];
            template.Subject = (string)reader["EmailTemplateSubject"];
            // Enum.Parse accepts either a member name such as "Subscribe" or the member's numeric
            // value written as text.
            template.Type = (EmailTemplateType)Enum.Parse(typeof(EmailTemplateType), reader["EmailTemplateType"].ToString());

            return template;
        }

        #endregion
    }
}
