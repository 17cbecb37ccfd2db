/*
 * Marks a model that exposes its duty district code as an observable string.
 */
using System.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
    public interface IHasDutyDistrictCode
    {
        IReadOnlyValueObservable<string> DutyDistrictCode { get; }
    }
}
