/*
 * Read and write contract for the authorization profile, adding instance access, a commit step and
 * cache invalidation beyond plain Read and Write.
 */
using ZALDERIX.Domain.Models.UserProfile;

namespace ZALDERIX.Data.PersistenceStores
{
    public interface IAuthorizationProfilePersistenceStore : IPersistenceStore<AuthorizationProfile>, IReadOnlyPersistenceStore<AuthorizationProfile>
    {
        AuthorizationProfile GetInstance();
        void Commit(AuthorizationProfile newModel);
        void InvalidateCache();

        AuthorizationProfile GetRealInstance();
    }
}
