using System;
using System.Collections.Generic;
using System.Text;

using System.Data.SqlClient;
using System.Configuration;

namespace MassMail.Core
{
    /// <summary>
    /// A batch of recipients that also carries the counters from the last Save or Delete call.
    /// </summary>
    public class Recipients : List<Recipient>
    {
        public Recipients()
        {
            Duplicates = 0;
            SendEmail = true;
            DeletedRecipients = 0;
            RecipientNotFound = 0;
        }

        /// <summary>
        /// Gets or sets the send email bool
        /// </summary>
        /// <value>The send email var</value>
        public bool SendEmail { get; set; }

        /// <summary>
        /// Gets the count of invalid recipients
        /// </summary>
        /// <value>The invalid recipients count.</value>
        public int InvalidRecipients
        {
            get
            {
                int invalid = 0;

                foreach (Recipient recipient in this)
                {
                    if (!recipient.IsValid)
                    {
                        invalid++;
                    }
                }

                return invalid;
            }
        }

        /// <summary>
        /// Gets the count of valid recipients
        /// </summary>
        /// <value>The valid recipients count.</value>
        public int ValidRecipients
        {
            get
            {
                int valid = 0;

                foreach (Recipient recipient in this)
                {
                    if (recipient.IsValid)
                    {
                        valid++;
                    }
                }

                return valid;
            }
        }

        /// <summary>
        /// Gets or sets the duplicates.
        /// </summary>
        /// <value>The duplicates.</value>
        public int Duplicates { get; set; }

        /// <summary>
        /// Gets or sets the deleted recipients.
        /// </summary>
        /// <value>The deleted recipients.</value>
        public int DeletedRecipients { get; set; }

        /// <summary>
        /// Gets or sets the recipient not found.
        /// </summary>
        /// <value>The recipient not found.</value>
        public int RecipientNotFound { get; set; }

        /// <summary>
        /// Gets the <see cref="MassMail.Core.Recipient"/> with the specified recipient.
        /// </summary>
        public Recipient this[Recipient recipient]
        {
            get
            {
                foreach (Recipient R in this)
                {
                    if (R.Email == recipient.Email)
                    {
                        return R;
                    }
                }

                return null;
            }  
        }

        /// <summary>
        /// Loads this instance.
        /// </summary>
        /// <returns></returns>
        public static Recipients Load()
        {
            Recipients recipients = new Recipients();

            SqlCommand command = new SqlCommand("SELECT * FROM RECIPIENTS",
                            new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));

            command.CommandType = System.Data.CommandType.Text;
            command.Connection.Open();
            try
            {
                SqlDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    Recipient recipient = Recipient.Fill(reader);
                    recipient.Groups = Groups.Load(recipient);
                    recipients.Add(recipient);
                }

                reader.Close();
            }
            finally
            {
                command.Connection.Close();
                command.Dispose();
            }

            return recipients;


        }

        /// <summary>
        /// Loads the specified group GUID.
        /// </summary>
        /// <param name="groupGuid">The group GUID.</param>
        /// <returns></returns>
        public static Recipients Load(Guid groupGuid)
        {
            Recipients recipients = new Recipients();

            SqlCommand command = new SqlCommand("LoadRecipientsByGroup",
                            new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));

            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("GroupGuid", groupGuid));

            command.Connection.Open();
            try
            {
                SqlDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    Recipient recipient = Recipient.Fill(reader);
                    recipient.Groups = Groups.Load(recipient);
                    recipients.Add(recipient);
                }

                reader.Close();
            }
            finally
            {
                command.Connection.Close();
                command.Dispose();
            }

            return recipients;


        }

        /// <summary>
        /// Gets the invalid recipients.
        /// </summary>
        /// <returns></returns>
        public string GetInvalidRecipients()
        {
            StringBuilder builder = new StringBuilder();

            foreach (Recipient rec in this)
            {
                if (!rec.IsValid)
                {
                    builder.AppendLine(rec.Details);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        public void Save(bool checkForDuplicates, Groups groups)
        {
            //Count Duplicates.
            Duplicates = 0;

            foreach (Recipient recipient in this)
            {
                if (checkForDuplicates)
                {
                    // This lookup runs even for invalid recipients; the IsValid check applies only
                    // to addresses not already stored.
                    Recipient check = Recipient.Load(recipient.Email);

                    if (check != null)
                    {
                        if (groups != null)
                        {
                            foreach (Group group in groups)
                            {
                                if (!check.Groups.IsMember(group))
                                {
                                    check.Groups.Add(group);
                                    if (this.SendEmail)
                                    {
                                        // The template goes to the imported recipient object
                                        // rather than the stored one, so the name used is the
                                        // imported name.
                                        SendMail.SendTemplate(EmailTemplateType.Subscribe, recipient);
                                    }
                                }
                                else
                                {
                                    Duplicates++;
                                }
                            }

                            // Saving the stored recipient rewrites its row and its group links
                            // with the merged group list.
                            check.Save();
                        }
                        else
                        {
                            Duplicates++;
                        }
                    }
                    else
                    {
                        if (recipient.IsValid)
                        {
                            recipient.Save();
                            if (this.SendEmail)
                            {
                                SendMail.SendTemplate(EmailTemplateType.Subscribe, recipient);
                            }
                        }
                    }
                }
                else
                {
                    if (recipient.IsValid)
                    {
                        recipient.Save();

                        if (this.SendEmail)
                        {
                            SendMail.SendTemplate(EmailTemplateType.Subscribe, recipient);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes collection
        /// </summary>
        public void Delete()
        {
            if (this.Count > 0)
            {
                DeletedRecipients = 0;
                RecipientNotFound = 0;

                // Load all matching group data from db to get all gounps we need to remove.
                Groups groups = new Groups();
                foreach (Group grp in this[0].Groups)
                {
                    // Groups are reloaded by name to get their stored Guids; Group.Load returns
                    // null for an unknown name, and temp.Delete would then fail on that null.
                    groups.Add(Group.Load(grp.Name));
                }

                foreach (Recipient recipient in this)
                {
                    Recipient temp = Recipient.Load(recipient.Email); // Load recipient from database.

                    if (temp != null)
                    {
                        // Send unsubscribe email.
                        if (this.SendEmail)
                        {
                            SendMail.SendTemplate(EmailTemplateType.Unsubscribe, temp);
                        }

                        // Delete Recipient from all necessary groups.
                        foreach (Group group in groups)
                        {
                            temp.Delete(group);
                            // Groups.Remove matches by Guid, so the reloaded group leaves
                            // temp's list too.
                            temp.Groups.Remove(group);
                        }

                        // If the recipient has no more groups (as in they have unsubscribed from all) then delete recipient itself.
                        if (temp.Groups.Count == 0)
                        {
                            temp.Delete();
                        }

                        // Counts recipients that were processed, not recipients whose rows were
                        // actually deleted.
                        DeletedRecipients += 1;
                    }
                    else
                    {
                        // Recipient not found in database, so cannot delete.
                        RecipientNotFound += 1;
                    }
                }

            }
        }

    }
}
