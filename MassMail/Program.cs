/*
 * Starts the Windows Forms app only once a working connection string named "Connection" is in the
 * application config. When the entry is missing, or its connection test fails and the user agrees,
 * the SqlTools dialog is shown, and its event handler saves the new string and builds a fresh
 * database if one was created. A passing connection is brought up to the stored "DBVersion"
 * through Builder.UpdateDatabase. The static _exception flag, set by any failure in Main or the
 * handler, keeps frmMain from running.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Windows.Forms;
using Delta.SqlTools;
using MassMail.Core;
using MassMail.Core.Sql;

namespace MassMail
{
    static class Program
    {
        /// <summary>
        /// Once true, the rest of this run skips the database update and the main form.
        /// </summary>
        static bool _exception;
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (ConfigurationManager.ConnectionStrings["Connection"] == null)
            {
                MessageBox.Show("MassMail requires setting up before you can use it.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                SqlTools.ConnectionStringCreatedEvent += SqlTools_ConnectionStringCreatedEvent;
                SqlTools.Show();
            }
            // The entry is read again because the setup dialog may have written one through the
            // handler; if it is still absent, the app stops.
            if (ConfigurationManager.ConnectionStrings["Connection"] == null)
            {
                _exception = true;
                MessageBox.Show("MassMail can't run without accurate database information.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if(ConfigurationManager.ConnectionStrings["Connection"] != null)
            {
                // TestConnection hands back the exception on failure and null on success.
                var ex = SqlTools.TestConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString);
                if (ex != null)
                {
                    _exception = true;
                    // Answering Yes saves new settings, but _exception is already true, so this
                    // run still ends and a restart is required.
                    if(MessageBox.Show("Database connection error.\n\r" + ex.Message + "\n\r\n\rDo you want to change the connection settings?", "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                    {
                        SqlTools.ConnectionStringCreatedEvent += SqlTools_ConnectionStringCreatedEvent;
                        SqlTools.Show();
                        MessageBox.Show("You will need to restart MassMail for the changes to take effect.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                // Only a connection that nothing in this run has failed on is brought up to date.
                if (!_exception)
                {
                    try
                    {
                        // A stored value such as "3" gives UpdateDatabase(3); if loading or
                        // parsing fails, the catch updates from version 0.
                        var dbSetting = Setting.Load("DBVersion");
                        Builder.UpdateDatabase(int.Parse(dbSetting.Value));
                    }
                    catch
                    {
                        Builder.UpdateDatabase(0);
                    }
                }
            }
            if (!_exception)
                Application.Run(new frmMain());
        }

        /// <summary>
        /// Replaces every connection string in the executable's config with a single "Connection"
        /// entry, saves it and refreshes the section so Main's later checks see it.
        /// </summary>
        private static void SqlTools_ConnectionStringCreatedEvent(string connectionString, bool created)
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.ConnectionStrings.ConnectionStrings.Clear();
            config.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings("Connection", connectionString));
            config.Save(ConfigurationSaveMode.Modified, true);
            ConfigurationManager.RefreshSection(config.ConnectionStrings.SectionInformation.SectionName);
            // Mono's RefreshSection keeps its cached section, which stays writable: the new entry
            // goes there too.
            if (!ConfigurationManager.ConnectionStrings.IsReadOnly())
            {
                ConfigurationManager.ConnectionStrings.Remove("Connection");
                ConfigurationManager.ConnectionStrings.Add(new ConnectionStringSettings("Connection", connectionString));
            }
            // Only a SqlException is caught here; it sets _exception so Main neither updates the
            // database nor opens the form.
            if (created)
            {
                try
                {
                    Builder.CreateDatabase();
                }
                catch (SqlException ex)
                {
                    _exception = true;
                    // The SQL error code is used as the message box caption.
                    MessageBox.Show("An Sql error has occured.\n\rError: " + ex.Message + "\n\r" + ex.StackTrace, ex.ErrorCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
