/*
 * Maps who the work was provided to, in both directions, between the domain and view-model enums.
 * Attorney maps to Attorney. The view model's PublicDefender pairs with the domain's Defender, so
 * the two enums do not share every name. Any other value in either direction throws
 * NotImplementedException, so a new member has to be added to both switches.
 */
using System;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.Common.FacadeConverters;

public sealed class ProvidedToOfficeKindFacadeConverter :
    TwoWayFacadeConverter<
        Domain.Models.Invoice.ProvidedToOfficeKind,
        ViewModels.ProvidedToOfficeKind>
{
    public static readonly TwoWayFacadeConverter<Domain.Models.Invoice.ProvidedToOfficeKind, ViewModels.ProvidedToOfficeKind>
        Default = new ProvidedToOfficeKindFacadeConverter();

    public override Domain.Models.Invoice.ProvidedToOfficeKind FacadeToSource(ViewModels.ProvidedToOfficeKind facadeValue) => facadeValue switch
    {
        ViewModels.ProvidedToOfficeKind.Attorney => Domain.Models.Invoice.ProvidedToOfficeKind.Attorney,
        ViewModels.ProvidedToOfficeKind.PublicDefender => Domain.Models.Invoice.ProvidedToOfficeKind.Defender,
        _ => throw new NotImplementedException(),
    };

    public override ViewModels.ProvidedToOfficeKind SourceToFacade(Domain.Models.Invoice.ProvidedToOfficeKind sourceValue) => sourceValue switch
    {
        Domain.Models.Invoice.ProvidedToOfficeKind.Attorney => ViewModels.ProvidedToOfficeKind.Attorney,
        Domain.Models.Invoice.ProvidedToOfficeKind.Defender => ViewModels.ProvidedToOfficeKind.PublicDefender,
        _ => throw new NotImplementedException(),
    };
}
