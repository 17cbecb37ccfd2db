// Namespaces that files of this project import but that hold no types (or whose types are not in
// the build yet).
namespace ZALDERIX.UX.Helpers { }
namespace ZALDERIX.UX.Infrastructure.ViewModels { }
namespace ZALDERIX.UX.Edit.TimeAttendance.ViewModels { }
namespace ZALDERIX.Domain.Extensions { }
namespace ZALDERIX.Services.Reporting { }
namespace ZALDERIX.Services.Diagnostics { }
namespace ZALDERIX.UX.Permissions { }
namespace ZALDERIX.UX.FullScreenTimer.Private { }
namespace ZALDERIX.UX.FullScreenTimer.ViewModels { }
namespace ZALDERIX.UX.Root.ViewModels { }
namespace ZALDERIX.UX.Search.ViewModels { }
namespace ZALDERIX.UX.Search.Views { }
namespace ZALDERIX.UX.ViewModel { }
