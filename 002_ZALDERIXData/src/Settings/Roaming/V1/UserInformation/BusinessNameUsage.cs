/*
 * Selects the business name scope, All, Freelance or None, saved under those XmlEnum names; All is
 * zero.
 */
using System.Xml.Serialization;

namespace ZALDERIX.Data.Settings.Roaming.V1.UserInformation
{
    public enum BusinessNameUsage
    {
        [XmlEnum(Name="All")]
        All = 0,

        [XmlEnum(Name="Freelance")]
        Freelance = 1,

        [XmlEnum(Name="None")]
        None = 2
    }
}
