/*
 * Creates the SQL Server schema that the core's data classes use: tables for groups, recipients,
 * their links, email templates, servers and settings, and a stored procedure for each load, save
 * and delete. The statements run in array order over one connection, one command each. Most save
 * procedures are upserts keyed by Guid or name: an UPDATE followed by an INSERT guarded by NOT
 * EXISTS, so one call both adds and changes rows. The group and recipient delete procedures first
 * remove their RecipientGroups links, so no link is left pointing at a missing row. Default is
 * bracketed because it is a reserved word, and SaveServer leaves it at its column default of 0.
 */
using System.Configuration;
using System.Data.SqlClient;

namespace MassMail.Core.Sql
{
    /// <summary>
    /// Builds the tables and stored procedures that the core calls, in the database that the
    /// "Connection" connection string names, and records the schema version as the DBVersion setting.
    /// </summary>
    public static class Builder
    {
        /// <summary>
        /// The schema version that Version1 builds.
        /// </summary>
        public const int CurrentVersion = 1;

        /// <summary>
        /// One statement per SqlCommand; each procedure body is plain statements ending in ';'.
        /// </summary>
        private static readonly string[] Version1 = new string[]
        {
            "CREATE TABLE [Groups] (GroupGuid uniqueidentifier NOT NULL PRIMARY KEY, GroupName nvarchar(255) NOT NULL)",
            "CREATE TABLE Recipients (RecipientGuid uniqueidentifier NOT NULL PRIMARY KEY, RecipientName nvarchar(255) NOT NULL, RecipientEmail nvarchar(255) NOT NULL)",
            "CREATE TABLE RecipientGroups (RecipientGuid uniqueidentifier NOT NULL, GroupGuid uniqueidentifier NOT NULL, PRIMARY KEY (RecipientGuid, GroupGuid))",
            "CREATE TABLE EmailTemplates (EmailTemplateGuid uniqueidentifier NOT NULL PRIMARY KEY, EmailTemplateSubject nvarchar(255) NOT NULL, EmailTemplateBody ntext NOT NULL, EmailTemplateType int NOT NULL)",
            "CREATE TABLE Servers (ServerGuid uniqueidentifier NOT NULL PRIMARY KEY, ServerHost nvarchar(255) NOT NULL, ServerPort int NOT NULL, ServerAuthentication int NOT NULL, ServerUsername nvarchar(255) NOT NULL, ServerPassword nvarchar(255) NOT NULL, ServerFrom nvarchar(255) NOT NULL, [Default] bit NOT NULL DEFAULT 0)",
            "CREATE TABLE Settings (SettingName nvarchar(255) NOT NULL PRIMARY KEY, SettingValue nvarchar(255) NOT NULL)",

            "CREATE PROCEDURE LoadGroups AS SELECT GroupGuid, GroupName FROM [Groups] ORDER BY GroupName;",
            "CREATE PROCEDURE LoadGroupByName @GroupName nvarchar(255) AS SELECT GroupGuid, GroupName FROM [Groups] WHERE GroupName = @GroupName;",
            "CREATE PROCEDURE LoadGroupByGuid @GroupGuid uniqueidentifier AS SELECT GroupGuid, GroupName FROM [Groups] WHERE GroupGuid = @GroupGuid;",
            "CREATE PROCEDURE LoadGroupsByRecipient @RecipientGuid uniqueidentifier AS SELECT g.GroupGuid, g.GroupName FROM [Groups] g INNER JOIN RecipientGroups rg ON rg.GroupGuid = g.GroupGuid WHERE rg.RecipientGuid = @RecipientGuid ORDER BY g.GroupName;",
            "CREATE PROCEDURE SaveGroup @GroupGuid uniqueidentifier, @GroupName nvarchar(255) AS "
                + "UPDATE [Groups] SET GroupName = @GroupName WHERE GroupGuid = @GroupGuid; "
                + "INSERT INTO [Groups] (GroupGuid, GroupName) SELECT @GroupGuid, @GroupName WHERE NOT EXISTS (SELECT 1 FROM [Groups] WHERE GroupGuid = @GroupGuid);",
            "CREATE PROCEDURE DeleteGroup @GroupGuid uniqueidentifier AS "
                + "DELETE FROM RecipientGroups WHERE GroupGuid = @GroupGuid; "
                + "DELETE FROM [Groups] WHERE GroupGuid = @GroupGuid;",

            "CREATE PROCEDURE SaveRecipient @RecipientGuid uniqueidentifier, @RecipientName nvarchar(255), @RecipientEmail nvarchar(255) AS "
                + "UPDATE Recipients SET RecipientName = @RecipientName, RecipientEmail = @RecipientEmail WHERE RecipientGuid = @RecipientGuid; "
                + "INSERT INTO Recipients (RecipientGuid, RecipientName, RecipientEmail) SELECT @RecipientGuid, @RecipientName, @RecipientEmail WHERE NOT EXISTS (SELECT 1 FROM Recipients WHERE RecipientGuid = @RecipientGuid);",
            "CREATE PROCEDURE LoadRecipientByEmail @RecipientEmail nvarchar(255) AS SELECT r.RecipientGuid, r.RecipientName, r.RecipientEmail, g.GroupGuid, g.GroupName FROM Recipients r "
                + "INNER JOIN RecipientGroups rg ON rg.RecipientGuid = r.RecipientGuid INNER JOIN [Groups] g ON g.GroupGuid = rg.GroupGuid WHERE r.RecipientEmail = @RecipientEmail;",
            "CREATE PROCEDURE LoadRecipientsByGroup @GroupGuid uniqueidentifier AS SELECT r.RecipientGuid, r.RecipientName, r.RecipientEmail FROM Recipients r "
                + "INNER JOIN RecipientGroups rg ON rg.RecipientGuid = r.RecipientGuid WHERE rg.GroupGuid = @GroupGuid ORDER BY r.RecipientEmail;",
            "CREATE PROCEDURE DeleteRecipient @RecipientGuid uniqueidentifier AS "
                + "DELETE FROM RecipientGroups WHERE RecipientGuid = @RecipientGuid; "
                + "DELETE FROM Recipients WHERE RecipientGuid = @RecipientGuid;",
            "CREATE PROCEDURE DeleteRecipientFromGroup @RecipientGuid uniqueidentifier, @GroupGuid uniqueidentifier AS DELETE FROM RecipientGroups WHERE RecipientGuid = @RecipientGuid AND GroupGuid = @GroupGuid;",
            "CREATE PROCEDURE DeleteRecipientGroups @RecipientGuid uniqueidentifier AS DELETE FROM RecipientGroups WHERE RecipientGuid = @RecipientGuid;",
            "CREATE PROCEDURE SaveRecipientGroupLink @RecipientGuid uniqueidentifier, @GroupGuid uniqueidentifier AS "
                + "INSERT INTO RecipientGroups (RecipientGuid, GroupGuid) SELECT @RecipientGuid, @GroupGuid WHERE NOT EXISTS (SELECT 1 FROM RecipientGroups WHERE RecipientGuid = @RecipientGuid AND GroupGuid = @GroupGuid);",

            "CREATE PROCEDURE LoadEmailTemplates AS SELECT EmailTemplateGuid, EmailTemplateSubject, EmailTemplateBody, EmailTemplateType FROM EmailTemplates ORDER BY EmailTemplateType;",
            "CREATE PROCEDURE LoadEmailTemplateByType @EmailTemplateType int AS SELECT EmailTemplateGuid, EmailTemplateSubject, EmailTemplateBody, EmailTemplateType FROM EmailTemplates WHERE EmailTemplateType = @EmailTemplateType;",
            "CREATE PROCEDURE SaveEmailTemplate @EmailTemplateGuid uniqueidentifier, @EmailTemplateSubject nvarchar(255), @EmailTemplateBody ntext, @EmailTemplateType int AS "
                + "DELETE FROM EmailTemplates WHERE EmailTemplateType = @EmailTemplateType AND EmailTemplateGuid <> @EmailTemplateGuid; "
                + "UPDATE EmailTemplates SET EmailTemplateSubject = @EmailTemplateSubject, EmailTemplateBody = @EmailTemplateBody, EmailTemplateType = @EmailTemplateType WHERE EmailTemplateGuid = @EmailTemplateGuid; "
                + "INSERT INTO EmailTemplates (EmailTemplateGuid, EmailTemplateSubject, EmailTemplateBody, EmailTemplateType) SELECT @EmailTemplateGuid, @EmailTemplateSubject, @EmailTemplateBody, @EmailTemplateType "
                + "WHERE NOT EXISTS (SELECT 1 FROM EmailTemplates WHERE EmailTemplateGuid = @EmailTemplateGuid);",
            "CREATE PROCEDURE DeleteEmailTemplate @EmailTemplateGuid uniqueidentifier AS DELETE FROM EmailTemplates WHERE EmailTemplateGuid = @EmailTemplateGuid;",

            "CREATE PROCEDURE LoadServers AS SELECT ServerGuid, ServerHost, ServerPort, ServerAuthentication, ServerUsername, ServerPassword, ServerFrom FROM Servers ORDER BY ServerHost;",
            "CREATE PROCEDURE SaveServer @ServerGuid uniqueidentifier, @ServerHost nvarchar(255), @ServerPort int, @ServerAuthentication bit, @ServerUsername nvarchar(255), @ServerPassword nvarchar(255), @ServerFrom nvarchar(255) AS "
                + "UPDATE Servers SET ServerHost = @ServerHost, ServerPort = @ServerPort, ServerAuthentication = @ServerAuthentication, ServerUsername = @ServerUsername, ServerPassword = @ServerPassword, ServerFrom = @ServerFrom WHERE ServerGuid = @ServerGuid; "
                + "INSERT INTO Servers (ServerGuid, ServerHost, ServerPort, ServerAuthentication, ServerUsername, ServerPassword, ServerFrom) SELECT @ServerGuid, @ServerHost, @ServerPort, @ServerAuthentication, @ServerUsername, @ServerPassword, @ServerFrom "
                + "WHERE NOT EXISTS (SELECT 1 FROM Servers WHERE ServerGuid = @ServerGuid);",
            "CREATE PROCEDURE DeleteServer @ServerGuid uniqueidentifier AS DELETE FROM Servers WHERE ServerGuid = @ServerGuid;",

            "CREATE PROCEDURE LoadSettingByName @SettingName nvarchar(255) AS SELECT SettingName, SettingValue FROM Settings WHERE SettingName = @SettingName;",
            "CREATE PROCEDURE SaveSetting @SettingName nvarchar(255), @SettingValue nvarchar(255) AS "
                + "UPDATE Settings SET SettingValue = @SettingValue WHERE SettingName = @SettingName; "
                + "INSERT INTO Settings (SettingName, SettingValue) SELECT @SettingName, @SettingValue WHERE NOT EXISTS (SELECT 1 FROM Settings WHERE SettingName = @SettingName);"
        };

        /// <summary>
        /// Builds every table and procedure in a newly created, empty database.
        /// </summary>
        public static void CreateDatabase()
        {
            // Version 0 stands for an empty database, so all of Version1 runs; on a database that
            // already has these tables, the first CREATE TABLE fails and throws.
            UpdateDatabase(0);
        }

        /// <summary>
        /// Runs the steps above the given version; a database already at CurrentVersion is left as
        /// it is. Version 0 is an empty database.
        /// </summary>
        public static void UpdateDatabase(int version)
        {
            // Example: with CurrentVersion 1, UpdateDatabase(1) returns at once, while
            // UpdateDatabase(0) runs all of Version1; any version below 1, negative ones included,
            // runs the full list.
            if (version >= CurrentVersion)
            {
                return;
            }

            // The connection string named Connection must be in the application's configuration;
            // if it is missing, the indexer returns null and reading ConnectionString throws a
            // NullReferenceException.
            using (SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString))
            {
                // One open connection serves every statement, and the using block closes it before
                // the setting is written.
                connection.Open();
                // Example of the upsert shape with SaveGroup: a new Guid makes the UPDATE touch no
                // row and the INSERT add one, while a known Guid is renamed by the UPDATE and NOT
                // EXISTS stops the INSERT. SaveEmailTemplate first deletes any other template of
                // the same type, so saving B with type 1 removes an existing A with type 1.
                // LoadRecipientByEmail uses inner joins, so it returns one row per group and none
                // for a recipient with no group.
                foreach (string sql in Version1)
                {
                    // SQL Server requires CREATE PROCEDURE to start its batch and takes the rest
                    // of the batch as the body, so each string needs its own command, and every
                    // ';'-separated statement after AS belongs to that procedure.
                    using (SqlCommand command = new SqlCommand(sql, connection))
                    {
                        // An error from any statement throws out of the loop and the method; the
                        // statements that already ran stay in the database and DBVersion is not
                        // written.
                        command.ExecuteNonQuery();
                    }
                }
            }

            // The version is written only after every statement has succeeded, so a stored
            // DBVersion of 1 means the whole list ran.
            Setting setting = new Setting();
            setting.Name = "DBVersion";
            // The version is stored as text, so CurrentVersion 1 becomes the string "1".
            setting.Value = CurrentVersion.ToString();
            setting.Save();
        }
    }
}
