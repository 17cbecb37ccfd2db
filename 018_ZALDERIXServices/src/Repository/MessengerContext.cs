/*
 * Lets a named source push repository commands through a shared messenger and tags each command
 * with that source. Commands travel wrapped in ContextCommand objects, so observers of the
 * messenger's stream can tell which context sent them. OfCommandType filters that stream by
 * command type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.Services.Repository
{
    public sealed class MessengerContext
    {
        public string Name { get; }

        public IRepositoryMessenger Messenger { get; }

        /// <summary>
        /// Each command is wrapped with this context as Source. Because Select is lazy, a null
        /// element only reaches the ContextCommand constructor's ArgumentNullException when the
        /// messenger enumerates the sequence.
        /// </summary>
        public Task Push<T>(
            CancellationToken ct,
            IEnumerable<T> commands)
            where T : class, IRepositoryCommand
            => Messenger.Push(ct, commands.Select(c => new ContextCommand<T>(this, c)));
        public Task Push<T>(
            CancellationToken ct,
            params T[] commands)
            where T : class, IRepositoryCommand
            => Push(ct, (IEnumerable<T>)commands);
        // The forms the view models call without a cancellation token.
        public Task Push<T>(params T[] cmds)
            where T : class, IRepositoryCommand
            => Push(CancellationToken.None, cmds);
        public Task Push<T>(IEnumerable<T> cmds)
            where T : class, IRepositoryCommand
            => Push(CancellationToken.None, cmds);

        public MessengerContext(string name, IRepositoryMessenger messenger)
        {
            // Name is not validated, so a null name makes ToString yield "MessengerContext ".
            Name = name;
            Messenger = messenger
                ?? throw new ArgumentNullException(nameof(messenger));
        }

        public override string ToString() => $"MessengerContext {Name}";
    }

    public abstract class ContextCommand
    {
        public MessengerContext Source { get; }

        public IRepositoryCommand Command { get; }

        public ContextCommand(
            MessengerContext source,
            IRepositoryCommand command)
        {
            Source = source;
            // Source may be null, but a command is required.
            Command = command
                ?? throw new ArgumentNullException(nameof(command));
        }
    }

    public sealed class ContextCommand<T> : ContextCommand
        where T : class, IRepositoryCommand
    {
        new public MessengerContext Source => base.Source;
        /// <summary>
        /// The cast cannot fail, since the only constructor accepts a T.
        /// </summary>
        new public T Command => (T)base.Command;

        public ContextCommand(MessengerContext source, T command)
            : base(source, command)
        {
        }
    }

    public static class RepositoryMessengerExtensions
    {
        /// <summary>
        /// Matching is on the exact wrapper type. A command pushed as ContextCommand&lt;Base&gt; is
        /// not seen by OfCommandType&lt;Derived&gt;, even when the wrapped command is a Derived.
        /// </summary>
        public static IObservable<ContextCommand<TCommand>> OfCommandType<TCommand>(
            this IObservable<ContextCommand> source)
            where TCommand : class, IRepositoryCommand
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));

            return source
                .OfType<ContextCommand<TCommand>>();
        }
    }
}
