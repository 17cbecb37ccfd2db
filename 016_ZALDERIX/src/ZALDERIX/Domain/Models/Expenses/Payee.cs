using System.Reactive;
using System.Reactive.Linq;
using ZALDERIX.Domain.Extensions;
using ZALDERIX.Domain.Models.Expenses;
using ZALDERIX.Domain.Reactive;
using ZALDERIX.Domain.ViewModels;
using ZALDERIX.Domain.Constants;

namespace ZALDERIX.Domain.Models.Expenses
{
    /// <summary>Represents a company or person eligible for receiving payments.</summary>
    public sealed class Payee : ReactiveDomainModel, IUnique<int>
    {
        #region Instance

        IReadOnlyValueObservable<int> IUnique<int>.Id => Id;
        /// <summary>Gets or sets the unique ID for the payee.</summary>
        public IValueObservable<int> Id { get; } = ReactiveDomainModel.ObservableProperty<int>();

        /// <summary>Gets the name of the payee.</summary>
        public IValueObservable<string> Name { get; } = ReactiveDomainModel.ObservableProperty<string>(Coercers.TrimString);

        /// <summary>Gets the primary street address of the payee.  (Value may be null.)</summary>
        public IValueObservable<string> AddressLine1 { get; } = ReactiveDomainModel.ObservableProperty<string>(Coercers.TrimString);

        /// <summary>Gets the secondary street address of the payee.  (Value may be null.)</summary>
        public IValueObservable<string> AddressLine2 { get; } = ReactiveDomainModel.ObservableProperty<string>(Coercers.TrimString);

        /// <summary>Gets the city of the payee.  (Value may be null.)</summary>
        public IValueObservable<string> City { get; } = ReactiveDomainModel.ObservableProperty<string>(Coercers.TrimString);

        /// <summary>Gets the state of the payee.</summary>
        public IValueObservable<State> State { get; } = ReactiveDomainModel.ObservableProperty<State>();

        /// <summary>Gets the zip code of the payee.  (Value may be null.)</summary>
        public IValueObservable<string> ZipCode { get; } = ReactiveDomainModel.ObservableProperty<string>(Coercers.TrimString);



        /// <summary>Gets the contact person at the company.  (Value may be null.)</summary>
        public IValueObservable<string> ContactPerson { get; } = ReactiveDomainModel.ObservableProperty<string>(Coercers.TrimString);

        /// <summary>Gets the phone number of the company.  (Value may be null.)</summary>
        public IValueObservable<PhoneNumber> Phone { get; } = ReactiveDomainModel.ObservableProperty<PhoneNumber>();

        /// <summary>Gets the fax number of the company.  (Value may be null.)</summary>
        public IValueObservable<PhoneNumber> Fax { get; } = ReactiveDomainModel.ObservableProperty<PhoneNumber>();

        /// <summary>Gets the toll free phone number of the company.  (Value may be null.)</summary>
        public IValueObservable<PhoneNumber> TollFree { get; } = ReactiveDomainModel.ObservableProperty<PhoneNumber>();



        /// <summary>Gets the account number the company uses to identify you in their system.  (Value may be null.)</summary>
        public IValueObservable<string> AccountNumber { get; } = ReactiveDomainModel.ObservableProperty<string>(Coercers.TrimString);

        /// <summary>Gets the company's email address.  (Value may be null.)</summary>
        public IValueObservable<string> Email { get; } = ReactiveDomainModel.ObservableProperty<string>(Coercers.TrimString);

        /// <summary>Gets the company's website (including the "http://" component).  (Value may be null.)</summary>
        public IValueObservable<string> Website { get; } = ReactiveDomainModel.ObservableProperty<string>(Coercers.TrimString);



        /// <summary>Gets the default expense category when the payee is selected for an expense.</summary>
        public Reference<IReadOnlyExpenseCategory, int> DefaultExpenseCategory { get; } = new Reference<IReadOnlyExpenseCategory, int>();
      
        #endregion
    }
}
