/*
 * Adds a login for each command-line name that is not already taken, then prints every user. The
 * outer connection is opened and given the schema before anything else runs. After that, the
 * facade and the repository both come from one ObjectFactory. The facade only checks names, and
 * the repository writes and reads the users.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;

namespace Dordaren.TddWithRepository.Business.Example
{
    /// <summary>
    /// Saves each login name given unless it is taken, then lists every user.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            // The stand-in's in-memory database lives while this connection is open.
            using (SqlConnection cn = new SqlConnection(ConfigurationManager.ConnectionStrings["default"].ConnectionString))
            {
                cn.Open();

                // The schema has to exist before the first UsernameExists call, since every lookup
                // and save queries its tables.
                using (SqlCommand cmd = new SqlCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema.sql")), cn))
                {
                    cmd.ExecuteNonQuery();
                }

                ObjectFactory factory = new ObjectFactory();
                UserFacadeWithRepository facade = factory.Create<UserFacadeWithRepository>();
                IUserRepository repository = factory.Create<IUserRepository>();

                foreach (string name in args)
                {
                    // A name given twice is saved the first time and reported as taken the second,
                    // because the first save is already in the database.
                    if (facade.UsernameExists(name))
                    {
                        Console.WriteLine(name + ": taken");
                    }
                    else
                    {
                        User user = new User();
                        user.UserName = name;
                        // A new User has Id 0, so Save takes its insert path and sets Id and
                        // PersonId from the generated keys before the line below prints them.
                        repository.Save(user);
                        Console.WriteLine(name + ": saved as user " + user.Id);
                    }
                }

                foreach (User user in repository.GetAll())
                {
                    Console.WriteLine(user.Id + " " + user.UserName);
                }
            }
        }
    }
}
