/*
 * Carries one rate choice with its saved-on-invoice flag.
 */
using System;
using ZALDERIX.UX.Utility.Controls.Rate;

namespace ZALDERIX.UX.Edit.Invoices.Common.RateSelector;

/// <summary>
/// Record equality compares both the flag and the item.
/// </summary>
public sealed record RateInfo(Boolean IsRateSavedOnInvoice, TranscriptRateSelectorItem Item);
