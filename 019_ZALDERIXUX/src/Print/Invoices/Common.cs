/*
 * Maps an address kind to the personal or business contact read from the roaming context. A null
 * context throws ArgumentNullException, and any other kind throws EnumCaseNotImplementedException.
 */
using System;

using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Domain.Models.Settings.Invoices;

namespace ZALDERIX.UX.Print.Invoices
{
  internal static class Common
  {

    public static IContact<Display> GetContactFromAddressKind(RoamingPersistenceStoreContext roamingContext, AddressKind addressKind)
    {

      if (roamingContext is null)
      {
        throw new ArgumentNullException(nameof(roamingContext));
      }

      return addressKind switch
      {

        AddressKind.Personal => roamingContext.PersonalContact.Read(),
        AddressKind.Business => roamingContext.BusinessContact.Read(),
        _ => throw new EnumCaseNotImplementedException(addressKind),
      };
    }
  }
}
