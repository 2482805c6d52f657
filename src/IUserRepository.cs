/*
 * Adds a lookup by user name to the generic User repository.
 */
namespace Dordaren.TddWithRepository.Business
{
    public interface IUserRepository : IRepository<User>
    {
        User GetByUserName(string username);
    }
}
