using System.Windows.Documents;

namespace ZALDERIX.UX.Documentation.Views
{
    /// <summary>
    /// A WPF <see cref="Hyperlink"/> that is used for formatting and style purposes in the documentation viewer. It does not navigate
    /// </summary>
    public sealed class DocumentationHyperlink : Hyperlink
    {
        /// <summary>
        /// The Uri given in a reference link of the documentation source
        /// </summary>
        public string LooseUri { get; }

        public DocumentationHyperlink(Inline childInline, string looseUri) : base(childInline)
        {
            LooseUri = looseUri;
        }
    }
}
