/*
 * Holds a single roaming setting, the default city for time and attendance. It reads the setting
 * with a fallback to the default model and writes it back under the same key.
 */
using System;
using DynamicData.Kernel;
using ZALDERIX.Domain.Models.Settings;
using static ZALDERIX.Data.PersistenceStores.RoamingOptions.TimeAttendance;

namespace ZALDERIX.Data.PersistenceStores.Roaming
{
    public sealed class TimeAttendancePersistenceStore : IPersistenceStore<RoamingTimeAttendance>
    {
        private RoamingStore RoamingStore { get; }

        private RoamingTimeAttendance DefaultModel { get; }

        public TimeAttendancePersistenceStore(RoamingStore roamingStore, RoamingTimeAttendance defaultModel = null) =>
            (RoamingStore, DefaultModel) = (roamingStore, defaultModel ?? new RoamingTimeAttendance());

        /// <summary>
        /// DefaultCity as an argument to Get and Set is the key brought in by the static using of
        /// RoamingOptions.TimeAttendance, while DefaultModel.DefaultCity and domain.DefaultCity are
        /// model properties.
        /// </summary>
        public RoamingTimeAttendance Read() =>
            new RoamingTimeAttendance(
                RoamingStore.Get<string>(DefaultCity).ValueOr(() => DefaultModel.DefaultCity.Value)
            );

        public void Write(RoamingTimeAttendance domain)
        {
            if (domain is null)
            {
                throw new ArgumentNullException(nameof(domain));
            }

            RoamingStore.Set<string>(DefaultCity, domain.DefaultCity.Value);
        }
    }
}
