/*
 * Declares a help view that is brought forward by activating it.
 */
namespace ZALDERIX.UX.Documentation
{
    public interface IHelpServiceView
    {
        void Activate();
    }
}
