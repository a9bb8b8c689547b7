/*
 * A generic interface that declares no members at all.
 */
namespace ElveLor.MobileSetup.Services
{
    public interface IDataStore<T>
    {
    }
}
