/*
 * Stand-in for the Windows SDK projection's Microsoft Store install control
 * (Windows.ApplicationModel.Store.Preview.InstallControl.AppInstallManager). This machine has no
 * Store and no Store licence: no product is allowed to install, and the applicability check stops
 * at the purchase rights step ("not purchased").
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Windows.ApplicationModel.Store.Preview.InstallControl
{
    public enum AutoUpdateSetting
    {
        Disabled = 0,
        Enabled = 1,
        DisabledByPolicy = 2,
        EnabledByPolicy = 3,
    }

    public sealed class AppInstallManager
    {
        /// <summary>The products the user of this machine has bought: none.</summary>
        private static readonly HashSet<string> Purchased = [];

        public AutoUpdateSetting AutoUpdateSetting => AutoUpdateSetting.Disabled;

        public Task<bool> IsStoreBlockedByPolicyAsync(string storeClientName, string storeClientPublisher) => Task.FromResult(false);

        public Task<bool> GetIsAppAllowedToInstallAsync(string productId) => Task.FromResult(Purchased.Contains(productId));

        public Task<bool> GetIsApplicableAsync(string productId, string skuId)
        {
            if (!Purchased.Contains(productId))
            {
                var ex = new UnauthorizedAccessException($"Product '{productId}' has not been purchased.");
                ex.Data["PackagingExceptionStep"] = "SCSPurchaseRightsValidation";
                return Task.FromException<bool>(ex);
            }
            return Task.FromResult(true);
        }
    }
}
