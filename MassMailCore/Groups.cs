/*
 * Holds a list of Group objects read through stored procedures: either every group, or only the
 * groups linked to one recipient. Group.Fill builds each group from a reader row. Save replaces a
 * recipient's group links: it first runs DeleteRecipientGroups, then asks each group in the list
 * to write its own link. Removal and membership checks match groups by Guid rather than by object
 * reference.
 */
#region Using Directives

using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections.Generic;

#endregion

namespace MassMail.Core
{
    public class Groups : List<Group>
    {
        #region Instance Methods

        public Groups()
        {
        }

        public static Groups Load()
        {
            Groups result = new Groups();
            SqlCommand cmd = new SqlCommand("LoadGroups", new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection.Open();
            try
            {
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    result.Add(Group.Fill(reader));
                }
                reader.Close();
            }
            finally
            {
                cmd.Connection.Close();
                cmd.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Passes the recipient's Guid as RecipientGuid so that only groups linked to that
        /// recipient come back. A recipient with no groups gives an empty list.
        /// </summary>
        public static Groups Load(Recipient recipient)
        {
            Groups result = new Groups();
            SqlCommand cmd = new SqlCommand("LoadGroupsByRecipient", new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("RecipientGuid", recipient.Guid));
            cmd.Connection.Open();
            try
            {
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    result.Add(Group.Fill(reader));
                }
                reader.Close();
            }
            finally
            {
                cmd.Connection.Close();
                cmd.Dispose();
            }

            return result;
        }

        internal void Save(Recipient recipient)
        {
            // All existing links are deleted before any are written, so afterwards the list is the
            // recipient's whole set of groups. An empty list leaves the recipient in no group.
            SqlCommand cmd = new SqlCommand("DeleteRecipientGroups", new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString));
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("RecipientGuid", recipient.Guid));
            cmd.Connection.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                cmd.Connection.Close();
                cmd.Dispose();
            }

            foreach (Group item in this)
            {
                item.SaveLinks(recipient);
            }
        }

        public void Remove(Group group)
        {
            // Compares by Guid, so a different Group instance with the same Guid is removed. Only
            // the first match is removed, and nothing changes when there is no match. This hides
            // List<Group>.Remove, so calls made through a List<Group> reference still compare by
            // reference.
            for (int x = 0; x <= this.Count - 1; x++)
            {
                if (this[x].Guid == group.Guid)
                {
                    RemoveAt(x);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any item shares the given group's Guid, and false for an empty
        /// list.
        /// </summary>
        public bool IsMember(Group group)
        {
            foreach (Group item in this)
            {
                if (item.Guid == group.Guid) return true;
            }
            return false;
        }

        #endregion
    }
}
