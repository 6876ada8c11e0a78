/*
 * Represents one mailing-list recipient with a name, an email address, a Guid key and the groups
 * they belong to, and persists it to SQL Server through stored procedures. Load by email reads one
 * row per group membership, filling the recipient from the first row and a Group from every row.
 * Fill alone leaves Groups empty for callers such as Recipients.Load to fill. Save writes the
 * recipient row and then hands its groups to Groups.Save. IsValid and Details feed the counts and
 * reports in Recipients, and ToMailAddress turns the recipient into a send target for SendMail.
 */
using System;
using System.Text.RegularExpressions;

using System.Data.SqlClient;
using System.Configuration;
using System.Net.Mail;

namespace MassMail.Core
{
    public class Recipient
    {
        public Recipient()
        {
            this.Email = string.Empty;
            // Every constructor sets a new Guid and an empty Groups list, so Groups is never null
            // on a freshly built recipient.
            this.Guid = System.Guid.NewGuid();
            this.Name = string.Empty;

            this.Groups = new Groups();
        }

        public Recipient(string email)
        {
            this.Email = email;
            this.Guid = System.Guid.NewGuid();
            this.Name = string.Empty;
            this.Groups = new Groups();
        }

        public Recipient(string name, string email)
        {
            this.Email = email;
            this.Guid = System.Guid.NewGuid();
            this.Name = name;
            this.Groups = new Groups();
        }

        public Guid Guid { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public Groups Groups { get; set; }

        /// <summary>
        /// Gets the name of the group.
        /// </summary>
        /// <value>The name of the group.</value>
        public string GroupName
        {
            get 
            {
                // Name of group should be the group name, if more than one, then name should say amount of groups ie "4 Groups"
                if (this.Groups.Count == 1)
                {
                    // Exactly one group returns its name; any other count, including zero, returns
                    // the count as text, e.g. 0 gives "0 Groups" and 3 gives "3 Groups".
                    return this.Groups[0].Name;
                }

                return this.Groups.Count.ToString() + " Groups";
            }
        }

        public bool IsValid
        {
            get
            {
                if (this.Email == string.Empty)
                {
                    return false; // Email Address empty.
                }

                Regex pattern = new Regex(@"^[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?$");
                return pattern.IsMatch(this.Email);
            }
        }

        /// <summary>
        /// Gets the details of the recipient in the format
        /// "Name <email@address.tld>"
        /// </summary>
        /// <value>The details of the recipient.</value>
        public string Details
        {
            get 
            {
                string details = string.Empty;

                if (this.Name.Length > 0)
                {
                    details = this.Name + " ";
                }

                details = details + "<" + this.Email + ">";

                return details;
            }
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        public void Save()
        {
            SqlCommand command = new SqlCommand("SaveRecipient",
                new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));

            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("RecipientGuid", this.Guid));
            command.Parameters.Add(new SqlParameter("RecipientName", this.Name));
            command.Parameters.Add(new SqlParameter("RecipientEmail", this.Email));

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

            // Group links are handed on only after the recipient's own procedure has completed; if
            // that throws, no group links are written.
            Groups.Save(this);
        }

        /// <summary>
        /// Loads the specified email.
        /// </summary>
        /// <param name="email">The email.</param>
        /// <returns></returns>
        public static Recipient Load(string email)
        {
            Recipient recipient = null;

            SqlCommand command = new SqlCommand("LoadRecipientByEmail",
                new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));

            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("RecipientEmail", email));
            command.Connection.Open();
            try
            {
                SqlDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    // Rows are read as one per group membership. Only the first row builds the
                    // recipient, and every row, the first included, is also read as a Group, so
                    // each must carry GroupGuid and GroupName. No rows leaves the result null.
                    if (recipient == null)
                    {
                        recipient = Recipient.Fill(reader);
                    }
                    recipient.Groups.Add(Group.Fill(reader));
                }

                reader.Close();
            }
            finally
            {
                command.Connection.Close();
                command.Dispose();
            }

            return recipient;
        }

        /// <summary>
        /// Deletes the specified group from Recipient
        /// </summary>
        /// <param name="group">The group.</param>
        public void Delete(Group group)
        {
            // Sends both Guids so only the pairing is targeted; the in-memory Groups list is not
            // changed, which is why Recipients.Delete also removes the group from the list itself.
            SqlCommand command = new SqlCommand("DeleteRecipientFromGroup",
                new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));
            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("RecipientGuid", this.Guid));
            command.Parameters.Add(new SqlParameter("GroupGuid", group.Guid));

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
        /// Deletes this instance completely.
        /// </summary>
        public void Delete()
        {
            // Targets the recipient by Guid alone; Recipients.Delete calls this only once the
            // recipient's Groups list has become empty.
            SqlCommand command = new SqlCommand("DeleteRecipient",
                new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));
            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("RecipientGuid", this.Guid));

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
        /// Fills the Recipient from SQL
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        internal static Recipient Fill(SqlDataReader reader)
        {
            // Groups stays as the empty list from the constructor; Load adds groups from the same
            // rows, while Recipients.Load replaces it with Groups.Load.
            Recipient recipient = new Recipient();
            recipient.Email = (string)reader["RecipientEmail"];
            recipient.Guid = new Guid(reader["RecipientGuid"].ToString());
            recipient.Name = (string)reader["RecipientName"];

            return recipient;
        }

        public MailAddress ToMailAddress()
        {
            // Throws FormatException for an address MailAddress rejects; the send loop logs that
            // recipient as failed and goes on.
            return new MailAddress(this.Email, this.Name);
        }
    }
}
