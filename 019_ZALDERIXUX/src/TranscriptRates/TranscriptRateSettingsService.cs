#nullable enable

using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using ZALDERIX.Data;
using ZALDERIX.UX.TranscriptRates.Views;
using ZALDERIX.UX.TranscriptRates.ViewModels;

namespace ZALDERIX.UX.TranscriptRates;

public sealed class TranscriptRateSettingsService {
   private static TranscriptRateSettingsService? _instance;

   /// <summary>
   /// Returns a singleton instance of this service.
   /// </summary>
   /// <exception cref="InvalidOperationException">
   /// Thrown when an instance hasn't been set.
   /// </exception>
   /// <remarks>
   /// Set this property once to setup the singleton.  The caller is responsible
   /// for passing this instance to a dependency injection framework or service
   /// locator if desired.
   /// </remarks>
   public static TranscriptRateSettingsService Instance {
      get => _instance ?? throw new InvalidOperationException("Instance has not been created yet.");
      set {
         if (value is null) {
            throw new ArgumentNullException(nameof(value));
         } else if (_instance is null) {
            _instance = value;
         } else {
            throw new InvalidOperationException("Instance has already been set.");
         }
      }
   }

   readonly DataContextBuilder _dataContextBuilder;

   TranscriptRatesWindow? _window;

   public TranscriptRateSettingsService(DataContextBuilder dataContextBuilder) {
      this._dataContextBuilder = dataContextBuilder;
   }

   public void Show() {
      if (this._window != null) {
         this._window.Activate();

         if (this._window.WindowState == WindowState.Minimized) {
            this._window.WindowState = WindowState.Normal;
         }
      } else {
         TranscriptRatesViewModel viewModel = new(this._dataContextBuilder);
         this._window = new TranscriptRatesWindow {
            DataContext = viewModel,
         };

         ElementHost.EnableModelessKeyboardInterop(this._window);
         this._window.Closed += (s, a) => this._window = null;
         viewModel.Load();
         this._window.Show(new Form());
      }
   }

   public void EnsureViewClosed() {
      this._window?.Close();
   }
}
