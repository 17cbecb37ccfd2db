/*
 * Holds a voucher's representation details as observable properties: required case info, payment
 * category, type of person represented, representation type and offenses charged.
 */
using System;
using System.Reactive;

namespace ZALDERIX.Domain.Models.Invoice
{
    public sealed class CJA24Representation : ReactiveDomainModel
    {
        public CJA24CaseInfo CaseInfo { get; }

        public IValueObservable<CJA24PaymentCategory> PaymentCategory { get; }

        public IValueObservable<CJA24TypePersonRepresented> TypePersonRepresented { get; }

        public IValueObservable<CJA24RepresentationType> RepresentationType { get; }

        public IValueObservable<string> OffensesCharged { get; }

        /// <summary>
        /// Defaults are Felony, AdultDefendant, CC, an empty offenses text and a new case info.
        /// </summary>
        public CJA24Representation() : this(new CJA24CaseInfo(), CJA24PaymentCategory.Felony,
            CJA24TypePersonRepresented.AdultDefendant, CJA24RepresentationType.CC, string.Empty)
        {
        }

        public CJA24Representation(CJA24CaseInfo caseInfo, CJA24PaymentCategory paymentCategory,
            CJA24TypePersonRepresented typePersonRepresented,
            CJA24RepresentationType representationType, string offensesCharged)
        {
            // Only the case info is checked for null. The other values are wrapped as given,
            // including a null offenses string.
            CaseInfo = caseInfo ?? throw new ArgumentNullException(nameof(caseInfo));
            PaymentCategory = ObservableProperty(paymentCategory);
            TypePersonRepresented = ObservableProperty(typePersonRepresented);
            RepresentationType = ObservableProperty(representationType);
            OffensesCharged = ObservableProperty(offensesCharged);
        }
    }
}
