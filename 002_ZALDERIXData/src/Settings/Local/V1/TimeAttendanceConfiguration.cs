using System.Xml.Serialization;

namespace ZALDERIX.Data.Settings.Local.V1;

public class TimeAttendanceConfiguration
{
	/// <summary>
	/// Gets whether the hearings grid is expanded.
	/// This setting applies to the Hearings tab in the Time & Attendance module.
	/// </summary>
	[XmlElement]
	public bool ExpandHearings { get; set; }
}
