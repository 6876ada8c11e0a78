/*
 * Shows a modal dialog that gathers a SQL Server address, database name, user name and password.
 * It builds a connection string from them and, if asked, first creates the database through the
 * master catalog. It then hands the string to subscribers of the static event. Subscribe before
 * calling Show, because the event fires inside the OK handler while the dialog is still open.
 * TestConnection is separate: it tries one connection and reports the failure as a value instead
 * of throwing.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace Delta.SqlTools
{
    /// <summary>
    /// The database setup dialog and the connection test.
    /// </summary>
    public static class SqlTools
    {
        /// <summary>
        /// created carries the checkbox state at the moment OK succeeded, whether or not the
        /// database already existed.
        /// </summary>
        public delegate void ConnectionStringCreatedEventHandler(string connectionString, bool created);

        /// <summary>
        /// Raised when OK has built a connection string; created is true when the dialog also
        /// created the database.
        /// </summary>
        public static event ConnectionStringCreatedEventHandler ConnectionStringCreatedEvent;

        /// <summary>
        /// Shows the setup dialog modally. Cancel closes it without raising the event.
        /// </summary>
        public static void Show()
        {
            // The using block disposes the form once the modal loop ends. ShowDialog's result is
            // ignored, so a caller learns of success only through the event.
            using (SetupForm form = new SetupForm())
            {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Opens and closes a connection; returns null, or the exception that it met.
        /// </summary>
        public static Exception TestConnection(string connectionString)
        {
            // Any failure is caught and returned instead of thrown, whether a malformed string
            // rejected by the constructor or an unreachable server rejected by Open, so callers
            // only compare the result with null.
            try
            {
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    connection.Close();
                }
                return null;
            }
            catch (Exception ex)
            {
                return ex;
            }
        }

        private class SetupForm : Form
        {
            /// <summary>
            /// These controls are created with the form and read back by btnOK_Click.
            /// </summary>
            private readonly TextBox txtServer = new TextBox();
            private readonly TextBox txtDatabase = new TextBox();
            private readonly TextBox txtUsername = new TextBox();
            private readonly TextBox txtPassword = new TextBox();
            private readonly CheckBox chkCreate = new CheckBox();

            public SetupForm()
            {
                Text = "Database settings";
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterScreen;
                MaximizeBox = false;
                MinimizeBox = false;
                ClientSize = new Size(360, 210);

                // Rows sit 30 pixels apart. AddField puts each label 3 pixels lower than its box,
                // so top 42 gives a label at y 45 and a box at y 42.
                AddField("Server:", txtServer, 12);
                AddField("Database:", txtDatabase, 42);
                AddField("User name:", txtUsername, 72);
                AddField("Password:", txtPassword, 102);
                // SqlClient reads a comma in the data source as a host and port separator.
                txtServer.Text = "127.0.0.1,1433";
                txtDatabase.Text = "MassMail";
                txtPassword.UseSystemPasswordChar = true;
                chkCreate.Text = "Create a new database";
                chkCreate.Location = new Point(110, 132);
                chkCreate.Size = new Size(230, 24);
                Controls.Add(chkCreate);

                Button btnOK = new Button();
                btnOK.Text = "OK";
                btnOK.Location = new Point(184, 170);
                // OK has no DialogResult, so the form stays open until the handler sets one after
                // success.
                btnOK.Click += new EventHandler(btnOK_Click);
                Button btnCancel = new Button();
                btnCancel.Text = "Cancel";
                btnCancel.Location = new Point(270, 170);
                // Cancel closes the dialog through its DialogResult alone and never runs the OK
                // logic.
                btnCancel.DialogResult = DialogResult.Cancel;
                Controls.Add(btnOK);
                Controls.Add(btnCancel);
                AcceptButton = btnOK;
                CancelButton = btnCancel;
            }

            private void AddField(string caption, TextBox box, int top)
            {
                Label label = new Label();
                label.Text = caption;
                label.Location = new Point(12, top + 3);
                label.Size = new Size(95, 20);
                box.Location = new Point(110, top);
                box.Size = new Size(235, 20);
                Controls.Add(label);
                Controls.Add(box);
            }

            private void btnOK_Click(object sender, EventArgs e)
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                builder.DataSource = txtServer.Text;
                builder.InitialCatalog = txtDatabase.Text;
                builder.UserID = txtUsername.Text;
                builder.Password = txtPassword.Text;

                try
                {
                    if (chkCreate.Checked)
                    {
                        // This copies the credentials but switches the catalog to master, because
                        // the target database does not exist yet and a connection naming it would
                        // fail.
                        SqlConnectionStringBuilder master = new SqlConnectionStringBuilder(builder.ConnectionString);
                        master.InitialCatalog = "master";
                        using (SqlConnection connection = new SqlConnection(master.ConnectionString))
                        {
                            connection.Open();
                            // QuoteIdentifier wraps the name in brackets and doubles any closing
                            // bracket, so a]b becomes [a]]b].
                            new SqlCommand("CREATE DATABASE " + new SqlCommandBuilder().QuoteIdentifier(txtDatabase.Text), connection).ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Returning here skips both the event and DialogResult, so the dialog stays
                    // open for correction.
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The null check covers the case with no subscribers.
                if (ConnectionStringCreatedEvent != null)
                {
                    ConnectionStringCreatedEvent(builder.ConnectionString, chkCreate.Checked);
                }
                // Setting DialogResult ends ShowDialog, after subscribers have already run.
                DialogResult = DialogResult.OK;
            }
        }
    }
}
