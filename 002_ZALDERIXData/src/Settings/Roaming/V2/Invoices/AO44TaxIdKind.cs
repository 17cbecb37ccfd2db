using System.Xml.Serialization;

namespace ZALDERIX.Data.Settings.Roaming.V2.Invoices
{
    /// <summary>
    /// Tax identifier choice for AO44; None comes first, so it is the default.
    /// </summary>
    public enum AO44TaxIdKind
    {
        [XmlEnum]
        None,

        [XmlEnum]
        SSN,

        [XmlEnum]
        EIN,
    }
}
