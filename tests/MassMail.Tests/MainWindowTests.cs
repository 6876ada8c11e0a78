/*
 * Drives the program's main form the way a user would, to check that its tabs reach the database
 * and the mail sink. Each test cleans the database, stores its data through the CoreTests helpers,
 * and only then opens the form, so the form shows that data. Controls are reached through Find,
 * and Click selects the button's tab before pressing it. CloseMessagesDuring answers the modal
 * message boxes some actions raise, and PumpUntil keeps the message loop running while sending
 * reports into the form. Dispose closes the form before stopping the sink.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Delta.SqlTools;
using MassMail.Core;
using Xunit;

namespace MassMail.Tests
{
    /// <summary>
    /// The program's own windows, run under Xvfb: controls are found by their designer names.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        private readonly SmtpSink _sink = new SmtpSink();
        /// <summary>
        /// Set only by Open; a test that never opens the form leaves it null, which Dispose checks.
        /// </summary>
        private frmMain _form;

        public MainWindowTests()
        {
            TestDatabase.Clean();
        }

        public void Dispose()
        {
            if (_form != null) _form.Close();
            _sink.Dispose();
        }

        private void Open()
        {
            _form = new frmMain();
            _form.Show();
            // Lets the form handle its pending load and paint messages before the test reads or
            // sets its controls.
            Application.DoEvents();
        }

        private T Find<T>(string name) where T : Control
        {
            // Searches all nested controls and uses the first match; a name that matches nothing
            // throws IndexOutOfRangeException on the empty result.
            return (T)_form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Selects the control's tab, as a user must before using it.
        /// </summary>
        private void ShowTab(Control control)
        {
            // Assumes the control sits directly on a tab page; a control inside a panel or group
            // box makes this cast throw.
            Find<TabControl>("tabMain").SelectedTab = (TabPage)control.Parent;
            Application.DoEvents();
        }

        private void Click(string button)
        {
            Button control = Find<Button>(button);
            ShowTab(control);
            // PerformClick raises Click only when the button can be selected, which a button on an
            // unselected tab page is not, so ShowTab must come first.
            control.PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Runs an action that shows modal messages, and closes each message as a user presses OK
        /// or No; returns their titles.
        /// </summary>
        private List<string> CloseMessagesDuring(Action action)
        {
            List<string> titles = new List<string>();
            // A Windows Forms timer ticks on the UI thread, and a modal dialog runs its own
            // message loop, so the ticks keep firing while action is blocked showing the dialog.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        // Any modal form other than the main one is treated as a message; a
                        // non-modal window is left open.
                        if (form != _form && form.Modal)
                        {
                            titles.Add(form.Text);
                            form.Close();
                            // Only one dialog is closed per tick, so OpenForms is not enumerated
                            // again after it has changed; a second dialog waits for the next tick.
                            break;
                        }
                    }
                };
                timer.Start();
                action();
            }
            // Disposing the timer stops further ticks once action returns; the titles are in the
            // order the dialogs were closed.
            return titles;
        }

        private void ClickAndCloseMessage(string button)
        {
            CloseMessagesDuring(() => Click(button));
        }

        private static bool PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Pumps the message loop for at most ten seconds; the final call to done reports
            // whether the condition held, not whether the time ran out.
            while (!done() && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        private static string ClosedPortConnectionString()
        {
            // Port 0 makes the system choose a free loopback port; stopping the listener at once
            // leaves a port that is most likely closed, so a connection there is refused, and
            // Connect Timeout=5 bounds the wait if it is not.
            TcpListener closed = new TcpListener(System.Net.IPAddress.Loopback, 0);
            closed.Start();
            int port = ((System.Net.IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            return "Data Source=127.0.0.1," + port + ";Initial Catalog=x;User ID=sa;Password=x;Connect Timeout=5";
        }

        [Fact]
        public void TestConnection_returns_null_on_the_server_and_the_error_on_a_closed_port()
        {
            Assert.Null(SqlTools.TestConnection(TestDatabase.ConnectionString));
            Assert.NotNull(SqlTools.TestConnection(ClosedPortConnectionString()));
        }

        [Fact]
        public void Start_whose_connection_test_fails_shows_the_error_and_ends_without_upgrading()
        {
            // Mono's cached connection strings stay writable, as Program's own handler relies on.
            ConnectionStringSettingsCollection settings = ConfigurationManager.ConnectionStrings;
            string connection = settings["Connection"].ConnectionString;
            settings.Remove("Connection");
            settings.Add(new ConnectionStringSettings("Connection", ClosedPortConnectionString()));
            try
            {
                MethodInfo main = typeof(frmMain).Assembly.EntryPoint;
                // The program's entry point runs with no arguments while the connection points at
                // a closed port; exactly one message titled Error must appear and Main must
                // return.
                List<string> titles = CloseMessagesDuring(() => main.Invoke(null, new object[] { new string[0] }));

                Assert.Equal(new[] { "Error" }, titles.ToArray());
            }
            finally
            {
                // The connection strings are shared by the whole process, so the real one is put
                // back even when an assertion fails; later tests would otherwise reach the closed
                // port.
                settings.Remove("Connection");
                settings.Add(new ConnectionStringSettings("Connection", connection));
            }
        }

        [Fact]
        public void Send_tab_mails_an_html_message_with_its_embedded_file_to_the_chosen_group()
        {
            _sink.SaveServer();
            CoreTests.Subscribe("ann@example.org\nbob@example.org", false, CoreTests.SaveGroup("News"));
            string picture = Path.GetTempFileName();
            File.WriteAllText(picture, "picture");
            Open();

            // Index 1 is expected to be the News group, the only group stored.
            Find<ComboBox>("cboGroup").SelectedIndex = 1;
            Find<TextBox>("txtSubject").Text = "Issue 2";
            Find<TextBox>("txtBody").Text = "<img src=\"cid:" + Path.GetFileName(picture) + "\">";
            // The body refers to the file by its CID and the list item carries the same CID, so
            // each sent message must hold a part with a matching Content-ID.
            Find<ListBox>("lstEmbedded").Items.Add(new Content { Path = picture, CID = Path.GetFileName(picture) });
            Click("btnSend");

            TextBox log = Find<TextBox>("txtLog");
            // The log is filled as sending reports progress, so the message loop is pumped until
            // its last line appears.
            Assert.True(PumpUntil(() => log.Text.Contains("Queue completed.")));
            Assert.Contains("Recipient Group is 'News'.", log.Text);
            ProgressBar progress = Find<ProgressBar>("progressBar");
            // Two recipients in the group give a maximum of 2, and the bar ends full.
            Assert.Equal(2, progress.Maximum);
            Assert.Equal(2, progress.Value);
            Assert.True(_sink.WaitFor(2));
            foreach (string mail in _sink.Messages)
            {
                Assert.Contains("Subject: Issue 2", mail);
                Assert.Contains("text/html", mail);
                Assert.Contains("\"cid:" + Path.GetFileName(picture) + "\">", mail);
                // The header's name is matched without regard to case; the id itself must be the
                // file name in angle brackets.
                Assert.Contains("Content-ID: <" + Path.GetFileName(picture) + ">", mail, StringComparison.OrdinalIgnoreCase);
                // The file's bytes are expected Base64-encoded in each message.
                Assert.Contains(Convert.ToBase64String(File.ReadAllBytes(picture)), mail);
            }
        }

        /// <summary>
        /// News holds ann and bob and Other holds bob and carl, three recipients in all. DELETE
        /// removes ann and bob, even though bob is also in Other, leaving 1 recipient and 1 in
        /// Other; MOVE keeps all 3 and puts all 3 in Other; NOTHING keeps all 3 with Other still at
        /// 2.
        /// </summary>
        [Theory]
        [InlineData(GroupAction.DELETE, 1, 1)]
        [InlineData(GroupAction.MOVE, 3, 3)]
        [InlineData(GroupAction.NOTHING, 3, 2)]
        public void Removing_a_group_deletes_moves_or_keeps_its_recipients(GroupAction action, int recipients, int inOther)
        {
            Group news = CoreTests.SaveGroup("News");
            Group other = CoreTests.SaveGroup("Other");
            CoreTests.Subscribe("ann@example.org\nbob@example.org", true, news);
            CoreTests.Subscribe("bob@example.org\ncarl@example.org", true, other);
            Open();

            ListBox groups = Find<ListBox>("lstGroups");
            groups.SelectedIndex = groups.FindStringExact("News");
            Find<ComboBox>("cboGroupAction").SelectedItem = action;
            ComboBox moveTo = Find<ComboBox>("cboMoveTo");
            moveTo.SelectedIndex = moveTo.FindStringExact("Other");
            Click("btnRemoveGroup");

            Assert.Null(Group.Load(news.Guid));
            Assert.Equal(recipients, Recipients.Load().Count);
            Assert.Equal(inOther, Recipients.Load(other.Guid).Count);
            // The removed group must also be gone from both lists the form shows.
            Assert.Equal(-1, groups.FindStringExact("News"));
            Assert.Equal(-1, Find<ComboBox>("cboGroup").FindStringExact("News"));
        }

        [Fact]
        public void Recipients_tab_saves_an_edit_committed_by_moving_to_another_row()
        {
            CoreTests.Subscribe("ann@example.org\nbob@example.org", false, CoreTests.SaveGroup("News"));
            Open();
            DataGridView grid = Find<DataGridView>("dgvRecipients");
            ShowTab(grid);
            // The edited row is later looked up by this e-mail, not by its position in the grid.
            string email = ((Recipient)grid.Rows[0].DataBoundItem).Email;

            grid.CurrentCell = grid.Rows[0].Cells["colName"];
            grid.BeginEdit(true);
            grid.EditingControl.Text = "Ann Lee";
            // Moving the current cell to another row ends the edit and commits the new name to the
            // bound item before the save button is pressed.
            grid.CurrentCell = grid.Rows[1].Cells["colName"];
            Click("btnSaveRecipient");

            Assert.Equal("Ann Lee", Recipients.Load().Find(r => r.Email == email).Name);
            // Saving must neither add nor drop grid rows.
            Assert.Equal(2, grid.Rows.Count);
        }

        [Fact]
        public void Subscribe_tab_subscribes_and_unsubscribes_the_lines_in_the_checked_groups()
        {
            _sink.SaveServer();
            EmailTemplate template = new EmailTemplate();
            template.Subject = "Welcome";
            template.Save();
            Group news = CoreTests.SaveGroup("News");
            Group other = CoreTests.SaveGroup("Other");
            Open();
            CheckedListBox groups = Find<CheckedListBox>("clbGroups");
            groups.SetItemChecked(groups.FindStringExact("News"), true);
            // With sending off, neither button mails anything, which the sink's count of 0 checks
            // at the end.
            Find<CheckBox>("chkSendEmail").Checked = false;
            Find<TextBox>("txtLines").Text = "Ann Lee ann@example.org\r\nbob@example.org";

            // Subscribing ends with a modal message, closed as a user would press OK.
            ClickAndCloseMessage("btnSubscribe");

            Assert.Equal(2, Recipients.Load(news.Guid).Count);
            Assert.Empty(Recipients.Load(other.Guid));
            // The recipients grid must show the two new recipients without the form being
            // reopened.
            Assert.Equal(2, Find<DataGridView>("dgvRecipients").Rows.Count);

            Find<TextBox>("txtLines").Text = "bob@example.org";
            // Unsubscribing bob from News, his only group, leaves ann as the one stored recipient.
            ClickAndCloseMessage("btnUnsubscribe");

            Assert.Equal("ann@example.org", Recipients.Load()[0].Email);
            Assert.Single(Recipients.Load());
            Assert.Equal(0, _sink.Received);
        }

        [Fact]
        public void Templates_and_servers_tabs_save_an_edit_in_place_and_new_ones_beside_it()
        {
            Open();
            Find<ComboBox>("cboTemplateType").SelectedItem = EmailTemplateType.Unsubscribe;
            Find<TextBox>("txtTemplateSubject").Text = "Goodbye";
            Click("btnSaveTemplate");
            Find<ListBox>("lstTemplates").SelectedIndex = 0;
            Find<TextBox>("txtTemplateBody").Text = "Sorry to see you go.";
            // The saved template was selected before this save, so it must be updated in place
            // rather than added again.
            Click("btnSaveTemplate");

            Assert.Single(EmailTemplates.Load());
            Assert.Equal("Sorry to see you go.", EmailTemplate.Load(EmailTemplateType.Unsubscribe).Body);

            Find<TextBox>("txtHost").Text = "smtp.example.org";
            Find<TextBox>("txtPassword").Text = "secret";
            // The password typed into the form must load back unchanged, as checked below.
            Click("btnSaveServer");
            Find<ListBox>("lstServers").SelectedIndex = 0;
            Find<NumericUpDown>("numPort").Value = 587;
            Click("btnSaveServer");
            // After btnNewServer the next save must add a server instead of editing the selected
            // one, giving two servers.
            Click("btnNewServer");
            Find<TextBox>("txtHost").Text = "backup.example.org";
            Click("btnSaveServer");

            Servers servers = Servers.Load();
            Assert.Equal(2, servers.Count);
            Assert.Equal(587, servers.Find(s => s.Host == "smtp.example.org").Port);
            Assert.Equal("secret", servers.Find(s => s.Host == "smtp.example.org").Password);
            // The send tab's server list must show both servers.
            Assert.Equal(2, Find<ComboBox>("cboServer").Items.Count);
        }
    }
}
