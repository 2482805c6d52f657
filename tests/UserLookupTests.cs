/*
 * Tests name lookups against the database through UserDataAccess and the configured repository,
 * and tests both facades.
 */
using System;
using Xunit;

namespace Dordaren.TddWithRepository.Business.Tests
{
    public class UserLookupTests : DatabaseTest
    {
        [Fact]
        public void GetByUserName_maps_a_joined_login_and_answers_null_otherwise()
        {
            AddAnnAndGhost();
            UserDataAccess dataAccess = new UserDataAccess();
            IUserRepository repository = new ObjectFactory().Create<IUserRepository>();

            // The same assertions run for both lookups, so they must map rows alike.
            foreach (Func<string, User> getByUserName in new Func<string, User>[] { dataAccess.GetByUserName, repository.GetByUserName })
            {
                User ann = getByUserName("ann");
                Assert.Equal(new object[] { 1, 1, "ann", "Ann", "Lee" },
                    new object[] { ann.Id, ann.PersonId, ann.UserName, ann.FirstName, ann.LastName });
                Assert.Null(getByUserName("bob"));
                // ghost's PersonId names no Person row, so the join drops it, and it reads as
                // unknown.
                Assert.Null(getByUserName("ghost"));
            }
        }

        [Fact]
        public void UserFacade_tells_a_saved_name_from_another()
        {
            AddAnnAndGhost();
            UserFacade facade = new UserFacade();

            Assert.True(facade.UsernameExists("ann"));
            Assert.False(facade.UsernameExists("bob"));
        }

        [Fact]
        public void UserFacadeWithRepository_answers_from_the_repository_handed_in()
        {
            FakeUserRepository repository = new FakeUserRepository();
            // This fake keeps every user it is given, so the facade's answer comes only from this
            // list.
            repository.Save(new User { UserName = "ann" });
            UserFacadeWithRepository facade = new UserFacadeWithRepository(repository);

            Assert.True(facade.UsernameExists("ann"));
            Assert.False(facade.UsernameExists("bob"));
            // The constructor rejects a null repository and names that parameter.
            Assert.Equal("repository", Assert.Throws<ArgumentNullException>(() => new UserFacadeWithRepository(null)).ParamName);
        }
    }
}
