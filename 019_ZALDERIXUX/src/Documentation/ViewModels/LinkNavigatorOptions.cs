/*
 * Lists link schemes help pages may open; the default allows web and mail links.
 */
namespace ZALDERIX.UX.Documentation.ViewModels;

public sealed record LinkNavigatorOptions(string[] AllowedUriSchemas)
{
    public static LinkNavigatorOptions Default = new LinkNavigatorOptions(new[] { "http", "https", "mailto" });
}
