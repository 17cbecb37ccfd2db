using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using ZALDERIX.Domain.Reactive;

namespace ZALDERIX.Domain.Models
{
    /// <summary>A postal address with phone, fax and e-mail, each an observable property.</summary>
    public sealed class Address : ReactiveDomainModel, IEquatable<Address>
    {
        public IValueObservable<string> Address1 { get; }
        public IValueObservable<string> Address2 { get; }
        public IValueObservable<string> City { get; }
        public IValueObservable<State> State { get; }
        public IValueObservable<string> Zip { get; }
        public IValueObservable<PhoneNumber> Phone { get; }
        public IValueObservable<PhoneNumber> Fax { get; }
        public IValueObservable<string> Email { get; }

        /// <summary>"City, ST Zip", leaving out the parts that are blank.</summary>
        public IReadOnlyValueObservable<string> CityStateZip { get; }

        public Address()
            : this(null, null, null, Models.State.Undefined, null, default(PhoneNumber), default(PhoneNumber), null)
        {
        }

        public Address(string address1, string address2, string city, State state, string zip, PhoneNumber phone, PhoneNumber fax, string email)
        {
            Address1 = ObservableProperty(address1, Coercers.TrimString);
            Address2 = ObservableProperty(address2, Coercers.TrimString);
            City = ObservableProperty(city, Coercers.TrimString);
            State = ObservableProperty(state);
            Zip = ObservableProperty(zip, Coercers.TrimString);
            Phone = ObservableProperty(phone);
            Fax = ObservableProperty(fax);
            Email = ObservableProperty(email, Coercers.TrimString);
            CityStateZip = City.CombineLatest(State, Zip, (c, s, z) =>
                string.Join(" ", new[] { string.IsNullOrEmpty(c) ? null : c + ",", s.GetStateAttribute()?.Abbreviation, z }
                    .Where(p => !string.IsNullOrEmpty(p))).TrimEnd(','))
                .ToCached();
        }

        public void CopyFrom(Address other)
        {
            if (other is null) throw new ArgumentNullException(nameof(other));

            Address1.Value = other.Address1.Value;
            Address2.Value = other.Address2.Value;
            City.Value = other.City.Value;
            State.Value = other.State.Value;
            Zip.Value = other.Zip.Value;
            Phone.Value = other.Phone.Value;
            Fax.Value = other.Fax.Value;
            Email.Value = other.Email.Value;
        }

        public bool Equals(Address other)
            => !(other is null) &&
                Address1.Value == other.Address1.Value &&
                Address2.Value == other.Address2.Value &&
                City.Value == other.City.Value &&
                State.Value == other.State.Value &&
                Zip.Value == other.Zip.Value &&
                Phone.Value == other.Phone.Value &&
                Fax.Value == other.Fax.Value &&
                Email.Value == other.Email.Value;

        public override bool Equals(object obj) => Equals(obj as Address);

        public override int GetHashCode() => 0;

        public static bool operator ==(Address left, Address right) => EqualityComparer<Address>.Default.Equals(left, right);

        public static bool operator !=(Address left, Address right) => !(left == right);

        public override string ToString() => $"{Address1.Value}\n{Address2.Value}\n{CityStateZip.Value}";
    }
}
