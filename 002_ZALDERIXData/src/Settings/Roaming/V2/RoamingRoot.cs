/*
 * Serves as the root of the V2 roaming settings XML, written under the element
 * RoamingConfiguration, with one property per section. UpgradeFromV1 fills the sections in place
 * from a V1 root, each through that section's own upgrade method, and turns the V1 certification
 * dates into a named list. It leaves SF1034InvoiceOptions as it was and clears TimeAttendance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALDERIX.Data.Settings.Roaming.V1.UserInformation;
using ZALDERIX.Data.Settings.Roaming.V2.Invoices;
using System.Xml.Serialization;

namespace ZALDERIX.Data.Settings.Roaming.V2;

[XmlRoot("RoamingConfiguration")]
public sealed class RoamingRoot
{
    [XmlElement]
    public PersonalContact PersonalContact { get; set; }

    [XmlElement]
    public BusinessContact BusinessContact { get; set; }

    [XmlElement]
    public List<Certification> Certifications { get; set; }

    [XmlElement]
    public FederalDistrictInformation FederalDistrictInformation { get; set; }

    [XmlElement]
    public TaxIdentifiers TaxIdentifiers { get; set; }

    [XmlElement]
    public AO44InvoiceOptions AO44InvoiceOptions { get; set; }

    [XmlElement]
    public CJA24InvoiceOptions CJA24InvoiceOptions { get; set; }

    [XmlElement]
    public SF1034VoucherOptions SF1034InvoiceOptions { get; set; }

    [XmlElement]
    public TimeAttendance TimeAttendance { get; set; }

    public void UpgradeFromV1(ZALDERIX.Data.Settings.Roaming.V1.UserInformation.RoamingRoot userInformation)
    {
        if (userInformation == null)
        {
            throw new ArgumentNullException(nameof(userInformation));
        }

        // Sections are assigned one by one, so an exception from a later step, such as an unmapped
        // enum value, leaves the earlier properties already replaced.
        PersonalContact = PersonalContact.UpgradeFromV1(userInformation.PersonalInformation);
        BusinessContact = BusinessContact.UpgradeFromV1(userInformation.PersonalInformation);

        // Three candidates are built and only those whose date is neither null nor
        // DateTime.MinValue are kept; with only the FCRR date set the list holds one entry named
        // USCRA FCRR. The third takes its name from OtherRealtimeCertification as stored.
        Certifications = new List<Certification>()
        {
            new Certification() { Name = "NCRA CRR", Date = userInformation.DistrictInformation.CRRCertificationDate },
            new Certification() { Name = "USCRA FCRR", Date = userInformation.DistrictInformation.FCRRCertificationDate },
            new Certification() { Name = userInformation.DistrictInformation.OtherRealtimeCertification, Date = userInformation.DistrictInformation.OtherRealtimeCertificationDate }
        }
        .Where(c => c.Date != null && c.Date != DateTime.MinValue)
        .ToList();

        FederalDistrictInformation = FederalDistrictInformation.UpgradeFromV1(userInformation.DistrictInformation);
        TaxIdentifiers = TaxIdentifiers.UpgradeFromV1(userInformation.PersonalInformation);
        AO44InvoiceOptions = AO44InvoiceOptions.UpgradeFromV1(
            userInformation.Defaults,
            userInformation.DistrictInformation,
            userInformation.PersonalInformation);
        CJA24InvoiceOptions = CJA24InvoiceOptions.UpgradeFromV1(
            userInformation.Defaults,
            userInformation.PersonalInformation);

        TimeAttendance = null;
    }
}
