using System;
using System.Linq;
using Stenaura.Licensing;

namespace ZALDERIX.Domain.Models.UserProfile
{
    /// <summary>
    /// The licensee as the activation key names them: person, business, licence period, trial flag and role.
    /// A profile is valid only while it is not a trial and its licence period has begun and not ended.
    /// </summary>
    public sealed class AuthorizationProfile
    {
        public string FirstName { get; }
        public string MiddleName { get; }
        public string LastName { get; }
        public string BusinessName { get; }
        public DateTimeOffset? IssueDate { get; }
        public DateTimeOffset? ExpiryDate { get; }
        public bool IsTrial { get; }
        public LicenseRole LicenseRole { get; }

        /// <summary>"First Middle Last", leaving out the parts that are blank.</summary>
        public string FullName => string.Join(" ", new[] { FirstName, MiddleName, LastName }.Where(n => !string.IsNullOrWhiteSpace(n)).Select(n => n.Trim()));

        public bool IsValid =>
            !IsTrial
            && IssueDate.HasValue && IssueDate.Value <= DateTimeOffset.Now
            && ExpiryDate.HasValue && ExpiryDate.Value > DateTimeOffset.Now;

        public AuthorizationProfile()
            : this(string.Empty, string.Empty, string.Empty, string.Empty, null, null, true, LicenseRole.Federal) { }

        public AuthorizationProfile(string firstName, string middleName, string lastName, string businessName,
            DateTimeOffset? issueDate, DateTimeOffset? expiryDate, bool isTrial, LicenseRole licenseRole)
        {
            FirstName = firstName ?? string.Empty;
            MiddleName = middleName ?? string.Empty;
            LastName = lastName ?? string.Empty;
            BusinessName = businessName ?? string.Empty;
            IssueDate = issueDate;
            ExpiryDate = expiryDate;
            IsTrial = isTrial;
            LicenseRole = licenseRole ?? throw new ArgumentNullException(nameof(licenseRole));
        }
    }
}
