/*
 * Delegate that takes a value's old and new state and returns the coerced value.
 */
namespace System.Reactive
{
    public delegate T CoerceValueHandler<T>(T oldValue, T newValue);
}
