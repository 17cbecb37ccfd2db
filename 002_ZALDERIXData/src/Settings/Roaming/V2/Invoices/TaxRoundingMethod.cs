using System.Xml.Serialization;
using ZALDERIX.Domain;

namespace ZALDERIX.Data.Settings.Roaming.V2.Invoices
{
    /// <summary>
    /// How tax amounts are rounded: nearest, down or up; Nearest is zero, the default.
    /// </summary>
    public enum TaxRoundingMethod
    {
        [XmlEnum]
        Nearest = 0,
        
        [XmlEnum]
        Down = 1,

        [XmlEnum]
        Up = 2
    }
}
