/*
 * Exercises the core data classes against a test database and an SmtpSink that receives any mail
 * the code sends. The static helpers SaveGroup, SaveTemplate and Subscribe store data the way the
 * program does, and SaveGroup and Subscribe are shared with the window tests. Subscribe parses
 * lines into the chosen groups and then saves the parsed recipients, so the Recipients it returns
 * carry the counts from both steps. Tests that expect mail store the sink's server first and poll
 * the sink with WaitFor rather than reading its messages at once.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using MassMail.Core;
using MassMail.Core.Sql;
using Xunit;

namespace MassMail.Tests
{
    public class CoreTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own sink on a free loopback port; Dispose stops it so neither the
        /// port nor the listening thread outlives the test.
        /// </summary>
        private readonly SmtpSink _sink = new SmtpSink();

        public CoreTests()
        {
            // xUnit builds a new instance for every test, so TestDatabase.Clean runs before each
            // one and the tests assume no groups, recipients, servers or templates are left from
            // earlier tests.
            TestDatabase.Clean();
        }

        public void Dispose()
        {
            _sink.Dispose();
        }

        internal static Group SaveGroup(string name)
        {
            Group group = new Group();
            group.Name = name;
            group.Save();
            return group;
        }

        private static void SaveTemplate(EmailTemplateType type, string subject)
        {
            EmailTemplate template = new EmailTemplate();
            template.Type = type;
            template.Subject = subject;
            template.Body = subject + " body";
            template.Save();
        }

        /// <summary>
        /// checkForDuplicates is passed on to Save; the parse fills the valid and invalid counts
        /// and the save fills Duplicates, which the callers read from the returned object.
        /// </summary>
        internal static Recipients Subscribe(string lines, bool checkForDuplicates, params Group[] groups)
        {
            Groups chosen = new Groups();
            chosen.AddRange(groups);
            RecipientParser parser = new RecipientParser();
            parser.Parse(lines, chosen);
            parser.Recipients.Save(checkForDuplicates, chosen);
            return parser.Recipients;
        }

        [Fact]
        public void Builder_records_its_version_and_leaves_a_current_database_as_it_is()
        {
            Assert.Equal(Builder.CurrentVersion.ToString(), Setting.Load("DBVersion").Value);
            // Building again would fail on the existing tables.
            Builder.UpdateDatabase(Builder.CurrentVersion);
            Assert.Empty(Groups.Load());
        }

        [Fact]
        public void Group_is_saved_loaded_by_name_and_guid_and_deleted_with_its_links()
        {
            Group group = SaveGroup("Readers");
            group.Name = "Members";
            group.Save();
            Assert.Equal(group.Guid, Group.Load("Members").Guid);
            Assert.Equal("Members", Group.Load(group.Guid).Name);
            Assert.Single(Groups.Load());
            Subscribe("ann@example.org", false, group);

            // The group holds one subscribed recipient, so deleting the group must also remove
            // that link: the recipient stays stored but belongs to no group.
            group.Delete();

            Assert.Null(Group.Load(group.Guid));
            Assert.Empty(Recipients.Load(group.Guid));
            Assert.Equal(0, Recipients.Load()[0].Groups.Count);
        }

        [Fact]
        public void Subscribe_saves_valid_lines_counts_duplicates_and_mails_the_template()
        {
            _sink.SaveServer();
            SaveTemplate(EmailTemplateType.Subscribe, "Welcome");
            Group group = SaveGroup("News");
            Subscribe("Ann Lee <ann@example.org>", false, group);

            // The first call already stored ann, so with checkForDuplicates she is counted once in
            // Duplicates; the third line holds no address and is the one invalid line, leaving 2
            // valid lines.
            Recipients result = Subscribe("Ann Lee ann@example.org\r\nBob bob@example.org\r\nnot-an-address", true, group);

            Assert.Equal(2, result.ValidRecipients);
            Assert.Equal(1, result.InvalidRecipients);
            Assert.Equal("<not-an-address>" + Environment.NewLine, result.GetInvalidRecipients());
            Assert.Equal(1, result.Duplicates);
            Recipients saved = Recipients.Load(group.Guid);
            // The group's recipients are expected in this order, and the name given with the first
            // subscription is kept.
            Assert.Equal(new[] { "ann@example.org", "bob@example.org" }, saved.ConvertAll(r => r.Email).ToArray());
            Assert.Equal("Ann Lee", saved[0].Name);
            Assert.Equal("News", saved[1].GroupName);
            // Two welcome mails are expected, one from each Subscribe call, so Messages[1] is
            // expected to be the one sent to bob.
            Assert.True(_sink.WaitFor(2));
            Assert.Contains("Subject: Welcome", _sink.Messages[1]);
            Assert.Contains("bob@example.org", _sink.Messages[1]);
        }

        [Fact]
        public void Subscribe_of_a_stored_address_into_another_group_adds_that_group()
        {
            Group news = SaveGroup("News");
            Group offers = SaveGroup("Offers");
            Subscribe("ann@example.org", true, news);

            // ann is already stored but not in offers, so this is not counted as a duplicate;
            // offers is added to her groups, which GroupName shows as "2 Groups".
            Recipients result = Subscribe("ann@example.org", true, offers);

            Assert.Equal(0, result.Duplicates);
            Assert.Equal("2 Groups", Recipient.Load("ann@example.org").GroupName);
        }

        [Fact]
        public void Unsubscribe_counts_and_deletes_a_recipient_left_in_no_group()
        {
            _sink.SaveServer();
            SaveTemplate(EmailTemplateType.Unsubscribe, "Goodbye");
            Group news = SaveGroup("News");
            Group offers = SaveGroup("Offers");
            Subscribe("ann@example.org\r\nbob@example.org", false, news);
            Subscribe("bob@example.org", true, offers);

            Groups chosen = new Groups();
            chosen.Add(news);
            RecipientParser parser = new RecipientParser();
            parser.Parse("ann@example.org\r\nbob@example.org\r\ncarl@example.org", chosen);
            // Only news is chosen: ann and bob are taken out of it and counted as 2 deleted, while
            // carl was never stored and counts as not found. Ann, then in no group, is gone from
            // the database; bob keeps offers.
            parser.Recipients.Delete();

            Assert.Equal(2, parser.Recipients.DeletedRecipients);
            Assert.Equal(1, parser.Recipients.RecipientNotFound);
            Assert.Empty(Recipients.Load(news.Guid));
            Assert.Single(Recipients.Load());
            Assert.Equal("Offers", Recipient.Load("bob@example.org").GroupName);
            Assert.True(_sink.WaitFor(2));
            Assert.Contains("Subject: Goodbye", _sink.Messages[0]);
        }

        [Fact]
        public void Server_is_stored_with_an_encrypted_password_and_loaded_back()
        {
            Server server = new Server("smtp.example.org", 587, true, "user", "s3cret pass", "news@example.org");
            Servers servers = new Servers();
            servers.Add(server);
            servers.Save();

            // The stored column must differ from the plain password while Load gives the plain
            // text back, so the password is stored transformed and turned back on loading.
            Assert.NotEqual("s3cret pass", TestDatabase.Scalar("SELECT ServerPassword FROM Servers"));
            Server loaded = Servers.Load()[0];
            Assert.Equal(server.Guid, loaded.Guid);
            Assert.Equal("s3cret pass", loaded.Password);
            Assert.True(loaded.Authentication);
            Assert.Equal(587, loaded.Port);
            Assert.Equal("user", loaded.Username);
            // No server is the default until the column is set directly, so GetDefault gives null
            // before the update and this server after it.
            Assert.Null(Server.GetDefault());
            TestDatabase.Scalar("UPDATE Servers SET [Default]=1");
            Assert.Equal(server.Guid, Server.GetDefault().Guid);

            loaded.Delete();
            Assert.Empty(Servers.Load());
        }

        [Fact]
        public void Templates_are_kept_one_of_each_type()
        {
            SaveTemplate(EmailTemplateType.Subscribe, "Welcome");
            SaveTemplate(EmailTemplateType.Unsubscribe, "Goodbye");
            // A second Subscribe template replaces the first instead of adding a third, so two
            // templates remain and the later subject is the one loaded.
            SaveTemplate(EmailTemplateType.Subscribe, "Hello");

            Assert.Equal(2, EmailTemplates.Load().Count);
            EmailTemplate subscribe = EmailTemplate.Load(EmailTemplateType.Subscribe);
            Assert.Equal("Hello", subscribe.Subject);
            Assert.Equal("Goodbye", EmailTemplate.Load(EmailTemplateType.Unsubscribe).Subject);

            subscribe.Delete();
            Assert.Null(EmailTemplate.Load(EmailTemplateType.Subscribe));
        }

        [Fact]
        public void Send_mails_each_recipient_of_the_group_and_reports_progress()
        {
            Server server = _sink.SaveServer();
            Group group = SaveGroup("News");
            // As the recipients grid saves an edited e-mail: no check; sorted first.
            Recipient unsendable = new Recipient("ann.example.org");
            unsendable.Groups.Add(group);
            unsendable.Save();
            Subscribe("ann@example.org\r\nbob@example.org", false, group);
            Subscribe("carl@example.org", false, SaveGroup("Other"));
            List<string> reports = new List<string>();
            // The list is locked while adding because SendMail reports while it is still busy,
            // apart from the test thread.
            SendMail.ReportProgressEventHandler handler = (message, progress) => { lock (reports) reports.Add(message + "|" + progress); };
            SendMail.ReportProgressEvent += handler;
            try
            {
                SendMail.Send(group, server, new MailMessage { Subject = "Issue 1", Body = "Hello" });
                Assert.True(_sink.WaitFor(2));
                // Two delivered mails do not mean reporting has finished, so this waits up to 50
                // times 100 ms, five seconds, for SendMail to stop being busy.
                for (int i = 0; i < 50 && SendMail.IsBusy; i++) System.Threading.Thread.Sleep(100);
            }
            finally
            {
                // The event is static, so the handler is removed even when the send fails;
                // otherwise it would keep collecting reports from later tests.
                SendMail.ReportProgressEvent -= handler;
            }

            Assert.Equal(2, _sink.Received);
            Assert.Contains("Subject: Issue 1", _sink.Messages[0]);
            // The group has three recipients: SETPROGRESS carries 3, and three UPDATEPROGRESS
            // steps of 1 are expected against two mails delivered, so the address without @ fails
            // yet still advances the progress; carl, in another group, is never mailed.
            Assert.Contains("SETPROGRESS|3", reports);
            Assert.Contains(reports, r => r.EndsWith("ann.example.org failed.|-1"));
            Assert.Equal(3, reports.FindAll(r => r == "UPDATEPROGRESS|1").Count);
            Assert.Contains(reports, r => r.EndsWith("Queue completed.|-1"));
        }
    }
}
