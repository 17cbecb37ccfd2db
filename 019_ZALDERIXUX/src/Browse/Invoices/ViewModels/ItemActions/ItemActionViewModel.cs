/*
 * Base view model for the per-item actions on an invoice row. It exposes edit, delete, quick-pay
 * and print commands that subclasses must supply. It also holds a messenger context and a
 * confirmation callback for them to use.
 */
using System.Reactive;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Linq;
using System.Windows;
using ReactiveUI;
using ZALDERIX.Services.Printing;
using ZALDERIX.Services.Repository;
using ZALDERIX.UX.Editor._Core.FieldAttributeProviders;
using ZALDERIX.UX.Editor._Core.Settings.Data;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels.ItemActions
{
  public abstract class ItemActionViewModel : UXViewModel
  {
    /// <summary>
    /// Shared command whose canExecute is always false, so any action bound to it stays disabled
    /// and never runs.
    /// </summary>
    public static readonly ReactiveCommand<Unit, Unit> UnimplementedCommand = ReactiveCommand.Create(execute: () => { }, canExecute: Observable.Return(false));

    public abstract ReactiveCommand<Unit, Unit> EditCommand { get; }
    public abstract ReactiveCommand<Unit, Unit> DeleteCommand { get; }
    public abstract ReactiveCommand<Unit, Unit> QuickPayCommand { get; }
    public abstract ReactiveCommand<Unit, Unit> PrintDocumentCommand { get; }

    protected MessengerContext MessengerContext { get; }
    /// <summary>
    /// Callback taking an int and returning a bool, given to subclasses as is.
    /// </summary>
    protected Func<int, bool> QueryConfirmDelete { get; }
    
    public ItemActionViewModel(MessengerContext messengerContext, Func<int, bool> queryConfirmDelete)
    {
      // Both dependencies are required; a null for either throws before the object exists.
      MessengerContext = messengerContext ?? throw new ArgumentNullException(nameof(messengerContext));
      QueryConfirmDelete = queryConfirmDelete ?? throw new ArgumentNullException(nameof(queryConfirmDelete));
    }
  }
}
