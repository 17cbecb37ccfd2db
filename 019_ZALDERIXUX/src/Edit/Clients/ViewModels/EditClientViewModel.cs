/*
 * Drives the client editor: first, middle and last name, a selected firm, and private and
 * assistant contact details, compared against the loaded Client to report HasChanges. Loading sets
 * OriginalDomainModel, and a subscription on it copies the values into the editable properties and
 * the child view models. GetValue either returns that original or builds a new Client with the
 * same Id. The host must call Initialize with its callbacks before the firm selector, validation
 * errors or duplicate confirmation are used. Save and cancel both ask the parent to close this
 * editor, and only save sets EditorResult.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Domain.Models;
using ZALDERIX.UX.Browse.Firms.ViewModels;

namespace ZALDERIX.UX.Edit.Clients.ViewModels
{
    public class EditClientViewModel : UXViewModel
    {
        /// <summary>
        /// Kept from the loaded client so that a changed Client built by GetValue carries the same
        /// Id.
        /// </summary>
        private int Id { get; set; }

        private string _firstName;
        public string FirstName { get => _firstName; set => this.RaiseAndSetIfChanged(ref _firstName, value); }

        private string _middleInitial;
        public string MiddleInitial { get => _middleInitial; set => this.RaiseAndSetIfChanged(ref _middleInitial, value); }

        private string _lastName;
        public string LastName { get => _lastName; set => this.RaiseAndSetIfChanged(ref _lastName, value); }

        public FirmViewModel FirmViewModel { get; }

        public ContactViewModel PrivateContactViewModel { get; }

        public ContactViewModel AssistantContactViewModel { get; }

        public ReactiveCommand<Unit, Unit> OpenFirmSelector { get; }
        public ReactiveCommand<Unit, Firm> DeselectFirm { get; }

        private Action<BrowseFirmsViewModel> OpenFirmSelectorCallback { get; set; }
        private Action CloseFirmSelectorCallback { get; set; }

        private readonly ObservableAsPropertyHelper<bool> _hasChanges;
        public bool HasChanges => _hasChanges.Value;

        private Client _originalDomainModel;
        private Client OriginalDomainModel
        {
            get => _originalDomainModel;
            set => this.RaiseAndSetIfChanged(ref _originalDomainModel, value);
        }

        public bool IsInitialized { get; private set; }
        public ActionBarViewModel ActionBarViewModel { get; }

        private Action<string> PostValidationErrorCallback { get; set; }
        private Func<bool> ConfirmDuplicateCallback { get; set; }

        public EditorMode EditorMode { get; }
        public EditorResult EditorResult { get; private set; }

        private Firm _firm;
        public Firm Firm { get => _firm; private set => this.RaiseAndSetIfChanged(ref _firm, value); }

        private DataContextBuilder DataContextBuilder { get; }

        public EditClientViewModel(UXViewModel parent, EditorMode editorMode, DataContextBuilder dataContextBuilder) : base(parent)
        {
            this.DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));

            FirmViewModel = new FirmViewModel(this);
            PrivateContactViewModel = new ContactViewModel(this, usesName: false, usesFax: true);
            AssistantContactViewModel = new ContactViewModel(this, usesName: true, usesFax: false);

            this.EditorMode = editorMode;

            // Runs before any subscription exists. WhenAnyValue emits the current value on
            // subscribe, so this empty client is copied into the properties once the
            // OriginalDomainModel subscription below is attached.
            CreateNew();
            
            // Whenever the firm changes, the read-only firm display reloads. With no firm selected
            // it shows an empty Firm, because FirmViewModel.Load rejects null.
            this.WhenAnyValue(x => x.Firm).Do(f => this.FirmViewModel.Load(f ?? new Firm())).Subscribe();

            // HasChanges is recomputed whenever a name field, the firm, or either contact's own
            // HasChanges flag changes. It is skipped while no original is loaded, starts as false,
            // and updates synchronously on the immediate scheduler.
            Observable.Merge(
                this.WhenAnyValue(vm => vm.FirstName, vm => vm.MiddleInitial, vm => vm.LastName, vm => vm.Firm).Select(x => Unit.Default),
                this.WhenAnyValue(vm => vm.PrivateContactViewModel.HasChanges).Select(x => Unit.Default),
                this.WhenAnyValue(vm => vm.AssistantContactViewModel.HasChanges).Select(x => Unit.Default))
                .Where(x => OriginalDomainModel != null)
                .Select(x =>
                {
                    // The middle initial is compared as text because the domain value is converted
                    // with ToString. The firm is compared with == against the original's firm.
                    if (UXHelpers.StringEquals(FirstName, OriginalDomainModel.Name.First)
                        && UXHelpers.StringEquals(MiddleInitial, OriginalDomainModel.Name.MiddleInitial.ToString())
                        && UXHelpers.StringEquals(LastName, OriginalDomainModel.Name.Last)
                        && Firm == OriginalDomainModel.Firm
                        && !PrivateContactViewModel.HasChanges
                        && !AssistantContactViewModel.HasChanges)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                })
                .ToProperty(this, vm => vm.HasChanges, out _hasChanges, initialValue: false, scheduler: ImmediateScheduler.Instance);

            this.WhenAnyValue(vm => vm.OriginalDomainModel).Do(original =>
            {
                SetProperties(original);
            }).Subscribe();

            IObservable<bool> showFirmDeleteButton = this.WhenAnyValue(
                vm => vm.Firm,
                (Firm f) => f != null);

            OpenFirmSelector = ReactiveCommand.Create(
                execute: () =>
                {
                    // The selector's callback assigns the chosen firm directly, which in turn
                    // refreshes FirmViewModel and HasChanges.
                    var viewModel = new BrowseFirmsViewModel(this, DataContextBuilder, selectCallback: f => Firm = f);
                    // Relies on the callback supplied by Initialize to actually display the
                    // selector.
                    OpenFirmSelectorCallback.Invoke(viewModel);
                });

            // Clears the firm and returns null as the deselected item; the command is enabled only
            // while a firm is set.
            DeselectFirm = ReactiveCommand.Create(execute: () =>
            {
                Firm deselectedItem = null;
                Firm = null;

                return deselectedItem;
            },
            canExecute: showFirmDeleteButton);


            var saveCommand = ReactiveCommand.CreateFromTask(
                execute: async () =>
                {
                    // EditorResult is set before the close request so the parent can read it while
                    // deciding. If the parent refuses, the editor stays open and the result
                    // reverts to Cancel.
                    EditorResult = EditorResult.Save;
                    if (!await Parent.RequestCloseAsync(this))
                    {
                        EditorResult = EditorResult.Cancel;
                    }
                });

            var cancelCommand = ReactiveCommand.CreateFromTask(
                execute: async () =>
                {
                    // Leaves EditorResult as it is and only asks the parent to close.
                    await Parent.RequestCloseAsync(this);
                });

            this.ActionBarViewModel = new ActionBarViewModel(this, saveCommand, cancelCommand);
        }

        /// <summary>
        /// Each callback is required, and a null one throws ArgumentNullException. This must run
        /// before the firm selector, validation error, duplicate warning or selector-close paths
        /// are used, since they invoke these callbacks.
        /// </summary>
        public void Initialize(Action<string> postValidationErrorCallback, Func<bool> postDuplicateWarningCallback, Action<BrowseFirmsViewModel> openFirmSelectorCallback, Action closeFirmSelectorCallback)
        {
            PostValidationErrorCallback = postValidationErrorCallback ?? throw new ArgumentNullException(nameof(postValidationErrorCallback));
            ConfirmDuplicateCallback = postDuplicateWarningCallback ?? throw new ArgumentNullException(nameof(postDuplicateWarningCallback));
            OpenFirmSelectorCallback = openFirmSelectorCallback ?? throw new ArgumentNullException(nameof(openFirmSelectorCallback));
            CloseFirmSelectorCallback = closeFirmSelectorCallback ?? throw new ArgumentNullException(nameof(closeFirmSelectorCallback));
            IsInitialized = true;
        }

        public void CreateNew()
        {
            Load(new Client());
        }

        public void Load(Client client)
        {
            // RaiseAndSetIfChanged notifies only for a different instance, so reloading the same
            // Client does not copy its values over unsaved edits.
            OriginalDomainModel = client ?? throw new ArgumentNullException(nameof(client));
            Id = client.Id;
        }

        private void SetProperties(Client client)
        {
            this.FirstName = client.Name.First;
            // The initial is held as text; GetValue turns it back with FirstOrDefault, so "Q"
            // becomes 'Q' and an empty string becomes the default char.
            this.MiddleInitial = client.Name.MiddleInitial.ToString();
            this.LastName = client.Name.Last;
            this.Firm = client.Firm;

            PrivateContactViewModel.Load(client.PrivateContactInformation);
            AssistantContactViewModel.Load(client.AssistantContactInformation);
        }

        public Client GetValue()
        {
            // With no changes the loaded instance itself is returned; otherwise a new Client is
            // built from the current values and the loaded Id.
            if(!HasChanges)
            {
                return OriginalDomainModel;
            }

            return new Client(
                Id,
                new Name(FirstName, MiddleInitial.FirstOrDefault(), LastName),
                Firm,
                PrivateContactViewModel.GetValue(),
                AssistantContactViewModel.GetValue());
        }

        public void PostValidationError(string message)
        {
            PostValidationErrorCallback.Invoke(message);
        }

        public bool ConfirmDuplicate()
        {
            return ConfirmDuplicateCallback.Invoke();
        }

        public override async Task<bool> RequestCloseAsync(UXViewModel child)
        {
            // The firm selector is closed here, not by the parent, and that request always
            // succeeds; any other child is passed up to the parent.
            if (child is BrowseFirmsViewModel)
            {
                CloseFirmSelectorCallback.Invoke();
                return true;
            }
            else
            {
                return await Parent.RequestCloseAsync(child);
            }
        }
    }
}
