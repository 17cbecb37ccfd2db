using System;
using System.Xml.Serialization;
using ZALDERIX.Data.Settings.Local.V1;

namespace ZALDERIX.Data.Settings.Local.V2;

/// <summary>
/// Defines data related to the program installation.
/// </summary>
public sealed class Installation
{
	/// <summary>
	/// Gets the last-used version of the program.
	/// </summary>
	[XmlElement]
	public string ProgramVersion { get; set; }

	/// <summary>
	/// Sets the last-user program version.
	/// </summary>
	/// <param name="programVersion"></param>
	public void SetProgramVersion(Version programVersion)
	{
		ProgramVersion = programVersion?.ToString();
	}

	/// <summary>
	/// Upgrades installation-related settings from V1 to V2.
	/// </summary>
	/// <param name="localConfiguration"></param>
	/// <returns></returns>
	/// <exception cref="ArgumentNullException"></exception>
	public static Installation UpgradeFromV1(ZALDERIX.Data.Settings.Local.V1.LocalRoot localConfiguration)
	{
		if (localConfiguration == null)
		{
			throw new ArgumentNullException(nameof(localConfiguration));
		}

		return new Installation { ProgramVersion = localConfiguration.ProgramVersion };
	}
}
