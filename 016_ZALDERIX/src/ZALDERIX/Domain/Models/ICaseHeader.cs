/*
 * Contract for a case header with an observable case number and title, plus copying from another
 * header.
 */
using System.Reactive;


namespace ZALDERIX.Domain.Models
{
    public interface ICaseHeader
    {
        IReadOnlyValueObservable<string> CaseNumber { get; }
        IReadOnlyValueObservable<CaseTitle> Title { get; }
        string TitleFriendlyName { get; }
        void CopyFrom(ICaseHeader other);
    }
}
