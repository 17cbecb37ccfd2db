/*
 * Holds the update feed URL, which must be set when the object is created.
 */
namespace ZALDERIX.UpdaterImpl
{
    internal sealed class VelopackUpdaterOptions
    {
        public required string UpdateUrl { get; init; }
    }
}
