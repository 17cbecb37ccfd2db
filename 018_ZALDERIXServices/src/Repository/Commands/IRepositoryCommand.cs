namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Marks a command that can be pushed through an <see cref="IRepositoryMessenger"/>
    /// and executed by the handler registered for its type.
    /// </summary>
    public interface IRepositoryCommand
    {
    }
}
