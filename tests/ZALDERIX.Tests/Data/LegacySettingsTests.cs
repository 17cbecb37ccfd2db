/*
 * Checks that legacy settings files present before startup are brought into the current stores
 * when DataFolder.Start runs. One test writes a version-one local XML file at the path DataFolder
 * gives its local migration plan. The other writes a version-two roaming file through its own
 * entity store. Each then opens a context and reads the imported values.
 */
using System.IO;
using ZALDERIX.Data.PersistenceStores;
using V2 = ZALDERIX.Data.Settings.Roaming.V2;

namespace ZALDERIX.Tests.Data
{
    public class LegacySettingsTests
    {
        [Fact]
        public void LocalV1XmlSettingsAreImportedOnce()
        {
            using var folder = new DataFolder();
            // The file must exist before Start, since the local migration reads it during Start.
            File.WriteAllText(folder.File("local.v1.xml"),
                "<RoamingConfiguration><ProgramVersion>3.2.1</ProgramVersion><SaveBackupOnExit>true</SaveBackupOnExit>" +
                "<AutomaticBackupLocation>/old/backups</AutomaticBackupLocation></RoamingConfiguration>");

            using var context = folder.Start().GetLocalOnlyInstance();
            var backup = context.LocalContext.BackupRestore.Read();
            Assert.Equal((true, "/old/backups"), (backup.EnableAutoSave.Value, backup.AutoSavePath.Value));
            Assert.Equal("3.2.1", context.LocalContext.Installation.Read().LastKnownVersion.ToString());
            // Besides the imported values, the local options version entry must equal this fixed
            // number after migration.
            Assert.Equal(5, context.LocalContext.LocalStore.Get(LocalOptions.LocalOptionsVersion).Value);
        }

        [Fact]
        public void RoamingV2SettingsAreImportedIntoANewDatabase()
        {
            using var folder = new DataFolder();
            // Writing through the same entity store type and path that DataFolder passes to the
            // roaming migration plan produces a file that plan can read.
            new RoamingConfigurationV2EntityStore(folder.File("roaming.v2.dat")).Write(new V2.RoamingRoot
            {
                PersonalContact = new V2.PersonalContact { PersonalDisplay = new V2.PersonalDisplay { Suffix = "CSR", Title = "Reporter" } },
                TaxIdentifiers = new V2.TaxIdentifiers { SSN = "123-45-6789" },
                TimeAttendance = new V2.TimeAttendance { DefaultCity = "Macon" },
            });

            using var context = folder.Start().GetInstance();
            var roaming = context.RoamingContext;
            Assert.Equal("CSR", roaming.PersonalContact.Read().Display.Suffix.Value);
            // Values from nested sections of the legacy root all have to arrive, not only
            // top-level ones.
            Assert.Equal("123-45-6789", roaming.TaxIdentifiers.Read().SSN.Value);
            Assert.Equal("Macon", roaming.TimeAttendance.Read().DefaultCity.Value);
        }
    }
}
