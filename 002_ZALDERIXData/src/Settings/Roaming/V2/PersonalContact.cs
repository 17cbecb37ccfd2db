/*
 * Holds the V2 personal name display options and address, built from the V1 PersonalInformation
 * section.
 */
using System;
using XmlElementAttribute = System.Xml.Serialization.XmlElementAttribute;
using ZALDERIX.Data.Settings.Roaming.V1.UserInformation;

namespace ZALDERIX.Data.Settings.Roaming.V2;

public sealed class PersonalContact
{
    [XmlElement]
    public PersonalDisplay PersonalDisplay { get; set; }

    [XmlElement]
    public Address Address { get; set; }

    /// <summary>
    /// The caps flag, suffix and title are copied into a new PersonalDisplay, and the address is
    /// left to Address.UpgradeFromV1 with the same section; a null section throws
    /// ArgumentNullException before either.
    /// </summary>
    public static PersonalContact UpgradeFromV1(PersonalInformation personalInformation)
    {
        if (personalInformation == null)
        {
            throw new ArgumentNullException(nameof(personalInformation));
        }

        return new PersonalContact()
        {
            PersonalDisplay = new PersonalDisplay()
            {
                AllCaps = personalInformation.DisplayNameInCaps,
                Suffix = personalInformation.NameSuffix,
                Title = personalInformation.Title
            },

            Address = Address.UpgradeFromV1(personalInformation)
        };
    }
}
