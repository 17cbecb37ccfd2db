/*
 * Holds the backup header that is serialized to XML. Every value is stored as a string property
 * that XmlSerializer reads and writes, with an ignored typed property over it that formats on set
 * and parses on get; a string that does not parse reads back as null instead of throwing. Create
 * fills all fields for a new backup with the current format version and the current UTC time.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain;

namespace ZALDERIX.Data.LocalBackupRestore.Models
{
	[XmlRoot("BackupMetadata")]
	public sealed class BackupMetadata
	{
		private BackupMetadata()
		{
		}

		/// <summary>
		/// Version 5.0 is the format BackupWriter produces, and GetReader maps major 5 to
		/// BackupReaderV5.
		/// </summary>
		public static Version CurrentFormatVersion { get { return new Version(5, 0); } }

		public static BackupMetadata Create(Version programVersion, RoamingDatabaseIdentifier roamingDatabaseIdentifier, InstallationMachineIdentifier installationMachineIdentifier)
		{
			return new BackupMetadata()
			{
				FormatVersion = CurrentFormatVersion,
				ProgramVersion = programVersion,
				TimeCreated = DateTimeOffset.UtcNow,
				RoamingDatabaseIdentifier = roamingDatabaseIdentifier,
				InstallationMachineIdentifier = installationMachineIdentifier,
			};
		}

		[XmlElement("FormatVersion")]
		public string XmlFormatVersion { get; set; }
		[XmlIgnore]
		public Version FormatVersion
		{
			get
			{
				// TryParse leaves version null on failure, so a missing element or text such as
				// '5' (one component, which Version rejects) yields null.
				Version.TryParse(XmlFormatVersion, out var version);
				return version;
			}
			set
			{
				XmlFormatVersion = value?.ToString();
			}
		}

		[XmlElement("ProgramVersion")]
		public string XmlProgramVersion { get; set; }
		[XmlIgnore]
		public Version ProgramVersion
		{
			get
			{
				Version.TryParse(XmlProgramVersion, out var version);
				return version;
			}
			set
			{
				XmlProgramVersion = value?.ToString();
			}
		}

		[XmlElement("TimeCreated")]
		public string XmlTimeCreated { get; set; }
		[XmlIgnore]
		public DateTimeOffset? TimeCreated
		{
			get
			{
				return DateTimeOffset.TryParse(XmlTimeCreated, out var timeCreated) ? timeCreated : (DateTimeOffset?)null;
			}
			set
			{
				// The round-trip 'o' format with invariant culture keeps the offset, so the
				// getter's TryParse reads the same instant back.
				XmlTimeCreated = value?.ToString("o", CultureInfo.InvariantCulture);
			}
		}

		[XmlElement("RoamingDatabaseIdentifier")]
		public string XmlRoamingDatabaseIdentifier { get; set; }
		[XmlIgnore]
		public RoamingDatabaseIdentifier? RoamingDatabaseIdentifier
		{
			get { return ZALDERIX.Data.PersistenceStores.RoamingDatabaseIdentifier.TryGet(XmlRoamingDatabaseIdentifier); }
			set { XmlRoamingDatabaseIdentifier = value?.ToString(); }
		}

		[XmlElement("InstallationMachineIdentifier")]
		public string XmlInstallationMachineIdentifier { get; set; }
		[XmlIgnore]
		public InstallationMachineIdentifier? InstallationMachineIdentifier
		{
			get { return ZALDERIX.Domain.InstallationMachineIdentifier.TryGet(XmlInstallationMachineIdentifier); }
			set { XmlInstallationMachineIdentifier = value?.ToString(); }
		}
	}
}
