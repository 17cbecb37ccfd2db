using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using ZALDERIX.Data;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Edit;
using Microsoft.EntityFrameworkCore;

namespace ZALDERIX.UX.Root.Invoices.ViewModels;

// Since consumer has to instantiate the editors with interface params, we need a common placeholder type.
public abstract class InvoiceRootEditorHost : UXViewModel, ILoadNewFromExisting, IUIActivate
{
    public UserInteraction<(int thisNumber, int highestNumber), bool> ConfirmAddInvoiceWithLowInvoiceNumberUserInteraction { get; } = new();
    public UserInteraction<Unit, Unit> NotifyInvoiceNumberCollisionUserInteraction { get; } = new();
    public abstract UXViewModel ViewModel { get; }

    public abstract void LoadExisting(int id);
    public abstract void LoadNew();
    public abstract void LoadNewFromExisting(int id, CopyInvoiceOptions options);
    public abstract Task UIActivate();

    protected async Task<bool> VerifyNoCollisions(Context context, int invoiceNo, int invoiceId, EditorMode mode)
    {
        // When adding, check all.
        if (mode == EditorMode.Add && await context.Invoices!.AnyAsync(i => i.InvoiceNo == invoiceNo).ConfigureAwait(false))
        {
            NotifyInvoiceNumberCollision();
            return false;
        }

        // When editing, check around the id. The invoice name etc. is still possibly different,
        // but the user hasn't gotten themself into trouble yet.
        if (mode == EditorMode.Edit && await context.Invoices!.AnyAsync(i => i.InvoiceNo == invoiceNo && i.Id != invoiceId).ConfigureAwait(false))
        {
            NotifyInvoiceNumberCollision();
            return false;
        }

        return true;
    }

    protected async Task<bool> VerifyMaxInvoiceNumber(Context context, int invoiceNo, EditorMode mode)
    {
        // When adding, check to ensure that the user doesn't inadvertently add invoice numbers out of order, because then
        // the next invoice number prepopulation would be wrong.
        if (mode == EditorMode.Add)
        {
            var highest = await context.Invoices!.MaxAsync(i => (int?)i.InvoiceNo).ConfigureAwait(false) ?? 0;

            if (highest > invoiceNo)
            {
                return ConfirmAddInvoiceWithLowInvoiceNumber(invoiceNo, highest);
            }
        }

        return true;
    }

    private void NotifyInvoiceNumberCollision()
    {
        _ = NotifyInvoiceNumberCollisionUserInteraction.ViewModelShowDialog(Unit.Default);
    }

    private bool ConfirmAddInvoiceWithLowInvoiceNumber(int thisNumber, int highestNumber) => ConfirmAddInvoiceWithLowInvoiceNumberUserInteraction.ViewModelShowDialog((thisNumber, highestNumber));
}
