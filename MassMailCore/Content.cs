/*
 * Pairs a file path with a CID string, both of which start out empty rather than null.
 */
namespace MassMail.Core
{
    public class Content
    {
        public Content()
        {
            this.CID = string.Empty;
            this.Path = string.Empty;
        }

        public string Path { get; set; }
        public string CID { get; set; }
    }
}
