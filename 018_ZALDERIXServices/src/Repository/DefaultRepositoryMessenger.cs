using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Logging;
using ZALDERIX.Data;
using ZALDERIX.Services.Repository.Commands;
using ZALDERIX.Services.Repository.Handlers;

namespace ZALDERIX.Services.Repository
{
    public sealed class DefaultRepositoryMessenger : IRepositoryMessenger, IDisposable
    {
        public bool IsDisposed { get; private set; }

        private DataContextBuilder ContextBuilder { get; }
        private ICommandHandlerLocator Locator { get; }
        private ILogger Logger { get; }

        public IObservable<ContextCommand> Commands => _commandSubject;

        private readonly System.Reactive.Subjects.Subject<ContextCommand> _commandSubject
            = new System.Reactive.Subjects.Subject<ContextCommand>();

        public DefaultRepositoryMessenger(
            DataContextBuilder contextBuilder,
            ICommandHandlerLocator commandHandlerLocator,
            ILogger<DefaultRepositoryMessenger> logger)
        {
            ContextBuilder = contextBuilder
                ?? throw new ArgumentNullException(nameof(contextBuilder));
            Locator = commandHandlerLocator
                ?? throw new ArgumentNullException(nameof(commandHandlerLocator));
            Logger = logger
                ?? throw new ArgumentNullException(nameof(logger));
        }

        public async Task Push<T>(
            CancellationToken ct,
            IEnumerable<ContextCommand<T>> commands)
            where T : class, IRepositoryCommand
        {
            commands = commands?.ToList();
            if (commands == null)
                throw new ArgumentNullException(nameof(commands));
            else if (commands.Any(c => c == null))
                throw new ArgumentException(
                    $"The command collection must not contain null commands.",
                    nameof(commands));

            if (IsDisposed)
                throw new InvalidOperationException($"This messenger has been disposed.");

            /* While we could keep a DataContext and transaction
             * open for the entire lifetime of this Messenger,
             * it makes more sense to only open the context as needed
             * so we don't accidentally have unsaved changes in a context
             * that is expected to continue to exist into the future.
             *
             * Since both handlers have access to the local-only context,
             * it will always be opened in either case, either through
             * a new local-only context or the local-only context belonging
             * to the new dbcontext. This gives us two possible paths to follow.
             *
             * The local-only context will always have a transaction
             * if any Local-Context handlers are to be executed
             * for the given commands.
             *
             * If a DbContext handler is to be executed for the commands,
             * but it is not yet connected to the database,
             * an InvalidOperationException is raised.
             */
            ILocalOnlyDataContext localOnlyInstance;
            DataContext instance = null;
            System.Data.Common.DbTransaction localTransaction = null;
            IDbContextTransaction dbContextTransaction = null;
            if (ContextBuilder.SessionConnected)
            {
                localOnlyInstance = instance = ContextBuilder.GetInstance();
            }
            else
            {
                localOnlyInstance = ContextBuilder.GetLocalOnlyInstance();
            }
            try
            {
                foreach (var c in commands)
                {
                    IRepositoryCommandHandler h;
                    // local handler takes preference in the event one is registered
                    // since local handler doesn't rely on DB connection being present
                    if ((h = Locator.GetLocalContextHandler(c.Command)) != null)
                    {
                        if (localTransaction == null)
                            localTransaction = localOnlyInstance.LocalContext.BeginTransaction();
                        await h.Execute(c.Command,
                            new LocalHandlerOptions(localOnlyInstance),
                            ct);
                    }
                    else if ((h = Locator.GetDbContextHandler(c.Command)) != null)
                    {
                        if (instance == null)
                            throw new InvalidOperationException($"Cannot execute DbContextHandler because" +
                                $" the session is not in a connected state.");

                        if (dbContextTransaction == null)
                            dbContextTransaction = instance.DbContext.Database.BeginTransaction();
                        await h.Execute(c.Command,
                            new DbContextHandlerOptions(instance.DbContext),
                            ct);
                    }
                }
                // This is an explicit action to ensure that
                // the transactions are committed
                // before disposing invalidates them.
                // Otherwise, they will be rolled back,
                // which is undesirable.
                localTransaction?.Commit();
                dbContextTransaction?.Commit();
            }
            catch (OperationCanceledException)
            {
                Logger.LogInformation($"Command push canceled.");
                return;
            }
            finally
            {
                localTransaction?.Dispose();
                dbContextTransaction?.Dispose();
                localOnlyInstance?.Dispose();
                instance?.Dispose();
            }
            // notify the command has been executed
            foreach (var c in commands)
            {
                _commandSubject.OnNext(c);
            }
        }

        public void Dispose()
        {
            if (!IsDisposed)
            {
                IsDisposed = true;

                _commandSubject.OnCompleted();
                _commandSubject.Dispose();
            }
        }
    }
}
