using System;
using ZALDERIX.Data.PersistenceStores.Local;
using ZALDERIX.Domain.Models.Annotations;
using ZALDERIX.Domain.Models.Settings.Invoices;
using DynamicData.Kernel;

namespace ZALDERIX.Data.PersistenceStores.Roaming
{
    public sealed class CJA24InvoiceOptionsPersistenceStore : IPersistenceStore<CJA24VoucherOptions>
    {
        private RoamingStore Store { get; }
        private CJA24VoucherOptions DefaultModel { get; }

        /// <summary>
        /// The store is required and throws when null. Without a default model, a newly constructed
        /// CJA24VoucherOptions supplies the fallback values.
        /// </summary>
        public CJA24InvoiceOptionsPersistenceStore(RoamingStore store, CJA24VoucherOptions defaultModel = null)
        {
            Store = store ?? throw new ArgumentNullException(nameof(store));
            DefaultModel = defaultModel ?? new CJA24VoucherOptions();
        }

        public CJA24VoucherOptions Read()
        {
            return new CJA24VoucherOptions(
                Store.Get<RoamingOptions.Invoice.AddressKind>(RoamingOptions.Invoice.CJA24.AddressKind).ConvertOr(x => x.ToDomain(), () => DefaultModel.AddressKind.Value),
                Store.Get<RoamingOptions.Invoice.CaseKind>(RoamingOptions.Invoice.CJA24.CaseKind).ConvertOr(x => x.ToDomain(), () => DefaultModel.CaseKind.Value),
                new SignatureOptions(Store.Get<RoamingOptions.Invoice.SignatureDateKind>(RoamingOptions.Invoice.CJA24.SignatureDateKind).ConvertOr(x => x.ToDomain(), () => DefaultModel.SignatureOptions.SignatureDateKind.Value),
                Store.Get(RoamingOptions.Invoice.CJA24.Signature).ValueOr(() => DefaultModel.SignatureOptions.Signature.Value)),
                Store.Get(RoamingOptions.Invoice.CJA24.Description).ValueOr(() => DefaultModel.Description.Value),
                Store.Get<RoamingOptions.Invoice.CJA24.CJA24TaxIdKind>(RoamingOptions.Invoice.CJA24.TaxIdKind).ConvertOr(x => x.ToDomain(), () => DefaultModel.TaxIdKind.Value));
        }

        /// <summary>
        /// A null argument throws before any key is written. Otherwise all six keys are overwritten
        /// in turn, with the signature options split back into two keys.
        /// </summary>
        public void Write(CJA24VoucherOptions domain)
        {
            if (domain == null)
            {
                throw new ArgumentNullException(nameof(domain));
            }

            Store.Set(RoamingOptions.Invoice.CJA24.AddressKind, domain.AddressKind.Value.FromDomain());
            Store.Set(RoamingOptions.Invoice.CJA24.CaseKind, domain.CaseKind.Value.FromDomain());
            Store.Set(RoamingOptions.Invoice.CJA24.SignatureDateKind, domain.SignatureOptions.SignatureDateKind.Value.FromDomain());
            Store.Set(RoamingOptions.Invoice.CJA24.Signature, domain.SignatureOptions.Signature.Value);
            Store.Set(RoamingOptions.Invoice.CJA24.Description, domain.Description.Value);
            Store.Set(RoamingOptions.Invoice.CJA24.TaxIdKind, domain.TaxIdKind.Value.FromDomain());
        }
    }
}
