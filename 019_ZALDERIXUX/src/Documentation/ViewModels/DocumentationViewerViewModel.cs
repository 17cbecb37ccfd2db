/*
 * Drives the documentation viewer. It builds the article tree from the service's table of contents
 * and keeps the tree selection and a back/forward history in sync in both directions.
 * Cross-reference links are resolved through DocService.Find and pushed into the history. A lazily
 * built TemplateResolver supplies placeholder values read from resources. LinkNavigator opens an
 * external link only when it is absolute and its scheme is allowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;

using DynamicData;
using DynamicData.Binding;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

using ReactiveUI;

using ZALDERIX.Documentation;
using ZALDERIX.UX.Documentation.Views;

namespace ZALDERIX.UX.Documentation.ViewModels;

public sealed class DocumentationViewerViewModel : UXViewModel
{

    #region Backed Properties

    private ArticleNode _selectedNode;
    public IReadOnlyList<ArticleNode> ArticleNodes { get; }
    public ArticleNode SelectedNode { get => _selectedNode; set => this.RaiseAndSetIfChanged(ref _selectedNode, value); }

    private double _articlePosition;
    public double ArticlePosition { get => _articlePosition; set => this.RaiseAndSetIfChanged(ref _articlePosition, value); }

    private ViewerPoint? _viewerPosition;
    public ViewerPoint? ViewerPosition { get => _viewerPosition; set => this.RaiseAndSetIfChanged(ref _viewerPosition, value); }

    #endregion

    /// <summary>
    /// Gets the backing <see cref="DocService"/>.
    /// </summary>
    public DocService DocService { get; }

    /// <summary>
    /// Gets a <see cref="TemplateResolver"/> that expects external resources to be known.
    /// </summary>
    public TemplateResolver TemplateResolver { get; } = DefaultXmlDocServiceOptions.DefaultTemplateResolver;

    public FlowDocumentBuilderServiceOptions FlowDocumentBuilderServiceOptions { get; }

    public HistoryNavigator HistoryNavigator { get; }

    public DocumentationViewerViewModel(DocService docService, IServiceScopeFactory serviceScopeFactory)
    {
        DocService = docService ?? throw new ArgumentNullException(nameof(docService));

        using IServiceScope serviceScope = serviceScopeFactory.CreateScope();
        FlowDocumentBuilderServiceOptions = new FlowDocumentBuilderServiceOptions(
            DocService,
            TemplateResolver,
            new LinkNavigator(serviceScope.ServiceProvider.GetRequiredService<ILogger<LinkNavigator>>(), LinkNavigatorOptions.Default),
            NavigateXRef);

        // Only the children of the table of contents become top-level nodes; without a table of
        // contents the tree is empty.
        ArticleNodes = docService.TableOfContents == null
            ? new List<ArticleNode>()
            : docService.TableOfContents.Children.Select((entity) => ArticleNode.Create(docService, entity)).ToList();

        HistoryNavigator = new HistoryNavigator();

        // This is the selection-to-history path. The Where stops the loop in which history sets
        // SelectedNode and that change would then be navigated again. Selecting a folder navigates
        // to its first article, found by descending through first children.
        this.WhenAnyValue(vm => vm.SelectedNode)
            .Where(sNode => HistoryNavigator.CurrentNode?.ArticleNode != sNode)
            .Select((a) => a == null ? null : FindFirstArticle(a))
            .Subscribe((node) => HistoryNavigator.Navigate(node!));

        // This is the history-to-selection path. It skips the null CurrentNode that exists before
        // the first navigation.
        this.WhenAnyValue(vm => vm.HistoryNavigator.CurrentNode)
            .Where((node) => node != null)
            .Subscribe((node) => SelectedNode = node!.ArticleNode);

        // Setting the first node triggers the first navigation. When the tree is empty, the value
        // stays null and nothing is navigated.
        SelectedNode = ArticleNodes.FirstOrDefault();
    }

    /// <summary>
    /// Descends by first child until it reaches a non-folder; a folder with no children makes First
    /// throw.
    /// </summary>
    private ArticleNode FindFirstArticle(ArticleNode node)
    {
        if (!node.IsFolder)
            return node;

        return FindFirstArticle(node.Children.First());
    }

    private ArticleNode FindNodeById(string id)
    {
        return FindNodeById(ArticleNodes, id);
    }

    /// <summary>
    /// An unresolved path is still recorded in the history with a null article, so the path is
    /// kept. A resolved article that is missing from the tree gives a null node.
    /// </summary>
    public void NavigateXRef(string path)
    {
        (DocArticle? article, IDocNavigable? navigable) = DocService.Find(path);

        if (article is null)
        {
            HistoryNavigator.Navigate(null, null, path);
        }
        else
        {
            HistoryNavigator.Navigate(FindNodeById(article.Id)!, navigable, path);
        }
    }

    /// <summary>
    /// Searches depth first in tree order and returns the first non-folder whose ArticleId matches.
    /// Folders are never matched themselves; null means not found.
    /// </summary>
    private static ArticleNode FindNodeById(IEnumerable<ArticleNode> nodes, string id)
    {
        foreach (ArticleNode node in nodes)
        {
            if (node.IsFolder)
            {
                ArticleNode child = FindNodeById(node.Children, id);
                if (child is object)
                    return child;

                continue;
            }

            if (node.ArticleId == id)
                return node;
        }

        return null;
    }
}

public static class DefaultXmlDocServiceOptions
{
    private static readonly object _defaultTemplateResolverLock = new object();

    private static TemplateResolver? _defaultTemplateResolver;
    public static TemplateResolver DefaultTemplateResolver
    {
        get
        {
            // Double-checked initialization: the unlocked check skips the lock after the first
            // build, and ??= inside the lock stops two threads from each creating a resolver.
            if (_defaultTemplateResolver is null)
            {
                lock (_defaultTemplateResolverLock)
                {
                    // Each entry stores a function, so a resource is read only when that function
                    // is invoked.
                    _defaultTemplateResolver ??= new TemplateResolver
                    {
                        { "downloadClientUrl", () => Properties.Resources.DownloadAppUrl },
                        { "downloadClientKeyUrl", () => Properties.Resources.ActivationKeyUrl },
                        { "supportEmailAddress", () => Properties.Resources.SupportEmail },
                        { "facebookPageUrl", () => Properties.Resources.FacebookPageUrl },
                        { "facebookGroupUrl", () => Properties.Resources.FacebookGroupUrl },
                    };
                }
            }

            return _defaultTemplateResolver;
        }
    }
}

public sealed class LinkNavigator(ILogger<LinkNavigator> logger, LinkNavigatorOptions options)
{
    private readonly ILogger _logger = logger;
    private readonly LinkNavigatorOptions _options = options;

    /// <summary>
    /// Relative or malformed strings, and absolute URIs whose scheme is not in the allowed set, are
    /// logged and dropped without being opened.
    /// </summary>
    public void NavigateLink(string uri)
    {
        if (Uri.TryCreate(uri, UriKind.Absolute, out Uri linkUri))
        {
            if (_options.AllowedUriSchemas.Contains(linkUri.Scheme))
            {
                UXViewModel.OpenUrl(linkUri.ToString());
            }
            else
            {
                _logger.LogWarning("Blocked navigation to URI with scheme {scheme} because the scheme is not allowed.", linkUri.Scheme);
            }
        }
        else
        {
            _logger.LogWarning("Blocked navigation to URI because it was not well-formed.");
        }
    }
}

/// <summary>
/// Provides commands to navigate through article navigation history after the user has explicit navigated trough the content.
/// </summary>
public sealed class HistoryNavigator : UXViewModel
{
    /// <summary>
    /// Nodes is never shrunk. Entries beyond Top are stale and unreachable, and later navigations
    /// overwrite them.
    /// </summary>
    private List<HistoryNode> Nodes { get; } = [];

    /// <summary>
    /// Pointer is the index of the current entry and Top is the index of the newest reachable
    /// entry; both start at -1 for an empty history.
    /// </summary>
    private int _pointer = -1;
    private int Pointer { get => _pointer; set => this.RaiseAndSetIfChanged(ref _pointer, value); }
    private int _top = -1;
    private int Top { get => _top; set => this.RaiseAndSetIfChanged(ref _top, value); }

    private readonly ObservableAsPropertyHelper<HistoryNode> _currentNode;
    public HistoryNode CurrentNode => _currentNode.Value;

    private readonly Subject<IDocNavigable?> _onRefocusCurrentSection = new();
    public IObservable<IDocNavigable?> OnRefocusCurrentSection => _onRefocusCurrentSection;

    private readonly ObservableAsPropertyHelper<bool> _canGoPrevious;
    public bool CanGoPrevious => _canGoPrevious.Value;
    private readonly ObservableAsPropertyHelper<bool> _canGoNext;
    public bool CanGoNext => _canGoNext.Value;

    public ReactiveCommand<Unit, int> GoPreviousCommand { get; }
    public ReactiveCommand<Unit, int> GoNextCommand { get; }

    public HistoryNavigator()
    {
        IObservable<int> pointerAsObs = this.WhenAnyValue(vm => vm.Pointer);
        IObservable<int> topAsObs = this.WhenAnyValue(vm => vm.Top);

        // CurrentNode depends on both values. It is null while Pointer is -1, otherwise
        // Nodes[Pointer].
        IObservable<(int Pointer, int Top)> pairAsObs = Observable.CombineLatest(pointerAsObs, topAsObs, (p, t) => (p, t));
        pairAsObs
            .Select((pair) => pair.Pointer <= -1 ? null : Nodes[pair.Pointer])
            .ToProperty(this, vm => vm.CurrentNode, out _currentNode);

        // Back is possible only when Pointer is above 0, since index 0 is the oldest entry.
        IObservable<bool> canGoPreviousAsObs = pointerAsObs
            .Select((p) => p > 0);
        canGoPreviousAsObs.ToProperty(this, vm => vm.CanGoPrevious, out _canGoPrevious);
        // The command returns Pointer's value from before the decrement.
        GoPreviousCommand = ReactiveCommand.Create(() => Pointer--, canGoPreviousAsObs);

        // Forward is possible while Pointer is below Top, for example Pointer 1 and Top 2.
        IObservable<bool> canGoNextAsObs = pairAsObs
            .Select((pair) => pair.Pointer < pair.Top);
        canGoNextAsObs.ToProperty(this, vm => vm.CanGoNext, out _canGoNext);
        GoNextCommand = ReactiveCommand.Create(() => Pointer++, canGoNextAsObs);
    }

    /// <summary>
    /// Adds a new node after the current position in <see cref="Nodes"/>.
    /// When the new node equals the current node, the current section is refocused instead.
    /// When the current position is behind the newest node, the following node is replaced and the newer history is dropped.
    /// </summary>
    /// <param name="articleNode">The article to navigate to</param>
    /// <param name="section">The section within the article to navigate to.</param>
    /// <param name="path">The path that was navigated to.</param>
    public void Navigate(ArticleNode articleNode, IDocNavigable? section = null, string? path = null)
    {
        HistoryNode newNode = new(articleNode, section, path);
        // Uses HistoryNode's == operator. Navigating to an entry equal to the current one adds
        // nothing and only re-emits its section.
        if (CurrentNode == newNode)
        {
            RefocusCurrentSection();
            return;
        }

        // Example: with Nodes [A,B,C], Pointer 0 and Top 2, navigating to D gives [A,D,C] with
        // Pointer 1 and Top 1, so C can no longer be reached with forward.
        if (Pointer < (Nodes.Count - 1))
        {
            // The slot is written before Pointer moves, because the Pointer change recomputes
            // CurrentNode from Nodes[Pointer].
            Nodes[Pointer + 1] = newNode;
            ++Pointer;
            Top = Pointer;
        }
        else
        {
            // The node is appended before the counters are incremented, for the same reason.
            Nodes.Add(newNode);
            ++Pointer;
            ++Top;
        }
    }

    /// <summary>
    /// Expects a current node to exist, because it reads CurrentNode.Section directly.
    /// </summary>
    public void RefocusCurrentSection()
    {
        _onRefocusCurrentSection.OnNext(CurrentNode.Section);
    }
}
