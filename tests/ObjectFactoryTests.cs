/*
 * Tests ObjectFactory as built from configuration, and its switch to the "Test" container.
 */
using System.Configuration;
using Xunit;

namespace Dordaren.TddWithRepository.Business.Tests
{
    public class ObjectFactoryTests : DatabaseTest
    {
        [Fact]
        public void Create_builds_from_the_ObjectFactory_container()
        {
            AddAnnAndGhost();
            ObjectFactory factory = new ObjectFactory();

            Assert.IsType<DatabaseUserRepository>(factory.Create<IUserRepository>());
            Assert.True(factory.Create<UserFacadeWithRepository>().UsernameExists("ann"));
            Assert.False(factory.Create<UserFacadeWithRepository>().UsernameExists("bob"));
            // The factory hands itself out for IObjectFactory.
            Assert.Same(factory, factory.Create<IObjectFactory>());
        }

        [Fact]
        public void Reconfigure_switches_containers_and_keeps_the_previous_on_an_unknown_name()
        {
            ObjectFactory factory = new ObjectFactory();

            factory.Reconfigure("Test");
            Assert.IsType<FakeUserRepository>(factory.Create<IUserRepository>());

            // An unknown container name throws, and the factory keeps building from the container
            // chosen before.
            Assert.Throws<ConfigurationErrorsException>(() => factory.Reconfigure("Missing"));
            Assert.IsType<FakeUserRepository>(factory.Create<IUserRepository>());
        }
    }
}
