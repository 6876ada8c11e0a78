using System.Configuration;
using System.Data.SqlClient;
using MassMail.Core.Sql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MassMail.Tests
{
    /// <summary>
    /// The test database on the stand-in that test.sh starts: created and built by Builder once a
    /// run, and emptied before each test.
    /// </summary>
    public static class TestDatabase
    {
        private static bool _built;

        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["Connection"].ConnectionString; }
        }

        /// <summary>
        /// Run once so that this domain has an entry assembly, as a program has: vstest's own
        /// domain has none, and SendMail names the entry assembly in its messages.
        /// </summary>
        public static void Main()
        {
        }

        public static void Clean()
        {
            if (!_built)
            {
                System.AppDomain.CurrentDomain.ExecuteAssembly(typeof(TestDatabase).Assembly.Location);
                SqlConnectionStringBuilder master = new SqlConnectionStringBuilder(ConnectionString);
                string name = master.InitialCatalog;
                master.InitialCatalog = "master";
                Execute(master.ConnectionString, "CREATE DATABASE [" + name + "]");
                Builder.CreateDatabase();
                _built = true;
            }

            foreach (string table in new[] { "RecipientGroups", "Recipients", "[Groups]", "EmailTemplates", "Servers" })
            {
                Execute(ConnectionString, "DELETE FROM " + table);
            }
        }

        public static object Scalar(string sql)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                connection.Open();
                return new SqlCommand(sql, connection).ExecuteScalar();
            }
        }

        private static void Execute(string connectionString, string sql)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                new SqlCommand(sql, connection).ExecuteNonQuery();
            }
        }
    }
}
