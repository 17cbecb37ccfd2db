// Namespaces that files of this project import but that hold no types (or whose types are not in
// the build yet).
namespace ZALDERIX.UX.Helpers { }
namespace ZALDERIX.UX.Infrastructure.ViewModels { }
namespace ZALDERIX.UX.Edit.TimeAttendance.ViewModels { }
