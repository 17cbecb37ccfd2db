/*
 * Saves and loads the certification list as a single roaming-store value holding a list of
 * name-and-date entries. Read projects each stored entry into a domain certification. When nothing
 * is stored, it uses the default model's certifications instead. Write performs the reverse
 * projection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALDERIX.Data.PersistenceStores.Local;
using ZALDERIX.Domain.Models.Settings;
using DynamicData.Kernel;
namespace ZALDERIX.Data.PersistenceStores.Roaming
{
    public sealed class CertificationCollectionPersistenceStore : IPersistenceStore<CertificationCollection>
    {
        private RoamingStore Store { get; }
        private CertificationCollection DefaultModel { get; }

        public CertificationCollectionPersistenceStore(RoamingStore store, CertificationCollection defaultModel = null)
        {
            Store = store ?? throw new ArgumentNullException(nameof(store));
            DefaultModel = defaultModel ?? new CertificationCollection();
        }

        public CertificationCollection Read()
        {
            // The Select is handed to the constructor as a deferred query, not a materialised
            // list.
            return new CertificationCollection(
                Store.Get<List<RoamingOptions.Certification>>(RoamingOptions.Certifications)
                .ConvertOr(x => x.Select(y => new Domain.Models.Settings.Certification(y.Name, y.Date)), () => DefaultModel.Certifications));
        }

        public void Write(CertificationCollection domain)
        {
            if (domain == null)
            {
                throw new ArgumentNullException(nameof(domain));
            }

            // ToList materialises the projection, so the store receives a concrete List, the same
            // type Read requests through Get<List<...>>.
            Store.Set(
                RoamingOptions.Certifications,
                domain.Certifications.Select(c => new RoamingOptions.Certification
                {
                    Name = c.Name.Value,
                    Date = c.Date.Value
                }).ToList());
            
        }
    }
}
