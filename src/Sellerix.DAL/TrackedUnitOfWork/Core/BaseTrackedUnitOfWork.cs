/*
 * Base for units of work that record what a save changes, working over one DbContext's change
 * tracker. Each save runs TrackChangedUsers, StoreBeforeSave, the context save, then
 * StoreAfterSave, and returns the context's count. Subclasses fill the three hooks, using By and
 * StoreChangedEntities to collect entities in a given state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Sellerix.DAL.Repositories.Core.DbHelper;

namespace Sellerix.DAL.TrackedUnitOfWork.Core
{
    public abstract class BaseTrackedUnitOfWork
    {
        private readonly DbContext _context;

        protected BaseTrackedUnitOfWork(DbContext context)
        {
            _context = context;
        }

        protected IEnumerable<EntityEntry<TEntity>> By<TEntity>(EntityState state) where TEntity : class
        {
            return _context.ChangeTracker.Entries<TEntity>().Where(x => x.State == state);
        }

        protected List<TResult> StoreChangedEntities<TEntity, TResult>(List<TResult> stored, EntityState state, Func<TEntity, TResult> selector) where TEntity : class
        {
            return By<TEntity>(state).Select(x => x.Entity).StoreEntities(stored, selector);
        }

        protected int SaveChanges()
        {
            TrackChangedUsers();
            StoreBeforeSave();
            // Capture before this point sees entries that are still Added; after it those entries
            // are Unchanged and database-generated keys are set. If the save throws,
            // StoreAfterSave does not run.
            int count = _context.SaveChanges();
            StoreAfterSave();
            return count;
        }

        protected async Task<int> SaveChangesAsync(CancellationToken cancellationToken)
        {
            TrackChangedUsers();
            StoreBeforeSave();
            int count = await _context.SaveChangesAsync(cancellationToken);
            StoreAfterSave();
            return count;
        }

        protected abstract void TrackChangedUsers();

        protected abstract void StoreBeforeSave();

        protected abstract void StoreAfterSave();
    }
}
