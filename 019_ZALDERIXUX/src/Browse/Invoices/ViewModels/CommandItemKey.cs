/*
 * Keys browse commands for adding or duplicating each official form and printing receipts.
 */
using ZALDERIX.UX.Infrastructure.ViewModels;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels
{
    public enum CommandItemKey
    {
        AddAO44, AddCJA24,  AddSF1034,
        DuplicateAsAO44, DuplicateAsCJA24, DuplicateAsSF1034,
        PrintAttorneyReceipt, PrintClerkReceipt
    }


}
