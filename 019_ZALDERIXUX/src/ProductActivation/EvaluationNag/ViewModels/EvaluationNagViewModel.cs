/*
 * Drives the evaluation reminder dialog. Commands close the dialog, load an activation key through
 * a caller-supplied function, or start subscription and support-mail actions. LoadSelectedKey
 * hands a chosen file to ActivationHelper together with the authorization profile store given at
 * construction.
 */
using System;
using System.Reactive;
using ReactiveUI;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.ProductActivation;

namespace ZALDERIX.UX.ProductActivation.EvaluationNag.ViewModels
{
    public sealed class EvaluationNagViewModel : UXViewModel, IHasCloseViewBehavior
    {
        public ReactiveCommand<Unit, Unit> SubscribeCommand { get; }
        
        public ReactiveCommand<Unit, Unit> LoadKeyCommand { get; }

        public ReactiveCommand<Unit, Unit> ContinueCommand { get; }

        public ReactiveCommand<Unit, Unit> OpenSupportEmail { get; }

        public CloseViewBehavior CloseViewBehavior { get; } = new CloseViewBehavior();

        private Func<bool> LoadActivationKeyFunc { get; set; }

        private IAuthorizationProfilePersistenceStore AuthProfileStore { get; }

        /// <summary>
        /// Starts as the result passed to the constructor and can be replaced by callers.
        /// </summary>
        public LoadActivationKeyResult? OutOfBandLoadKeyResult { get;  set; }

        public EvaluationNagViewModel(IAuthorizationProfilePersistenceStore authProfileStore, LoadActivationKeyResult? outOfBandLoadKeyResult)
        {
            AuthProfileStore = authProfileStore ?? throw new ArgumentNullException(nameof(authProfileStore));
            // The dialog closes only when the loader returns true; on false it stays open.
            LoadKeyCommand = ReactiveCommand.Create(()=>
            {
                if(LoadActivationKeyFunc())
                {
                    CloseViewBehavior.ViewModelTryPerformClose();
                }
            });

            SubscribeCommand = ReactiveCommand.Create(LaunchActivationKeyUrl);
            // Continue closes without loading a key.
            ContinueCommand = ReactiveCommand.Create(CloseViewBehavior.ViewModelTryPerformClose);

            OpenSupportEmail = ReactiveCommand.Create(() => LaunchSupportEmail());

            OutOfBandLoadKeyResult = outOfBandLoadKeyResult;
        }

        /// <summary>
        /// Must be called before LoadKeyCommand executes, since the command invokes the function
        /// set here.
        /// </summary>
        public void Initialize(Func<bool> loadActivationKeyFunc)
        {
            LoadActivationKeyFunc = loadActivationKeyFunc ?? throw new ArgumentNullException(nameof(loadActivationKeyFunc));
        }

        public LoadActivationKeyResult LoadSelectedKey(string filename)
        {
            return ActivationHelper.LoadActivationKey(filename, AuthProfileStore);
        }
    }
}
