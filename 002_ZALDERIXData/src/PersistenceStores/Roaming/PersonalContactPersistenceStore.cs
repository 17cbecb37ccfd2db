/*
 * Reads and writes the user's personal contact settings in the roaming store. Read builds a
 * PersonalContact from a display part and an address part. Each field comes from its roaming key,
 * or from the default model when the key yields no value. The full name is the exception: it comes
 * from the authorization profile store on every read. Write stores the same fields back and turns
 * the state and phone numbers into plain strings that Read parses again, so both sides of each
 * conversion must change together.
 */
using System;
using DynamicData.Kernel;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Settings;

namespace ZALDERIX.Data.PersistenceStores.Roaming
{
    public sealed class PersonalContactPersistenceStore : IPersistenceStore<PersonalContact>
    {
        RoamingStore Store { get; }
        IAuthorizationProfilePersistenceStore AuthorizationPersistenceStore { get; }

        PersonalContact DefaultModel { get; }

        public PersonalContactPersistenceStore(RoamingStore store, IAuthorizationProfilePersistenceStore authorizationPersistenceStore, PersonalContact defaultModel = null)
        {
            Store = store ?? throw new ArgumentNullException(nameof(store));
            AuthorizationPersistenceStore = authorizationPersistenceStore ?? throw new ArgumentNullException(nameof(authorizationPersistenceStore));
            DefaultModel = defaultModel ?? new PersonalContact();
        }

        /// <summary>
        /// The fallback lambdas run only when the optional from the store is empty, so the default
        /// model is read per field and only for missing keys. The name is not among the stored
        /// keys: each Read asks GetInstance for the current profile and casts its FullName to Name.
        /// </summary>
        public PersonalContact Read() =>
            new PersonalContact(
                new PersonalDisplay(
                    (Name) AuthorizationPersistenceStore.GetInstance().FullName,
                    Store.Get<bool>(RoamingOptions.PersonalContact.Display.AllCaps).ValueOr(() => DefaultModel.Display.AllCaps.Value),
                    Store.Get<string>(RoamingOptions.PersonalContact.Display.Suffix).ValueOr(() => DefaultModel.Display.Suffix.Value),
                    Store.Get<string>(RoamingOptions.PersonalContact.Display.Title).ValueOr(() => DefaultModel.Display.Title.Value)
                ),
                new Address(
                    Store.Get<string>(RoamingOptions.PersonalContact.Address.Address1).ValueOr(() => DefaultModel.Address.Address1.Value),
                    Store.Get<string>(RoamingOptions.PersonalContact.Address.Address2).ValueOr(() => DefaultModel.Address.Address2.Value),
                    Store.Get<string>(RoamingOptions.PersonalContact.Address.City).ValueOr(() => DefaultModel.Address.City.Value),
                    Store.Get<string>(RoamingOptions.PersonalContact.Address.State).ConvertOr(x => x.SafeParse(), () => DefaultModel.Address.State.Value),
                    Store.Get<string>(RoamingOptions.PersonalContact.Address.Zip).ValueOr(() => DefaultModel.Address.Zip.Value),
                    Store.Get<string>(RoamingOptions.PersonalContact.Address.Phone).ConvertOr(x => PhoneNumber.ToPhoneNumber(x), () => DefaultModel.Address.Phone.Value),
                    Store.Get<string>(RoamingOptions.PersonalContact.Address.Fax).ConvertOr(x => PhoneNumber.ToPhoneNumber(x), () => DefaultModel.Address.Fax.Value),
                    Store.Get<string>(RoamingOptions.PersonalContact.Address.Email).ValueOr(() => DefaultModel.Address.Email.Value)
                )
            );

        /// <summary>
        /// Writes every field except the name, which belongs to the authorization profile and is
        /// left untouched here. The null check comes before any Set, so a null argument changes no
        /// key.
        /// </summary>
        public void Write(PersonalContact domain)
        {
            if (domain is null)
            {
                throw new ArgumentNullException(nameof(domain));
            }

            Store.Set<bool>(RoamingOptions.PersonalContact.Display.AllCaps, domain.Display.AllCaps.Value);
            Store.Set<string>(RoamingOptions.PersonalContact.Display.Suffix, domain.Display.Suffix.Value);
            Store.Set<string>(RoamingOptions.PersonalContact.Display.Title, domain.Display.Title.Value);

            Store.Set<string>(RoamingOptions.PersonalContact.Address.Address1, domain.Address.Address1.Value);
            Store.Set<string>(RoamingOptions.PersonalContact.Address.Address2, domain.Address.Address2.Value);
            Store.Set<string>(RoamingOptions.PersonalContact.Address.City, domain.Address.City.Value);
            // The state is stored as the abbreviation from its state attribute, and Read turns
            // that text back into a state with SafeParse.
            Store.Set<string>(RoamingOptions.PersonalContact.Address.State, domain.Address.State.Value.GetStateAttribute().Abbreviation);
            Store.Set<string>(RoamingOptions.PersonalContact.Address.Zip, domain.Address.Zip.Value);
            // Phone and fax are stored as their Digits strings and rebuilt by
            // PhoneNumber.ToPhoneNumber on Read.
            Store.Set<string>(RoamingOptions.PersonalContact.Address.Phone, domain.Address.Phone.Value.Digits);
            Store.Set<string>(RoamingOptions.PersonalContact.Address.Fax, domain.Address.Fax.Value.Digits);
            Store.Set<string>(RoamingOptions.PersonalContact.Address.Email, domain.Address.Email.Value);
        }
    }
}
