/*
 * Gives stored types a settable integer Id so code can handle them alike.
 */
namespace ZALDERIX.Data
{
    /// <summary>
    /// Denotes an interface representing "something" with a unique ID (id).
    /// </summary>
    public interface IIdentifiable
    {
        int Id { get; set; }
    }
}
