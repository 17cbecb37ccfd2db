/*
 * Base for each settings panel: keeps the panel's caption and requires Load to fill it from
 * storage and Save to write it back.
 */
namespace ZALDERIX.UX.Settings.ViewModels
{
    public abstract class SettingsPanelViewModel : UXViewModel<SettingsViewModel>
    {
        public string PanelCaption { get; }

        public SettingsPanelViewModel(SettingsViewModel parent, string title) : base(parent)
        {
            this.PanelCaption = title;
        }

        public SettingsPanelViewModel(string title) : this(null, title)
        {
        }

        public abstract void Load();
        public abstract void Save();
    }
}
