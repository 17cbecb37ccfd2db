/*
 * Identifies one help history entry: an article node and the section shown in it, or just a path
 * when there is no article. Equality uses object identity of article and section, so Path only
 * counts for entries without an article.
 */
using System;
using System.Collections.Generic;
using ZALDERIX.Documentation;

namespace ZALDERIX.UX.Documentation.ViewModels;

public sealed class HistoryNode : IEquatable<HistoryNode>
{
    public ArticleNode ArticleNode { get; }
    public DocArticle DocArticle => ArticleNode?.GetDocArticle();
    public IDocNavigable Section { get; }
    public string Path { get; }
    /// <summary>
    /// False when no section was passed, since Section then defaults to the article itself; also
    /// false when both are null.
    /// </summary>
    public bool HasSection => !ReferenceEquals(Section, DocArticle);

    public HistoryNode(ArticleNode articleNode, IDocNavigable section = null, string path = null)
    {
        Path = path;
        ArticleNode = articleNode;
        Section = articleNode is null ? null : (section ?? ArticleNode?.GetDocArticle());
    }

    public override bool Equals(object obj) => obj is HistoryNode node && Equals(node);
    public bool Equals(HistoryNode other)
    {
        if (other is null) return false;

        if (ArticleNode is null)
        {
            return other.ArticleNode == null
                && Path == other.Path;
        }

        return ReferenceEquals(ArticleNode, other.ArticleNode)
            && ReferenceEquals(Section, other.Section);
    }
    /// <summary>
    /// Path is left out, so article-less entries all share one hash while Equals tells them apart
    /// by path.
    /// </summary>
    public override int GetHashCode()
    {
        int hashCode = 1202697461;
        hashCode = hashCode * -1521134295 + EqualityComparer<ArticleNode>.Default.GetHashCode(ArticleNode);
        hashCode = hashCode * -1521134295 + EqualityComparer<IDocNavigable>.Default.GetHashCode(Section);
        return hashCode;
    }

    public static bool operator ==(HistoryNode left, HistoryNode right) => EqualityComparer<HistoryNode>.Default.Equals(left, right);
    public static bool operator !=(HistoryNode left, HistoryNode right) => !(left == right);
}
