/*
 * Answers whether a user name exists by building its own UserDataAccess on each call. The check
 * therefore always queries the configured database, and no substitute can be supplied.
 */
using System.Data.SqlClient;

namespace Dordaren.TddWithRepository.Business
{
    public class UserFacade
    {
        public UserFacade()
        {
        }

        public bool UsernameExists(string username)
        {
            UserDataAccess dataAccess = new UserDataAccess();

            User user = dataAccess.GetByUserName(username);

            if (user != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
