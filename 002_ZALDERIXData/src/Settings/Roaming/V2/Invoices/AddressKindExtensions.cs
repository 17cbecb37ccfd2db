/*
 * Converts the stored AddressKind to and from the domain AddressKind by pairing Personal and
 * Business, and derives it from the V1 BusinessNameUsage during the upgrade.
 */
using System;
using ZALDERIX.Data.Settings.Roaming.V1.UserInformation;
using EDomainAddressKind = ZALDERIX.Domain.Models.Settings.Invoices.AddressKind;

namespace ZALDERIX.Data.Settings.Roaming.V2.Invoices;

public static class AddressKindExtensions
{
    public static EDomainAddressKind ToDomain(this AddressKind addressKind)
    {
        return addressKind switch
        {
            AddressKind.Personal => EDomainAddressKind.Personal,
            AddressKind.Business => EDomainAddressKind.Business,
            _ => throw new NotImplementedException()
        };
    }

    public static AddressKind FromDomain(this EDomainAddressKind addressKind)
    {
        return addressKind switch
        {
            EDomainAddressKind.Personal => AddressKind.Personal,
            EDomainAddressKind.Business => AddressKind.Business,
            _ => throw new NotImplementedException()
        };
    }

    /// <summary>
    /// Only All selects the business address; Freelance and None both give Personal, so the V2
    /// value cannot tell those two apart afterwards.
    /// </summary>
    public static AddressKind UpgradeFromV1(
        this BusinessNameUsage businessNameUsage)
    {
        switch (businessNameUsage)
        {
            case BusinessNameUsage.All:
                return AddressKind.Business;

            case BusinessNameUsage.Freelance:
            case BusinessNameUsage.None:
                return AddressKind.Personal;

            // Any other BusinessNameUsage throws NotImplementedException, which stops the invoice
            // option upgrade.
            default:
                throw new NotImplementedException();
        }
    }
}
