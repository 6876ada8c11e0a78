/*
 * Lists the two email formats, HTML and Plain.
 */
#region Using Directives

using System.Web;
using System.Data.SqlClient;

#endregion

namespace MassMail.Core
{
    public enum EmailType { HTML, Plain }
}
