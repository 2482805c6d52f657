/*
 * Plain data holder for a login: its own Id, the key of its Person row, and that person's names
 * copied onto it by the data access code.
 */
namespace Dordaren.TddWithRepository.Business
{
    public class User : IInt32Id
    {
        public User()
        {
        }

        /// <summary>
        /// Backs Id from IInt32Id and stays 0 until it is set from a database row.
        /// </summary>
        private int _Id;
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private int _PersonId;
        /// <summary>
        /// parent key to Person table
        /// </summary>
        public int PersonId
        {
            get { return _PersonId; }
            set { _PersonId = value; }
        }


        private string _FirstName;

        public string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; }
        }

        private string _LastName;

        public string LastName
        {
            get { return _LastName; }
            set { _LastName = value; }
        }

        /// <summary>
        /// Holds the login name that the lookups match against UserLogin.UserName.
        /// </summary>
        private string _UserName;

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

    }
}
