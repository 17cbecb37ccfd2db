/*
 * Stores a single flag, the domain model's ExpandEvents, in LocalStore under the
 * TimeAttendance.ExpandHearings key, and reads it back. The default model supplies the value when
 * the key is empty.
 */
using System;
using DynamicData.Kernel;
using ZALDERIX.Domain.Models.Settings;

namespace ZALDERIX.Data.PersistenceStores.Local
{
    public sealed class TimeAttendancePersistenceStore : IPersistenceStore<LocalTimeAttendance>
    {
        private LocalStore LocalStore { get; }

        private LocalTimeAttendance DefaultModel { get; }

        public TimeAttendancePersistenceStore(LocalStore localStore, LocalTimeAttendance defaultModel = null)
        {
            this.LocalStore = localStore;
            DefaultModel = defaultModel ?? new LocalTimeAttendance();
        }

        public LocalTimeAttendance Read()
        {
            // The ExpandHearings key holds the ExpandEvents value, so Read and Write must use this
            // same key.
            return new LocalTimeAttendance(this.LocalStore.Get(LocalOptions.TimeAttendance.ExpandHearings).ValueOr(() => DefaultModel.ExpandEvents.Value));
        }

        public void Write(LocalTimeAttendance domain)
        {
            if (domain is null)
                throw new ArgumentNullException(nameof(domain));

            // Only ExpandEvents.Value is stored, as the single value under this key.
            this.LocalStore.Set(LocalOptions.TimeAttendance.ExpandHearings, domain.ExpandEvents.Value);
        }
    }
}
