/*
 * Rounding directions; Ceiling is 0 and therefore the default.
 */
namespace ZALDERIX.Domain.Models
{
    public enum RoundingMethod
    {
        Ceiling,
        Floor,
        Nearest
    }
}
