/*
 * Selects the AO44 signature date: today, the invoice's date, or none; zero, the default, is
 * Today.
 */
using System.Xml.Serialization;

namespace ZALDERIX.Data.Settings.Roaming.V1.UserInformation
{
    public enum AO44PrintedSignatureDate
    {
        [XmlEnum(Name="Today")]
        Today = 0,

        [XmlEnum(Name="Invoice")]
        Invoice = 1,

        [XmlEnum(Name="None")]
        None = 2
    }
}
