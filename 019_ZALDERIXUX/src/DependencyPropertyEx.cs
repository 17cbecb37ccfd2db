/*
 * Registers a WPF dependency property named propertyName, of type TProperty, owned by TOwner,
 * without metadata.
 */
using System.Windows;

namespace ZALDERIX.UX
{
    public static class DependencyPropertyEx
    {
        public static DependencyProperty RegisterProperty<TOwner, TProperty>(string propertyName)
        {
            return DependencyProperty.Register(propertyName, typeof(TProperty), typeof(TOwner));
        }
    }
}
