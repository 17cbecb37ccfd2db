/*
 * Converts the stored SignatureDateKind to and from the domain enum of the same name, and upgrades
 * the V1 AO44PrintedSignatureDate to it. The stored and domain enums pair None, Today and Entry by
 * name, so those round-trip.
 */
using System;
using ZALDERIX.Data.Settings.Roaming.V1.UserInformation;
using EDomainSignatureDateKind = ZALDERIX.Domain.Models.Settings.Invoices.SignatureDateKind;

namespace ZALDERIX.Data.Settings.Roaming.V2.Invoices;

public static class SignatureDateKindExtensions
{
    public static EDomainSignatureDateKind ToDomain(this SignatureDateKind signatureDateKind)
    {
        return signatureDateKind switch
        {
            SignatureDateKind.None => EDomainSignatureDateKind.None,
            SignatureDateKind.Today => EDomainSignatureDateKind.Today,
            SignatureDateKind.Entry => EDomainSignatureDateKind.Entry,
            _ => throw new NotImplementedException()
        };
    }

    public static SignatureDateKind FromDomain(this ZALDERIX.Domain.Models.Settings.Invoices.SignatureDateKind signatureDateKind)
    {
        return signatureDateKind switch
        {
            EDomainSignatureDateKind.None => SignatureDateKind.None,
            EDomainSignatureDateKind.Today => SignatureDateKind.Today,
            EDomainSignatureDateKind.Entry => SignatureDateKind.Entry,
            _ => throw new NotImplementedException()
        };
    }

    public static SignatureDateKind UpgradeFromV1(
        this AO44PrintedSignatureDate aO44PrintedSignatureDate)
    {
        // Only the third member is renamed: V1 Invoice becomes Entry, while None and Today keep
        // their names, and anything else throws NotImplementedException. CJA24InvoiceOptions also
        // takes its value from this AO44 setting.
        return aO44PrintedSignatureDate switch
        {
            AO44PrintedSignatureDate.None => SignatureDateKind.None,
            AO44PrintedSignatureDate.Today => SignatureDateKind.Today,
            AO44PrintedSignatureDate.Invoice => SignatureDateKind.Entry,
            _ => throw new NotImplementedException()
        };
    }
}
