/*
 * Wraps a LocalTimeAttendance settings model for a local-only write;
 * UpdateTimeAttendanceDisplayOptionsCommandHandler passes Model unchanged to the TimeAttendance
 * store's Write method, so the model type must match that store's element type.
 */
using System;

using ZALDERIX.Domain.Models.Settings;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, overwrites <see cref="TimeAttendance"/>.
    /// </summary>
    public sealed class UpdateTimeAttendanceDisplayOptionsCommand
        : IRepositoryCommand
    {
        /// <summary>
        /// The <see cref="LocalTimeAttendance"/> passed to the constructor.
        /// </summary>
        public LocalTimeAttendance Model { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateTimeAttendanceDisplayOptionsCommand"/> class.
        /// </summary>
        /// <param name="model">
        /// The model instance containing the new information;
        /// must not be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="model"/> is <c>null</c>.</exception>
        public UpdateTimeAttendanceDisplayOptionsCommand(LocalTimeAttendance model)
        {
            // A null model throws ArgumentNullException here, so the handler never passes null to
            // the store.
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }
    }
}
