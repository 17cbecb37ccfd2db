/*
 * Holds the single help service for the process and opens the documentation viewer through a view
 * that can be swapped in. Instance is assigned once, a view is attached once with UseView, and
 * then Show may be called any number of times. The first Show builds the documentation service and
 * the viewer view model, which later calls reuse. It then asks the view to activate and, if given
 * a path, navigates to that cross-reference.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using ZALDERIX.UX.Documentation.ViewModels;
using ZALDERIX.Documentation;

namespace ZALDERIX.UX.Documentation
{
    public sealed class HelpService
    {
        /// <summary>
        /// Stays null until the setter runs, so reading Instance before then throws.
        /// </summary>
        private static HelpService _instance;
        public static HelpService Instance
        {
            get => _instance ?? throw new InvalidOperationException($"{nameof(Instance)} has not been created yet.");
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }
                // Assignment happens only once: a second non-null value throws instead of
                // replacing the first.
                if (_instance != null)
                {
                    throw new InvalidOperationException($"{nameof(Instance)} has already been set.");
                }
                _instance = value;
            }
        }

        private readonly IServiceScopeFactory _serviceScopeFactory;
        private IHelpServiceView View { get; set; }
        internal DocumentationViewerViewModel ViewModel { get; private set; }

        public HelpService(IServiceScopeFactory serviceScopeFactory)
        {
            _serviceScopeFactory = serviceScopeFactory;
        }

        public void UseView(IHelpServiceView view)
        {
            if (View != null)
            {
                throw new InvalidOperationException("View is already set.");
            }
            View = view ?? throw new ArgumentNullException(nameof(view));
        }

        public void Show(string path = null)
        {
            if(View == null)
            {
                throw new InvalidOperationException("View has not been set yet.");
            }

            // The view model must exist before View.Activate, because the view reads
            // HelpService.ViewModel as its DataContext when it first creates its window.
            if(ViewModel == null)
            {
                var docService = new DocServiceBuilder()
                    .LoadFromDocumentationAssembly()
                    .Build();
                ViewModel = new DocumentationViewerViewModel(docService, _serviceScopeFactory);
            }

            View.Activate();

            // Null, empty or whitespace-only paths only bring the viewer forward, with no
            // navigation.
            if (!string.IsNullOrWhiteSpace(path))
            {
                ViewModel.NavigateXRef(path);
            }
        }
    }
}
