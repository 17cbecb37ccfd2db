/*
 * Keeps one domain AuthorizationProfile in memory and persists it through
 * AuthorizationProfileV1EntityStore, converting to and from the data model on each write and read.
 * GetRealInstance fills the cache from the file on first use. If that read yields nothing, it
 * commits the default profile and reads it back. GetInstance also swaps an invalid profile for the
 * default, and InvalidateCache sends the next GetRealInstance back to the file.
 */
using System.Threading;
using ZALDERIX.Domain.Models.UserProfile;
using ZALDERIX.Domain.Persistence.PersistenceStores;
using LocalModel = ZALDERIX.Data.Settings.Roaming.V1.UserInformation.AuthorizationProfile;
using DomainModel = ZALDERIX.Domain.Models.UserProfile.AuthorizationProfile;

namespace ZALDERIX.Data.PersistenceStores;

public sealed class AuthorizationProfileV1PersistenceStore : IAuthorizationProfilePersistenceStore
{
	private readonly DomainModel _defaultProfile;
	private volatile DomainModel _authProfile;

	private AuthorizationProfileV1EntityStore EntityStore { get; }

	public AuthorizationProfileV1PersistenceStore(DomainModel defaultProfile, AuthorizationProfileV1EntityStore entityStore)
	{
		EntityStore = entityStore ?? throw new System.ArgumentNullException(nameof(entityStore));
		_defaultProfile = defaultProfile ?? new DomainModel();
	}

	public AuthorizationProfileV1PersistenceStore(string authFilename, DomainModel defaultProfile) : this(defaultProfile, new AuthorizationProfileV1EntityStore(authFilename)) { }

	public void Write(DomainModel authorizationProfile) => Commit(authorizationProfile);

	public void Commit(DomainModel authorizationProfile)
	{
		// The cache is set before the conversion and the file write, so later GetRealInstance
		// calls return this same object.
		_authProfile = authorizationProfile;
		LocalModel dataModel = LocalModel.FromDomainModel(authorizationProfile);
		EntityStore.Write(dataModel);
	}

	public DomainModel Read()
	{
		LocalModel dataModel = EntityStore.Read();
		return dataModel?.ToDomainModel();
	}

	public DomainModel GetInstance()
	{
		var instance = GetRealInstance();
		return instance.IsValid ? instance : _defaultProfile;
	}

	public void InvalidateCache()
	{
		_authProfile = null;
	}

	public DomainModel GetRealInstance()
	{
		if (_authProfile == null)
		{
			// All five passes call Read; a pass that throws sleeps 100 ms and leaves the cached
			// value as it was.
			for (int i = 5; i > 0; i--)
			{
				try
				{
					_authProfile = Read();
				}
				catch
				{
					Thread.Sleep(100);
				}
			}

			if (_authProfile == null)
			{
				Commit(_defaultProfile);                
				_authProfile = Read();
			}

			return _authProfile;
		}
		else
		{
			return _authProfile;
		}
	}
}
