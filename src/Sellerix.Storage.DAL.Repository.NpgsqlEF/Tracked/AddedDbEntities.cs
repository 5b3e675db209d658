/*
 * Holds the StorageVersion and StoragePair entities that were in the Added state before a save, so
 * they can still be read after the save finishes.
 */
using System.Collections.Generic;
using Sellerix.Storage.DAL.Models;

namespace Sellerix.Storage.DAL.Repository.NpgsqlEF.Tracked
{
    public class AddedDbEntities
    {
        public List<StorageVersion> StorageVersionManagersAdded { get; set; }

        public List<StoragePair> StoragePairsAdded { get; set; }

        public AddedDbEntities(List<StorageVersion> storageVersionManagersAdded, List<StoragePair> storagePairsAdded)
        {
            StorageVersionManagersAdded = storageVersionManagersAdded;
            StoragePairsAdded = storagePairsAdded;
        }
    }
}
