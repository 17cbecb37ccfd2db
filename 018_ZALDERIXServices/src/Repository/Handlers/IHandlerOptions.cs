namespace ZALDERIX.Services.Repository.Handlers
{
    /// <summary>
    /// Marks the context a <see cref="IRepositoryCommandHandler"/> executes a command on.
    /// </summary>
    public interface IHandlerOptions
    {
    }
}
