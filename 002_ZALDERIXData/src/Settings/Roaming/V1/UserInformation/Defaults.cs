/*
 * Holds the V1 per-user invoice defaults as XML elements; AO44InvoiceOptions and
 * CJA24InvoiceOptions read them when upgrading to V2.
 */
using XmlElementAttribute = System.Xml.Serialization.XmlElementAttribute;

namespace ZALDERIX.Data.Settings.Roaming.V1.UserInformation;

public sealed class Defaults
{
    /// <summary>
    /// Three selections start at None, which stays when the element is absent from the XML;
    /// CaseType and ReceivingParty start at their enums' zero value.
    /// </summary>
    [XmlElement]
    public AO44PrintedIdSelection AO44IdSelection { get; set; } = AO44PrintedIdSelection.None;

    [XmlElement]
    public CaseType CaseType { get; set; }

    [XmlElement]
    public CJAPrintedIdSelection CJAIdSelection { get; set; } = CJAPrintedIdSelection.None;

    [XmlElement]
    public ReceivingParty ReceivingParty { get; set; }

    [XmlElement]
    public string Signature { get; set; }

    [XmlElement]
    public AO44PrintedSignatureDate SignatureDate { get; set; } = AO44PrintedSignatureDate.None;

    [XmlElement]
    public bool ShowAllRatesOnAO44 { get; set; }

    [XmlElement]
    public string TranscriptDescription { get; set; }
}
