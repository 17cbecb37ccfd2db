// Namespaces that files of this solution import but that hold no types of their own.
namespace ZALDERIX.Domain.Avalon.DataContracts { }
namespace ZALDERIX.Domain.Constants { }
namespace ZALDERIX.Domain.Extensions { }
namespace ZALDERIX.Domain.Interfaces { }
namespace ZALDERIX.Domain.Invoices { }
namespace ZALDERIX.Domain.Models.Annotations { }
namespace ZALDERIX.Domain.Models.BookEntries { }
namespace ZALDERIX.Domain.Models.OrderPayee { }
namespace ZALDERIX.Domain.Models.Reactive { }
namespace ZALDERIX.Domain.Models.Reporting.CaseAppealInfo { }
namespace ZALDERIX.Domain.Models.Validatable { }
namespace ZALDERIX.Domain.Persistence.PersistenceStores { }
namespace ZALDERIX.Domain.Queries.Specs { }
namespace ZALDERIX.Domain.Serialization { }
namespace ZALDERIX.Domain.ViewModels { }
