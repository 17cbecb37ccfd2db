/*
 * Holds how the personal name is shown: whether in capitals, and the suffix and title strings.
 */
using XmlElementAttribute = System.Xml.Serialization.XmlElementAttribute;

namespace ZALDERIX.Data.Settings.Roaming.V2;

public sealed class PersonalDisplay
{
    [XmlElement]
    public bool AllCaps { get; set; }

    [XmlElement]
    public string Suffix { get; set; }

    [XmlElement]
    public string Title { get; set; }
}
