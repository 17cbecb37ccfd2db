/*
 * Immutable bundle of an invoice plus read-only personal contact and federal district information
 * stores, handed together to a receipt report. The constructor stores each argument as given,
 * without null checks.
 */
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings;

namespace ZALDERIX.ReportGen;

public sealed class ReceiptReportOptions
{
   public AO44Invoice Invoice { get; }
   public IReadOnlyPersistenceStore<PersonalContact> PersonalContactStore { get; }
   public IReadOnlyPersistenceStore<FederalDistrictInformation> FederalDistrictInformationStore { get; }

   public ReceiptReportOptions(AO44Invoice invoice, IReadOnlyPersistenceStore<PersonalContact> personalContactStore,
      IReadOnlyPersistenceStore<FederalDistrictInformation> federalDistrictInfoStore)
   {
      Invoice = invoice;
      PersonalContactStore = personalContactStore;
      FederalDistrictInformationStore = federalDistrictInfoStore;
   }
}
