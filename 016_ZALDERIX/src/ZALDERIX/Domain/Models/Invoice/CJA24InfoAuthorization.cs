/*
 * Holds eight yes/no authorization flags as observable properties and can overwrite them from
 * another instance.
 */
using System;
using System.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
    public sealed class CJA24InfoAuthorization : ReactiveDomainModel
    {
        public IValueObservable<bool> ProsecutionOpeningStatement { get; }

        public IValueObservable<bool> DefenseOpeningStatement { get; }

        public IValueObservable<bool> ProsecutionArgument { get; }

        public IValueObservable<bool> DefenseArgument { get; }

        public IValueObservable<bool> ProsecutionRebuttal { get; }

        public IValueObservable<bool> VoirDire { get; }

        public IValueObservable<bool> JuryInstructions { get; }

        public IValueObservable<bool> CommercialDuplicationWillImpedeDelivery { get; }

        /// <summary>
        /// The parameterless constructor delegates with every flag set to false.
        /// </summary>
        public CJA24InfoAuthorization() :
            this(false, false, false, false, false, false, false, false)
        {
        }

        /// <summary>
        /// Each flag is wrapped once here. The properties are get-only, so later changes go through
        /// the Value of these same observable instances.
        /// </summary>
        public CJA24InfoAuthorization(
            bool prosecutionOpeningStatement, bool defenseOpeningStatement, bool prosecutionArgument,
            bool defenseArgument, bool prosecutionRebuttal, bool voirDire, bool juryInstructions,
            bool commercialDuplicationWillImpedeDelivery)
        {
            ProsecutionOpeningStatement = ObservableProperty(prosecutionOpeningStatement);
            DefenseOpeningStatement = ObservableProperty(defenseOpeningStatement);
            ProsecutionArgument = ObservableProperty(prosecutionArgument);
            DefenseArgument = ObservableProperty(defenseArgument);
            ProsecutionRebuttal = ObservableProperty(prosecutionRebuttal);
            VoirDire = ObservableProperty(voirDire);
            JuryInstructions = ObservableProperty(juryInstructions);
            CommercialDuplicationWillImpedeDelivery = ObservableProperty(commercialDuplicationWillImpedeDelivery);
        }

        /// <summary>
        /// Copies by assigning each Value rather than replacing the observables, so anything
        /// already holding these properties keeps seeing the updates.
        /// </summary>
        public void CopyFrom(CJA24InfoAuthorization other)
        {
            // A null source throws before any flag is touched, so the object is never left partly
            // copied.
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            // All eight flags are copied one by one. A flag added to the class must also be added
            // here, or it will not be copied.
            ProsecutionOpeningStatement.Value = other.ProsecutionOpeningStatement.Value;
            DefenseOpeningStatement.Value = other.DefenseOpeningStatement.Value;
            ProsecutionArgument.Value = other.ProsecutionArgument.Value;
            DefenseArgument.Value = other.DefenseArgument.Value;
            ProsecutionRebuttal.Value = other.ProsecutionRebuttal.Value;
            VoirDire.Value = other.VoirDire.Value;
            JuryInstructions.Value = other.JuryInstructions.Value;
            CommercialDuplicationWillImpedeDelivery.Value = other.CommercialDuplicationWillImpedeDelivery.Value;
        }
    }
}
