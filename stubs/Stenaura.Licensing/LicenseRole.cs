/*
 * Stand-in for the maker's licensing library (Stenaura.Licensing, imported as Elbera.Licensing in
 * Program.cs). It carries only the licence roles that the profile store reads and writes; it reads,
 * checks and accepts no activation key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stenaura.Licensing
{
    /// <summary>The kind of licence an activation key grants, identified by a Guid stored in the profile.</summary>
    public sealed class LicenseRole : IEquatable<LicenseRole>
    {
        public static readonly LicenseRole Federal = new LicenseRole(new Guid("6f1d2c3b-8a4e-4f5d-9b7c-1e2a3d4c5b60"), "Federal", true);

        private static readonly IReadOnlyList<LicenseRole> Known = new[] { Federal };

        public Guid Guid { get; }

        public string FriendlyName { get; }

        /// <summary>Whether this program knows the role; a profile may carry a role of a newer program.</summary>
        public bool IsKnown { get; }

        private LicenseRole(Guid guid, string friendlyName, bool isKnown)
        {
            Guid = guid;
            FriendlyName = friendlyName;
            IsKnown = isKnown;
        }

        /// <summary>The known role with this Guid, or an unknown role that keeps the Guid.</summary>
        public static LicenseRole Find(Guid guid)
            => Known.FirstOrDefault(r => r.Guid == guid) ?? new LicenseRole(guid, guid.ToString(), false);

        public bool Equals(LicenseRole other) => other is not null && Guid == other.Guid;

        public override bool Equals(object obj) => Equals(obj as LicenseRole);

        public override int GetHashCode() => Guid.GetHashCode();

        public override string ToString() => FriendlyName;
    }
}
