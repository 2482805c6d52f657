using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dordaren.TddWithRepository.Business.Tests
{
    /// <summary>
    /// Keeps a fresh in-memory database with the schema for the length of one test.
    /// </summary>
    public abstract class DatabaseTest : IDisposable
    {
        private readonly SqlConnection m_connection =
            new SqlConnection(ConfigurationManager.ConnectionStrings["default"].ConnectionString);

        protected DatabaseTest()
        {
            m_connection.Open();
            Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema.sql")));
        }

        /// <summary>
        /// Runs sql with the values as @p0, @p1, …; answers the first value it selects.
        /// </summary>
        protected object Execute(string sql, params object[] values)
        {
            using (SqlCommand cmd = new SqlCommand(sql, m_connection))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.Add(new SqlParameter("@p" + i, values[i]));
                }

                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Ann Lee with login "ann", and login "ghost" whose Person row is missing.
        /// </summary>
        protected void AddAnnAndGhost()
        {
            Execute(@"INSERT INTO Person (FirstName, LastName) VALUES (@p0, @p1);
                INSERT INTO UserLogin (Username, PersonId) VALUES (@p2, SCOPE_IDENTITY());
                INSERT INTO UserLogin (Username, PersonId) VALUES (@p3, @p4)", "Ann", "Lee", "ann", "ghost", 42);
        }

        public void Dispose()
        {
            m_connection.Dispose();
        }
    }
}
