/*
 * Builds a registry that maps each repository command type to the handlers that can run it.
 * Construction scans the locator's own assembly for handler classes, creates one instance of each,
 * and files it under its command type. Each command type gets one slot for a database-context
 * handler and one for a local-context handler. The two lookup methods then return the handler in
 * the requested slot for a command's runtime type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ZALDERIX.Services.Repository.Commands;
using ZALDERIX.Services.Repository.Handlers;

namespace ZALDERIX.Services.Repository
{
    public sealed class DefaultCommandHandlerLocator : ICommandHandlerLocator
    {
        public DefaultCommandHandlerLocator()
        {
            // A type counts as a handler only if it is not abstract and implements a closed
            // IRepositoryCommandHandler<,>, and Activator.CreateInstance needs a public
            // parameterless constructor. The first generic argument becomes the registration key,
            // so a class implementing IRepositoryCommandHandler<Foo, X> is filed under Foo.
            foreach (var (handlerInstance, commandType) in GetType().Assembly.GetTypes()
                // get types with handler generic info
                .Select(t => (t, t.GetInterfaces()
                    .SingleOrDefault(ti => ti.IsGenericType
                        && ti.GetGenericTypeDefinition() == typeof(IRepositoryCommandHandler<,>))))
                // get instantiable types that implement handler generic
                .Where(pair => !pair.t.IsAbstract && pair.Item2 != default)
                .Select(pair => (
                    Activator.CreateInstance(pair.t), // create instance of handler
                    pair.Item2.GenericTypeArguments[0])) // get template param Command
                )
            {
                AddHandler((IRepositoryCommandHandler)handlerInstance, commandType);
            }
        }

        /// <summary>
        /// The lookup uses the command's exact runtime type, not its base types. An unregistered
        /// type throws, and a registered type with only a local handler returns null here.
        /// </summary>
        public IRepositoryCommandHandler GetDbContextHandler(IRepositoryCommand command)
        {
            if (command == null)
                throw new ArgumentNullException(nameof(command));

            return GetHandlerGroup(command.GetType()).DbContextHandler;
        }
        /// <summary>
        /// Returns null when the command type has only a database-context handler, which lets
        /// callers fall back to the other slot.
        /// </summary>
        public IRepositoryCommandHandler GetLocalContextHandler(IRepositoryCommand command)
        {
            if (command == null)
                throw new ArgumentNullException(nameof(command));

            return GetHandlerGroup(command.GetType()).LocalContextHandler;
        }

        /// <summary>
        /// Holds at most one handler of each kind per command type, and either slot may stay null.
        /// </summary>
        private sealed class HandlerGroup
        {
            public IRepositoryCommandHandler DbContextHandler { get; set; }
            public IRepositoryCommandHandler LocalContextHandler { get; set; }
        }

        private readonly Dictionary<Type, HandlerGroup> _handlers
            = new Dictionary<Type, HandlerGroup>();

        private HandlerGroup GetHandlerGroup(Type commandType) => GetHandlerGroupOrThrow(commandType);
        /// <summary>
        /// Turns a missing key into an InvalidOperationException that names the command type.
        /// </summary>
        private HandlerGroup GetHandlerGroupOrThrow(Type commandType)
        {
            if (_handlers.TryGetValue(commandType, out var handler))
                return handler;
            else
                throw new InvalidOperationException($"No handlers for " +
                    $"the requested command were registered. " +
                    $"'{commandType}'");
        }
        /// <summary>
        /// The group is created on first use, so a command type's local and database handlers can
        /// be registered in either order.
        /// </summary>
        private void AddHandler(IRepositoryCommandHandler handler, Type commandType)
        {
            if (!_handlers.TryGetValue(commandType, out var commandGroup))
            {
                commandGroup = _handlers[commandType] = new HandlerGroup();
            }

            // Only the direct base class is inspected, so a handler must derive straight from
            // DbContextCommandHandler<> or LocalCommandHandler<> to land in a slot.
            var handlerBaseType = handler.GetType().BaseType.GetGenericTypeDefinition();
            Exception ExAlreadySet() => new InvalidOperationException(
                $"Handler {handlerBaseType} is already registered for {commandType}.");

            if (handlerBaseType == typeof(DbContextCommandHandler<>))
            {
                // A second handler of the same kind for one command type throws rather than
                // replacing the first.
                if (commandGroup.DbContextHandler != null)
                    throw ExAlreadySet();
                commandGroup.DbContextHandler = handler;
            }
            else if (handlerBaseType == typeof(LocalCommandHandler<>))
            {
                if (commandGroup.LocalContextHandler != null)
                    throw ExAlreadySet();
                commandGroup.LocalContextHandler = handler;
            }
            else
            {
                throw new InvalidOperationException($"Tried to register" +
                    $" an unknown handler of type {handlerBaseType} for {commandType}.");
            }
        }
    }
}
