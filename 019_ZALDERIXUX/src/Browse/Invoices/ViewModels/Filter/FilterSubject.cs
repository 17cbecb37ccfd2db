/*
 * Chooses which invoice date a browse filter applies to, or none.
 */
namespace ZALDERIX.UX.Browse.Invoices.ViewModels.Filter
{
    public enum FilterSubject { None, EntryDate, OrderDate, DeliveryDate }
}
