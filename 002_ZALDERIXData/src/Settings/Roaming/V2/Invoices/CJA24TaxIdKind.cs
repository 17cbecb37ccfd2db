using System.Xml.Serialization;

namespace ZALDERIX.Data.Settings.Roaming.V2.Invoices
{
    /// <summary>
    /// Identifier choices for CJA24; values count up from None at zero, so inserting members shifts
    /// numbers but not XML names.
    /// </summary>
    public enum CJA24TaxIdKind
    {
        [XmlEnum]
        None,

        [XmlEnum]
        AOEmployeeId,

        [XmlEnum]
        SSN,

        [XmlEnum]
        EIN,
    }
}
