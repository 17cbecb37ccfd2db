/*
 * Wraps a BackupRestore settings model for a local-only write;
 * UpdateBackupRestoreOptionsCommandHandler passes Model to the BackupRestore store's Write method,
 * so this model is exactly what the store receives.
 */
using System;

using ZALDERIX.Domain.Models.Settings;

namespace ZALDERIX.Services.Repository.Commands
{
    /// <summary>
    /// Upon execution, overwrites <see cref="BackupRestore"/>.
    /// </summary>
    public sealed class UpdateBackupRestoreOptionsCommand
        : IRepositoryCommand
    {
        /// <summary>
        /// The <see cref="BackupRestore"/> passed to the constructor.
        /// </summary>
        public BackupRestore Model { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateBackupRestoreOptionsCommand"/> class.
        /// </summary>
        /// <param name="model">
        /// The model instance containing the new information;
        /// must not be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="model"/> is <c>null</c>.</exception>
        public UpdateBackupRestoreOptionsCommand(BackupRestore model)
        {
            // A null model throws ArgumentNullException, so the handler never writes null into the
            // store.
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }
    }
}
