/*
 * Holds the V2 settings for CJA24 invoices and builds them from the V1 Defaults and
 * PersonalInformation sections. Unlike AO44InvoiceOptions it carries no tax rate, rounding or
 * receiving party, so district data is not needed.
 */
using System;
using ZALDERIX.Data.Settings.Roaming.V1.UserInformation;

namespace ZALDERIX.Data.Settings.Roaming.V2.Invoices;

public sealed class CJA24InvoiceOptions
{
    [System.Xml.Serialization.XmlElement]
    public CJA24TaxIdKind TaxIdKind { get; set; }

    [System.Xml.Serialization.XmlElement]
    public AddressKind AddressKind { get; set; }

    [System.Xml.Serialization.XmlElement]
    public CaseKind CaseKind { get; set; }

    [System.Xml.Serialization.XmlElement]
    public SignatureDateKind SignatureDateKind { get; set; }

    [System.Xml.Serialization.XmlElement]
    public string Signature { get; set; }

    [System.Xml.Serialization.XmlElement]
    public string Description { get; set; }

    /// <summary>
    /// Both arguments must be non-null; the enums go through the same UpgradeFromV1 extensions as
    /// the AO44 upgrade, except TaxIdKind, which comes from CJAIdSelection and may be AOEmployeeId.
    /// </summary>
    public static CJA24InvoiceOptions UpgradeFromV1(
        Defaults defaults,
        PersonalInformation personalInformation)
    {
        if (defaults == null)
        {
            throw new ArgumentNullException(nameof(defaults));
        }

        if (personalInformation == null)
        {
            throw new ArgumentNullException(nameof(personalInformation));
        }

        return new CJA24InvoiceOptions()
        {
            AddressKind = personalInformation.BusinessNameUsage.UpgradeFromV1(),
            CaseKind = defaults.CaseType.UpgradeFromV1(),
            SignatureDateKind = defaults.SignatureDate.UpgradeFromV1(),
            Signature = defaults.Signature,
            Description = defaults.TranscriptDescription,
            TaxIdKind = defaults.CJAIdSelection.UpgradeFromV1()
        };
    }
}
