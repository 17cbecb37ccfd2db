/*
 * Moves a user from a Squirrel install to the running MSIX package, or back to a newer Squirrel
 * install. TryApplyMigrationToMsix finds the highest app-x.y.z folder under SquirrelPath and
 * compares it with VersionInfo.CurrentVersion. When the Squirrel copy is not newer, desktop .lnk
 * files that target the Squirrel executable are overwritten with an MSIX shortcut and renamed with
 * a trailing underscore. The Squirrel uninstaller then runs to completion, and only after that are
 * the renames undone. When the Squirrel copy is newer, its executable is started with this
 * process's identity and this process exits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ZALDERIX.WinRTProxy;
using Microsoft.Extensions.Logging;
using ShellLink;
using ShellLink.Flags;
using ShellLink.Structures;
using Trestat.MsixShortcut;

namespace ZALDERIX.UpdaterImpl.MsixMigration
{
    internal sealed class SquirrelMigrator
    {
        private string SquirrelPath { get; }
        private string SquirrelExe { get; }
        private string SquirrelUpdateExe { get; }
        private string DesktopPath { get; }
        
        /// <summary>
        /// The defaults keep %LOCALAPPDATA% and %USERPROFILE% unexpanded; each method that builds a
        /// path expands the stored value itself, so constructor arguments may also carry
        /// environment variables.
        /// </summary>
        private const string DEFAULT_SQUIRREL_PATH = @"%LOCALAPPDATA%\Stenaura";
        private const string DEFAULT_SQUIRREL_EXE = @"Stenaura.exe";
        private const string DEFAULT_SQUIRREL_UPDATE_EXE = @"Update.exe";
        private const string DEFAULT_DESKTOP_PATH = @"%USERPROFILE%\Desktop";
        
        private readonly ILogger<SquirrelMigrator> _logger;
        private readonly WinRTProxyManager _proxyManager;
        
        public SquirrelMigrator(
            WinRTProxyManager proxyManager,
            ILogger<SquirrelMigrator> logger,
            string squirrelPath = DEFAULT_SQUIRREL_PATH,
            string squirrelExe = DEFAULT_SQUIRREL_EXE,
            string squirrelUpdateExe = DEFAULT_SQUIRREL_UPDATE_EXE,
            string desktopPath = DEFAULT_DESKTOP_PATH)
        {
            _proxyManager = proxyManager;
            _logger = logger;
            SquirrelPath = squirrelPath;
            SquirrelExe = squirrelExe;
            SquirrelUpdateExe = squirrelUpdateExe;
            DesktopPath = desktopPath;
        }

        /// <summary>
        /// Returns false only when no Squirrel install is found, otherwise true, though the
        /// newer-Squirrel branch exits the process before returning. For example, Squirrel
        /// app-1.4.0 with current 1.5.0 takes the remove branch, while app-1.6.0 hands over to
        /// Squirrel.
        /// </summary>
        public async Task<bool> TryApplyMigrationToMsix()
        {
            var squirrelVersion = GetHighestSquirrelVersion();
            
            if (squirrelVersion is null)
            {
                _logger.LogInformation("Squirrel version not present; skipping migration.");
                return false;
            }

            if (squirrelVersion <= VersionInfo.CurrentVersion)
            {
                _logger.LogInformation("Squirrel version is old; preparing to remove.");
                // Order matters: shortcuts are patched and renamed to *.lnk_ before the
                // uninstaller runs and renamed back only after it finishes, so the patched files
                // do not carry a .lnk name while it runs.
                var modifiedShortcuts = await PatchDesktopIcons().ConfigureAwait(continueOnCapturedContext: false);
                InvokeSquirrelUninstaller();
                FinalizeShortcuts(modifiedShortcuts);
                return true;
            }
            
            _logger.LogInformation("Squirrel version is newer than running instance.");
            LaunchSquirrelAndExit();
            return true;
        }
        
        /// <summary>
        /// Undoes the rename done in PatchDesktopIcons by dropping the last character of each path,
        /// so 'App.lnk_' becomes 'App.lnk'. A failed move, for example when a file with the target
        /// name already exists, is logged and the remaining paths are still processed.
        /// </summary>
        private void FinalizeShortcuts(IEnumerable<string> shortcutPaths)
        {
            foreach (var shortcut in shortcutPaths)
            {
                var shortcutFile = Path.GetFileName(shortcut);
                _logger.LogTrace("Finalizing shortcut '{shortcut}'...", shortcutFile);
                try
                {
                    var newPath = shortcut[..^1];
                    File.Move(shortcut, newPath);
                    
                    _logger.LogTrace("Finalized shortcut '{shortcut}'.", shortcutFile);
                }
                catch (Exception ex)
                {
                    _logger.LogWarning(ex, "Could not rename shortcut '{shortcut}'.", shortcutFile);
                }
            }
        }

        /// <summary>
        /// Returns null when the Squirrel folder is missing. It also returns null when the folder
        /// has no matching subfolder, because Max over an empty sequence of Version references
        /// yields null. Other I/O errors propagate to the caller.
        /// </summary>
        private Version? GetHighestSquirrelVersion()
        {
            var fullSquirrelPath = Environment.ExpandEnvironmentVariables(SquirrelPath);
            _logger.LogDebug("Enumerating directories at {path}.", fullSquirrelPath);
            
            try
            {
                var version = Directory.EnumerateDirectories(fullSquirrelPath)
                    .Select(d => Regex.Match(
                        input: d,
                        pattern: @"\\app-\d{1,10}\.\d{1,10}\.\d{1,10}\Z"))
                    .Where(m => m.Success)
                    .Select(d => d.Value.Remove(0, 5))
                    .Select(d =>
                    {
                        Version.TryParse(d, out var parsed);
                        return parsed!;
                    })
                    .Max();

                _logger.LogDebug("Newest available Squirrel version detected is {version}.", version);
                return version;
            }
            catch (DirectoryNotFoundException)
            {
                _logger.LogDebug("Squirrel directory not found.");
                return null;
            }
        }

        /// <summary>
        /// Returns the renamed paths of the shortcuts it overwrote, for FinalizeShortcuts to
        /// restore. Package info, the icon file and the new shortcut bytes are produced only when
        /// the desktop holds at least one .lnk file. Any failure while producing them returns an
        /// empty list before any shortcut is touched.
        /// </summary>
        private async Task<IEnumerable<string>> PatchDesktopIcons()
        {
            _logger.LogTrace("Inspecting and patching desktop icons...");
            
            // Only the exact default string is resolved through the Desktop special folder, which
            // follows a redirected desktop; any other value is expanded as given.
            var fullDesktopPath = DesktopPath == DEFAULT_DESKTOP_PATH
                ? Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)
                : Environment.ExpandEnvironmentVariables(DesktopPath);
            _logger.LogDebug("Desktop path is '{path}'.", fullDesktopPath);
            
            byte[]? newShortcutBytes = null;

            // GetFiles without a search option looks only at the top level of the desktop folder,
            // not its subfolders.
            var lnkFilePaths = Directory.GetFiles(fullDesktopPath!, "*.lnk");
            
            if (lnkFilePaths.Length > 0)
            {
                // We want to turn a Squirrel shortcut into an MSIX shortcut pointing to the destination MSIX app.
                // This requires finding the package's family name and the AppId, which we can get by calling
                // GetCurrentPackageInfo.
                
                using var proxyContext = _proxyManager.CreateContext();
            
                var packageInfo = await proxyContext.Instance.GetCurrentPackageInfo().ConfigureAwait(false);
                if (packageInfo.Exception is not null)
                {
                    _logger.LogError(packageInfo.Exception.ToException(), "Could not fetch package family name.");
                    return Array.Empty<string>();
                }

                // Since we cannot directly access Local App Data in MSIX land, we have to write the .ico file into the app's
                // VFS.
                var newIconPath = Path.Combine(
                    "%LOCALAPPDATA%",
                    "Packages",
                    packageInfo.Package.PackageId.FamilyName,
                    "LocalCache",
                    "StenauraIcon.ico");
                
                // The icon path keeps the literal %LOCALAPPDATA% token: WriteIcon expands it to
                // write the file, while the shortcut stores it unexpanded in both its icon
                // location and its icon environment block.
                try
                {
                    WriteIcon(newIconPath);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Could not write .ico file.");
                    return Array.Empty<string>();
                }
            
                // Prefers the entry whose AUMID ends with '!' plus the target app ID. If none
                // matches, the first entry is used with a warning, and an empty list aborts
                // patching.
                var appListEntry = packageInfo.Package.AppListEntries
                    .FirstOrDefault(a => a.AppUserModelId.EndsWith($"!{MigratorConstants.TargetAppId}"));

                if (appListEntry is null)
                {
                    appListEntry = packageInfo.Package.AppListEntries.FirstOrDefault();
                    if (appListEntry is null)
                    {
                        _logger.LogError("AppListEntries for package is empty. Cannot create shortcut.");
                        return Array.Empty<string>();
                    }
                    
                    _logger.LogWarning("Could not find AppListEntry in package with app ID '{appId}'.", MigratorConstants.TargetAppId);
                }

                newShortcutBytes = CreateShortcut(newIconPath, packageInfo.Package.PackageId.FamilyName, appListEntry.AppUserModelId, appListEntry.DisplayName);
            }

            // We want to avoid renaming our own shortcut, so generate the expected target path of our old shortcut.
            var expectedOldShortcutTarget = Path.Combine(Environment.ExpandEnvironmentVariables(SquirrelPath), SquirrelExe);

            // The loop runs only when lnkFilePaths is non-empty, and every path that leaves
            // newShortcutBytes null in that case returns early, so the bytes are set whenever a
            // matching shortcut is overwritten.
            var modified = new List<string>();
            foreach (var file in lnkFilePaths)
            {
                var fileName = Path.GetFileName(file);
                _logger.LogTrace("Inspecting '{shortcut}'...", fileName);

                // Try to read the shortcut contents in Squirrel format
                try
                {
                    // Opened for reading and writing so the same stream can be inspected and then
                    // overwritten in place; a file that cannot be opened or parsed is logged,
                    // skipped and not renamed.
                    using var stream = new FileStream(file, FileMode.Open, FileAccess.ReadWrite);

                    var shortcutArray = new byte[stream.Length];
                    _ = stream.Read(shortcutArray, 0, shortcutArray.Length);
                    
                    var oldShortcut = Shortcut.FromByteArray(shortcutArray);
                    // Only shortcuts whose ID-list path equals the Squirrel executable path are
                    // replaced; all others keep their content and name.
                    if (IsStenauraShortcut(oldShortcut, expectedOldShortcutTarget))
                    {
                        // Shortcut is pointing to Squirrel app; replace it with the shortcut to our MSIX!
                        _logger.LogTrace("Patching '{shortcut}'...", fileName);
                        // Rewinding and then truncating with SetLength stops the tail of a longer
                        // old shortcut from surviving; for example, a 1500-byte old file
                        // overwritten with 900 new bytes ends at 900 bytes.
                        stream.Position = 0;
                    
                        stream.Write(newShortcutBytes!, 0, newShortcutBytes!.Length);
                        stream.SetLength(newShortcutBytes.Length);
                        
                        _logger.LogInformation("Patched '{shortcut}'.", fileName);
                    }
                    else
                    {
                        _logger.LogDebug("Skipping '{shortcut}'.", fileName);
                        continue;
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogWarning(ex, "Couldn't open shortcut '{shortcut}'.", fileName);
                    continue;
                }

                // Rename the shortcut
                var newShortcutPath = file + "_";

                // Appending '_' makes the name stop ending in .lnk. If the rename fails, the
                // patched shortcut stays under its original name and is not returned for
                // finalizing.
                try
                {
                    File.Move(file, newShortcutPath);
                }
                catch (Exception ex)
                {
                    _logger.LogWarning(ex, "Couldn't rename shortcut '{shortcut}'.", fileName);
                    continue;
                }

                modified.Add(newShortcutPath);
            }

            return modified;
        }

        /// <summary>
        /// Compares the target ID-list path case-insensitively, so a differently cased path still
        /// matches; a shortcut without a LinkTargetIDList never matches.
        /// </summary>
        private bool IsStenauraShortcut(Shortcut shortcut, string expectedOldShortcutTarget)
        {
            var idList = shortcut.LinkTargetIDList;
            return idList is not null && string.Equals(idList.Path, expectedOldShortcutTarget, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds an ID list of two items: an Applications item, then an MSIX target item carrying
        /// the package family name, AUMID and display name. It then adds an icon location so the
        /// shortcut shows the written .ico file.
        /// </summary>
        private byte[] CreateShortcut(string iconPath, string packageFamilyName, string aumid, string displayName)
        {
            var msixShortcut = new Shortcut
            {
                LinkTargetIDList = new LinkTargetIDList()
            };
            
            // Create MSIX shortcut with ItemID for "Applications" and ItemID pointing to MsixTarget
            var itemIDList = msixShortcut.LinkTargetIDList!.ItemIDList;
            
            // Add Unit Separator / "Applications"
            var applicationsItemId = ItemIdWriter.ApplicationsItemId;
            // Copies the Applications item bytes into an array sized by their Count, because
            // ItemID is constructed from a byte array.
            var i = 0;
            var raw = new byte[applicationsItemId.Count];

            foreach (var b in applicationsItemId)
            {
                raw[i] = b;
                i += 1;
            }
            itemIDList.Add(new ItemID(raw));
            
            // Add MsixTarget item
            var ms = new MemoryStream();
            
            var targetWriter = new MsixTargetWriter(ms);

            // The components of the ItemID seem to be (in order):
            //   * A Package Family Name;
            //   * An AUMID; and
            //   * A Display Name.
            targetWriter.Apps(sections =>
            {
                // Three sections are written in order: package (family name and AUMID), assets
                // (display name) and taskbar (display name); the trailer callback adds nothing.
                sections.Section(0, KnownSectionGuids.Package, entries =>
                {
                    entries.U32(0xE, 0x2);
                    entries.Text(0x11, packageFamilyName);
                    entries.Text(0x5, aumid);
                });

                sections.Section(0, KnownSectionGuids.Assets, entries =>
                {
                    entries.Text(0xB, displayName);
                });

                sections.Section(0, KnownSectionGuids.Taskbar, entries =>
                {
                    entries.Text(0xA, displayName, 0);
                });
            }, trailer => { });
            
            // ToArray copies the whole stream regardless of its position, taking everything Apps
            // wrote.
            var data = ms.ToArray();
            
            itemIDList.Add(new ItemID(data));
            
            // Override target icon
            msixShortcut.LinkFlags |= LinkFlags.HasIconLocation | LinkFlags.IsUnicode | LinkFlags.HasExpIcon | LinkFlags.EnableTargetMetadata;
            // HasIconLocation and HasExpIcon are set above so the StringData icon location and the
            // IconEnvironmentDataBlock below are included in the output. Both point at the same
            // path, with icon index 0.
            msixShortcut.IconIndex = 0;

            msixShortcut.StringData = new StringData
            {
                IsUnicode = true,
                IconLocation = iconPath
            };

            msixShortcut.ExtraData = new ExtraData
            {
                IconEnvironmentDataBlock = new IconEnvironmentDataBlock(iconPath)
            };

            return msixShortcut.GetBytes();
        }

        /// <summary>
        /// Writes the embedded icon resource, creating or overwriting the file. The LocalCache
        /// folder must already exist, otherwise the FileStream constructor throws and
        /// PatchDesktopIcons gives up.
        /// </summary>
        private void WriteIcon(string iconPath)
        {
            _logger.LogTrace("Writing icon to LocalAppData...");
            
            using var stream = new FileStream(Environment.ExpandEnvironmentVariables(iconPath), FileMode.Create);
            var iconBytes = Properties.Resources.StenauraIcon;
            stream.Write(iconBytes, 0, iconBytes.Length);
            
            _logger.LogDebug("Wrote icon to LocalAppData.");
        }

        /// <summary>
        /// Runs SquirrelUpdateExe from the Squirrel folder with --uninstall directly, without the
        /// shell, and blocks until it exits. Start failures and non-zero exit codes are only
        /// logged, so the caller goes on to FinalizeShortcuts in every case.
        /// </summary>
        private void InvokeSquirrelUninstaller()
        {
            _logger.LogTrace("Launching Squirrel uninstaller...");
            
            var updateExePath = Path.Combine(Environment.ExpandEnvironmentVariables(SquirrelPath), SquirrelUpdateExe);
            _logger.LogDebug("Squirrel update EXE path is '{path}'.", updateExePath);
            
            var processStartInfo = new ProcessStartInfo
            {
                UseShellExecute = false,
                FileName = updateExePath,
                Arguments = "--uninstall",
            };

            Process? process;

            try
            {
                process = Process.Start(processStartInfo);
                // Process.Start can return null without throwing, so both that outcome and an
                // exception end the method without waiting.
                if (process is null)
                {
                    _logger.LogError("Unable to start Squirrel uninstaller. Process.Start returned a null Process.");
                    return;
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Unable to start Squirrel uninstaller.");
                return;
            }

            _logger.LogDebug("Uninstaller started. Waiting for it to finish...");

            // The using declaration disposes the process object when the method returns, after the
            // exit code has been read.
            using var startedProcess = process;

            process.WaitForExit();

            if (process.ExitCode != 0)
            {
                _logger.LogWarning("Squirrel uninstaller exited with code {exitCode}.", process.ExitCode);
            }
            else
            {
                _logger.LogInformation("Squirrel uninstaller exited successfully.");
            }
        }

        /// <summary>
        /// Passes this process's ID, quoted main module path and start time in ticks as
        /// --wait-for-process-* arguments, then exits with code 0 without waiting on the started
        /// process.
        /// </summary>
        private void LaunchSquirrelAndExit()
        {
            _logger.LogTrace("Launching Squirrel instance and exiting...");
            
            // Determine current process
            var currentProcess = Process.GetCurrentProcess();
            int currentProcessId = currentProcess.Id;
            string currentProcessFilePath = currentProcess.MainModule!.FileName!;
            // Ticks express the start time as a single integer that needs no quoting on the
            // command line.
            var currentProcessStartTime = currentProcess.StartTime.Ticks;
                
            // Determine Squirrel EXE path.
            var fullSquirrelPath = Path.Combine(Environment.ExpandEnvironmentVariables(SquirrelPath), SquirrelExe);
            _logger.LogDebug("Launching Squirrel EXE '{exePath}' with current PID {pid}, FileName '{fileName}', StartTime {startTime}.", fullSquirrelPath, currentProcessId, currentProcessFilePath, currentProcessStartTime);

            var processStartInfo = new ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = fullSquirrelPath,
                Arguments = $"--wait-for-process-id={currentProcessId} " +
                            $"--wait-for-process-filename=\"{currentProcessFilePath}\" " +
                            $"--wait-for-process-starttime={currentProcessStartTime}",
            };

            // The returned Process is not kept, and a Process.Start exception is not caught here,
            // so it propagates and the exit below does not happen.
            Process.Start(processStartInfo);
            Environment.Exit(0);
        }
    }
}
