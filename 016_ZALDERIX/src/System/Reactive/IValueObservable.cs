/*
 * Writable value observable that also acts as a subject.
 */
using System.Reactive.Subjects;


namespace System.Reactive
{
    public interface IValueObservable<T> : IReadOnlyValueObservable<T>, ISubject<T>
    {
        new T Value { get; set; }
    }
}
