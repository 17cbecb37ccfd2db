/*
 * Marks the receiving party as government or private; zero, the default, is Government.
 */
using System.Xml.Serialization;

namespace ZALDERIX.Data.Settings.Roaming.V1.UserInformation
{
    public enum ReceivingParty
    {
        [XmlEnum(Name="Government")]
        Government = 0,

        [XmlEnum(Name="Private")]
        Private = 1
    }
}
