/*
 * Gives each test its own repository. A data folder is started to get a DataContextBuilder, and
 * the command handler locator, messenger and query repository are registered as singletons over
 * it. Commands are pushed through a MessengerContext, while reads go straight to a short-lived
 * data context.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using ZALDERIX.Data;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Commands;
using ZALDERIX.Services.Repository.Queries;
using ZALDERIX.Tests.Data;

namespace ZALDERIX.Tests.Services.Repository
{
    /// <summary>The repository services over a temporary data folder, registered as Program.ConfigureServices registers them.</summary>
    public sealed class RepositoryHost : IDisposable
    {
        private readonly DataFolder _folder = new();
        private readonly ServiceProvider _services;

        public DataContextBuilder Builder { get; }
        public MessengerContext Messenger { get; }
        public IInvoiceQueryRepository Queries => _services.GetRequiredService<IInvoiceQueryRepository>();

        public RepositoryHost()
        {
            // The builder must exist before registration, because this same instance is registered
            // as a singleton and kept for Read.
            Builder = _folder.Start();
            _services = new ServiceCollection()
                .AddLogging()
                .AddSingleton(Builder)
                .AddSingleton<ICommandHandlerLocator, DefaultCommandHandlerLocator>()
                .AddSingleton<IRepositoryMessenger, DefaultRepositoryMessenger>()
                .AddSingleton<IInvoiceQueryRepository, InvoiceQueryRepository>()
                .BuildServiceProvider();
            // Resolving the messenger here builds it once, and every Push goes through this
            // context.
            Messenger = new MessengerContext("tests", _services.GetRequiredService<IRepositoryMessenger>());
        }

        /// <summary>
        /// Pushes without cancellation; tests await the returned task before reading any result
        /// back.
        /// </summary>
        public Task Push<T>(params T[] commands) where T : class, IRepositoryCommand => Messenger.Push(CancellationToken.None, commands);

        /// <summary>
        /// The context is disposed when the method returns, so the query must materialize its
        /// result inside the delegate.
        /// </summary>
        public T Read<T>(Func<Context, T> query)
        {
            using var context = Builder.GetInstance();
            return query(context.DbContext);
        }

        public void Dispose()
        {
            // The provider, which holds the builder, is disposed before the folder it was started
            // from.
            _services.Dispose();
            _folder.Dispose();
        }
    }
}
