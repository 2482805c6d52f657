/*
 * Reads and writes users stored across a UserLogin row and its Person row. Every public method
 * opens its own connection from ConnectionString. Reads go through Query, which joins each login
 * to its Person and appends the filter given. Writes go through Execute, which binds all five User
 * fields as parameters, so each statement uses the ones it names. Save picks insert or update by
 * whether Id is 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Dordaren.TddWithRepository.Business
{
    public partial class DatabaseUserRepository
    {
        public IList<User> GetAll()
        {
            // An empty filter selects every login. The inner join leaves out any login whose
            // PersonId matches no Person row.
            return Query("");
        }

        /// <summary>
        /// Null when no login has that Id, as GetByUserName answers for an unknown name.
        /// </summary>
        public User GetById(int id)
        {
            IList<User> users = Query(" where u.Id = @id", new SqlParameter("@id", id));

            // Filtering on the login key gives at most one row.
            return users.Count == 0 ? null : users[0];
        }

        /// <summary>
        /// Id 0 means a new user: its Person row, then its UserLogin row, are inserted and the
        /// generated keys set on it. Otherwise both rows are updated.
        /// </summary>
        public void Save(User saveThis)
        {
            using (SqlConnection cn = new SqlConnection(ConnectionString))
            {
                cn.Open();

                // The Person row goes first because the UserLogin insert needs its key. Execute
                // reads the user's fields on each call, so the second insert binds the PersonId
                // just set. For example, with one Person row already present, a first new user
                // gets PersonId 2 and Id 1.
                if (saveThis.Id == 0)
                {
                    saveThis.PersonId = Execute(cn, saveThis, @"INSERT INTO Person (FirstName, LastName)
                        VALUES (@firstName, @lastName); SELECT SCOPE_IDENTITY()");
                    saveThis.Id = Execute(cn, saveThis, @"INSERT INTO UserLogin (Username, PersonId)
                        VALUES (@username, @personId); SELECT SCOPE_IDENTITY()");
                }
                else
                {
                    // Nothing is selected here, so Execute answers 0 and the result is ignored.
                    Execute(cn, saveThis, @"UPDATE Person SET FirstName = @firstName, LastName = @lastName
                        where Id = @personId;
                        UPDATE UserLogin SET Username = @username where Id = @id");
                }
            }
        }

        public void Delete(User deleteThis)
        {
            using (SqlConnection cn = new SqlConnection(ConnectionString))
            {
                cn.Open();
                // The login row is removed before the Person row it points to.
                Execute(cn, deleteThis, @"DELETE FROM UserLogin where Id = @id;
                    DELETE FROM Person where Id = @personId");
            }
        }

        /// <summary>
        /// Runs sql with the user's fields as parameters; answers the first value it selects, or 0.
        /// </summary>
        private static int Execute(SqlConnection cn, User user, string sql)
        {
            using (SqlCommand cmd = new SqlCommand(sql, cn))
            {
                cmd.Parameters.Add(new SqlParameter("@id", user.Id));
                cmd.Parameters.Add(new SqlParameter("@personId", user.PersonId));
                cmd.Parameters.Add(new SqlParameter("@username", user.UserName));
                cmd.Parameters.Add(new SqlParameter("@firstName", user.FirstName));
                cmd.Parameters.Add(new SqlParameter("@lastName", user.LastName));

                // SCOPE_IDENTITY comes back as a numeric value that Convert turns into an int. A
                // statement that selects nothing gives null, which Convert makes 0.
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// The same query and mapping as GetByUserName, with the filter given.
        /// </summary>
        private IList<User> Query(string where, params SqlParameter[] parameters)
        {
            // The filter is appended right after the join, so it must start with a space, as in "
            // where u.Id = @id".
            string sql = @"SELECT u.Id, u.Username, p.Id as PersonId, p.FirstName, p.LastName
                FROM UserLogin u JOIN Person p ON u.PersonId = p.Id" + where;

            DataTable users = new DataTable();

            using (SqlConnection cn = new SqlConnection(ConnectionString))
            {
                cn.Open();

                using (SqlCommand cmd = new SqlCommand(sql, cn))
                {
                    foreach (SqlParameter parameter in parameters)
                    {
                        cmd.Parameters.Add(parameter);
                    }

                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        da.Fill(users);
                    }
                }
            }

            List<User> result = new List<User>();
            foreach (DataRow dr in users.Rows)
            {
                User user = new User();
                // Values go through their text form. A null FirstName or LastName is DBNull, whose
                // ToString gives "", so missing names read back as empty strings.
                user.Id = int.Parse(dr["Id"].ToString());
                user.PersonId = int.Parse(dr["PersonId"].ToString());
                user.UserName = dr["Username"].ToString();
                user.FirstName = dr["FirstName"].ToString();
                user.LastName = dr["LastName"].ToString();
                result.Add(user);
            }

            return result;
        }
    }
}
