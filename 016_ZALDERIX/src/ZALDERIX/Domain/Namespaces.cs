// Namespaces that files of this project import but that hold no types of their own.
namespace ZALDERIX.Domain.Constants { }
namespace ZALDERIX.Domain.Extensions { }
namespace ZALDERIX.Domain.Models.Reporting.CaseAppealInfo { }
namespace ZALDERIX.Domain.Models.Validatable { }
namespace ZALDERIX.Domain.ViewModels { }
