/*
 * Creates instances by type and lets callers switch to a different named wiring.
 */
namespace Dordaren.TddWithRepository.Business
{
    public interface IObjectFactory
    {
        T Create<T>();

        void Reconfigure(string configurationName);
    }
}
