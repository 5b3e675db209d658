/*
 * Version entity holding only its long Id, the key by convention.
 */
namespace Sellerix.Storage.DAL.Models
{
    public class StorageVersion
    {
        public long Id { get; set; }
    }
}
