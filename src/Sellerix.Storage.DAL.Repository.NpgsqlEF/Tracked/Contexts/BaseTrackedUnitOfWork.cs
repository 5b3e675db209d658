/*
 * Base unit of work that records which StorageVersion and StoragePair entities a save adds, and
 * writes them into a StorageChangeProperties. StoreBeforeSave reads the added entries, fills the
 * change properties and hands back a snapshot through its out parameter. StoreAfterSave takes that
 * snapshot and recomputes the same properties from it. The snapshot is needed because entities
 * leave the Added state once EF Core accepts the changes.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Sellerix.DAL.Repositories.Core.DbHelper;
using Sellerix.DAL.TrackedUnitOfWork.Core;
using Sellerix.Storage.DAL.Models;
using Sellerix.Storage.DAL.Repository.NpgsqlEF.DBHelpers;

namespace Sellerix.Storage.DAL.Repository.NpgsqlEF.Tracked.Contexts
{
    public abstract class BaseTrackedUnitOfWork : global::Sellerix.DAL.TrackedUnitOfWork.Core.BaseTrackedUnitOfWork
    {
        protected BaseTrackedUnitOfWork(StorageNpgsqlEFContext context) : base(context)
        {

        }

        /// <summary>
        /// Keeps only the added version with the highest Id, or null when no version is added.
        /// </summary>
        protected void StoreBeforeSave(StorageChangeProperties changeProperties, out AddedDbEntities addedDbEntities)
        {
            changeProperties.AddedStorageVersionManager = By<StorageVersion>(EntityState.Added)
                .Select(x => x.Entity)
                .OrderByDescending(x=> x.Id)
                .FirstOrDefault();

            changeProperties.AddedStoragePairs = StoreChangedEntities<StoragePair, StoragePair>(changeProperties.AddedStoragePairs, EntityState.Added, i => i);

            // Captured now because these entries are no longer in the Added state after the save.
            addedDbEntities = new AddedDbEntities(

                By<StorageVersion>(EntityState.Added)
                    .Select(x => x.Entity)
                    .ToList(),

                By<StoragePair>(EntityState.Added)
                    .Select(x => x.Entity)
                    .ToList()
                );
        }

        protected void StoreAfterSave(AddedDbEntities addedEntities, StorageChangeProperties changeProperties)
        {
            // This is null when StoreBeforeSave never ran, and the change properties are then left
            // unchanged.
            if (addedEntities == null)
            {
                return;
            }

            changeProperties.AddedStorageVersionManager = addedEntities.StorageVersionManagersAdded
                .OrderByDescending(x => x.Id)
                .FirstOrDefault();

            changeProperties.AddedStoragePairs = addedEntities.StoragePairsAdded.StoreEntities(changeProperties.AddedStoragePairs, i => i);
        }

        protected override void TrackChangedUsers()
        {
        }
    }
}
