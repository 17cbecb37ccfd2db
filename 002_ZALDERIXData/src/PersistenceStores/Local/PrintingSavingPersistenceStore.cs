using System;
using DynamicData.Kernel;
using ZALDERIX.Domain.Models.Settings;

namespace ZALDERIX.Data.PersistenceStores.Local
{
    public sealed class PrintingSavingPersistenceStore : IPersistenceStore<PrintingSaving>
    {
        private LocalStore Store { get; }

        private PrintingSaving DefaultModel { get; }

        public PrintingSavingPersistenceStore(LocalStore store, PrintingSaving defaultModel = null)
        {
            Store = store ?? throw new ArgumentNullException(nameof(store));
            DefaultModel = defaultModel ?? new PrintingSaving();
        }

        public PrintingSaving Read()
        {
            // Each key falls back independently. The fallback reads .Value of the default model's
            // field, so it is evaluated only when the key holds nothing.
            return new PrintingSaving(Store.Get(LocalOptions.PrintingSaving.PdfFileSaveAction).ConvertOr(x => LocalOptions.ToDomain(x),
                    () => DefaultModel.PdfFileSaveAction.Value),
                Store.Get(LocalOptions.PrintingSaving.XlsxFileSaveAction).ConvertOr(x => LocalOptions.ToDomain(x),
                    () => DefaultModel.XlsxFileSaveAction.Value));
        }

        public void Write(PrintingSaving domain)
        {
            if (domain is null)
                throw new ArgumentNullException(nameof(domain));

            // Both actions are read through .Value before conversion, and each is stored under its
            // own key.
            Store.Set(LocalOptions.PrintingSaving.PdfFileSaveAction, LocalOptions.FromDomain(domain.PdfFileSaveAction.Value));
            Store.Set(LocalOptions.PrintingSaving.XlsxFileSaveAction, LocalOptions.FromDomain(domain.XlsxFileSaveAction.Value));
        }
    }
}
