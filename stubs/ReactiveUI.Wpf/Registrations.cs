/*
 * Stand-in for ReactiveUI.WPF's platform registrations (ReactiveUI.Wpf.Registrations). ReactiveUI
 * runs it when RxApp starts, if this assembly is present. It points RxApp.MainThreadScheduler at
 * the dispatcher of the STA thread that starts RxApp (the program's UI thread), so work scheduled
 * there runs on the UI thread; started elsewhere, it leaves ReactiveUI's default. In a unit-test
 * runner ReactiveUI's own test scheduler stays.
 */
using System;
using System.Reactive.Concurrency;
using System.Threading;
using System.Windows.Threading;
using Splat;

namespace ReactiveUI.Wpf
{
    public class Registrations : IWantsToRegisterStuff
    {
        public void Register(Action<Func<object>, Type> registerFunction)
        {
            if (ModeDetector.InUnitTestRunner() || Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
            {
                return;
            }

            RxApp.MainThreadScheduler = new SynchronizationContextScheduler(new DispatcherSynchronizationContext(Dispatcher.CurrentDispatcher));
        }
    }
}
