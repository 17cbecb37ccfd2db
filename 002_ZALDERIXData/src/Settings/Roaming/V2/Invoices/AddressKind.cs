using System.Xml.Serialization;
using ZALDERIX.Domain;

namespace ZALDERIX.Data.Settings.Roaming.V2.Invoices
{
    /// <summary>
    /// Picks a personal or business address; Personal is zero and the default.
    /// </summary>
    public enum AddressKind
    {
        [XmlEnum]
        Personal = 0,

        [XmlEnum]
        Business = 1
    }
}
