/*
 * Maps the domain CaseKind to the view-model CaseKind in both directions. Criminal and Civil each
 * map to the member with the same name. Any other value, such as one added to only one of the two
 * enums, throws NotImplementedException instead of being mapped silently.
 */
using System;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.Common.FacadeConverters;

public sealed class CaseKindFacadeConverter :
    TwoWayFacadeConverter<
        Domain.Models.Invoice.CaseKind,
        ViewModels.CaseKind>
{
    /// <summary>
    /// Shared stateless instance, typed as the base converter so callers can pass it wherever a
    /// two-way facade converter is expected.
    /// </summary>
    public static readonly TwoWayFacadeConverter<Domain.Models.Invoice.CaseKind, ViewModels.CaseKind>
        Default = new CaseKindFacadeConverter();

    public override Domain.Models.Invoice.CaseKind FacadeToSource(ViewModels.CaseKind facadeValue) => facadeValue switch
    {
        ViewModels.CaseKind.Criminal => Domain.Models.Invoice.CaseKind.Criminal,
        ViewModels.CaseKind.Civil => Domain.Models.Invoice.CaseKind.Civil,
        _ => throw new NotImplementedException(),
    };

    public override ViewModels.CaseKind SourceToFacade(Domain.Models.Invoice.CaseKind sourceValue) => sourceValue switch
    {
        Domain.Models.Invoice.CaseKind.Criminal => ViewModels.CaseKind.Criminal,
        Domain.Models.Invoice.CaseKind.Civil => ViewModels.CaseKind.Civil,
        _ => throw new NotImplementedException(),
    };
}
