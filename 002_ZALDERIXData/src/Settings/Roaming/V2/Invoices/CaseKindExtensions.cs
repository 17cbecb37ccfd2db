/*
 * Converts the stored CaseKind to and from the domain Invoice CaseKind, and upgrades the V1
 * CaseType to it, pairing Criminal and Civil by name in all three directions.
 */
using System;
using ZALDERIX.Data.Settings.Roaming.V1.UserInformation;
using EDomainCaseKind = ZALDERIX.Domain.Models.Invoice.CaseKind;

namespace ZALDERIX.Data.Settings.Roaming.V2.Invoices;

public static class CaseKindExtensions
{
    public static EDomainCaseKind ToDomain(this CaseKind caseKind)
    {
        return caseKind switch
        {
            CaseKind.Criminal => EDomainCaseKind.Criminal,
            CaseKind.Civil => EDomainCaseKind.Civil,
            _ => throw new NotImplementedException()
        };
    }

    public static CaseKind FromDomain(this EDomainCaseKind caseKind)
    {
        return caseKind switch
        {
            EDomainCaseKind.Criminal => CaseKind.Criminal,
            EDomainCaseKind.Civil => CaseKind.Civil,
            _ => throw new NotImplementedException()
        };
    }

    /// <summary>
    /// Defaults.CaseType has no initializer, so a V1 file without that element reaches this switch
    /// with the enum's zero value, which succeeds only if that value is Criminal or Civil.
    /// </summary>
    public static CaseKind UpgradeFromV1(
        this CaseType caseType)
    {
        return caseType switch
        {
            CaseType.Criminal => CaseKind.Criminal,
            CaseType.Civil => CaseKind.Civil,
            _ => throw new NotImplementedException()
        };
    }
}
