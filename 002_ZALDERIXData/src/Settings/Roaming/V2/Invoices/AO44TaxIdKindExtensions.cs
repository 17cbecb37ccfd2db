using System;
using ZALDERIX.Data.Settings.Roaming.V1.UserInformation;
using EDomainAo44TaxIdKind = ZALDERIX.Domain.Models.Settings.Invoices.AO44TaxIdKind;

namespace ZALDERIX.Data.Settings.Roaming.V2.Invoices;

public static class AO44TaxIdKindExtensions
{
    public static EDomainAo44TaxIdKind ToDomain(this AO44TaxIdKind aO44TaxIdKind)
    {
        return aO44TaxIdKind switch
        {
            AO44TaxIdKind.None => EDomainAo44TaxIdKind.None,
            AO44TaxIdKind.SSN => EDomainAo44TaxIdKind.SSN,
            AO44TaxIdKind.EIN => EDomainAo44TaxIdKind.EIN,
            _ => throw new NotImplementedException()
        };
    }

    public static AO44TaxIdKind FromDomain(this EDomainAo44TaxIdKind aO44TaxIdKind)
    {
        return aO44TaxIdKind switch
        {
            EDomainAo44TaxIdKind.None => AO44TaxIdKind.None,
            EDomainAo44TaxIdKind.SSN => AO44TaxIdKind.SSN,
            EDomainAo44TaxIdKind.EIN => AO44TaxIdKind.EIN,
            _ => throw new NotImplementedException()
        };
    }

    public static AO44TaxIdKind UpgradeFromV1(
        this AO44PrintedIdSelection aO44PrintedIdSelection)
    {
        // V1 files use the same three members, so the upgrade changes no meaning; an unlisted
        // value throws NotImplementedException instead of becoming None.
        return aO44PrintedIdSelection switch
        {
            AO44PrintedIdSelection.None => AO44TaxIdKind.None,
            AO44PrintedIdSelection.SSN => AO44TaxIdKind.SSN,
            AO44PrintedIdSelection.EIN => AO44TaxIdKind.EIN,
            _ => throw new NotImplementedException()
        };
    }
}
