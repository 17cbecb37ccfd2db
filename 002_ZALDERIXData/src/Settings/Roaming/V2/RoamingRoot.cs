using System;
using System.Collections.Generic;
using System.Linq;
using ZALDERIX.Data.Settings.Roaming.V1.UserInformation;
using ZALDERIX.Data.Settings.Roaming.V2.Invoices;
using ElementXmlArray = System.Xml.Serialization.XmlElementAttribute;
using RootXmlArray = System.Xml.Serialization.XmlRootAttribute;

namespace ZALDERIX.Data.Settings.Roaming.V2;

[RootXmlArray("RoamingConfiguration")]
public sealed class RoamingRoot
{
    [ElementXmlArray]
    public PersonalContact PersonalContact { get; set; }

    [ElementXmlArray]
    public BusinessContact BusinessContact { get; set; }

    [ElementXmlArray]
    public List<Certification> Certifications { get; set; }

    [ElementXmlArray]
    public FederalDistrictInformation FederalDistrictInformation { get; set; }

    [ElementXmlArray]
    public TaxIdentifiers TaxIdentifiers { get; set; }

    [ElementXmlArray]
    public AO44InvoiceOptions AO44InvoiceOptions { get; set; }

    [ElementXmlArray]
    public CJA24InvoiceOptions CJA24InvoiceOptions { get; set; }

    [ElementXmlArray]
    public SF1034VoucherOptions SF1034InvoiceOptions { get; set; }

    [ElementXmlArray]
    public TimeAttendance TimeAttendance { get; set; }

    public void UpgradeFromV1(ZALDERIX.Data.Settings.Roaming.V1.UserInformation.RoamingRoot userInformation)
    {
        if (userInformation == null)
        {
            throw new ArgumentNullException(nameof(userInformation));
        }

        PersonalContact = PersonalContact.UpgradeFromV1(userInformation.PersonalInformation);
        BusinessContact = BusinessContact.UpgradeFromV1(userInformation.PersonalInformation);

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
