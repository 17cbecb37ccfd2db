/*
 * Declares an options type for duplicating invoices; it has no members.
 */
using ZALDERIX.Data;

namespace ZALDERIX.Services.Repository.Queries
{
    public class DuplicateInvoiceOptions
    {
    }
}
