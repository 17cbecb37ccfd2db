/*
 * Persists the private invoice options under roaming keys: an address kind, a description and a
 * tax rate. Read falls back to the default model for each missing key, and Write stores each field
 * under the same key it is read from.
 */
using System;
using DynamicData.Kernel;
using ZALDERIX.Domain.Models.Settings.Invoices;

namespace ZALDERIX.Data.PersistenceStores.Roaming
{
    public sealed class PrivateInvoiceOptionsPersistenceStore : IPersistenceStore<PrivateInvoiceOptions>
    {
        RoamingStore Store { get; }

        PrivateInvoiceOptions DefaultModel { get; }

        public PrivateInvoiceOptionsPersistenceStore(RoamingStore store, PrivateInvoiceOptions defaultModel = null)
        {
            Store = store ?? throw new ArgumentNullException(nameof(store));
            DefaultModel = defaultModel ?? new PrivateInvoiceOptions();
        }

        public PrivateInvoiceOptions Read() =>
            new PrivateInvoiceOptions(
                Store.Get<RoamingOptions.Invoice.AddressKind>(RoamingOptions.Invoice.Private.AddressKind).ConvertOr(x => x.ToDomain(), () => DefaultModel.AddressKind.Value),
                Store.Get<string>(RoamingOptions.Invoice.Private.Description).ValueOr(() => DefaultModel.Description.Value),
                Store.Get<decimal>(RoamingOptions.Invoice.Private.TaxRate).ValueOr(() => DefaultModel.TaxRate.Value)
            );
        public void Write(PrivateInvoiceOptions model)
        {
            if (model is null)
            {
                throw new ArgumentNullException(nameof(model));
            }
            Store.Set<RoamingOptions.Invoice.AddressKind>(RoamingOptions.Invoice.Private.AddressKind, model.AddressKind.Value.FromDomain());
            Store.Set<string>(RoamingOptions.Invoice.Private.Description, model.Description.Value);
            Store.Set<decimal>(RoamingOptions.Invoice.Private.TaxRate, model.TaxRate.Value);
        }
    }
}
