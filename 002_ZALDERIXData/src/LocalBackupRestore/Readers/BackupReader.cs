/*
 * Base for the version-specific restore readers, holding the opened archive and the database
 * context they write into; ReadAsync simply forwards to the subclass's ReadInternal.
 */
using System;
using System.IO.Compression;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace ZALDERIX.Data.LocalBackupRestore.Readers
{
	public abstract class BackupReader
	{
		protected BackupReader(ZipArchive archive, Context databaseContext)
		{
			Archive = archive ?? throw new ArgumentNullException(nameof(archive));
			DatabaseContext = databaseContext ?? throw new ArgumentNullException(nameof(databaseContext));
		}

		protected ZipArchive Archive { get; }
		protected Context DatabaseContext { get; }

		public Task ReadAsync() { return ReadInternal(); }
		protected abstract Task ReadInternal();

		/// <summary>
		/// Turns both a missing entry and a corrupt archive directory into FileCorruptException, so
		/// callers never get null back.
		/// </summary>
		protected ZipArchiveEntry GetRequiredEntry(string entryName)
		{
			ZipArchiveEntry entry;
			try
			{
				entry = Archive.GetEntry(entryName);
			}
			catch (System.IO.InvalidDataException e)
			{
				throw new FileCorruptException("Could not find entry '" + entryName + "'. See the inner exception for details.", e);
			}

			if (entry == null)
				throw new FileCorruptException("Could not find entry '" + entryName + "'.");

			return entry;
		}
	}
}
