/*
 * Distinguishes criminal from civil cases; zero, the default value, is Criminal.
 */
using System.Xml.Serialization;

namespace ZALDERIX.Data.Settings.Roaming.V1.UserInformation
{
    public enum CaseType
    {
        [XmlEnum(Name="Criminal")]
        Criminal = 0,

        [XmlEnum(Name="Civil")]
        Civil = 1
    }
}
