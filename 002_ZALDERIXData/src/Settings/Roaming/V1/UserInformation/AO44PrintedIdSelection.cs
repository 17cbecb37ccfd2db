/*
 * Selects which tax identifier the AO44 form prints; None is 2, so an unset value means SSN.
 */
using System.Xml.Serialization;

namespace ZALDERIX.Data.Settings.Roaming.V1.UserInformation
{
    public enum AO44PrintedIdSelection
    {
        [XmlEnum(Name="SSN")]
        SSN = 0,

        [XmlEnum(Name="EIN")]
        EIN = 1,

        [XmlEnum(Name="None")]
        None = 2
    }
}
