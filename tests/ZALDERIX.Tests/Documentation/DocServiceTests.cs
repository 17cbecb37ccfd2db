/*
 * Tests the documentation service built from the shipped documentation and from a single article
 * loaded from inline XML. Two helpers walk the table of contents and the document tree so that
 * every article can be searched for cross-references. The shipped tests check that known article
 * ids, table of contents entries and lookups agree, and that every cross-reference resolves. The
 * last test checks nested sections, whitespace in mixed content and template filling.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ZALDERIX.Documentation;

namespace ZALDERIX.Tests.Documentation;

public class DocServiceTests
{
    /// <summary>
    /// Built once and shared by all tests in the class, so loading the shipped articles happens a
    /// single time.
    /// </summary>
    private static readonly DocService Shipped = new DocServiceBuilder().LoadFromDocumentationAssembly().Build();

    /// <summary>
    /// Recurses into subfolders depth-first; any child that is not a folder is cast to an entry,
    /// and a child of another type would throw.
    /// </summary>
    private static IEnumerable<string> EntryIds(DocTocFolder folder) =>
        folder.Children.SelectMany(c => c is DocTocFolder f ? EntryIds(f) : new[] { ((DocTocEntry)c).Id });

    /// <summary>
    /// Each child is yielded before its own descendants, for object children and list items alike;
    /// anything else, such as plain text, yields nothing.
    /// </summary>
    private static IEnumerable<object> Descendants(object element) => element switch
    {
        DocObject o => o.Children.SelectMany(c => Descendants(c).Prepend(c)),
        DocList l => l.Items.SelectMany(i => Descendants(i).Prepend(i)),
        _ => Enumerable.Empty<object>(),
    };

    [Fact]
    public void EveryKnownArticleResolvesAndIsInTheContents()
    {
        // Reflection reads every public field of KnownArticles as a string id; a field of another
        // type would make the cast throw.
        var known = typeof(KnownArticles).GetFields().Select(f => (string)f.GetValue(null)).ToList();
        var inContents = EntryIds(Shipped.TableOfContents).ToList();

        Assert.Equal(6, known.Count);
        Assert.All(known, id => Assert.Contains(id, inContents));
        // Every table of contents entry must resolve to an article with that same id.
        Assert.All(inContents, id => Assert.Equal(id, Shipped.FindArticle(id)?.Id));
    }

    [Fact]
    public void CrossReferencesResolveToTheirArticleAndSection()
    {
        // A path of article id, then a hash sign, then a section id returns the article and the
        // section together.
        var (article, section) = Shipped.Find(KnownArticles.ArticleReportsAO40B + "#expenses");
        Assert.Equal(KnownArticles.ArticleReportsAO40B, article.Id);
        Assert.Equal("Expenses and Depreciation", section.Title);
        Assert.Same(article, section.Parent);

        var xrefs = EntryIds(Shipped.TableOfContents).SelectMany(id => Descendants(Shipped.FindArticle(id))).OfType<DocXRef>().ToList();
        Assert.NotEmpty(xrefs);
        Assert.All(xrefs, x =>
        {
            var (target, place) = Shipped.Find(x.Path);
            Assert.NotNull(target);
            // A path with a hash sign must resolve to a section and one without must not.
            Assert.Equal(x.Path.Contains('#'), place is DocSection);
        });
    }

    [Fact]
    public void UnknownIdIsNotFound()
    {
        Assert.Null(Shipped.FindArticle("no-such-article"));
        // Even with a section part, an unknown article gives null for both parts.
        Assert.Equal((null, null), Shipped.Find("no-such-article#section"));
    }

    [Fact]
    public void LoadArticleReadsMixedContentAndFillsTemplates()
    {
        const string xml = """
            <article id="announcement" title="New">
              <section id="a" title="A"><section id="b" title="B">
                <p>Write to
                   <a href="mailto:{mail}">us</a> or press <kbd>{unknown}</kbd></p>
                <ol><li>one</li></ol>
              </section></section>
            </article>
            """;
        // An article loaded on its own has no table of contents, which the assertion on
        // TableOfContents below relies on.
        var service = new DocServiceBuilder().LoadArticle(new MemoryStream(Encoding.UTF8.GetBytes(xml))).Build();
        var resolver = new TemplateResolver { { "mail", () => "help@example.org" } };

        // Find reaches section b although it is nested inside section a.
        var (article, b) = service.Find("announcement#b");
        var p = Descendants(article).OfType<DocParagraph>().Single();
        Assert.Equal("B", b.Title);
        Assert.Equal("A", b.Parent.Title);
        Assert.Same(article, b.Parent.Parent);
        Assert.Null(service.TableOfContents);
        // The source has a line break and indentation after this text, yet the child is the text
        // with a single trailing space, so loading collapses that whitespace run.
        Assert.Equal("Write to ", p.Children[0]);
        Assert.Equal("mailto:help@example.org", ((DocLink)p.Children[1]).GetUrlForTemplate(resolver));
        // A placeholder with no resolver entry is left as written, braces included; child 2 is the
        // text between the link and the keyboard element.
        Assert.Equal("{unknown}", ((DocKeyboard)p.Children[3]).GetTextForTemplate(resolver));
        Assert.Equal("one", Descendants(article).OfType<DocOrderedList>().Single().Items.Single().Children.Single());
    }
}
