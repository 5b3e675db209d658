/*
 * Registers TContext against PostgreSQL, reading the connection string named connectionStringName
 * from configuration and keeping the migrations history table in the given schema. It then hands
 * the collection to register for further registrations.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Sellerix.DAL.Extensions
{
    public static class NpgSqlExtensions
    {
        public static void AddNpgSqlDbContext<TContext>(this IServiceCollection services, IConfiguration configuration, string connectionStringName,
            Action<IServiceCollection> register, string migrationsHistoryTable, string schema) where TContext : DbContext
        {
            services.AddDbContext<TContext>(options => options.UseNpgsql(configuration.GetConnectionString(connectionStringName),
                npgsql => npgsql.MigrationsHistoryTable(migrationsHistoryTable, schema)));
            register(services);
        }
    }
}
