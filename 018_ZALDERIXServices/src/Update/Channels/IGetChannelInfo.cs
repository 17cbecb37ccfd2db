namespace ZALDERIX.Services.Update.Channels
{
    /// <summary>
    /// Gets the channel information required
    /// to handle a <see cref="IUpdateChannelService.GetAnnouncements(System.Threading.CancellationToken)"/> query.
    /// </summary>
    public interface IGetChannelInfo
    {
        /// <summary>
        /// Returns the build information.
        /// </summary>
        /// <returns>The build information.</returns>
        BuildInfo GetBuildInfo();

        /// <summary>
        /// Returns the system information.
        /// </summary>
        /// <returns>The system information.</returns>
        SystemSpecInfo GetSystemSpec();
    }
}
