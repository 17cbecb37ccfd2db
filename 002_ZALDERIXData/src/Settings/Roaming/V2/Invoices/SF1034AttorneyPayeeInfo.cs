/*
 * Holds the approver, certifying officer and PerName strings, each with a title, that
 * SF1034VoucherOptions keeps for the attorney payee; all six are stored as XML elements.
 */
using XmlElementAttribute = System.Xml.Serialization.XmlElementAttribute;

namespace ZALDERIX.Data.Settings.Roaming.V2.Invoices;

public sealed class SF1034AttorneyPayeeInfo
{
    [XmlElement]
    public string Approver { get; set; }

    [XmlElement]
    public string ApproverTitle { get; set; }

    [XmlElement]
    public string CertifyingOfficer { get; set; }

    [XmlElement]
    public string CertifyingOfficerTitle { get; set; }

    [XmlElement]
    public string PerName { get; set; }

    [XmlElement]
    public string PerTitle { get; set; }
}
