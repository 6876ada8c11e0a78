/*
 * Stores named recipient groups, keyed by Guid, in SQL Server and links recipients to them. Every
 * data method opens its own connection from the "Connection" connection string, runs one stored
 * procedure, and closes the connection in a finally block. The two Load overloads look a group up
 * by name or by Guid and pass each row to Fill. Save and Delete act on this instance's Guid, and
 * SaveLinks writes one recipient-to-group link. Recipients.Delete uses Load by name to reload
 * groups before removing memberships.
 */
using System;

using System.Data.SqlClient;
using System.Configuration;

namespace MassMail.Core
{
    public class Group
    {
        public Group() 
        {
            // A fresh Guid means a group built in memory already has the key used by Save, Delete
            // and SaveLinks.
            this.Guid = System.Guid.NewGuid();
            this.Name = string.Empty;
        }

        /// <summary>
        /// Gets or sets the GUID of the Group.
        /// </summary>
        /// <value>The GUID of the Group.</value>
        public Guid Guid { get; set; }
        
        /// <summary>
        /// Gets or sets the name of the group.
        /// </summary>
        /// <value>The name of the group.</value>
        public string Name { get; set; }

        /// <summary>
        /// Loads the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public static Group Load(string name)
        {
            Group group = null;

            SqlCommand command = new SqlCommand("LoadGroupByName",
                new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));

            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("GroupName", name));
            command.Connection.Open();
            try
            {
                SqlDataReader reader = command.ExecuteReader();

                // Each row replaces the previous result, so if several groups share a name the
                // last row returned wins; no rows gives null.
                while (reader.Read())
                {
                    group = Group.Fill(reader);
                }

                reader.Close();
            }
            finally
            {
                command.Connection.Close();
                command.Dispose();
            }

            return group;
        }

        /// <summary>
        /// Loads the specified group GUID.
        /// </summary>
        /// <param name="guid">The group GUID.</param>
        /// <returns></returns>
        public static Group Load(Guid guid)
        {
            Group group = null;

            SqlCommand command = new SqlCommand("LoadGroupByGuid",
                new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));

            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("GroupGuid", guid));
            command.Connection.Open();
            try
            {
                SqlDataReader reader = command.ExecuteReader();

                // Same pattern as the name lookup: the last row read is returned, or null when the
                // Guid matches nothing.
                while (reader.Read())
                {
                    group = Group.Fill(reader);
                }

                reader.Close();
            }
            finally
            {
                command.Connection.Close();
                command.Dispose();
            }

            return group;
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        public void Save()
        {
            SqlCommand command = new SqlCommand("SaveGroup",
                            new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));
            command.CommandType = System.Data.CommandType.StoredProcedure;
            // Only Guid and Name are sent, and the same Guid goes out on every save of this
            // instance.
            command.Parameters.Add(new SqlParameter("GroupGuid", this.Guid));
            command.Parameters.Add(new SqlParameter("GroupName", this.Name));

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
            SqlCommand command = new SqlCommand("DeleteGroup",
                            new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));
            command.CommandType = System.Data.CommandType.StoredProcedure;
            // The group is identified by Guid alone, so Name plays no part in the delete.
            command.Parameters.Add(new SqlParameter("GroupGuid", this.Guid));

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
        /// Fills the Group from SQL
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        internal static Group Fill(SqlDataReader reader)
        {
            // Recipient.Load also calls this on rows from its recipient query, so those rows must
            // carry GroupGuid and GroupName columns too.
            Group group = new Group();
            // The Guid is parsed from the column's text and the name is a direct cast, which
            // throws on DBNull.
            group.Guid = new Guid(reader["GroupGuid"].ToString());
            group.Name = (string)reader["GroupName"];

            return group;
        }

        /// <summary>
        /// Links one recipient to this group.
        /// </summary>
        internal void SaveLinks(Recipient recipient)
        {
            // Each call writes a single link for one recipient, sending the two Guids and nothing
            // else.
            SqlCommand command = new SqlCommand("SaveRecipientGroupLink",
                            new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));
            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("RecipientGuid", recipient.Guid));
            command.Parameters.Add(new SqlParameter("GroupGuid", this.Guid));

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

    }
}
