using System.Xml.Serialization;

namespace ZALDERIX.Data.Settings.Roaming.V2.Invoices
{
    /// <summary>
    /// Criminal or civil case; Criminal is implicitly zero, the default value.
    /// </summary>
    public enum CaseKind
    {
        [XmlEnum]
        Criminal,

        [XmlEnum]
        Civil,
    }
}
