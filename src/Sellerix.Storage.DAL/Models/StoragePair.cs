/*
 * Pair entity holding only its long Id, the key by convention.
 */
namespace Sellerix.Storage.DAL.Models
{
    public class StoragePair
    {
        public long Id { get; set; }
    }
}
