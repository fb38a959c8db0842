/*
 * NUnit test that expects IsOpenMultiProjectEnabled0046969 in Ixvetia.Shared.FeatureFlags to be
 * true.
 */
using NUnit.Framework;

namespace Ixvetia.Shared.Tests
{
    [TestFixture]
    public class FeatureFlags
    {
        [Test]
        public void TestIsOpenMultiProjectEnabled0046969False()
        {
            Assert.IsTrue(Ixvetia.Shared.FeatureFlags.IsOpenMultiProjectEnabled0046969);
        }
    }
}
