/*
 * Loads an activation key file into the authorization profile store. The key is checked by the
 * licensing library; only a key it verifies, for a role this program knows and not yet expired,
 * replaces the stored profile. Every other outcome leaves the stored profile as it was and is
 * reported through the result.
 */
using System;
using System.IO;
using Stenaura.Licensing;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain.Models.UserProfile;

namespace ZALDERIX.ProductActivation
{
    public enum LoadActivationKeyResult
    {
        Success,
        ExpiredKeyNotLicensed,
        InvalidOrExpired,
        ExpiredKeyWithIrrelevantKeyAlreadyLoaded,
        IrrelevantActivationKey,
        KeyCouldNotBeRead
    }

    public static class ActivationHelper
    {
        /// <summary>Open-file dialog filter for activation key files (the extension the installer registers).</summary>
        public const string ActivationKeyDialogFilter = "Activation keys (*.stactivationkey)|*.stactivationkey|All files (*.*)|*.*";

        public static LoadActivationKeyResult LoadActivationKey(string path, IAuthorizationProfilePersistenceStore store)
        {
            if (store is null) throw new ArgumentNullException(nameof(store));

            byte[] keyData;
            try
            {
                keyData = File.ReadAllBytes(path);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                return LoadActivationKeyResult.KeyCouldNotBeRead;
            }

            if (!ActivationKey.TryVerify(keyData, out var key) || key is null)
            {
                return LoadActivationKeyResult.InvalidOrExpired;
            }

            if (!key.Role.IsKnown)
            {
                return LoadActivationKeyResult.IrrelevantActivationKey;
            }

            if (key.ExpiryDate <= DateTimeOffset.Now)
            {
                // An expired key never replaces the profile; the message differs by whether a
                // valid key is already loaded.
                return store.GetRealInstance().IsValid
                    ? LoadActivationKeyResult.ExpiredKeyWithIrrelevantKeyAlreadyLoaded
                    : LoadActivationKeyResult.ExpiredKeyNotLicensed;
            }

            store.Commit(new AuthorizationProfile(key.FirstName, key.MiddleName, key.LastName, key.BusinessName,
                key.IssueDate, key.ExpiryDate, false, key.Role));
            return LoadActivationKeyResult.Success;
        }
    }
}
