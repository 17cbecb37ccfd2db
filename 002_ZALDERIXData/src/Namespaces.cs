// Namespaces that files of this project import but that hold no types.
namespace ZALDERIX.Domain.Persistence.PersistenceStores { }
namespace ZALDERIX.Domain.Models.Annotations { }
