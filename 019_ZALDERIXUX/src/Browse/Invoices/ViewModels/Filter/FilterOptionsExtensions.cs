/*
 * Converts the invoice filter subject between the domain settings enum and the view-model enum of
 * the same name, member by member. FilterViewModel uses one direction when it loads saved options
 * and the other when it saves them.
 */
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models.Settings.Invoices.Filter;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels.Filter
{
	public static class FilterOptionsExtensions
	{
		public static FilterSubject ToVMFilterSubject(this Domain.Models.Settings.Invoices.Filter.FilterSubject subject)
		{
			switch (subject)
			{
				case Domain.Models.Settings.Invoices.Filter.FilterSubject.EntryDate: return FilterSubject.EntryDate;
				case Domain.Models.Settings.Invoices.Filter.FilterSubject.OrderDate: return FilterSubject.OrderDate;
				case Domain.Models.Settings.Invoices.Filter.FilterSubject.DeliveryDate: return FilterSubject.DeliveryDate;
				case Domain.Models.Settings.Invoices.Filter.FilterSubject.None: return FilterSubject.None;
				// Any value outside the four named members, such as an undefined integer cast to
				// the enum, throws instead of mapping silently.
				default:
					throw new EnumCaseNotImplementedException(subject);
			}
		}

		public static Domain.Models.Settings.Invoices.Filter.FilterSubject ToDomainFilterSubject(this FilterSubject subject)
		{
			switch (subject)
			{
				case FilterSubject.EntryDate: return Domain.Models.Settings.Invoices.Filter.FilterSubject.EntryDate;
				case FilterSubject.OrderDate: return Domain.Models.Settings.Invoices.Filter.FilterSubject.OrderDate;
				case FilterSubject.DeliveryDate: return Domain.Models.Settings.Invoices.Filter.FilterSubject.DeliveryDate;
				case FilterSubject.None: return Domain.Models.Settings.Invoices.Filter.FilterSubject.None;
				// The save direction keeps the same rule: an unmapped value throws before anything
				// reaches the settings store.
				default:
					throw new EnumCaseNotImplementedException(subject);
			}
		}
	}
}
