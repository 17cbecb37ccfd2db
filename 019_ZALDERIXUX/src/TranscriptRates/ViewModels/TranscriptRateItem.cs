/*
 * Wraps one TranscriptRate row as a read-only display item for the group's rate list. Load copies
 * the name, the start and end dates converted from UTC to local time, and the IsKnown flag. The
 * constructor also builds a read-only Federal1 schedule view when the row holds Federal1 data.
 */
using System;
using ReactiveUI;
using ZALDERIX.Data.Tables.TranscriptRate;
using ZALDERIX.Domain;

namespace ZALDERIX.UX.TranscriptRates.ViewModels
{
    public sealed class TranscriptRateItem : UXViewModel
    {
        /// <summary>
        /// Replaced by each Load, so Id always reflects the most recently loaded row.
        /// </summary>
        private TranscriptRate _innerDbEntity;

        public TranscriptRateId Id => _innerDbEntity.Id;

        private string _name = string.Empty;

        public string Name
        {
            get => _name;
            private set => this.RaiseAndSetIfChanged(ref _name, value);
        }

        private DateTime? _starts;

        public DateTime? Starts
        {
            get => _starts;
            private set => this.RaiseAndSetIfChanged(ref _starts, value);
        }

        private DateTime? _ends;

        public DateTime? Ends
        {
            get => _ends;
            private set => this.RaiseAndSetIfChanged(ref _ends, value);
        }

        private IRateSchedule? _rateSchedule;

        public IRateSchedule? RateSchedule
        {
            get => _rateSchedule;
            private set => this.RaiseAndSetIfChanged(ref _rateSchedule, value);
        }

        private bool _isReadOnly;

        public bool IsReadOnly
        {
            get => _isReadOnly;
            private set => this.RaiseAndSetIfChanged(ref _isReadOnly, value);
        }


        public TranscriptRateItem(TranscriptRate dbTranscriptRate)
        {
            Load(dbTranscriptRate);

            var federal1 = dbTranscriptRate.TryReadFederal1();
            // RateSchedule is set only here, so a later call to Load leaves it unchanged; rows
            // without Federal1 data get null.
            RateSchedule = federal1 != null
                ? new RateScheduleFederal1ViewModel(federal1, isReadOnly: true)
                : null;
        }

        public void Load(TranscriptRate dbTranscriptRate)
        {
            _innerDbEntity = dbTranscriptRate;

            // A null name becomes an empty string, so sorting and delete confirmation always
            // receive text.
            Name = _innerDbEntity.Name ?? string.Empty;
            // Null start or end dates stay null, and the group's sort then places them last.
            Starts = _innerDbEntity.StartDateUtc?.LocalDateTime;
            Ends = _innerDbEntity.EndDateUtc?.LocalDateTime;

            IsReadOnly = _innerDbEntity.IsKnown;
        }
    }
}
