/*
 * Loads and saves federal district details as three roaming-store keys: the duty district, the
 * duty station and the tour-of-duty flag. Read takes each stored value. When a key is unset, it
 * takes the matching property of the default model. Write stores the three properties under the
 * same keys Read uses.
 */
using System;
using ZALDERIX.Data.PersistenceStores.Local;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models.Annotations;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Domain.Models.Settings.Invoices;
using DynamicData.Kernel;

namespace ZALDERIX.Data.PersistenceStores.Roaming
{
    public sealed class FederalDistrictInformationPersistenceStore : IPersistenceStore<FederalDistrictInformation>
    {
        private RoamingStore Store { get; }
        private FederalDistrictInformation DefaultModel { get; }

        public FederalDistrictInformationPersistenceStore(RoamingStore store, FederalDistrictInformation defaultModel = null)
        {
            Store = store ?? throw new ArgumentNullException(nameof(store));
            // When no default is supplied, Read falls back to no district, an empty station and
            // false, as set explicitly here.
            DefaultModel = defaultModel ?? new FederalDistrictInformation() { DutyDistrict = DynamicData.Kernel.Optional.None<FederalDistrict>(), DutyStation = "", TourOfDuty = false};
        }

        public FederalDistrictInformation Read()
        {
            // OptionalOr keeps the district optional. A stored district is wrapped, and an unset
            // key yields the default's Optional, which is None with the built-in default, so no
            // district has to be invented.
            return new FederalDistrictInformation()
            {
                DutyDistrict = Store.Get<FederalDistrict>(RoamingOptions.FederalDistrictInformation.DutyDistrict).OptionalOr(() => DefaultModel.DutyDistrict),
                DutyStation = Store.Get<string>(RoamingOptions.FederalDistrictInformation.DutyStation).ValueOr(() => DefaultModel.DutyStation),
                TourOfDuty = Store.Get<bool>(RoamingOptions.FederalDistrictInformation.TourOfDuty).ValueOr(() => DefaultModel.TourOfDuty)
            };
        }

        /// <summary>
        /// A null argument throws before any key is written.
        /// </summary>
        public void Write(FederalDistrictInformation domain)
        {
            if (domain == null)
            {
                throw new ArgumentNullException(nameof(domain));
            }

            Store.Set(RoamingOptions.FederalDistrictInformation.DutyDistrict, domain.DutyDistrict);
            Store.Set(RoamingOptions.FederalDistrictInformation.DutyStation, domain.DutyStation);
            Store.Set(RoamingOptions.FederalDistrictInformation.TourOfDuty, domain.TourOfDuty);
        }
    }
}
