/*
 * Holds the AOEmployeeId, SSN and EIN strings as XML elements, copied from the V1
 * PersonalInformation section.
 */
using System;
using ZALDERIX.Data.Settings.Roaming.V1.UserInformation;

namespace ZALDERIX.Data.Settings.Roaming.V2;

public sealed class TaxIdentifiers
{
    [System.Xml.Serialization.XmlElement]
    public string AOEmployeeId { get; set; }

    [System.Xml.Serialization.XmlElement]
    public string SSN { get; set; }

    [System.Xml.Serialization.XmlElement]
    public string EIN { get; set; }

    /// <summary>
    /// A null section throws ArgumentNullException; otherwise the three strings are copied
    /// unchanged, null or empty ones included, with no format check.
    /// </summary>
    public static TaxIdentifiers UpgradeFromV1(
        PersonalInformation personalInformation)
    {
        if (personalInformation == null)
        {
            throw new ArgumentNullException(nameof(personalInformation));
        }

        return new TaxIdentifiers()
        {
            AOEmployeeId = personalInformation.AOEmployeeId,
            SSN = personalInformation.SSN,
            EIN = personalInformation.EIN
        };
    }
}
