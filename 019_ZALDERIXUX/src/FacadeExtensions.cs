/*
 * The extensions the view models build their facades with: PropFacade/ReadOnlyPropFacade create
 * a facade for a property named by an expression (the view model's type taken from the receiver),
 * ToProperty attaches a source to a facade, ConvertOneWay/ConvertTwoWay put a facade converter
 * between a model value and the screen, TrackChanges/TrackViewModelChanges join change tracking,
 * DisposeWith ties a disposable to a view model or a recycling group, ReadOnlyFacade wraps a
 * fixed value.
 */
using System;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ZALDERIX.Domain;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX
{
    /// <summary>
    /// Lets view models create, attach, convert and track property facades in one chained
    /// expression; each method returns its input or a wrapper of it so that the calls chain.
    /// </summary>
    public static class FacadeExtensions
    {
        /// <summary>
        /// TViewModel is inferred from the receiver, so the lambda is typed against the concrete
        /// view model and can name its properties, for example vm =&gt; vm.PageStart.
        /// </summary>
        public static PropertyFacade<T> PropFacade<T, TViewModel>(this TViewModel viewModel, Expression<Func<TViewModel, T>> property)
            where TViewModel : UXViewModel
        {
            return viewModel.PropFacade<T, TViewModel>(property);
        }

        /// <summary>
        /// Uses the same inference as PropFacade, for a facade whose value comes only from its
        /// source.
        /// </summary>
        public static ReadOnlyPropertyFacade<T> ReadOnlyPropFacade<T, TViewModel>(this TViewModel viewModel, Expression<Func<TViewModel, T>> property)
            where TViewModel : UXViewModel
        {
            return viewModel.ReadOnlyPropFacade<T, TViewModel>(property);
        }

        /// <summary>
        /// Attaches the source to the facade; a writable facade writes back when the source is a
        /// subject.
        /// </summary>
        public static void ToProperty<T>(this IObservable<T> source, UXViewModel viewModel, ReadOnlyPropertyFacade<T> facade)
        {
            if (facade is null) throw new ArgumentNullException(nameof(facade));
            // Observe drops the facade's earlier source. Its value cache writes back only when the
            // source is also an IObserver, and a ConvertTwoWay result is one because it is an
            // ISubject.
            facade.Observe(source);
        }

        /// <summary>
        /// Wraps the source and the converter in an adapter that is an observable of facade values.
        /// </summary>
        public static IObservable<TFacade> ConvertOneWay<TSource, TFacade>(this IObservable<TSource> source, OneWayFacadeConverter<TSource, TFacade> converter)
        {
            return new ObservableFacadeConverterAdapter<TSource, TFacade>(source, converter);
        }

        /// <summary>
        /// The delegate converter gets null for the back conversion, since the result is returned
        /// only as an IObservable.
        /// </summary>
        public static IObservable<TFacade> ConvertOneWay<TSource, TFacade>(this IObservable<TSource> source, Func<TSource, TFacade> sourceToFacade)
        {
            return source.ConvertOneWay(new DelegateFacadeConverter<TSource, TFacade>(sourceToFacade, null));
        }

        /// <summary>
        /// The result is itself a subject, so the value cache that ToProperty creates can write
        /// facade values to it.
        /// </summary>
        public static ISubject<TFacade> ConvertTwoWay<TSource, TFacade>(this ISubject<TSource> source, TwoWayFacadeConverter<TSource, TFacade> converter)
        {
            return new SubjectFacadeConverterAdapter<TSource, TFacade>(source, converter);
        }

        public static ISubject<TFacade> ConvertTwoWay<TSource, TFacade>(this ISubject<TSource> source, Func<TSource, TFacade> sourceToFacade, Func<TFacade, TSource> facadeToSource)
        {
            // Only the back conversion is checked here; the forward conversion is checked in
            // DelegateFacadeConverter's constructor.
            if (facadeToSource is null) throw new ArgumentNullException(nameof(facadeToSource));
            return source.ConvertTwoWay(new DelegateFacadeConverter<TSource, TFacade>(sourceToFacade, facadeToSource));
        }

        /// <summary>
        /// Registers the item and returns it unchanged, so the call can end a field initializer
        /// such as _pageStart = this.PropFacade(...).TrackChanges(this).
        /// </summary>
        public static TItem TrackChanges<TItem>(this TItem item, ChangeTracker changeTracker)
            where TItem : IHasChanges
        {
            if (changeTracker is null) throw new ArgumentNullException(nameof(changeTracker));
            changeTracker.Add(item);
            return item;
        }

        public static TItem TrackChanges<TItem>(this TItem item, ITracksChanges owner)
            where TItem : IHasChanges
        {
            if (owner is null) throw new ArgumentNullException(nameof(owner));
            // Uses the owner's own tracker, so TrackChanges(this) works in any view model that
            // implements ITracksChanges.
            return item.TrackChanges(owner.ChangeTracker);
        }

        /// <summary>
        /// Joins a child view model's change tracker to its owner's.
        /// </summary>
        public static TViewModel TrackViewModelChanges<TViewModel>(this TViewModel viewModel, ITracksChanges owner)
            where TViewModel : ITracksChanges
        {
            if (owner is null) throw new ArgumentNullException(nameof(owner));
            // Adds the child's tracker itself as one item of the owner's tracker, rather than
            // adding the child's facades one by one.
            owner.ChangeTracker.Add(viewModel.ChangeTracker);
            return viewModel;
        }

        public static PropertyFacade<T> SuppressDebugOutput<T>(this PropertyFacade<T> facade)
        {
            // Returns the same facade so the flag can be set inside the chain that creates the
            // facade.
            facade.DebugOutputSuppressed = true;
            return facade;
        }

        public static ReadOnlyPropertyFacade<T> SuppressDebugOutput<T>(this ReadOnlyPropertyFacade<T> facade)
        {
            facade.DebugOutputSuppressed = true;
            return facade;
        }

        public static T DisposeWith<T>(this T disposable, UXViewModel viewModel)
            where T : IDisposable
        {
            if (viewModel is null) throw new ArgumentNullException(nameof(viewModel));
            // The view model's DisposableTracker holds it, and returning the disposable keeps the
            // call chainable, as in Subscribe(...).DisposeWith(this).
            viewModel.DisposableTracker.Add(disposable);
            return disposable;
        }

        public static T DisposeWith<T>(this T disposable, RecyclingCompositeDisposable disposables)
            where T : IDisposable
        {
            if (disposables is null) throw new ArgumentNullException(nameof(disposables));
            // The group disposes this item on its next Dispose and can take more items afterwards.
            disposables.Add(disposable);
            return disposable;
        }

        public static IReadOnlyValueObservable<T> ReadOnlyFacade<T>(this T value)
        {
            // Wraps a fixed value as a read-only observable through ReactiveDomainModel.
            return ReactiveDomainModel.ReadOnlyFacade(value);
        }

        /// <summary>
        /// Adapts two delegates to a converter; the back conversion may be null, which only the
        /// one-way path passes.
        /// </summary>
        private sealed class DelegateFacadeConverter<TSource, TFacade> : TwoWayFacadeConverter<TSource, TFacade>
        {
            private readonly Func<TSource, TFacade> _sourceToFacade;
            private readonly Func<TFacade, TSource> _facadeToSource;

            public DelegateFacadeConverter(Func<TSource, TFacade> sourceToFacade, Func<TFacade, TSource> facadeToSource)
            {
                _sourceToFacade = sourceToFacade ?? throw new ArgumentNullException(nameof(sourceToFacade));
                _facadeToSource = facadeToSource;
            }

            public override TFacade SourceToFacade(TSource sourceValue) => _sourceToFacade(sourceValue);
            public override TSource FacadeToSource(TFacade facadeValue) => _facadeToSource(facadeValue);
        }
    }
}
