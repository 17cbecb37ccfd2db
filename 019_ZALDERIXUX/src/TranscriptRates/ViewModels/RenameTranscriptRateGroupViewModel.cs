/*
 * Dialog view model for renaming a transcript rate group. Load supplies the group's Id and current
 * name, the view edits Name, and OkayCommand writes the trimmed name to the database, closes the
 * view and passes the new name to the onSaveNewName callback. The view must assign CloseView
 * before either command runs, because both commands call it.
 */
#region

using System;
using System.ComponentModel.DataAnnotations;
using ReactiveUI;
using ZALDERIX.Data;
using ZALDERIX.Domain;
using System.Windows.Input;
using ZALDERIX.Data.Tables.TranscriptRate;

#endregion

namespace ZALDERIX.UX.TranscriptRates.ViewModels;

public sealed class RenameTranscriptRateGroupViewModel : UXViewModel, ICloseView
{
    #region Public Properties
    private TranscriptRateGroupId _id;

    [Required(ErrorMessage = "Enter a name")]
    public string Name { get => _name; set => this.RaiseAndSetIfChanged(ref _name, value); }

    public TranscriptRateGroupId Id { get => _id; private set => this.RaiseAndSetIfChanged(ref _id, value); }

    public ICommand OkayCommand { get; }
    public ICommand CancelCommand { get; }
    public Action CloseView { get; set; }

    #endregion

    #region Private Variables

    /// <summary>
    /// Starts as an empty string, so Name is never null before Load.
    /// </summary>
    private string _name = string.Empty;

    #endregion

    public RenameTranscriptRateGroupViewModel(DataContextBuilder dataContextBuilder, Action<string> onSaveNewName)
    {
        OkayCommand = ReactiveCommand.Create(() =>
        {
            // A blank or whitespace-only name does nothing and keeps the dialog open. The Required
            // attribute only reports the error and does not stop the command.
            if (string.IsNullOrWhiteSpace(Name)) return;

            using DataContext context = dataContextBuilder.GetInstance();
            // The row is not read first. A new instance carrying only Id goes to Entry, and only
            // its Name is set through Modify before SaveChanges.
            var transcriptRateGroup = new TranscriptRateGroup
            {
                Id = Id
            };

            context.DbContext.Entry(transcriptRateGroup)
                .Property(g => g.Name)
                .Modify(Name.Trim());

            context.DbContext.SaveChanges();
            Name = transcriptRateGroup.Name;  // Let's get rid of whitespace
            CloseView();
            // Runs after CloseView and receives the trimmed name.
            onSaveNewName(Name);
        });

        CancelCommand = ReactiveCommand.Create(() => CloseView());
    }

    public void Load(TranscriptRateGroupId id, string existingName)
    {
        Id = id;
        Name = existingName;
    }
}
