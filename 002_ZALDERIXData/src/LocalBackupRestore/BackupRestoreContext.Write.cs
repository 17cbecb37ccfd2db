/*
 * Packages a database file and a generated XML metadata header into a new zip archive at a given
 * path. Write creates or truncates the target file, then adds the metadata entry followed by a
 * copy of the datafile; both entry names are the ones the restore side looks up. The version and
 * identifiers passed to the constructor are kept only to be written into that metadata.
 */
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Xml.Serialization;
using ZALDERIX.Data.LocalBackupRestore.Models;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain;

namespace ZALDERIX.Data.LocalBackupRestore
{
	internal sealed class BackupWriter
	{
		public BackupWriter(System.Version programVersion, string datafilePath, RoamingDatabaseIdentifier roamingDatabaseIdentifier, InstallationMachineIdentifier installationMachineIdentifier)
		{
			ProgramVersion = programVersion ?? throw new System.ArgumentNullException(nameof(programVersion));
			DatafilePath = datafilePath ?? throw new System.ArgumentNullException(nameof(datafilePath));
			this.roamingDatabaseIdentifier = roamingDatabaseIdentifier;
			this.installationMachineIdentifier = installationMachineIdentifier;
		}

		System.Version ProgramVersion { get; }
		string DatafilePath { get; }
		RoamingDatabaseIdentifier roamingDatabaseIdentifier;
		InstallationMachineIdentifier installationMachineIdentifier;

		/// <summary>
		/// Does all work synchronously and returns an already completed task; the nested usings
		/// dispose the archive before the file stream, so the zip directory is written out before
		/// the file closes.
		/// </summary>
		public Task Write(string path)
		{
			if (string.IsNullOrWhiteSpace(path))
				throw new System.ArgumentException("The file path must not be null or contain whitespace.", nameof(path));

			using (var outputStream = new FileStream(path, FileMode.Create, FileAccess.Write))
			using (var archive = new ZipArchive(outputStream, ZipArchiveMode.Create))
			{
				WriteMetadata(archive);
				WriteDatabase(archive);
			}

			return Task.CompletedTask;
		}

		private void WriteMetadata(ZipArchive archive)
		{
			var entry = archive.CreateEntry("BackupMetadata.xml");
			using (var stream = entry.Open())
			{
				var metadata = BackupMetadata.Create(ProgramVersion, roamingDatabaseIdentifier, installationMachineIdentifier);
				var serializer = new XmlSerializer(typeof(BackupMetadata));
				serializer.Serialize(stream, metadata);
			}
		}

		private void WriteDatabase(ZipArchive archive)
		{
			archive.CreateEntryFromFile(DatafilePath, "datafile.stdb");
		}
	}
}
