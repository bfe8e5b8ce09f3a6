/*
 * Checks that hardware detection reports no handheld when the tests run on an ordinary machine.
 */
using Xunit;

namespace StockInPDA.Tests
{
    public class MaterielTests
    {
        [Fact]
        public void OffAHandheldNoPdaIsReported()
        {
            Assert.False(FMateriel.Units.FMateriel.M_PDA());
        }
    }
}
