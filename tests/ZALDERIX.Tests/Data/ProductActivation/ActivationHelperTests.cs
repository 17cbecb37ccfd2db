/*
 * Runs activation key loading against a key file that holds arbitrary text and against a file that
 * does not exist. Each case must come back as a different result. A refused key must leave the
 * stored authorization as a trial profile.
 */
using System.IO;
using ZALDERIX.ProductActivation;

namespace ZALDERIX.Tests.Data.ProductActivation
{
    public class ActivationHelperTests
    {
        [Fact]
        public void AKeyFileIsRefusedAndTheEvaluationProfileStays()
        {
            using var folder = new DataFolder();
            var store = folder.AuthStore();
            var keyPath = folder.File("licence.stactivationkey");
            File.WriteAllText(keyPath, "key");

            Assert.Equal(LoadActivationKeyResult.InvalidOrExpired, ActivationHelper.LoadActivationKey(keyPath, store));
            // The cache is dropped so GetRealInstance reads the profile again rather than
            // returning what the store held before the load attempt.
            store.InvalidateCache();
            Assert.True(store.GetRealInstance().IsTrial);
        }

        [Fact]
        public void AMissingKeyFileCannotBeRead()
        {
            using var folder = new DataFolder();

            // A missing file gives a read failure rather than the invalid-or-expired result the
            // first test gets.
            Assert.Equal(LoadActivationKeyResult.KeyCouldNotBeRead,
                ActivationHelper.LoadActivationKey(folder.File("missing.stactivationkey"), folder.AuthStore()));
        }
    }
}
