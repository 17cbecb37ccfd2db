/*
 * Builds a tree of documentation nodes from table-of-contents entities. Leaf nodes carry an
 * article id, and folder nodes carry child nodes and set each child's parent link. A node looks up
 * its article through the service only when first asked, and it remembers a failed lookup as well
 * as a found one. The parent links are walked upward to get the chain of ancestors shown above a
 * node.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ZALDERIX.Documentation;

namespace ZALDERIX.UX.Documentation.ViewModels
{
    /// <summary>
    /// Represents a documentation article.
    /// </summary>
    [DebuggerDisplay("{ArticleId}")]
    public sealed class ArticleNode : UXViewModel
    {
        private DocArticle _docArticle;

        /// <summary>
        /// Set after a lookup returns null, so later calls return null without asking the service
        /// again.
        /// </summary>
        private bool _articleMissing;

        /// <summary>
        /// One shared empty list for every leaf, so IsFolder can rely on Children.Count alone.
        /// </summary>
        private static IReadOnlyList<ArticleNode> EmptyChildren { get; } = Array.Empty<ArticleNode>();

        private readonly DocService _service;

        public ArticleNode ParentNode { get; private set; }

        public IReadOnlyList<ArticleNode> Children { get; }

        /// <summary>
        /// A folder built with an empty child list also reports false here, just like a leaf.
        /// </summary>
        public bool IsFolder => Children.Count != 0;

        public string Title { get; }

        public string ArticleId { get; }

        public DocArticle GetDocArticle()
        {
            // The service is queried at most once per node: later calls reuse the stored article
            // or the stored miss.
            if (_docArticle is null && !_articleMissing)
            {
                _docArticle = _service.FindArticle(ArticleId);
                _articleMissing = _docArticle is null;
            }

            return _docArticle;
        }

        public ArticleNode(DocService service, string title, string articleId)
        {
            _service = service ?? throw new ArgumentNullException(nameof(service));
            Title = title;
            ArticleId = articleId;
            Children = EmptyChildren;
        }

        /// <summary>
        /// Folder nodes get no ArticleId, so it stays null for them.
        /// </summary>
        public ArticleNode(DocService service, string title, IReadOnlyList<ArticleNode> children)
        {
            _service = service ?? throw new ArgumentNullException(nameof(service));
            Title = title;
            Children = children ?? throw new ArgumentNullException(nameof(children));
            // Each child gets this node as its parent; a node passed to a second folder keeps
            // pointing at the last one.
            foreach (var x in children)
                x.ParentNode = this;
        }

        public IEnumerable<ArticleNode> GetNodePath()
        {
            // The node itself is left out and ancestors come root first; for folder A > folder B >
            // leaf C, C yields B, A, which reverses to A, B.
            return GetNodePathImpl().Reverse();
        }

        private IEnumerable<ArticleNode> GetNodePathImpl()
        {
            var currentNode = this;
            while (currentNode.ParentNode is not null)
            {
                yield return currentNode.ParentNode;
                currentNode = currentNode.ParentNode;
            }
        }

        public static ArticleNode Create(DocService service, DocTocEntity entity)
        {
            if (service is null) throw new ArgumentNullException(nameof(service));
            if (entity is null) throw new ArgumentNullException(nameof(entity));
            // An entry takes its title from the article found by id; a folder recursively converts
            // each child in order.
            if (entity is DocTocEntry entry) return new(service, service.FindArticle(entry.Id).Title, entry.Id);
            if (entity is DocTocFolder folder)
            {
                var childNodes = new List<ArticleNode>();
                foreach (var child in folder.Children)
                    childNodes.Add(Create(service, child));

                return new(service, folder.Title, childNodes);
            }

            throw new ArgumentException($"Unknown TOC entity {entity.GetType()}", nameof(entity));
        }
    }
}
