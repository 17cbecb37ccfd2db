/*
 * Office a transcript was provided to: an attorney or a public defender.
 */
namespace ZALDERIX.UX.Edit.Invoices.Common.ViewModels
{
    public enum ProvidedToOfficeKind { Attorney, PublicDefender }
}
