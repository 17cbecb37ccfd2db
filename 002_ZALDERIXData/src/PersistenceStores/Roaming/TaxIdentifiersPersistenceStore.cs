/*
 * Stores the three tax identifiers as strings under roaming keys and reads them back into a
 * TaxIdentifiers model. Any key that yields no value takes the matching field from the default
 * model, which is a parameterless TaxIdentifiers when none is passed in.
 */
using System;
using DynamicData.Kernel;
using ZALDERIX.Domain.Models.Settings;

namespace ZALDERIX.Data.PersistenceStores.Roaming
{
    public sealed class TaxIdentifiersPersistenceStore : IPersistenceStore<TaxIdentifiers>
    {
        RoamingStore Store { get; }

        TaxIdentifiers DefaultModel { get; }

        public TaxIdentifiersPersistenceStore(RoamingStore store, TaxIdentifiers defaultModel = null)
        {
            Store = store ?? throw new ArgumentNullException(nameof(store));
            DefaultModel = defaultModel ?? new TaxIdentifiers();
        }

        public TaxIdentifiers Read() =>
            new TaxIdentifiers(
                Store.Get<string>(RoamingOptions.TaxIdentifiers.AOEmployeeId).ValueOr(() => DefaultModel.AOEmployeeId.Value),
                Store.Get<string>(RoamingOptions.TaxIdentifiers.SSN).ValueOr(() => DefaultModel.SSN.Value),
                Store.Get<string>(RoamingOptions.TaxIdentifiers.EIN).ValueOr(() => DefaultModel.EIN.Value)
            );

        /// <summary>
        /// Each identifier's Value is written as is, with no conversion, and the null check runs
        /// before any key is changed.
        /// </summary>
        public void Write(TaxIdentifiers domain)
        {
            if (domain is null)
            {
                throw new ArgumentNullException(nameof(domain));
            }
            Store.Set<string>(RoamingOptions.TaxIdentifiers.AOEmployeeId, domain.AOEmployeeId.Value);
            Store.Set<string>(RoamingOptions.TaxIdentifiers.SSN, domain.SSN.Value);
            Store.Set<string>(RoamingOptions.TaxIdentifiers.EIN, domain.EIN.Value);
        }
    }
}
