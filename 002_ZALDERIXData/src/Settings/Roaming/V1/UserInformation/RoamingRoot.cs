/*
 * Root of the roaming user information XML, holding the personal, district and default sections.
 */
#nullable enable
using System.Xml.Serialization;

namespace ZALDERIX.Data.Settings.Roaming.V1.UserInformation;

[XmlRoot(ElementName = "UserInformation")]
public sealed class RoamingRoot
{
	/// <summary>
	/// XmlSerializer runs this constructor first, so a section missing from the XML stays a new
	/// empty instance rather than null.
	/// </summary>
	public RoamingRoot()
	{
		PersonalInformation = new PersonalInformation();
		DistrictInformation = new DistrictInformation();
		Defaults = new Defaults();
	}

	[XmlElement]
	public PersonalInformation PersonalInformation { get; set; }

	[XmlElement]
	public DistrictInformation DistrictInformation { get; set; }

	[XmlElement]
	public Defaults Defaults { get; set; }
}
