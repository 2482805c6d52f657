/*
 * Keeps users in a public list. Lookups return the first match or null.
 */
using System.Collections.Generic;

namespace Dordaren.TddWithRepository.Business.Tests
{
    /// <summary>
    /// Test double behind the "Test" container: keeps users in a list.
    /// </summary>
    public class FakeUserRepository : IUserRepository
    {
        public List<User> Users = new List<User>();

        public IList<User> GetAll()
        {
            return Users;
        }

        public User GetById(int id)
        {
            return Users.Find(u => u.Id == id);
        }

        public User GetByUserName(string username)
        {
            return Users.Find(u => u.UserName == username);
        }

        public void Save(User saveThis)
        {
            // Appends without setting Id, so every saved user keeps Id 0, and saving one user
            // twice lists it twice.
            Users.Add(saveThis);
        }

        public void Delete(User deleteThis)
        {
            Users.Remove(deleteThis);
        }
    }
}
