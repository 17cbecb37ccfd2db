/*
 * Plain XML-serializable record of one certification: its name and an optional date, left null
 * when no date is known.
 */
using System;
using System.Xml.Serialization;

namespace ZALDERIX.Data.Settings.Roaming.V2
{
    public sealed class Certification
    {
        [XmlElement] public string Name { get; set; }
        [XmlElement] public DateTime? Date { get; set; }
    }
}
