/*
 * Looks up one login row joined to its person row by user name through ADO.NET and maps it onto a
 * User. The connection string is read from configuration on first use.
 */
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace Dordaren.TddWithRepository.Business
{
    public partial class DatabaseUserRepository : IUserRepository
    {
        private string m_connectionString = null;
        public DatabaseUserRepository()
        {
        }

        /// <summary>
        /// Read lazily from the "default" connection string entry and cached for the instance's
        /// lifetime. If that entry is absent, the indexer returns null and this getter throws.
        /// </summary>
        protected string ConnectionString
        {
            get
            {
                if (m_connectionString == null)
                {
                    m_connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["default"].ConnectionString;
                }

                return m_connectionString;
            }
        }

        public User GetByUserName(string username)
        {
            string sql = @"SELECT u.Id, u.Username, p.Id as PersonId, p.FirstName, p.LastName 
		                FROM 
		                UserLogin u 
		                JOIN
		                Person p
		                ON u.PersonId = p.Id
		                where u.UserName = @username";

            DataTable users = new DataTable();

            using (SqlConnection cn = new SqlConnection(ConnectionString))
            {
                cn.Open();

                using (SqlCommand cmd = new SqlCommand(sql, cn))
                {
                    // The user name is bound as a parameter, not spliced into the SQL text.
                    cmd.Parameters.Add(new SqlParameter("@username", username));
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        da.Fill(users);
                    }
                }
            }

            // When no login matches, the result is null rather than an exception.
            if (users.Rows.Count == 0)
            {
                return null;
            }
            else
            {
                User user = new User();

                // Only the first row is mapped when several logins match. A DBNull Id or PersonId
                // becomes an empty string, which int.Parse rejects with a FormatException.
                DataRow dr = users.Rows[0];

                user.Id = int.Parse(dr["Id"].ToString());
                user.PersonId = int.Parse(dr["PersonId"].ToString());
                user.UserName = dr["Username"].ToString();
                user.FirstName = dr["FirstName"].ToString();
                user.LastName = dr["LastName"].ToString();

                return user;
            }
        }
    }
}
