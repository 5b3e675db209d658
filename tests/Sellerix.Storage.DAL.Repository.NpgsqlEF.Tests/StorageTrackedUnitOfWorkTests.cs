/*
 * Integration tests of the storage unit of work against a local PostgreSQL database. Each test
 * adds entities through the context, saves through ITrackedUnitOfWork, and checks what the
 * returned StorageChangeProperties reports. The first test also rereads rows from a fresh scope,
 * and the second checks two saves on one unit of work.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Sellerix.DAL.IRepositories.Core;
using Sellerix.Storage.DAL.Models;
using Sellerix.Storage.DAL.Repository.Base;
using Sellerix.Storage.DAL.Repository.NpgsqlEF.DBHelpers;
using Sellerix.Storage.DAL.Repository.NpgsqlEF.Tracked;
using Sellerix.Storage.DAL.Repository.NpgsqlEF.Tracked.Extensions;
using Xunit;

namespace Sellerix.Storage.DAL.Repository.NpgsqlEF.Tests
{
    public class StorageTrackedUnitOfWorkTests
    {
        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets its own provider.
        /// </summary>
        private readonly ServiceProvider _provider = Provider();

        private static ServiceProvider Provider()
        {
            ServiceCollection services = new ServiceCollection();
            // Supplies the StorageEntities connection string in memory instead of from environment
            // variables.
            services.AddStorageDal(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ConnectionStrings:StorageEntities"] = "Host=localhost;Database=sellerix_storage;Username=postgres;Password=postgres"
            }).Build());
            return services.BuildServiceProvider();
        }

        private static StorageNpgsqlEFContext ContextWithTwoPairs(IServiceScope scope)
        {
            // Resolved through IStorageUnitOfWork and cast, so this fails unless that interface is
            // registered to this context.
            StorageNpgsqlEFContext context = (StorageNpgsqlEFContext)scope.ServiceProvider.GetRequiredService<IStorageUnitOfWork>();
            context.Database.EnsureCreated();
            context.StoragePairs.AddRange(new StoragePair(), new StoragePair());
            return context;
        }

        [Fact]
        public async Task SaveAsyncStoresAndReturnsNewestVersionAndPairs()
        {
            StorageVersion[] versions = { new StorageVersion(), new StorageVersion() };
            StorageChangeProperties saved;
            using (IServiceScope scope = _provider.CreateScope())
            {
                ContextWithTwoPairs(scope).StorageVersions.AddRange(versions);
                saved = await scope.ServiceProvider.GetRequiredService<ITrackedUnitOfWork<StorageChangeProperties>>().SaveAsync(CancellationToken.None);
            }

            // Both versions are new in one save, and the result is expected to name the one with
            // the larger Id.
            Assert.Equal(versions.Max(x => x.Id), saved.AddedStorageVersionManager.Id);
            Assert.Equal(2, saved.AddedStoragePairs.Count);
            // A new scope gives a new context, so Find must reach the database rather than return
            // tracked instances.
            using (IServiceScope scope = _provider.CreateScope())
            {
                StorageNpgsqlEFContext context = scope.ServiceProvider.GetRequiredService<StorageNpgsqlEFContext>();
                Assert.All(versions, x => Assert.NotNull(context.StorageVersions.Find(x.Id)));
                Assert.All(saved.AddedStoragePairs, x => Assert.NotNull(context.StoragePairs.Find(x.Id)));
            }
        }

        [Fact]
        public void SecondSaveReturnsNoVersionAndEveryPairOnce()
        {
            using (IServiceScope scope = _provider.CreateScope())
            {
                StorageNpgsqlEFContext context = ContextWithTwoPairs(scope);
                context.StorageVersions.Add(new StorageVersion());
                ITrackedUnitOfWork<StorageChangeProperties> unitOfWork = scope.ServiceProvider.GetRequiredService<ITrackedUnitOfWork<StorageChangeProperties>>();
                // The first result is copied before saving again; the test then expects that copy
                // to keep two pairs.
                StorageChangeProperties first = new StorageChangeProperties(unitOfWork.Save());
                context.StoragePairs.Add(new StoragePair());
                StorageChangeProperties second = unitOfWork.Save();

                // The second save adds no version, so none is reported, yet the pairs count 3: the
                // first two plus the new one.
                Assert.Null(second.AddedStorageVersionManager);
                Assert.Equal(3, second.AddedStoragePairs.Count);
                Assert.Equal(2, first.AddedStoragePairs.Count);
            }
        }
    }
}
