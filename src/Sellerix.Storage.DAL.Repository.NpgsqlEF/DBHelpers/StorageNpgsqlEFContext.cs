/*
 * EF context with sets for versions and pairs; it also implements IStorageUnitOfWork, so the tests
 * resolve it through that interface and cast back.
 */
using Microsoft.EntityFrameworkCore;
using Sellerix.Storage.DAL.Models;
using Sellerix.Storage.DAL.Repository.Base;

namespace Sellerix.Storage.DAL.Repository.NpgsqlEF.DBHelpers
{
    public class StorageNpgsqlEFContext : DbContext, IStorageUnitOfWork
    {
        public DbSet<StorageVersion> StorageVersions { get; set; }

        public DbSet<StoragePair> StoragePairs { get; set; }

        public StorageNpgsqlEFContext(DbContextOptions<StorageNpgsqlEFContext> options) : base(options)
        {
        }
    }
}
