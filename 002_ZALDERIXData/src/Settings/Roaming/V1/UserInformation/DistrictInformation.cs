/*
 * Holds the V1 district, certification and sales tax settings as XML elements; RoamingRoot turns
 * its dates into Certifications and AO44InvoiceOptions takes SalesTaxRate as its TaxRate.
 */
using System;
using XmlElementAttribute = System.Xml.Serialization.XmlElementAttribute;

namespace ZALDERIX.Data.Settings.Roaming.V1.UserInformation;

public sealed class DistrictInformation
{
    [XmlElement]
    public string DutyDistrict { get; set; }
    
    [XmlElement]
    public string DutyStation { get; set; }

    [XmlElement]
    public string LocationCode { get; set; }

    /// <summary>
    /// The element names are fixed here, so renaming these properties keeps existing files
    /// readable, but changing ElementName would not.
    /// </summary>
    [XmlElement(ElementName = "NCRA_CRR_CertificationDate")]
    public DateTime? CRRCertificationDate { get; set; }

    [XmlElement(ElementName = "USCRA_FCRR_CertificationDate")]
    public DateTime? FCRRCertificationDate { get; set; }
    
    [XmlElement]
    public string OtherRealtimeCertification { get; set; }
    
    [XmlElement]
    public DateTime? OtherRealtimeCertificationDate { get; set; }

    [XmlElement]
    public bool ProratePrivateOfficialExpenses { get; set; }
    
    [XmlElement]
    public bool LeaveAct { get; set; }
    
    [XmlElement]
    public decimal SalesTaxRate { get; set; }
}
