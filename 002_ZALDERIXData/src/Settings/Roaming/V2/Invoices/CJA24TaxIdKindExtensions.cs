/*
 * Converts the stored CJA24TaxIdKind to and from the domain enum of the same name, and upgrades
 * the V1 CJAPrintedIdSelection to it. Besides None, SSN and EIN it has a fourth member,
 * AOEmployeeId.
 */
using System;
using ZALDERIX.Data.Settings.Roaming.V1.UserInformation;
using EDomainCjA24TaxIdKind = ZALDERIX.Domain.Models.Settings.Invoices.CJA24TaxIdKind;

namespace ZALDERIX.Data.Settings.Roaming.V2.Invoices;

public static class CJA24TaxIdKindExtensions
{
    public static EDomainCjA24TaxIdKind ToDomain(this CJA24TaxIdKind cJA24TaxIdKind)
    {
        return cJA24TaxIdKind switch
        {
            CJA24TaxIdKind.None => EDomainCjA24TaxIdKind.None,
            CJA24TaxIdKind.AOEmployeeId => EDomainCjA24TaxIdKind.AOEmployeeId,
            CJA24TaxIdKind.SSN => EDomainCjA24TaxIdKind.SSN,
            CJA24TaxIdKind.EIN => EDomainCjA24TaxIdKind.EIN,
            _ => throw new NotImplementedException()
        };
    }

    public static CJA24TaxIdKind FromDomain(this EDomainCjA24TaxIdKind cJA24TaxIdKind)
    {
        return cJA24TaxIdKind switch
        {
            EDomainCjA24TaxIdKind.None => CJA24TaxIdKind.None,
            EDomainCjA24TaxIdKind.AOEmployeeId => CJA24TaxIdKind.AOEmployeeId,
            EDomainCjA24TaxIdKind.SSN => CJA24TaxIdKind.SSN,
            EDomainCjA24TaxIdKind.EIN => CJA24TaxIdKind.EIN,
            _ => throw new NotImplementedException()
        };
    }

    /// <summary>
    /// The V1 member AOID is the one renamed: it becomes AOEmployeeId, while None, SSN and EIN keep
    /// their names.
    /// </summary>
    public static CJA24TaxIdKind UpgradeFromV1(
        this CJAPrintedIdSelection cJAPrintedIdSelection)
    {
        return cJAPrintedIdSelection switch
        {
            CJAPrintedIdSelection.None => CJA24TaxIdKind.None,
            CJAPrintedIdSelection.AOID => CJA24TaxIdKind.AOEmployeeId,
            CJAPrintedIdSelection.SSN => CJA24TaxIdKind.SSN,
            CJAPrintedIdSelection.EIN => CJA24TaxIdKind.EIN,
            _ => throw new NotImplementedException()
        };
    }
}
