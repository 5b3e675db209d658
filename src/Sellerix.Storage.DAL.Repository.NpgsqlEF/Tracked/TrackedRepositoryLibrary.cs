/*
 * Gives the base repository library, typed to the tracked Npgsql EF context, the set of types it
 * searches for repositories. The library is built either empty or around an existing
 * TrackedNpgsqlEFContext handed to the base.
 */
using System;
using System.Reflection;

using Sellerix.DAL.Repositories;
using Sellerix.DAL.IRepositories;

using Sellerix.Storage.DAL.Models;
using Sellerix.Storage.DAL.Repository.Base;
using Sellerix.Storage.DAL.Repository.NpgsqlEF.Repositories;

namespace Sellerix.Storage.DAL.Repository.NpgsqlEF.Tracked
{
    /// <summary>
    /// Библиотека отслеживаемых репозиториев хранилища
    /// </summary>
    public class TrackedRepositoryLibrary :
        RepositoryLibrary<TrackedNpgsqlEFContext,
                          ITrackedBaseDbContext<StorageChangePropertiesDTO>,
                          IStorageRepository>,
        ITrackedGameRepositoryLibrary
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public TrackedRepositoryLibrary()
        {
        }
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="context"></param>
        public TrackedRepositoryLibrary(TrackedNpgsqlEFContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Типы репозиториев содержащихся в сборке
        /// </summary>
        protected override Type[] GetTypes<TRepository>()
        {
            // The TRepository argument is not used, so every call returns the same full type list
            // of the assembly that declares StorageRepositoryLibrary.
            return Assembly.GetAssembly(typeof(StorageRepositoryLibrary)).GetTypes();
        }
    }
}
