using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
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
            Application.DoEvents();
        }

        private T Find<T>(string name) where T : Control
        {
            return (T)_form.Controls.Find(name, true)[0];
        }

        private void Click(string button)
        {
            Find<Button>(button).PerformClick();
            Application.DoEvents();
        }

        private static bool PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        [Fact]
        public void TestConnection_returns_null_on_the_server_and_the_error_on_a_closed_port()
        {
            Assert.Null(SqlTools.TestConnection(TestDatabase.ConnectionString));

            TcpListener closed = new TcpListener(System.Net.IPAddress.Loopback, 0);
            closed.Start();
            int port = ((System.Net.IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            Assert.NotNull(SqlTools.TestConnection("Data Source=127.0.0.1," + port + ";Initial Catalog=x;User ID=sa;Password=x;Connect Timeout=5"));
        }

        [Fact]
        public void Send_tab_mails_an_html_message_with_its_embedded_file_to_the_chosen_group()
        {
            new Server("127.0.0.1", _sink.Port, false, "", "", "news@example.org").Save();
            Group group = new Group();
            group.Name = "News";
            group.Save();
            RecipientParser parser = new RecipientParser();
            Groups groups = new Groups();
            groups.Add(group);
            parser.Parse("ann@example.org\nbob@example.org", groups);
            parser.Recipients.Save(false, groups);
            string picture = Path.GetTempFileName();
            File.WriteAllText(picture, "picture");
            Open();

            Find<ComboBox>("cboGroup").SelectedIndex = 1;
            Find<TextBox>("txtSubject").Text = "Issue 2";
            Find<TextBox>("txtBody").Text = "<img src=\"cid:" + Path.GetFileName(picture) + "\">";
            Find<ListBox>("lstEmbedded").Items.Add(new Content { Path = picture, CID = Path.GetFileName(picture) });
            Click("btnSend");

            TextBox log = Find<TextBox>("txtLog");
            Assert.True(PumpUntil(() => log.Text.Contains("Queue completed.")));
            Assert.Contains("Recipient Group is 'News'.", log.Text);
            ProgressBar progress = Find<ProgressBar>("progressBar");
            Assert.Equal(2, progress.Maximum);
            Assert.Equal(2, progress.Value);
            Assert.True(_sink.WaitFor(2));
            Assert.Contains("Subject: Issue 2", _sink.Messages[0]);
            Assert.Contains("text/html", _sink.Messages[0]);
            Assert.Contains("Content-ID: <" + Path.GetFileName(picture) + ">", _sink.Messages[0], StringComparison.OrdinalIgnoreCase);
        }
    }
}
