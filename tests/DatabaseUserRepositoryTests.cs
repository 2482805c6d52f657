/*
 * Tests DatabaseUserRepository against the fresh database. A spare Person row is added first, so a
 * user's Person key and login key differ and a mix-up between them would show. Users are saved
 * through the repository and read back by Id, by listing all, and after deletion.
 */
using System.Linq;
using Xunit;

namespace Dordaren.TddWithRepository.Business.Tests
{
    public class DatabaseUserRepositoryTests : DatabaseTest
    {
        private readonly DatabaseUserRepository m_repository = new DatabaseUserRepository();

        /// <summary>
        /// A Person row without a login first, so that a user's PersonId differs from its Id.
        /// </summary>
        public DatabaseUserRepositoryTests()
        {
            Execute("INSERT INTO Person (FirstName) VALUES (@p0)", "someone without a login");
        }

        private User Save(string userName, string firstName)
        {
            User user = new User { UserName = userName, FirstName = firstName, LastName = "Lee" };
            m_repository.Save(user);
            return user;
        }

        [Fact]
        public void Save_of_new_users_sets_their_keys_and_they_read_back()
        {
            User ann = Save("ann", "Ann");
            User bob = Save("bob", "Bob");

            // The constructor's Person row takes key 1. So ann gets Person 2 and login 1, and bob
            // gets Person 3 and login 2.
            Assert.Equal(new[] { 1, 2, 2, 3 }, new[] { ann.Id, ann.PersonId, bob.Id, bob.PersonId });
            User read = m_repository.GetById(2);
            Assert.Equal(new object[] { 2, 3, "bob", "Bob", "Lee" },
                new object[] { read.Id, read.PersonId, read.UserName, read.FirstName, read.LastName });
            Assert.Equal(new[] { "ann", "bob" }, m_repository.GetAll().Select(u => u.UserName).OrderBy(n => n));
            // Only two logins exist, so Id 3 finds no user even though a Person row 3 exists.
            Assert.Null(m_repository.GetById(3));
        }

        [Fact]
        public void Save_of_a_changed_user_updates_it_and_Delete_removes_it()
        {
            User ann = Save("ann", "Ann");
            Save("bob", "Bob");

            ann.FirstName = "Anna";
            m_repository.Save(ann);
            Assert.Equal("Anna", m_repository.GetById(ann.Id).FirstName);
            Assert.Equal("Bob", m_repository.GetById(2).FirstName);

            m_repository.Delete(ann);
            Assert.Null(m_repository.GetById(ann.Id));
            // UserFacade looks in the same database, so the deleted login is gone for it too.
            Assert.False(new UserFacade().UsernameExists("ann"));
            // COUNT comes back as a 64-bit value, hence 0L.
            Assert.Equal(0L, Execute("SELECT COUNT(*) FROM Person where Id = @p0", ann.PersonId));
        }
    }
}
