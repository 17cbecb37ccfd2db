/*
 * Hands out DataContext leases and tracks every open one under a single lock, so the roaming
 * session can be switched off only while no roaming lease is open. Each context is created with a
 * dispose callback that removes it from the lease table. Roaming leases need ConnectRoamingSession
 * to have run first, while local-only leases do not, and the first local-only lease also migrates
 * the local store. The exclusive lease disconnects the session for its lifetime and reconnects it
 * on disposal if it was connected before.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace ZALDERIX.Data;

public sealed class DataContextBuilder : ILocalOnlyDataContextBuilder
{
	[DebuggerDisplay("Lease {Id}")]
	private sealed class LeaseInfo
	{
		public Guid Id { get; }
		public bool LocalOnly { get; }
		public StackTrace? StackTrace { get; }

		public LeaseInfo(bool localOnly)
		{
			Id = Guid.NewGuid();
			LocalOnly = localOnly;
		}
	}

	/// <summary>
	/// Maps each open context to its lease; the lease's LocalOnly flag decides whether that context
	/// blocks DisconnectRoamingSession.
	/// </summary>
	private readonly Dictionary<DataContext, LeaseInfo> _instances = new();
	private readonly object _lock = new();

	private readonly ILogger _logger;
	private readonly ILoggerFactory _loggerFactory;
	private bool _localIsMigrated;

	public DataContextOptions Options { get; }
	public bool SessionConnected { get; private set; }

	public DataContextBuilder(DataContextOptions options, ILogger<DataContextBuilder> logger, ILoggerFactory loggerFactory)
	{
		Options = options ?? throw new ArgumentNullException(nameof(options));
		_logger = logger ?? throw new ArgumentNullException(nameof(logger));
		_loggerFactory = loggerFactory ?? throw new ArgumentNullException(nameof(loggerFactory));
	}

	public DataContext GetInstance()
	{
		lock (_lock)
		{
			// The check runs inside the lock, so a concurrent disconnect cannot slip in between
			// the check and the lease being recorded.
			if (!SessionConnected)
			{
				throw new InvalidOperationException("Cannot build a new roaming context instance while the session is disconnected.");
			}

			var info = new LeaseInfo(localOnly: false);
			var instance = new DataContext(Options, OnDisposeInstance, _loggerFactory);
			_instances.Add(instance, info);
			_logger.LogDebug("Created new roaming lease {leaseId}. {count} now open.", info.Id, _instances.Count);
			return instance;
		}
	}

	public ILocalOnlyDataContext GetLocalOnlyInstance()
	{
		lock (_lock)
		{
			var info = new LeaseInfo(localOnly: true);
			var instance = new DataContext(Options, OnDisposeInstance, _loggerFactory);
			// Migration runs at most once per builder, and the flag is set only after it succeeds,
			// so a failed attempt is retried by the next call.
			if (!_localIsMigrated)
			{
				try
				{
					instance.EnsureLocalContextMigrated();
				}
				catch
				{
					// The context is not yet in _instances, so if disposal reaches
					// OnDisposeInstance it finds no entry and the count stays unchanged.
					instance.Dispose();
					throw;
				}
				_localIsMigrated = true;
			}
			_instances.Add(instance, info);
			_logger.LogDebug("Created new local-only lease {leaseId}. {count} now open.", info.Id, _instances.Count);
			return instance;
		}
	}

	public DataContext GetExclusiveSessionLockInstance()
	{
		bool restoreSessionConnection;
		lock (_lock)
		{
			// The prior state is saved before disconnecting, and DisconnectRoamingSession throws
			// if any roaming lease is open, so nothing is created then. Taking the lock again
			// inside it is allowed because C# locks are reentrant on the same thread.
			restoreSessionConnection = SessionConnected;
			DisconnectRoamingSession();

			var info = new LeaseInfo(localOnly: false);
			// The callback reconnects only if the session was connected when this lease was taken.
			// While the lease is open, its LocalOnly value of false blocks other disconnects, and
			// GetInstance throws because the session is down.
			var instance = new DataContext(Options, ctx => { OnDisposeInstance(ctx); if (restoreSessionConnection) ConnectRoamingSession(); }, _loggerFactory);
			_instances.Add(instance, info);
			_logger.LogDebug("Created new exclusive lease {leaseId}. {count} now open.", info.Id, _instances.Count);
			return instance;
		}
	}

	private void OnDisposeInstance(DataContext context)
	{
		lock (_lock)
		{
			// Unknown or already removed contexts are ignored, so disposing one twice does not
			// change the count.
			if (_instances.TryGetValue(context, out var info))
			{
				_instances.Remove(context);
				_logger.LogDebug("Disposed lease {leaseId}. {count} now open.", info.Id, _instances.Count);
			}
		}
	}

	public void ConnectRoamingSession()
	{
		lock (_lock)
		{
			if (!SessionConnected)
			{
				SessionConnected = true;
				_logger.LogDebug("Connected roaming session.");
			}
			else
			{
				_logger.LogDebug("Connected roaming session, but it was already connected.");
			}
		}
	}

	public void DisconnectRoamingSession()
	{
		lock (_lock)
		{
			// Local-only leases may stay open: with two local-only leases and one roaming lease
			// open, the message reports 1 roaming context out of 3 total.
			if (_instances.Any(i => !i.Value.LocalOnly))
			{
				throw new InvalidOperationException($"Cannot disconnect roaming session because there are {_instances.Count(l => !l.Value.LocalOnly)} open roaming context(s) (out of {_instances.Count} total.)");
			}

			if (SessionConnected)
			{
				SessionConnected = false;
				_logger.LogDebug("Disconnected roaming session.");
			}
			else
			{
				_logger.LogDebug("Disconnected roaming session, but it was already disconnected.");
			}
		}
	}
}
