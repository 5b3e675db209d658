/*
 * Saves tracked changes and reports them as TChangeProperties; SaveChangesAsync returns a count
 * instead.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Sellerix.DAL.IRepositories.Core
{
    public interface ITrackedUnitOfWork<TChangeProperties>
    {
        TChangeProperties Save();

        Task<TChangeProperties> SaveAsync(CancellationToken cancellationToken);

        Task<int> SaveChangesAsync(CancellationToken cancellationToken);
    }
}
