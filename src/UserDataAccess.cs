/*
 * Runs the same user-name query as DatabaseUserRepository, but implements no repository interface,
 * so callers depend on this concrete class directly.
 */
using System.Data.SqlClient;
using System.Data;

namespace Dordaren.TddWithRepository.Business
{
    public class UserDataAccess
    {
        private string m_connectionString = null;
        public UserDataAccess()
        {
        }

        /// <summary>
        /// Cached after the first read of the "default" connection string. A missing entry makes
        /// this getter throw.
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
                    // The query is parameterised, so the user name never becomes part of the SQL
                    // text.
                    cmd.Parameters.Add(new SqlParameter("@username", username));
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        da.Fill(users);
                    }
                }
            }

            // An empty result means no such login and is reported as null rather than as an
            // exception.
            if (users.Rows.Count == 0)
            {
                return null;
            }
            else
            {
                User user = new User();

                // With several matches only the first row is used. DBNull in Id or PersonId turns
                // into an empty string, and int.Parse then throws a FormatException.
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
