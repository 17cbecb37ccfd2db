using System;
using ReactiveUI;
using ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels
{
    public class CommandItem
    {
        public CommandItemKey Key { get; }

        public ReactiveCommand InnerCommand { get; }

        public CommandItem(
            CommandItemKey key,
            ReactiveCommand innerCommand)
        {
            Key = key;

            InnerCommand = innerCommand
                ?? throw new ArgumentNullException(nameof(innerCommand));
        }
    }
}
