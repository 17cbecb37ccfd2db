using System;
using DynamicData.Kernel;

using ZALDERIX.Domain;
using ZALDERIX.Domain.Models.Settings.Invoices;

namespace ZALDERIX.Data.PersistenceStores.Roaming
{
    public sealed class AO44InvoiceOptionsPersistenceStore : IPersistenceStore<AO44InvoiceOptions>
    {
        private RoamingStore Store { get; }
        /// <summary>
        /// Supplies the fallback for each option that Read finds missing, and is never null after
        /// construction.
        /// </summary>
        private AO44InvoiceOptions DefaultModel { get; }

        public AO44InvoiceOptionsPersistenceStore(RoamingStore store, AO44InvoiceOptions defaultModel = null)
        {
            if (store == null)
                throw new ArgumentNullException(nameof(store));

            this.Store = store;
            // When defaultModel is omitted, a freshly constructed AO44InvoiceOptions takes its
            // place, so Read always has fallbacks to draw on.
            this.DefaultModel = defaultModel ?? new AO44InvoiceOptions();
        }

        public AO44InvoiceOptions Read()
        {
            return new AO44InvoiceOptions(
                addressKind: Store.Get(RoamingOptions.Invoice.AO44.AddressKind)
                    .ConvertOr(x => x.ToDomain(), () => DefaultModel.AddressKind.Value),
                signatureOptions: new SignatureOptions(
                    signatureDateKind: Store.Get(RoamingOptions.Invoice.AO44.SignatureDateKind)
                        .ConvertOr(x => x.ToDomain(), () => DefaultModel.SignatureOptions.SignatureDateKind.Value),
                    signature: Store.Get(RoamingOptions.Invoice.AO44.Signature).ValueOr(() => DefaultModel.SignatureOptions.Signature.Value)
                ),
                description: Store.Get(RoamingOptions.Invoice.AO44.Description).ValueOr(() => DefaultModel.Description.Value),
                taxIdKind: Store.Get(RoamingOptions.Invoice.AO44.TaxIdKind)
                    .ConvertOr(x => x.ToDomain(), () => DefaultModel.TaxIdKind.Value),
                caseKind: Store.Get(RoamingOptions.Invoice.AO44.CaseKind)
                    .ConvertOr(x => x.ToDomain(), () => DefaultModel.CaseKind.Value),
                showAllPageRates: Store.Get(RoamingOptions.Invoice.AO44.ShowAllPageRates).ValueOr(() => DefaultModel.ShowAllPageRates.Value),
                taxRate: Store.Get(RoamingOptions.Invoice.AO44.TaxRate).ValueOr(() => DefaultModel.TaxRate.Value),
                taxRoundingMethod: Store.Get(RoamingOptions.Invoice.AO44.TaxRoundingMethod)
                    .ConvertOr(x => x.ToDomain(), () => DefaultModel.TaxRoundingMethod.Value)
            );
        }

        public void Write(AO44InvoiceOptions domain)
        {
            // A null model is rejected before any entry is set.
            if (domain == null)
                throw new ArgumentNullException(nameof(domain));

            // All nine entries are overwritten on every call, including values equal to the
            // defaults, so a later Read takes them from the store rather than from DefaultModel.
            Store.Set(RoamingOptions.Invoice.AO44.AddressKind, domain.AddressKind.Value.FromDomain());
            Store.Set(RoamingOptions.Invoice.AO44.SignatureDateKind, domain.SignatureOptions.SignatureDateKind.Value.FromDomain());
            Store.Set(RoamingOptions.Invoice.AO44.Signature, domain.SignatureOptions.Signature.Value);
            Store.Set(RoamingOptions.Invoice.AO44.Description, domain.Description.Value);
            Store.Set(RoamingOptions.Invoice.AO44.TaxIdKind, domain.TaxIdKind.Value.FromDomain());
            Store.Set(RoamingOptions.Invoice.AO44.CaseKind, domain.CaseKind.Value.FromDomain());
            Store.Set(RoamingOptions.Invoice.AO44.ShowAllPageRates, domain.ShowAllPageRates.Value);
            Store.Set(RoamingOptions.Invoice.AO44.TaxRate, domain.TaxRate.Value);
            Store.Set(RoamingOptions.Invoice.AO44.TaxRoundingMethod, domain.TaxRoundingMethod.Value.FromDomain());
        }
    }
}
