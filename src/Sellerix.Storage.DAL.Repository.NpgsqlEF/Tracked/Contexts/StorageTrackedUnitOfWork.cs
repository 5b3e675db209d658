/*
 * Concrete storage unit of work that returns each save's changes as a StorageChangeProperties. The
 * snapshot from StoreBeforeSave is kept in a field and passed to StoreAfterSave, so the two hooks
 * must run in that order around one save.
 */
using System.Threading;
using System.Threading.Tasks;
using Sellerix.DAL.IRepositories.Core;
using Sellerix.Storage.DAL.Repository.NpgsqlEF.DBHelpers;

namespace Sellerix.Storage.DAL.Repository.NpgsqlEF.Tracked.Contexts
{
    public class StorageTrackedUnitOfWork : BaseTrackedUnitOfWork, ITrackedUnitOfWork<StorageChangeProperties>
    {
        private StorageChangeProperties _changeProperties;

        /// <summary>
        /// Created on first use and then reused, so every save returns the same instance. Copy it
        /// with the StorageChangeProperties copy constructor to keep one save's result.
        /// </summary>
        public StorageChangeProperties ChangeProperties => _changeProperties ?? (_changeProperties = new StorageChangeProperties());

        private AddedDbEntities _addedEntities;

        public StorageTrackedUnitOfWork(StorageNpgsqlEFContext context) : base(context)
        {
        }

        protected override void StoreBeforeSave()
        {
            StoreBeforeSave(ChangeProperties, out _addedEntities);
        }

        protected override void StoreAfterSave()
        {
            StoreAfterSave(_addedEntities, ChangeProperties);
        }

        public async Task<StorageChangeProperties> SaveAsync(CancellationToken cancellationToken)
        {
            await SaveChangesAsync(cancellationToken);
            return ChangeProperties;
        }

        public StorageChangeProperties Save()
        {
            SaveChanges();
            return ChangeProperties;
        }

        Task<int> ITrackedUnitOfWork<StorageChangeProperties>.SaveChangesAsync(CancellationToken cancellationToken)
        {
            return SaveChangesAsync(cancellationToken);
        }
    }
}
