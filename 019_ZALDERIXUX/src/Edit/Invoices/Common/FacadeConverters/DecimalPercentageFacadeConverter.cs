/*
 * Shows a stored fraction as a percentage: source 0.075 becomes facade 7.5, and 7.5 entered in the
 * view is stored as 0.075.
 */
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.Common.FacadeConverters;

public sealed class DecimalPercentageFacadeConverter :
    TwoWayFacadeConverter<
        decimal,
        decimal>
{
    public static readonly DecimalPercentageFacadeConverter
        Default = new();

    public override decimal FacadeToSource(decimal facadeValue) => facadeValue / 100;

    public override decimal SourceToFacade(decimal sourceValue) => sourceValue * 100;
}
