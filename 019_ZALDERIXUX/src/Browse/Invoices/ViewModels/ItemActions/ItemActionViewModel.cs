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
    public static readonly ReactiveCommand UnimplementedCommand = ReactiveCommand.Create(execute: () => { }, canExecute: Observable.Return(false));

    public abstract ReactiveCommand EditCommand { get; }
    public abstract ReactiveCommand DeleteCommand { get; }
    public abstract ReactiveCommand QuickPayCommand { get; }
    public abstract ReactiveCommand PrintDocumentCommand { get; }

    protected MessengerContext MessengerContext { get; }
    protected Func<int, bool> QueryConfirmDelete { get; }
    
    public ItemActionViewModel(MessengerContext messengerContext, Func<int, bool> queryConfirmDelete)
    {
      MessengerContext = messengerContext ?? throw new ArgumentNullException(nameof(messengerContext));
      QueryConfirmDelete = queryConfirmDelete ?? throw new ArgumentNullException(nameof(queryConfirmDelete));
    }
  }
}
