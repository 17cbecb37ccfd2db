/*
 * Shows a documentation article as a WPF FlowDocument and scrolls to a section inside it. When
 * DisplayedArticle changes, the control builds a document from the node's article, or uses one it
 * built earlier. It then shows that document, or a not-found page when there is no node or the
 * lookup fails. Built documents are cached per node, together with a map from navigable items to
 * their blocks, and that map is used to scroll to and briefly highlight a section. Changing the
 * builder options clears the cache and redraws the current article. Programmatic scrolls are
 * reported through PersistedVerticalOffsetChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using ZALDERIX.Documentation;
using ZALDERIX.Documentation.Elements;
using ZALDERIX.UX.Documentation.ViewModels;

namespace ZALDERIX.UX.Documentation.Views
{
    /// <summary>Interaction logic for XmlDocViewer.xaml</summary>
    public partial class XmlDocViewer : UserControl
    {
        /// <summary>
        /// Assigning this runs DisplayedArticlePropertyChanged, which replaces the viewer's
        /// document.
        /// </summary>
        public static DependencyProperty DisplayedArticleProperty =
            DependencyProperty.Register("DisplayedArticle", typeof(HistoryNode), typeof(XmlDocViewer),
                new PropertyMetadata(DisplayedArticlePropertyChanged));

        /// <summary>
        /// Assigning this clears DocumentCache and redraws, so documents built with the old options
        /// are not reused.
        /// </summary>
        public static DependencyProperty FlowDocumentBuilderServiceOptionsProperty =
            DependencyProperty.Register("FlowDocumentBuilderServiceOptions", typeof(FlowDocumentBuilderServiceOptions), typeof(XmlDocViewer),
                new PropertyMetadata(FlowDocumentBuilderServiceOptionsChanged));

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlDocViewer" /> class.
        /// </summary>
        public XmlDocViewer()
        {
            InitializeComponent();
            // The ScrollViewer comes from the viewer's template only once the control is loaded,
            // and the scroll members below depend on it.
            Loaded += (s, a) => ScrollViewer ??= (ScrollViewer)viewer.Template.FindName("PART_ContentHost", viewer);
        }

        public HistoryNode DisplayedArticle
        {
            get { return (HistoryNode)GetValue(DisplayedArticleProperty); }
            set { SetValue(DisplayedArticleProperty, value); }
        }
        public FlowDocumentBuilderServiceOptions FlowDocumentBuilderServiceOptions
        {
            get { return (FlowDocumentBuilderServiceOptions)GetValue(FlowDocumentBuilderServiceOptionsProperty); }
            set { SetValue(FlowDocumentBuilderServiceOptionsProperty, value); }
        }

        private FlowDocumentBuilderStyleOptions BuilderStyleOptions { get; set; }

        private ScrollViewer ScrollViewer { get; set; }

        /// <summary>
        /// Raised with the new offset after each programmatic scroll; ScrollToTop reports 0.
        /// </summary>
        public event EventHandler<double> PersistedVerticalOffsetChanged;

        public void ScrollToVerticalOffset(double offset)
        {
            ScrollViewer.ScrollToVerticalOffset(offset);
            PersistedVerticalOffsetChanged?.Invoke(this, offset);
        }

        private void ScrollToTop()
        {
            ScrollViewer.ScrollToTop();
            PersistedVerticalOffsetChanged?.Invoke(this, 0);
        }

        public double CurrentVerticalOffset => ScrollViewer.VerticalOffset;

        public void ScrollToSection(IDocNavigable navigable)
        {
            // The article itself, or no section at all, means the top of the document.
            if (navigable is DocArticle || navigable is null) { ScrollToTop(); return; }
            if (DisplayedArticle is null) throw new InvalidOperationException(
                "Cannot scroll to a section when there is no article displayed.");

            var targetBlock = DocumentCache[DisplayedArticle.ArticleNode].Item2[navigable];
            // The block's start position is measured from the current view, so it is added to the
            // current offset; at offset 300 with rect.Y 120, the scroll goes to 420.
            var rect = targetBlock.ContentStart.GetCharacterRect(LogicalDirection.Forward);
            ScrollToVerticalOffset(CurrentVerticalOffset + rect.Y);
            // A previous highlight on this block is stored under "focusAnim". It is stopped by
            // applying a null animation, and the name is removed so that RegisterName below does
            // not fail on a duplicate name.
            if (targetBlock.FindName("focusAnim") is KeyValuePair<Block, System.Windows.Media.Animation.ColorAnimation> pair)
            {
                (pair.Key.Background as System.Windows.Media.SolidColorBrush)?.BeginAnimation(
                    System.Windows.Media.SolidColorBrush.ColorProperty, null);

                targetBlock.UnregisterName("focusAnim");
            }

            // An existing solid brush is reused so the animation returns to the block's own color;
            // otherwise a new brush is created and assigned.
            var brush = (targetBlock.Background as System.Windows.Media.SolidColorBrush) ?? new System.Windows.Media.SolidColorBrush();
            var originalColor = brush.Color;
            targetBlock.Background = brush;
            // The background fades from yellow back to the original color over one second.
            System.Windows.Media.Animation.ColorAnimation anim = new(
                System.Windows.Media.Colors.Yellow, originalColor, new Duration(new TimeSpan(hours: 0, minutes: 0, seconds: 1)));

            targetBlock.RegisterName("focusAnim", new KeyValuePair<Block, System.Windows.Media.Animation.ColorAnimation>(targetBlock, anim));
            brush.BeginAnimation(System.Windows.Media.SolidColorBrush.ColorProperty, anim);
        }

        /// <summary>
        /// Maps each node to its built document and to the blocks that mark the navigable sections
        /// inside it.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<ArticleNode, (FlowDocument, System.Collections.Generic.IReadOnlyDictionary<IDocNavigable, Block>)> DocumentCache = new();

        private FlowDocument GetArticleNotFound(string path)
        {
            // The not-found page is a document resource whose data context supplies the missing
            // path.
            var document = (FlowDocument)FindResource("FlowDocumentArticleNotFound");
            document.DataContext = new ArticleNotFoundViewModel(path);
            return document;
        }

        private static void DisplayedArticlePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var self = (XmlDocViewer)d;
            var newValue = (HistoryNode)e.NewValue;
            var node = newValue?.ArticleNode;

            // The styles are read from resources on the first change and then reused for every
            // later build.
            self.BuilderStyleOptions ??= new FlowDocumentBuilderStyleOptions(
                Header1Style: (Style)self.FindResource("Header1"), Header2Style: (Style)self.FindResource("Header2"),
                Header3Style: (Style)self.FindResource("Header3"), Header4Style: (Style)self.FindResource("Header4"),
                Header5Style: (Style)self.FindResource("Header5"), Header6Style: (Style)self.FindResource("Header6"),
                SubsectionStyle: (Style)self.FindResource("Subsection"), BodyStyle: (Style)self.FindResource("DocumentBase"),
                CodeStyle: (Style)self.FindResource("CodeSpan"), NavPathStyle: null, AlertInfoStyle: (Style)self.FindResource("AlertInfo"),
                AlertWarningStyle: (Style)self.FindResource("AlertWarning"), AlertDangerStyle: (Style)self.FindResource("AlertDanger"),
                OrderedListStyle: (Style)self.FindResource("OrderedList1"), UnorderedListStyle: (Style)self.FindResource("UnorderedList1"),
                BreadcrumbStyle: (Style)self.FindResource("Breadcrumb"), QuoteStyle: (Style)self.FindResource("Quote"));

            // Nothing is shown until both values are set; setting the options later calls this
            // method again.
            if (newValue is null || self.FlowDocumentBuilderServiceOptions is null) return;
            // A missing node and a failed article lookup both show the not-found page with the
            // history entry's path.
            if (node is null)
            {
                self.viewer.Document = self.GetArticleNotFound(newValue?.Path ?? string.Empty);
            }
            else if (node.GetDocArticle() is not DocArticle article)
            {
                self.viewer.Document = self.GetArticleNotFound(newValue?.Path ?? string.Empty);
            }
            else
            {
                if (!self.DocumentCache.TryGetValue(node, out var result))
                {
                    // The ancestor titles, root first, are passed to the builder along with the
                    // article.
                    var nodePath = node.GetNodePath().Select(n => n.Title);
                    FlowDocumentBuilder builder = new(self.FlowDocumentBuilderServiceOptions, self.BuilderStyleOptions);
                    result = builder.Build(article, nodePath);
                    self.DocumentCache.Add(node, result);
                }

                self.viewer.Document = result.Item1;
            }

            // Scrolling waits until the control is loaded, because ScrollViewer is assigned only
            // in the Loaded handler.
            if (self.IsLoaded)
            {
                self.ScrollToSection(newValue.Section);
            }
        }

        private static void FlowDocumentBuilderServiceOptionsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var self = (XmlDocViewer)d;
            self.DocumentCache.Clear();
            // The same value is passed as both old and new so the current article is rebuilt with
            // the new options.
            DisplayedArticlePropertyChanged(d, new DependencyPropertyChangedEventArgs(DisplayedArticleProperty, self.DisplayedArticle, self.DisplayedArticle));
        }
    }
}
