using System.Xml.Serialization;
using ZALDERIX.Domain;

namespace ZALDERIX.Data.Settings.Roaming.V2.Invoices
{
    /// <summary>
    /// A bare XmlEnum keeps each member name as its XML text; Government is implicitly zero.
    /// </summary>
    public enum AO44ReceivingPartyKind
    {
        [XmlEnum]
        Government,

        [XmlEnum]
        Private,
    }
}
