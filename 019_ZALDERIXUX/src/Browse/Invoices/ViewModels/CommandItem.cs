/*
 * Pairs a key with a reactive command that takes and returns Unit, so the two travel together as
 * one item.
 */
using System.Reactive;
using System;
using ReactiveUI;
using ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels
{
    public class CommandItem
    {
        public CommandItemKey Key { get; }

        public ReactiveCommand<Unit, Unit> InnerCommand { get; }

        public CommandItem(
            CommandItemKey key,
            ReactiveCommand<Unit, Unit> innerCommand)
        {
            Key = key;

            // A null command is rejected here, so InnerCommand is never null once constructed.
            InnerCommand = innerCommand
                ?? throw new ArgumentNullException(nameof(innerCommand));
        }
    }
}
