namespace ZALDERIX.Services.Update
{
    /// <summary>
    /// Abstracts away concrete implementations
    /// for restarting the running process.
    /// </summary>
    public interface IRestartProcess
    {
        /// <summary>
        /// Restarts the running process.
        /// </summary>
        /// <param name="exitCode">
        /// The exit code to end the process with.
        /// </param>
        void RestartProcessNow(int exitCode = 0);
    }
}
