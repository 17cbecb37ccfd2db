/*
 * Stand-in for the licensing library's activation-key check. The real library verifies a key file
 * signed by the maker and reads the licensee from it; this stand-in holds no means to verify a
 * signature, so it accepts no key: every key it is handed is refused.
 */
using System;

namespace Stenaura.Licensing
{
    /// <summary>The licensee and licence period that a verified activation key carries.</summary>
    public sealed class ActivationKey
    {
        public string FirstName { get; }
        public string MiddleName { get; }
        public string LastName { get; }
        public string BusinessName { get; }
        public DateTimeOffset IssueDate { get; }
        public DateTimeOffset ExpiryDate { get; }
        public LicenseRole Role { get; }

        private ActivationKey(string firstName, string middleName, string lastName, string businessName,
            DateTimeOffset issueDate, DateTimeOffset expiryDate, LicenseRole role)
        {
            FirstName = firstName;
            MiddleName = middleName;
            LastName = lastName;
            BusinessName = businessName;
            IssueDate = issueDate;
            ExpiryDate = expiryDate;
            Role = role;
        }

        /// <summary>
        /// Verifies the key file's contents. The stand-in cannot verify the maker's signature, so it
        /// refuses every key: the result is always false and the key null.
        /// </summary>
        public static bool TryVerify(byte[] keyData, out ActivationKey? key)
        {
            if (keyData is null) throw new ArgumentNullException(nameof(keyData));

            key = null;
            return false;
        }
    }
}
