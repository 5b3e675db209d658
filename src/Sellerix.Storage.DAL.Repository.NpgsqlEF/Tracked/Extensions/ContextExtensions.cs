/*
 * Registers the storage data layer: the Npgsql EF context under the StorageEntities connection
 * string, its unit-of-work interfaces and the IStorageRepository implementations.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Sellerix.DAL.Extensions;
using Sellerix.DAL.IRepositories.Core;
using Sellerix.DIExtensions;
using Sellerix.Storage.DAL.Repository.Base;
using Sellerix.Storage.DAL.Repository.NpgsqlEF.DBHelpers;
using Sellerix.Storage.DAL.Repository.NpgsqlEF.Tracked.Contexts;

namespace Sellerix.Storage.DAL.Repository.NpgsqlEF.Tracked.Extensions
{
    public static class ContextExtensions
    {
        public const string StorageConnectionStringName = "StorageEntities";

        public static void AddStorageDal(this IServiceCollection services, IConfiguration configuration)
        {
            services.AddNpgSqlDbContext<StorageNpgsqlEFContext>(configuration, StorageConnectionStringName,
                ser =>
                {
                    // Resolves to the scoped context itself, so IStorageUnitOfWork and direct
                    // users of the context in one scope share one instance.
                    ser.AddScoped<IStorageUnitOfWork>(p => p.GetRequiredService<StorageNpgsqlEFContext>());
                    // Scoped, so each scope gets one tracked unit of work over that scope's
                    // context.
                    ser.AddScoped<ITrackedUnitOfWork<StorageChangeProperties>,
                        StorageTrackedUnitOfWork>();
                }, "__EFMigrationsHistory", "dbo");

            services.RegisterAllByInterface<IStorageRepository>();
        }
    }
}
