/*
 * Declares no members; StorageNpgsqlEFContext is the implementer shown here.
 */
namespace Sellerix.Storage.DAL.Repository.Base
{
    public interface IStorageUnitOfWork
    {
    }
}
