/*
 * Edits the time attendance display option for expanding events. Load reads the stored
 * LocalTimeAttendance settings and binds their ExpandEvents value to the ExpandEvents property.
 * Save pushes an update command carrying that same model through a messenger context. Load must
 * run before Save, since Model is only set there.
 */
using System;
using System.Threading;
using ZALDERIX.Data.PersistenceStores;
using ZALDERIX.Domain.Models.Settings;
using ZALDERIX.Services.Repository;
using ZALDERIX.Services.Repository.Commands;

namespace ZALDERIX.UX.Settings.ViewModels.AttendancePanel
{
    public sealed class GeneralViewModel : UXViewModel
    {
        private readonly MessengerContext _messengerContext;
        private readonly IReadOnlyPersistenceStore<LocalTimeAttendance> _localTimeAttendance;

        private readonly PropertyFacade<bool> _expandEvents;

        public bool ExpandEvents
        {
            get => _expandEvents.Value;
            set => _expandEvents.Value = value;
        }

        private LocalTimeAttendance Model { get; set; }

        public GeneralViewModel(
            IRepositoryMessenger messenger, 
            IReadOnlyPersistenceStore<LocalTimeAttendance> timeAttendancePersistenceStore)
        {
            if (messenger == null)
            {
                throw new ArgumentNullException(nameof(messenger));
            }

            _localTimeAttendance = timeAttendancePersistenceStore ?? 
                                   throw new ArgumentNullException(nameof(timeAttendancePersistenceStore));
            _messengerContext = new MessengerContext("Settings.AttendancePanel.General", messenger);

            _expandEvents = this.PropFacade<bool, GeneralViewModel>(vm => vm.ExpandEvents);
        }

        public void Load()
        {
            Model = _localTimeAttendance.Read();
            
            // Binds the property to the freshly read model; each Load re-reads the store and
            // replaces the earlier Model.
            Model.ExpandEvents.ToProperty(this, _expandEvents);
        }

        public void Save()
        {
            // Blocks the calling thread until the command push completes, with no way to cancel it
            // because the token is the default one.
            _messengerContext.Push(default(CancellationToken), new UpdateTimeAttendanceDisplayOptionsCommand(Model)).GetAwaiter().GetResult();
        }
    }
}
