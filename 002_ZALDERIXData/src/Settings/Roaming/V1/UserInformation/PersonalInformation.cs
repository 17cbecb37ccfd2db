/*
 * Holds the user's personal and contact details in the XML shape found under the roaming user
 * information root. The State enum is stored as its abbreviation string through StateAsString.
 */
#nullable enable
using System.Xml.Serialization;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Data.Settings.Roaming.V1.UserInformation;

public sealed class PersonalInformation
{
	public PersonalInformation() { }

	[XmlElement]
	public bool DisplayNameInCaps { get; set; }

	[XmlElement]
	public string NameSuffix { get; set; }

	[XmlElement]
	public string Title { get; set; }

	[XmlElement]
	public string BusinessTitle { get; set; }

	[XmlElement]
	public string Address1 { get; set; }

	[XmlElement]
	public string Address2 { get; set; }

	[XmlElement]
	public string City { get; set; }

	[XmlIgnore]
	public State State { get; set; }

	[XmlElement(ElementName = "State")]
	public string StateAsString
	{
		// Serialization writes the abbreviation from the enum's state attribute, and reading it
		// back goes through the setter's TryParse.
		get => State.GetStateAttribute().Abbreviation;
		set
		{
			// State receives whatever TryParse writes to its out argument, whether or not parsing
			// succeeds, because the return value is ignored.
			StateExtensions.TryParse(value, out State state);
			State = state;
		}
	}

	[XmlElement]
	public string Zipcode { get; set; }

	[XmlElement]
	public string Phone { get; set; }

	[XmlElement]
	public string Fax { get; set; }

	[XmlElement]
	public string Email { get; set; }

	[XmlElement]
	public string AOEmployeeId { get; set; }

	[XmlElement]
	public string SSN { get; set; }

	[XmlElement]
	public string EIN { get; set; }

	[XmlElement]
	public BusinessNameUsage BusinessNameUsage { get; set; } = BusinessNameUsage.None;
}
