/*
 * Shows a documentation article in a WPF window and turns the article's object tree into a
 * FlowDocument. The window saves the scroll offset and window bounds into the view model when it
 * closes, restores them on open, and scrolls to a section whenever the history navigator signals a
 * refocus. FlowDocumentBuilder.Build adds a breadcrumb and the article title, then sends each
 * child through Block, which recurses through StructuredText, InlineText and the list, alert,
 * quote and section converters. A HeaderLevel counter tracks how deeply titled sections are
 * nested, so the right header style is chosen. Every converted section is recorded in NavLookup
 * against its source node, and that dictionary is returned with the document.
 */
using Ookii.Dialogs.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZALDERIX.Documentation;
using ZALDERIX.UX.Behaviors;
using ZALDERIX.UX.Controls;
using ZALDERIX.UX.Documentation.ViewModels;
using ZALDERIX.UX.Helpers;

namespace ZALDERIX.UX.Documentation.Views
{
    public partial class DocumentationViewerWindow : UXWindow
    {
        /// <summary>
        /// A child belongs to a parent only when its ParentNode is that exact object; the cast
        /// throws InvalidCastException if the child is not an ArticleNode.
        /// </summary>
        public TreeViewSelectionBehavior.IsChildOfPredicate IsChildOfNode { get; } = (object parent, object child) => ((ArticleNode)child).ParentNode == parent;

        public DocumentationViewerWindow()
        {
            InitializeComponent();
            // The saved offset is applied only after the content has rendered, so the scroll
            // extent exists. The hard cast means a DataContext that is null or of another type
            // throws here.
            this.ContentRendered += (s, a) =>
            {
                this.viewer.ScrollToVerticalOffset(((DocumentationViewerViewModel)this.DataContext).ArticlePosition);
            };
            // Holds the subscriptions that live as long as the window; the Closed handler disposes
            // them.
            var docDispose = new CompositeDisposable();
            this.DataContextChanged += (s, a) =>
            {
                // DataContext values that are not a DocumentationViewerViewModel are ignored.
                if (a.NewValue is DocumentationViewerViewModel viewModel)
                {
                    // Keeps the view model's ArticlePosition in step with scrolling, so the
                    // position is not lost while the window is open.
                    this.viewer.PersistedVerticalOffsetChanged += (_, offset) =>
                    {
                        viewModel.ArticlePosition = offset;
                    };
                    // DataContext is already set to the new value when this event fires, and
                    // PositionWindow reads it from there.
                    this.PositionWindow();
                    // Every refocus notification scrolls the viewer to that section. DisposeWith
                    // ties the subscription to docDispose, so it ends when the window closes.
                    viewModel.HistoryNavigator.OnRefocusCurrentSection.Subscribe(nav => this.viewer.ScrollToSection(nav)).DisposeWith(docDispose);
                }
            };
            this.Closed += (s, a) =>
            {
                var viewModel = (DocumentationViewerViewModel)this.DataContext;
                // Captures the final offset directly, in case it differs from the last
                // PersistedVerticalOffsetChanged value.
                viewModel.ArticlePosition = this.viewer.CurrentVerticalOffset;
                // The int casts truncate fractional values, for example a Left of 100.7 is stored
                // as 100.
                viewModel.ViewerPosition = new ViewerPoint(
                    (int)this.Left,
                    (int)this.Top,
                    (int)this.Width,
                    (int)this.Height);
                docDispose.Dispose();
            };
        }

        /// <summary>
        /// Restores the saved bounds when there are any. Otherwise it moves only the top-left
        /// corner to the work area of the owner's monitor and leaves the size unchanged.
        /// </summary>
        private void PositionWindow()
        {
            if (DataContext is DocumentationViewerViewModel viewModel)
            {
                if (viewModel.ViewerPosition is ViewerPoint point)
                {
                    this.Left = point.X;
                    this.Top = point.Y;
                    this.Width = point.Width;
                    this.Height = point.Height;
                }
                else
                {
                    var hWin = new System.Windows.Interop.WindowInteropHelper(this);
                    // MONITOR_DEFAULTTOPRIMARY makes the call return the primary monitor when the
                    // owner handle does not map to a monitor, for example when the window has no
                    // owner.
                    var hMon = Vanara.PInvoke.User32.MonitorFromWindow(hWin.Owner, Vanara.PInvoke.User32.MonitorFlags.MONITOR_DEFAULTTOPRIMARY);
                    // 40 is the size of the Win32 MONITORINFO struct: a 4-byte cbSize, two 16-byte
                    // RECTs and a 4-byte flags field. GetMonitorInfo needs this set.
                    Vanara.PInvoke.User32.MONITORINFO monitorInfo = new Vanara.PInvoke.User32.MONITORINFO { cbSize = 40 };
                    Vanara.PInvoke.User32.GetMonitorInfo(hMon, ref monitorInfo);
                    // rcWork is the monitor's work area, which leaves out the taskbar.
                    this.Left = monitorInfo.rcWork.left;
                    this.Top = monitorInfo.rcWork.top;
                }
            }
        }
    }

    /// <summary>
    /// Converts a DocArticle tree into a FlowDocument. HeaderLevel, CurrentArticle and NavLookup
    /// are instance state shared across the recursive calls of one Build.
    /// </summary>
    public sealed class FlowDocumentBuilder
    {
        private FlowDocumentBuilderStyleOptions StyleOptions { get; }

        private FlowDocumentBuilderServiceOptions ServiceOptions { get; }

        /// <summary>
        /// Starts at 1, so the article title gets Header1Style. Each titled section raises it by
        /// one while its content is converted, so a top-level titled section is level 2 and a
        /// section nested in it is level 3.
        /// </summary>
        private int HeaderLevel { get; set; } = 1;

        // Current article being converted to a FlowDocument
        private DocArticle CurrentArticle { get; set; }

        private void IncrementHeader()
        {
            HeaderLevel++;
        }

        private void DecrementHeader()
        {
            HeaderLevel--;
        }

        /// <summary>
        /// Levels 6 and above share Header6Style. Levels of 0 or below also fall to Header6Style
        /// through the discard arm.
        /// </summary>
        private Style GetHeaderStyle()
        {
            Style style = HeaderLevel switch
            {
                1 => StyleOptions.Header1Style,
                2 => StyleOptions.Header2Style,
                3 => StyleOptions.Header3Style,
                4 => StyleOptions.Header4Style,
                5 => StyleOptions.Header5Style,
                _ => StyleOptions.Header6Style,
            };
            return style;
        }

        /// <summary>
        /// This is called after IncrementHeader, so top-level titled sections (level 2) get no
        /// extra style. Sections nested one level deeper or more get SubsectionStyle.
        /// </summary>
        private Style GetSectionStyle()
        {
            if (HeaderLevel <= 2)
            {
                return null;
            }
            return StyleOptions.SubsectionStyle;
        }

        /// <summary>
        /// Maps each converted DocSection to its Section block, so the viewer can scroll to a
        /// navigable target.
        /// </summary>
        private Dictionary<IDocNavigable, System.Windows.Documents.Block> NavLookup { get; } = new Dictionary<IDocNavigable, System.Windows.Documents.Block>();

        public FlowDocumentBuilder(FlowDocumentBuilderServiceOptions serviceOptions, FlowDocumentBuilderStyleOptions styleOptions)
        {
            this.ServiceOptions = serviceOptions ?? throw new ArgumentNullException(nameof(serviceOptions));
            this.StyleOptions = styleOptions ?? throw new ArgumentNullException(nameof(styleOptions));
        }

        private System.Windows.Documents.Hyperlink Link(DocLink link)
        {
            if (link == null)
            {
                throw new ArgumentNullException(nameof(link));
            }
            // The URL and text both go through the template resolver. When the link has no text,
            // the resolved URL is also shown as the text.
            var url = link.GetUrlForTemplate(ServiceOptions.TemplateResolver);
            var text = link.Text == null ? url : link.GetTextForTemplate(ServiceOptions.TemplateResolver);
            // Only the displayed text loses the 7-character "mailto:" prefix, so "mailto:help"
            // shows "help" while the URL stays unchanged. The null-conditional handles a null
            // text.
            if (text?.StartsWith("mailto:") == true)
            {
                text = text.Substring(7);
            }
            var hyperlink = new DocumentationHyperlink(new System.Windows.Documents.Run(text), url)
            {
                ToolTip = url,
            };
            var contextMenu = new ContextMenu();
            var copyLinkItem = new MenuItem { Header = "Copy Link" };
            // Setting Handled stops the click from reaching other handlers after the URL is
            // copied.
            copyLinkItem.Click += (s, a) =>
            {
                Clipboard.SetText(url);
                a.Handled = true;
            };
            contextMenu.Items.Add(copyLinkItem);
            hyperlink.ContextMenu = contextMenu;
            hyperlink.Click += (s, a) =>
            {
                // Navigation uses the hyperlink's LooseUri rather than the url string.
                ServiceOptions.LinkNavigator.NavigateLink(hyperlink.LooseUri);
                a.Handled = true;
            };
            return hyperlink;
        }

        private System.Windows.Documents.Hyperlink XRef(DocXRef xref)
        {
            if (xref == null)
            {
                throw new ArgumentNullException(nameof(xref));
            }
            string text;
            // Without explicit text, the label is built from the target found by DocService.Find.
            if (xref.Text == null)
            {
                var (article, section) = ServiceOptions.DocService.Find(xref.Path);
                if (article == null)
                {
                    // Couldn't find it, use path as the functional alternative
                    text = xref.Path;
                }
                else
                {
                    // A section title is preferred over the article title. For targets in another
                    // article, the titles of the section's ancestors are put in front, skipping
                    // blank ones. A section "Install" under "Setup" under "Guide" becomes
                    // "Guide/Setup/Install". When section is null, no prefix is added.
                    text = section?.Title ?? article.Title;
                    if (article != CurrentArticle)
                    {
                        var parent = section?.Parent;
                        // Each pass puts the next ancestor in front, so the outermost title ends
                        // up first.
                        while (parent != null)
                        {
                            if (!string.IsNullOrWhiteSpace(parent.Title))
                            {
                                text = parent.Title + "/" + text;
                            }
                            parent = parent.Parent;
                        }
                    }
                }
            }
            else
            {
                text = xref.GetTextForTemplate(ServiceOptions.TemplateResolver);
            }
            var hyperlink = new DocumentationHyperlink(new System.Windows.Documents.Run(text), xref.Path);
            hyperlink.Click += (s, a) =>
            {
                ServiceOptions.NavigateXRef(hyperlink.LooseUri);
                a.Handled = true;
            };
            return hyperlink;
        }

        private System.Windows.Documents.Span Keyboard(DocKeyboard keyboard)
        {
            if (keyboard == null)
            {
                throw new ArgumentNullException(nameof(keyboard));
            }
            // Keyboard and keyword text (below) get plain, unstyled spans, while Code and NavPath
            // set a style.
            var span = new System.Windows.Documents.Span(new System.Windows.Documents.Run(keyboard.GetTextForTemplate(ServiceOptions.TemplateResolver)));
            return span;
        }

        private System.Windows.Documents.Span Code(DocCode code)
        {
            if (code == null)
            {
                throw new ArgumentNullException(nameof(code));
            }
            var span = new System.Windows.Documents.Span(new System.Windows.Documents.Run(code.GetTextForTemplate(ServiceOptions.TemplateResolver)))
            {
                Style = StyleOptions.CodeStyle,
            };
            return span;
        }

        private System.Windows.Documents.Span Keyword(DocKeyword keyword)
        {
            if (keyword == null)
            {
                throw new ArgumentNullException(nameof(keyword));
            }
            var span = new System.Windows.Documents.Span(new System.Windows.Documents.Run(keyword.GetTextForTemplate(ServiceOptions.TemplateResolver)));
            return span;
        }

        private System.Windows.Documents.Span NavPath(DocNavPath navPath)
        {
            if (navPath == null)
            {
                throw new ArgumentNullException(nameof(navPath));
            }
            var italic = new System.Windows.Documents.Italic(new System.Windows.Documents.Run(navPath.GetTextForTemplate(ServiceOptions.TemplateResolver)))
            {
                Style = StyleOptions.NavPathStyle,
            };
            return italic;
        }

        private System.Windows.Documents.Span Bold(DocBold bold)
        {
            if (bold == null)
            {
                throw new ArgumentNullException(nameof(bold));
            }
            var b = new System.Windows.Documents.Bold();
            // Each child goes back through InlineText, so nested bold, emphasis, links and the
            // like keep their own formatting inside the Bold.
            foreach (var child in bold.Children)
            {
                b.Inlines.Add(InlineText(child));
            }
            return b;
        }

        private System.Windows.Documents.Span Emphasis(DocEmphasis emphasis)
        {
            if (emphasis == null)
            {
                throw new ArgumentNullException(nameof(emphasis));
            }
            var em = new System.Windows.Documents.Italic();
            foreach (var child in emphasis.Children)
            {
                em.Inlines.Add(InlineText(child));
            }
            return em;
        }

        /// <summary>
        /// Maps inline objects to WPF spans, and plain strings to unstyled spans. A null throws
        /// ArgumentNullException. Any other type throws ArgumentException, so block-level objects
        /// must not be passed here.
        /// </summary>
        private System.Windows.Documents.Span InlineText(object docObject) =>
            docObject switch
            {
                DocBold bold => Bold(bold),
                DocEmphasis emphasis => Emphasis(emphasis),
                DocNavPath navPath => NavPath(navPath),
                DocKeyword keyword => Keyword(keyword),
                DocCode code => Code(code),
                DocKeyboard keyboard => Keyboard(keyboard),
                DocLink link => Link(link),
                DocXRef xref => XRef(xref),
                string text => new System.Windows.Documents.Span(new System.Windows.Documents.Run(text)),
                null => throw new ArgumentNullException(nameof(docObject)),
                _ => throw new ArgumentException($"Unexpected {nameof(DocObject)} type '{docObject.GetType()}'", nameof(docObject)),
            };

        /// <summary>
        /// Shared by UnorderedList and OrderedList, which differ only in the style they set
        /// afterwards. Each item becomes its own Section inside a ListItem.
        /// </summary>
        private System.Windows.Documents.List List(DocList docList)
        {
            if (docList == null)
            {
                throw new ArgumentNullException(nameof(docList));
            }
            var list = new System.Windows.Documents.List();
            foreach (var item in docList.Items)
            {
                var listItem = new System.Windows.Documents.ListItem();
                listItem.Blocks.Add(StructuredText(item));
                list.ListItems.Add(listItem);
            }
            return list;
        }

        private System.Windows.Documents.List UnorderedList(DocUnorderedList docUnorderedList)
        {
            if (docUnorderedList == null)
            {
                throw new ArgumentNullException(nameof(docUnorderedList));
            }
            var list = List(docUnorderedList);
            list.Style = StyleOptions.UnorderedListStyle;
            return list;
        }

        private System.Windows.Documents.List OrderedList(DocOrderedList docOrderedList)
        {
            if (docOrderedList == null)
            {
                throw new ArgumentNullException(nameof(docOrderedList));
            }
            var list = List(docOrderedList);
            list.Style = StyleOptions.OrderedListStyle;
            return list;
        }

        /// <summary>
        /// Groups consecutive inline children into one Paragraph, and puts each block child in
        /// between as its own block, keeping the order. Children ["Hi ", bold, list, "end"] give
        /// Paragraph("Hi ", bold), List, Paragraph("end"). The cast throws if the implementation is
        /// not a DocObject.
        /// </summary>
        private System.Windows.Documents.Section StructuredText(IStructuredText structuredText)
        {
            if (structuredText == null)
            {
                throw new ArgumentNullException(nameof(structuredText));
            }
            var doc = (DocObject)structuredText;
            var section = new System.Windows.Documents.Section();
            var currentParagraph = (System.Windows.Documents.Paragraph)null;
            void CompleteParagraph()
            {
                if (currentParagraph != null)
                {
                    section.Blocks.Add(currentParagraph);
                    currentParagraph = null;
                }
            }
            for (var c = 0; c < doc.Children.Count; c++)
            {
                var child = doc.Children[c];
                if (child is string text)
                {
                    // Only whitespace at the outer edges of the content is trimmed: the start of
                    // the first child and the end of the last, when they are strings. A single
                    // string child gets both trims.
                    if (c == 0)
                    {
                        text = text.TrimStart();
                    }
                    if (c == (doc.Children.Count - 1))
                    {
                        text = text.TrimEnd();
                    }
                    child = text;
                }
                // Plain strings are tested separately because they do not implement IInline.
                if (child is IInline || (child is string))
                {
                    if (currentParagraph == null)
                    {
                        currentParagraph = new System.Windows.Documents.Paragraph();
                    }
                    currentParagraph.Inlines.Add(InlineText(child));
                }
                else if (child is DocUnorderedList docUnorderedList)
                {
                    // Closes the pending inline run before a block, so text before and after the
                    // block does not end up in one paragraph.
                    CompleteParagraph();
                    section.Blocks.Add(UnorderedList(docUnorderedList));
                }
                else if (child is DocOrderedList docOrderedList)
                {
                    CompleteParagraph();
                    section.Blocks.Add(OrderedList(docOrderedList));
                }
                else
                {
                    CompleteParagraph();
                    section.Blocks.Add(Block(child));
                }
            }
            // Flushes a trailing run of inline children that no block closed.
            CompleteParagraph();
            return section;
        }

        private System.Windows.Documents.Section Paragraph(DocParagraph docParagraph)
        {
            return StructuredText(docParagraph);
        }

        private System.Windows.Documents.Block Alert(DocAlert docAlert)
        {
            if (docAlert == null)
            {
                throw new ArgumentNullException(nameof(docAlert));
            }
            var section = StructuredText(docAlert);
            // Unknown alert styles leave the style null, which gives the default look.
            section.Style = docAlert.Style switch
            {
                DocAlertStyle.Info => StyleOptions.AlertInfoStyle,
                DocAlertStyle.Warning => StyleOptions.AlertWarningStyle,
                DocAlertStyle.Danger => StyleOptions.AlertDangerStyle,
                _ => null,
            };
            // The styled section is placed in a one-row, one-cell table.
            var cell = new System.Windows.Documents.TableCell(section);
            var row = new System.Windows.Documents.TableRow();
            row.Cells.Add(cell);
            var tableGroup = new System.Windows.Documents.TableRowGroup();
            tableGroup.Rows.Add(row);
            var table = new System.Windows.Documents.Table
            {
                RowGroups = { tableGroup }
            };
            return table;
        }

        private System.Windows.Documents.Block Section(DocSection docSection)
        {
            if (docSection == null)
            {
                throw new ArgumentNullException(nameof(docSection));
            }
            var section = new System.Windows.Documents.Section();
            var hasTitle = !string.IsNullOrWhiteSpace(docSection.Title);
            // Untitled sections add no heading and no nesting level, so their content keeps the
            // surrounding header level.
            if (hasTitle)
            {
                IncrementHeader();
                section.Style = GetSectionStyle();
                section.Blocks.Add(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(docSection.Title)) { Style = GetHeaderStyle() });
            }
            section.Blocks.Add(StructuredText(docSection));
            if (hasTitle)
            {
                // Restores the level only when it was raised, so sibling sections start from the
                // same level.
                DecrementHeader();
            }
            // Sections are recorded after their content, so nested sections go in before their
            // parent. Dictionary.Add throws on a duplicate key, so each DocSection object can be
            // converted only once per builder instance.
            NavLookup.Add(docSection, section);
            return section;
        }

        private System.Windows.Documents.Block Quote(DocQuote docQuote)
        {
            if (docQuote == null)
            {
                throw new ArgumentNullException(nameof(docQuote));
            }
            var section = StructuredText(docQuote);
            section.Style = StyleOptions.QuoteStyle;
            return section;
        }

        private System.Windows.Documents.Block Block(object docObject) =>
            docObject switch
            {
                DocParagraph paragraph => Paragraph(paragraph),
                DocAlert alert => Alert(alert),
                DocSection section => Section(section),
                DocQuote quote => Quote(quote),
                null => throw new ArgumentNullException(nameof(docObject)),
                _ => throw new ArgumentException($"Unexpected {nameof(DocObject)} type '{docObject.GetType()}'", nameof(docObject)),
            };

        /// <summary>
        /// Joins the nodes with " &gt; ", so ["Home", "Guide"] becomes "Home &gt; Guide". An empty
        /// sequence gives an empty paragraph.
        /// </summary>
        private System.Windows.Documents.Paragraph Breadcrumb(IEnumerable<string> nodes)
        {
            var sb = new System.Text.StringBuilder();
            var first = true;
            foreach (var node in nodes)
            {
                if (!first)
                {
                    sb.Append(" > ");
                }
                sb.Append(node);
                first = false;
            }
            var p = new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(sb.ToString()));
            p.Style = StyleOptions.BreadcrumbStyle;
            return p;
        }

        /// <summary>
        /// Returns the builder's own NavLookup dictionary as the lookup. A null breadcrumb makes
        /// Any throw ArgumentNullException.
        /// </summary>
        public (System.Windows.Documents.FlowDocument, IReadOnlyDictionary<IDocNavigable, System.Windows.Documents.Block>) Build(DocArticle docArticle, IEnumerable<string> breadcrumb)
        {
            CurrentArticle = docArticle ?? throw new ArgumentNullException(nameof(docArticle));
            var doc = new System.Windows.Documents.FlowDocument();
            doc.Style = StyleOptions.BodyStyle;
            if (breadcrumb.Any())
            {
                doc.Blocks.Add(Breadcrumb(breadcrumb));
            }
            // The title uses HeaderLevel 1, because every Section call undoes its own increment.
            doc.Blocks.Add(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(docArticle.Title)) { Style = GetHeaderStyle() });
            foreach (var child in docArticle.Children)
            {
                doc.Blocks.Add(Block(child));
            }
            // Clears the article used by XRef to decide whether titles need an ancestor prefix.
            CurrentArticle = null;
            return (doc, NavLookup);
        }
    }
}
