/*
 * Basic load, save and delete contract for entities that carry an integer Id through IInt32Id.
 */
using System.Collections.Generic;

namespace Dordaren.TddWithRepository.Business
{
    public interface IRepository<T> where T :  IInt32Id
    {
        IList<T> GetAll();
        T GetById(int id);

        void Save(T saveThis);
        void Delete(T deleteThis);
    }
}
