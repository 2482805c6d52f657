/*
 * Answers whether a user name exists through an injected IUserRepository, so any implementation,
 * including a stub, can stand in for the database one.
 */
using System;

namespace Dordaren.TddWithRepository.Business
{
    public class UserFacadeWithRepository
    {
        private IUserRepository m_repositoryInstance = null;
        public UserFacadeWithRepository(IUserRepository repository)
        {
            // Rejecting null here lets UsernameExists call the repository without a null check.
            if (repository == null)
            {
                throw new ArgumentNullException("repository", "Argument cannot be null.");
            }

            m_repositoryInstance = repository;
            
        }

        public bool UsernameExists(string username)
        {
            User user = m_repositoryInstance.GetByUserName(username);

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
