/*
 * Selects which identifier CJA prints: SSN, EIN, AOID or none; None is 3, so an unset value means
 * SSN.
 */
using System.Xml.Serialization;

namespace ZALDERIX.Data.Settings.Roaming.V1.UserInformation
{
    public enum CJAPrintedIdSelection
    {
        [XmlEnum(Name="SSN")]
        SSN = 0,

        [XmlEnum(Name="EIN")]
        EIN = 1,

        [XmlEnum(Name="AOID")]
        AOID = 2,

        [XmlEnum(Name="None")]
        None = 3
    }
}
