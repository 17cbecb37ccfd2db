/*
 * Converts a version-1 personal-information record into version-2 XML-serializable contact types.
 * BusinessContact.UpgradeFromV1 calls Address.UpgradeFromV1 on the same input, so one version-1
 * object fills both the business title and the address. Both methods throw on null input rather
 * than returning empty objects. This means a missing version-1 record must be handled before
 * either upgrade is called.
 */
using System.Xml.Serialization;
using V1 = ZALDERIX.Data.Settings.Roaming.V1;

namespace ZALDERIX.Data.Settings.Roaming.V2
{
    public sealed class Address
    {
        [XmlElement] public string Address1 { get; set; }
        [XmlElement] public string Address2 { get; set; }
        [XmlElement] public string City { get; set; }
        [XmlElement] public string State { get; set; }
        [XmlElement] public string Zip { get; set; }
        [XmlElement] public string Phone { get; set; }
        [XmlElement] public string Fax { get; set; }
        [XmlElement] public string Email { get; set; }

        /// <summary>
        /// Field names change on the way: State is read from the version-1 StateAsString, not from
        /// any other state member, and Zip is read from Zipcode. Every other field is copied under
        /// the same name.
        /// </summary>
        public static Address UpgradeFromV1(V1.UserInformation.PersonalInformation personalInformation)
        {
            if (personalInformation == null) { throw new System.ArgumentNullException(nameof(personalInformation)); }

            return new Address
            {
                Address1 = personalInformation.Address1,
                Address2 = personalInformation.Address2,
                City = personalInformation.City,
                State = personalInformation.StateAsString,
                Zip = personalInformation.Zipcode,
                Phone = personalInformation.Phone,
                Fax = personalInformation.Fax,
                Email = personalInformation.Email
            };
        }
    }

    public sealed class BusinessDisplay
    {
        [XmlElement] public string Title { get; set; }
    }

    public sealed class BusinessContact
    {
        [XmlElement] public BusinessDisplay BusinessDisplay { get; set; }

        [XmlElement] public Address Address { get; set; }

        /// <summary>
        /// Only BusinessTitle feeds the display part. The address part is delegated to
        /// Address.UpgradeFromV1, so a change to the address mapping affects both methods.
        /// </summary>
        public static BusinessContact UpgradeFromV1(V1.UserInformation.PersonalInformation personalInformation)
        {
            if (personalInformation == null) { throw new System.ArgumentNullException(nameof(personalInformation)); }

            // Both nested objects are always created, even when the version-1 title or address
            // fields are null, so consumers of a version-2 BusinessContact see non-null
            // BusinessDisplay and Address.
            return new BusinessContact
            {
                BusinessDisplay = new BusinessDisplay
                {
                    Title = personalInformation.BusinessTitle
                },
                Address = Address.UpgradeFromV1(personalInformation)
            };
        }
    }
}
