/*
 * Chooses what follows a file save: open the file, open its folder, or nothing.
 */
using System.Xml.Serialization;

namespace ZALDERIX.Data.Settings.Local.V2
{
    public enum FileSaveAction
    {
        OpenFile,
        OpenFolder,
        Nothing
    }
}
