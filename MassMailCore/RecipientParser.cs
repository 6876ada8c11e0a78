/*
 * Turns pasted text, one recipient per line, into a Recipients list whose members all carry the
 * same groups. Each line is split on spaces and read as an address alone, a name and an address,
 * or a two-word name and an address. Angle brackets are stripped and the address lowercased to
 * suit Recipient.IsValid's lowercase pattern.
 */
using System;

namespace MassMail.Core
{
    public class RecipientParser
    {
        public RecipientParser()
        {
            this.Recipients = new Recipients();
            this.Groups = null;
            this.SendEmail = true;
        }

        public Recipients Recipients { get; set; }
        public Groups Groups { get; set; }

        /// <summary>
        /// Gets or sets the send email bool
        /// </summary>
        /// <value>The send email var</value>
        public bool SendEmail { get; set; }

        /// <summary>
        /// Parses the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void Parse(string data, Groups groups)
        {
            // Copied onto the list so Recipients.Save and Delete later know whether to send
            // subscribe or unsubscribe mail.
            this.Recipients.SendEmail = this.SendEmail;
            this.Groups = groups;

            // Splits on each '\r' and '\n' character and drops empties, so CRLF, bare LF and blank
            // lines all yield one entry per non-empty line.
            string[] lines = data.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            foreach (string line in lines)
            {
                // Each single space separates parts, so two spaces in a row produce an empty part
                // that still counts toward the length.
                string[] split = line.Split(" ".ToCharArray());
                Recipient recipient = new Recipient();

                foreach (Group grp in groups)
                {
                    recipient.Groups.Add(grp);
                }

                switch (split.Length)
                {
                    case 1: // only email address
                        RemoveMarks(ref split[0]);
                        recipient.Email = split[0].ToLower();
                        break;
                    case 2: // name and email address
                        RemoveMarks(ref split[1]);
                        recipient.Name = split[0];
                        recipient.Email = split[1].ToLower();
                        break;
                    case 3: // name, name and email address
                        RemoveMarks(ref split[2]);
                        recipient.Name = split[0] + " " + split[1];
                        recipient.Email = split[2].ToLower();
                        break;
                }

                this.Recipients.Add(recipient);
            }
        }

        private void RemoveMarks(ref string data)
        {
            if (data.Contains("<"))
            {
                data = data.Replace("<", "");
            }

            if (data.Contains(">"))
            {
                data = data.Replace(">", "");
            }
        }

    }
}
