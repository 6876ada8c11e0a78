/*
 * Two template kinds, Subscribe and Unsubscribe, with values 0 and 1.
 */
#region Using Directives

using System.Web;
using System.Data.SqlClient;

#endregion

namespace MassMail
{
    public enum EmailTemplateType { Subscribe, Unsubscribe }
}
