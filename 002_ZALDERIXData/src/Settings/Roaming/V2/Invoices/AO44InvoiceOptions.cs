/*
 * Holds the V2 settings for AO44 invoices and builds them from the V1 Defaults,
 * DistrictInformation and PersonalInformation sections. Each V1 enum goes through its own
 * UpgradeFromV1 extension, plain values are copied, and the tax rate comes from the district
 * section. Any enum value those extensions do not list throws NotImplementedException out of the
 * upgrade.
 */
using System;
using ZALDERIX.Data.Settings.Roaming.V1.UserInformation;

namespace ZALDERIX.Data.Settings.Roaming.V2.Invoices;

public sealed class AO44InvoiceOptions
{
    [System.Xml.Serialization.XmlElement]
    public AO44TaxIdKind TaxIdKind { get; set; }

    [System.Xml.Serialization.XmlElement]
    public AO44ReceivingPartyKind ReceivingPartyKind { get; set; }

    [System.Xml.Serialization.XmlElement]
    public bool ShowAllPageRates { get; set; }

    [System.Xml.Serialization.XmlElement]
    public decimal TaxRate { get; set; }

    [System.Xml.Serialization.XmlElement]
    public TaxRoundingMethod TaxRoundingMethod { get; set; }

    [System.Xml.Serialization.XmlElement]
    public AddressKind AddressKind { get; set; }

    [System.Xml.Serialization.XmlElement]
    public SignatureDateKind SignatureDateKind { get; set; }

    [System.Xml.Serialization.XmlElement]
    public string Signature { get; set; }

    [System.Xml.Serialization.XmlElement]
    public string Description { get; set; }

    [System.Xml.Serialization.XmlElement]
    public CaseKind CaseKind { get; set; }

    /// <summary>
    /// All three arguments are required and are checked in order, so the first null one is the one
    /// named in the ArgumentNullException.
    /// </summary>
    public static AO44InvoiceOptions UpgradeFromV1(
        Defaults defaults,
        DistrictInformation districtInformation,
        PersonalInformation personalInformation)
    {
        if (defaults == null)
        {
            throw new ArgumentNullException(nameof(defaults));
        }

        if (districtInformation == null)
        {
            throw new ArgumentNullException(nameof(districtInformation));
        }

        if (personalInformation == null)
        {
            throw new ArgumentNullException(nameof(personalInformation));
        }

        // AddressKind is Business only when BusinessNameUsage is All; TaxRoundingMethod is set to
        // Nearest instead of being read from any V1 value, and the signature and description text
        // are copied as they are, null included.
        return new AO44InvoiceOptions()
        {
            AddressKind = personalInformation.BusinessNameUsage.UpgradeFromV1(),
            SignatureDateKind = defaults.SignatureDate.UpgradeFromV1(),
            Signature = defaults.Signature,
            Description = defaults.TranscriptDescription,
            TaxIdKind = defaults.AO44IdSelection.UpgradeFromV1(),
            CaseKind = defaults.CaseType.UpgradeFromV1(),
            ReceivingPartyKind = defaults.ReceivingParty.UpgradeFromV1(),
            ShowAllPageRates = defaults.ShowAllRatesOnAO44,
            TaxRate = districtInformation.SalesTaxRate,
            TaxRoundingMethod = TaxRoundingMethod.Nearest
        };
    }
}
