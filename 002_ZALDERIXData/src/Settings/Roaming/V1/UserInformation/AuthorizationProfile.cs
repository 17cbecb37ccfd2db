using Stenaura.Licensing;
using System;
using System.Globalization;
using System.Xml.Serialization;
using ZALDERIX.Domain.Models.UserProfile;

namespace ZALDERIX.Data.Settings.Roaming.V1.UserInformation;

public sealed class AuthorizationProfile
{
    /// <summary>
    /// Seven f digits keep every tick and zzz adds the offset as signed hours and minutes, so
    /// parsing a written value gives back the same instant and offset.
    /// </summary>
    private const string Iso8601Format = "yyyy-MM-ddTHH:mm:ss.fffffffzzz"; // full fractional precision

    public string FirstName { get; set; }

    public string MiddleName { get; set; }

    public string LastName { get; set; }

    public string BusinessName { get; set; }

    /// <summary>
    /// XmlIgnore keeps the serializer off these two; the Iso8601 string properties carry them
    /// instead.
    /// </summary>
    [XmlIgnore]
    public DateTimeOffset? IssueDate { get; set; }

    [XmlIgnore]
    public DateTimeOffset? ExpiryDate { get; set; }

    public bool? IsTrial { get; set; }

    // Serialized/deserialized as ISO-8601 with full fractional precision
    public string IssueDateIso8601
    {
        get
        {
            return IssueDate?.ToString(Iso8601Format, CultureInfo.InvariantCulture);
        }
        set
        {
            // Null, empty, or any text not matching the format exactly, such as one with fewer
            // fraction digits, clears the date instead of throwing.
            if (!DateTimeOffset.TryParseExact(value, Iso8601Format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsed))
                IssueDate = null;
            else
                IssueDate = parsed;
        }
    }

    public string ExpiryDateIso8601
    {
        get
        {
            return ExpiryDate?.ToString(Iso8601Format, CultureInfo.InvariantCulture);
        }
        set
        {
            if (!DateTimeOffset.TryParseExact(value, Iso8601Format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsed))
                ExpiryDate = null;
            else
                ExpiryDate = parsed;
        }
    }

    public Guid? LicenseGuid { get; set; }

    public ZALDERIX.Domain.Models.UserProfile.AuthorizationProfile ToDomainModel()
    {
        // A null IsTrial becomes true, so a missing flag counts as trial; a null LicenseGuid maps
        // to LicenseRole.Federal, otherwise the GUID is looked up with LicenseRole.Find.
        return new ZALDERIX.Domain.Models.UserProfile.AuthorizationProfile(
            FirstName,
            MiddleName,
            LastName,
            BusinessName,
            IssueDate,
            ExpiryDate,
            IsTrial ?? true,
            LicenseGuid == null ? LicenseRole.Federal : LicenseRole.Find(LicenseGuid.Value)
        );
    }

    public static AuthorizationProfile FromDomainModel(ZALDERIX.Domain.Models.UserProfile.AuthorizationProfile domainModel)
    {
        if (domainModel is null)
            throw new ArgumentNullException(nameof(domainModel));

        return new AuthorizationProfile()
        {
            FirstName = domainModel.FirstName,
            MiddleName = domainModel.MiddleName,
            LastName = domainModel.LastName,
            BusinessName = domainModel.BusinessName,
            IssueDate = domainModel.IssueDate,
            ExpiryDate = domainModel.ExpiryDate,
            IsTrial = domainModel.IsTrial,
            LicenseGuid = domainModel.LicenseRole.Guid
        };
    }
}
