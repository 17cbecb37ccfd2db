/*
 * Interface whose Clone returns a T, declared covariant.
 */
using System.Windows;


namespace ZALDERIX.Domain
{
    public interface IValueCloneable<out T> 
    {
        T Clone();
    }
}
