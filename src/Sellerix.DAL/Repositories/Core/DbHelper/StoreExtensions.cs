/*
 * Maps entities through selector and appends each result not already in stored, creating the list
 * if it is null; for example, stored [a] with results a, b, b gives [a, b].
 */
using System;
using System.Collections.Generic;

namespace Sellerix.DAL.Repositories.Core.DbHelper
{
    public static class StoreExtensions
    {
        public static List<TResult> StoreEntities<TEntity, TResult>(this IEnumerable<TEntity> entities, List<TResult> stored, Func<TEntity, TResult> selector)
        {
            stored = stored ?? new List<TResult>();
            foreach (TEntity entity in entities)
            {
                TResult result = selector(entity);
                if (!stored.Contains(result))
                {
                    stored.Add(result);
                }
            }
            return stored;
        }
    }
}
