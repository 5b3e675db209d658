/*
 * Result of a save: the newest added storage version and the added storage pairs.
 */
using System.Collections.Generic;
using Sellerix.Storage.DAL.Models;

namespace Sellerix.Storage.DAL.Repository.NpgsqlEF.Tracked
{
    public class StorageChangeProperties
    {
        public StorageVersion AddedStorageVersionManager { get; set; }

        public List<StoragePair> AddedStoragePairs { get; set; }

        public StorageChangeProperties()
        {
            
        }

        public StorageChangeProperties(StorageChangeProperties changeProperties)
        {
            AddedStorageVersionManager = changeProperties.AddedStorageVersionManager;

            // The list is copied, so later changes to the original list don't show here, but the
            // pairs and the version remain shared references. Null stays null.
            AddedStoragePairs = changeProperties.AddedStoragePairs != null ? new List<StoragePair>(changeProperties.AddedStoragePairs) : null;
        }
    }
}
