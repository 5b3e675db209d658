/*
 * Small console run of the storage data layer: configuration is read from environment variables,
 * the services are registered, and one scope is opened. Inside that scope a version and two pairs
 * are added to the context. The unit of work then saves them, and the ids it reports for the new
 * version and pairs are printed.
 */
using System;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Sellerix.DAL.IRepositories.Core;
using Sellerix.Storage.DAL.Models;
using Sellerix.Storage.DAL.Repository.NpgsqlEF.DBHelpers;
using Sellerix.Storage.DAL.Repository.NpgsqlEF.Tracked;
using Sellerix.Storage.DAL.Repository.NpgsqlEF.Tracked.Extensions;

namespace Sellerix.Storage.Example
{
    public static class Program
    {
        public static void Main()
        {
            ServiceCollection services = new ServiceCollection();
            services.AddStorageDal(new ConfigurationBuilder().AddEnvironmentVariables().Build());
            using (IServiceScope scope = services.BuildServiceProvider().CreateScope())
            {
                StorageNpgsqlEFContext context = scope.ServiceProvider.GetRequiredService<StorageNpgsqlEFContext>();
                // Creates the database and its tables when they are absent, without running
                // migrations.
                context.Database.EnsureCreated();
                context.StorageVersions.Add(new StorageVersion());
                context.StoragePairs.AddRange(new StoragePair(), new StoragePair());
                StorageChangeProperties saved = scope.ServiceProvider.GetRequiredService<ITrackedUnitOfWork<StorageChangeProperties>>().Save();
                Console.WriteLine($"Storage version {saved.AddedStorageVersionManager.Id}");
                foreach (StoragePair pair in saved.AddedStoragePairs)
                {
                    Console.WriteLine($"Storage pair {pair.Id}");
                }
            }
        }
    }
}
