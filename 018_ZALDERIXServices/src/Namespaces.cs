// Namespaces that files of this project import but that hold no types.
namespace ZALDERIX.Domain.Invoices { }
