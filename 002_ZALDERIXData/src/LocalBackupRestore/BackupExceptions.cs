using System;

namespace ZALDERIX.Data.LocalBackupRestore
{
    /// <summary>A backup file that cannot be read: not an archive, or its metadata or an entry is missing or broken.</summary>
    public sealed class FileCorruptException : Exception
    {
        public FileCorruptException(string message)
            : base(message) { }

        public FileCorruptException(string message, Exception innerException)
            : base(message, innerException) { }
    }

    /// <summary>A backup file written by a newer program version than this one.</summary>
    public sealed class VersionException : Exception
    {
        public VersionException(string message)
            : base(message) { }
    }
}
