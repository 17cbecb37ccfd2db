using System.Xml.Serialization;
using ZALDERIX.Domain;

namespace ZALDERIX.Data.Settings.Roaming.V2.Invoices
{
    /// <summary>
    /// Which signature date to print: none, today, or the entry's; None is zero.
    /// </summary>
    public enum SignatureDateKind
    {
        [XmlEnum]
        None,

        [XmlEnum]
        Today,

        [XmlEnum]
        Entry
    }
}
