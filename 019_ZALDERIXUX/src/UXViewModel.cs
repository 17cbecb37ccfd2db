/*
 * Base of every view model: a ReactiveObject that knows its parent, passes close requests up the
 * parent chain, and owns the disposables registered with DisposeWith(this). The static launch
 * helpers open the mail client or the browser on the addresses in Properties/Resources.
 */
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using ReactiveUI;

namespace ZALDERIX.UX
{
    public abstract class UXViewModel : ReactiveObject
    {
        public UXViewModel Parent { get; }

        /// <summary>
        /// Disposables tied to the view model's lifetime; disposing it drops those added so far, and it takes new ones after.
        /// </summary>
        public RecyclingCompositeDisposable DisposableTracker { get; } = new RecyclingCompositeDisposable();

        protected UXViewModel()
            : this(null)
        {
        }

        protected UXViewModel(UXViewModel parent)
        {
            Parent = parent;
        }

        /// <summary>
        /// A child asks to be closed. By default the request goes up to the parent; a view model
        /// that hosts the child overrides this and closes it. Without a parent nothing closes.
        /// </summary>
        public virtual Task<bool> RequestCloseAsync(UXViewModel child)
        {
            return Parent is null ? Task.FromResult(false) : Parent.RequestCloseAsync(child);
        }

        /// <summary>
        /// A writable facade for the property the expression names, e.g.
        /// PropFacade&lt;int, PagesViewModel&gt;(vm =&gt; vm.Ordinary). Without type arguments,
        /// this.PropFacade(vm =&gt; vm.X) infers them (FacadeExtensions).
        /// </summary>
        public PropertyFacade<T> PropFacade<T, TViewModel>(Expression<Func<TViewModel, T>> property)
            where TViewModel : UXViewModel
        {
            return new PropertyFacade<T>(this, GetPropertyName(property));
        }

        public ReadOnlyPropertyFacade<T> ReadOnlyPropFacade<T, TViewModel>(Expression<Func<TViewModel, T>> property)
            where TViewModel : UXViewModel
        {
            return new ReadOnlyPropertyFacade<T>(this, GetPropertyName(property));
        }

        public static void OpenEmail(string address)
        {
            OpenUrl("mailto:" + address);
        }

        /// <summary>
        /// Opens the address with the program Windows has for it (browser, mail client).
        /// </summary>
        public static void OpenUrl(string url)
        {
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true })?.Dispose();
        }

        public static void LaunchSupportEmail()
        {
            OpenEmail(Properties.Resources.SupportEmail);
        }

        public static void LaunchWebsite()
        {
            OpenUrl(Properties.Resources.ProductWebsiteUrl);
        }

        public static void LaunchActivationKeyUrl()
        {
            OpenUrl(Properties.Resources.ActivationKeyUrl);
        }

        private static string GetPropertyName<TViewModel, T>(Expression<Func<TViewModel, T>> property)
        {
            if (property?.Body is MemberExpression member)
            {
                return member.Member.Name;
            }

            throw new ArgumentException("The expression must name a property of the view model.", nameof(property));
        }
    }
}
