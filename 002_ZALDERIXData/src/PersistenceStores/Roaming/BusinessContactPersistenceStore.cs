/*
 * Maps a business contact to and from separate roaming-store keys, one key per field. Read builds
 * the contact from the stored values. When a key has no value, it falls back to that field of the
 * default model. The business name comes from the authorization profile, not the roaming store.
 * Write is the reverse path for every field except the business name. It stores the state as its
 * abbreviation and phone and fax as their digits, so Read can parse them back.
 */
using System;
using ZALDERIX.Data.PersistenceStores.Local;
using ZALDERIX.Domain.Models;
using DynamicData.Kernel;

namespace ZALDERIX.Data.PersistenceStores.Roaming
{
    public sealed class BusinessContactPersistenceStore : IPersistenceStore<Domain.Models.Settings.BusinessContact>
    {
        private RoamingStore RoamingStore { get; }
        private IAuthorizationProfilePersistenceStore AuthorizationPersistenceStore { get; }
        private Domain.Models.Settings.BusinessContact DefaultModel { get; }

        /// <summary>
        /// Both stores are required and throw when null. A missing default model is replaced by a
        /// newly constructed contact, whose field values then act as the per-field fallbacks in
        /// Read.
        /// </summary>
        public BusinessContactPersistenceStore(RoamingStore roamingStore, IAuthorizationProfilePersistenceStore authorizationPersistenceStore, Domain.Models.Settings.BusinessContact defaultModel = null)
        {
            RoamingStore = roamingStore ?? throw new ArgumentNullException(nameof(roamingStore));
            AuthorizationPersistenceStore = authorizationPersistenceStore ?? throw new ArgumentNullException(nameof(authorizationPersistenceStore));
            DefaultModel = defaultModel ?? new Domain.Models.Settings.BusinessContact();
        }

        public Domain.Models.Settings.BusinessContact Read()
        {
            // Each fallback is a lambda, so the default model is read only for keys that have no
            // stored value. For example, a store holding a city but no zip yields the stored city
            // and the default zip.
            return new Domain.Models.Settings.BusinessContact(
                new Domain.Models.Settings.BusinessDisplay(
                AuthorizationPersistenceStore.GetInstance().BusinessName,
                RoamingStore.Get<string>(RoamingOptions.BusinessContact.Display.Title)
                    .ValueOr(() =>
                    DefaultModel.Display.Title.Value)), 
                new Address(
                    RoamingStore.Get(RoamingOptions.BusinessContact.Address.Address1).ValueOr(() => DefaultModel.Address.Address1.Value),
                    RoamingStore.Get(RoamingOptions.BusinessContact.Address.Address2).ValueOr(() => DefaultModel.Address.Address2.Value),
                    RoamingStore.Get(RoamingOptions.BusinessContact.Address.City).ValueOr(() => DefaultModel.Address.City.Value),
                    RoamingStore.Get(RoamingOptions.BusinessContact.Address.State).ConvertOr(x => x.SafeParse(), () => DefaultModel.Address.State.Value),
                    RoamingStore.Get(RoamingOptions.BusinessContact.Address.Zip).ValueOr(() => DefaultModel.Address.Zip.Value),
                    RoamingStore.Get(RoamingOptions.BusinessContact.Address.Phone).ConvertOr(x => PhoneNumber.ToPhoneNumber(x), () => DefaultModel.Address.Phone.Value),
                    RoamingStore.Get(RoamingOptions.BusinessContact.Address.Fax).ConvertOr(x => PhoneNumber.ToPhoneNumber(x), () => DefaultModel.Address.Fax.Value),
                    RoamingStore.Get(RoamingOptions.BusinessContact.Address.Email).ValueOr(() => DefaultModel.Address.Email.Value)
                    )
                );
        }

        /// <summary>
        /// A null contact throws before any key is touched. Otherwise the nine keys are overwritten
        /// one by one, and no key is set for the business name.
        /// </summary>
        public void Write(Domain.Models.Settings.BusinessContact domain)
        {
            if (domain == null)
            {
                throw new ArgumentNullException(nameof(domain));
            }

            RoamingStore.Set(RoamingOptions.BusinessContact.Display.Title, domain.Display.Title.Value);
            RoamingStore.Set(RoamingOptions.BusinessContact.Address.Address1, domain.Address.Address1.Value);
            RoamingStore.Set(RoamingOptions.BusinessContact.Address.Address2, domain.Address.Address2.Value);
            RoamingStore.Set(RoamingOptions.BusinessContact.Address.City, domain.Address.City.Value);
            // The state is saved as its abbreviation text, which Read turns back into a state
            // through SafeParse.
            RoamingStore.Set(RoamingOptions.BusinessContact.Address.State, domain.Address.State.Value.GetStateAttribute().Abbreviation);
            RoamingStore.Set(RoamingOptions.BusinessContact.Address.Zip, domain.Address.Zip.Value);
            // Phone and fax are saved as their digit strings and rebuilt on Read with
            // PhoneNumber.ToPhoneNumber.
            RoamingStore.Set(RoamingOptions.BusinessContact.Address.Phone, domain.Address.Phone.Value.Digits);
            RoamingStore.Set(RoamingOptions.BusinessContact.Address.Fax, domain.Address.Fax.Value.Digits);
            RoamingStore.Set(RoamingOptions.BusinessContact.Address.Email, domain.Address.Email.Value);
        }
    }
}
