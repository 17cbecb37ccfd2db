/*
 * Holds the ExpandEvents flag and DefaultCity string; RoamingRoot.UpgradeFromV1 sets this section
 * to null.
 */
using System.Xml.Serialization;

namespace ZALDERIX.Data.Settings.Roaming.V2;

public sealed class TimeAttendance
{
    [XmlElement]
    public bool ExpandEvents { get; set; }

    [XmlElement]
    public string DefaultCity { get; set; }
}
