/*
 * Stand-in for the Windows SDK projection's Windows.Management.Deployment.PackageManager. No MSIX
 * package is installed on this machine, so every search finds nothing ("no packages").
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.ApplicationModel;

namespace Windows.Management.Deployment
{
    [Flags]
    public enum PackageTypes : uint
    {
        None = 0,
        Main = 1,
    }

    public sealed class PackageManager
    {
        /// <summary>The packages installed for the users of this machine: none.</summary>
        private static readonly List<Package> Installed = [];

        public IEnumerable<Package> FindPackagesForUserWithPackageTypes(string userSecurityId, string packageFamilyName, PackageTypes packageTypes) =>
            Installed.Where(p => string.Equals(p.Id.FamilyName, packageFamilyName, StringComparison.OrdinalIgnoreCase)).ToList();
    }
}
