/*
 * Turns an authorisation profile into display values for the licence section of the About window:
 * holder name, business name, issue and expiry dates, a licence label and the role's Guid. It
 * throws on a null profile.
 */
using System;
using ZALDERIX.Domain.Models.UserProfile;

namespace ZALDERIX.UX.About.ViewModels
{
    public class LicenseInfoViewModel : UXViewModel
    {
        public string Name { get; }
        public string BusinessName { get; }
        /// <summary>
        /// With a name and a business name, LicensedTo becomes the name, a line break, then the
        /// business name. A blank or whitespace-only business name yields the name alone.
        /// </summary>
        public string LicensedTo => !string.IsNullOrWhiteSpace(BusinessName) ? $"{Name}\n{BusinessName}" : Name;
        public DateTimeOffset? IssueDate { get; }
        public DateTimeOffset? ExpiryDate { get; }
        public string LicenseName { get; }
        public Guid LicenseGuid { get; }

        public LicenseInfoViewModel(AuthorizationProfile profile)
        {
            if (profile == null)
            {
                throw new ArgumentNullException(nameof(profile));
            }

            Name = profile.FullName;
            BusinessName = profile.BusinessName;
            IssueDate = profile.IssueDate;
            ExpiryDate = profile.ExpiryDate;

            // An unrecognised role shows as "Unknown". For trial profiles a prefix is added, for
            // example "(Evaluation Mode) Unknown".
            var licenseName = profile.LicenseRole.IsKnown ? profile.LicenseRole.FriendlyName : "Unknown";
            LicenseName = profile.IsTrial ? $"(Evaluation Mode) {licenseName}" : licenseName;

            // The Guid is copied even when the role is not known.
            LicenseGuid = profile.LicenseRole.Guid;
        }
    }
}
