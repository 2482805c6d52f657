/*
 * Gives entities an integer Id so generic repositories can key them.
 */
namespace Dordaren.TddWithRepository.Business
{
    public interface IInt32Id
    {
        int Id { get; set; }
    }
}
