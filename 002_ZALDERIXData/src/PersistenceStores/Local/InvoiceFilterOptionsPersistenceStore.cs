using DynamicData.Kernel;
using ZALDERIX.Domain.Models.Settings.Invoices.Filter;

namespace ZALDERIX.Data.PersistenceStores.Local
{
    public sealed class InvoiceFilterOptionsPersistenceStore : IPersistenceStore<InvoiceFilterOptions>
    {
        private LocalStore Store { get; }

        private InvoiceFilterOptions DefaultModel { get; }

        public InvoiceFilterOptionsPersistenceStore(LocalStore store, InvoiceFilterOptions defaultModel = null)
        {
            Store = store ?? throw new System.ArgumentNullException(nameof(store));
            DefaultModel = defaultModel ?? new InvoiceFilterOptions();
        }

        public InvoiceFilterOptions Read()
        {
            // Each key falls back on its own. For example, a store holding only FilterType gives
            // the stored type with the default subject and the default count.
            return new InvoiceFilterOptions(Store.Get(LocalOptions.InvoiceFilter.FilterSubject)
                        .ConvertOr(x => LocalOptions.ToDomain(x), () => DefaultModel.FilterSubject),
                    Store.Get(LocalOptions.InvoiceFilter.FilterType).ConvertOr(x => LocalOptions.ToDomain(x), () => DefaultModel.FilterType),
                    new MostRecentCountFilter(
                        Store.Get(LocalOptions.InvoiceFilter.MostRecentCount).ConvertOr(x => x, () => DefaultModel.MostRecentCountFilter.Count)));
        }

        public void Write(InvoiceFilterOptions domain)
        {
            if (domain is null)
                throw new System.ArgumentNullException(nameof(domain));

            Store.Set(LocalOptions.InvoiceFilter.FilterSubject, LocalOptions.FromDomain(domain.FilterSubject));
            Store.Set(LocalOptions.InvoiceFilter.FilterType, LocalOptions.FromDomain(domain.FilterType));
            // The count is stored as the raw number, with no enum conversion.
            Store.Set(LocalOptions.InvoiceFilter.MostRecentCount, domain.MostRecentCountFilter.Count);
        }
    }
}
