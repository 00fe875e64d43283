/*
 * Checks that the shared server started in trial mode. The fixture's key is refused, yet the RTU
 * count it asked for is kept, the advanced-application and time checks pass, and Process still
 * runs.
 */
using ARTS_Modbus;
using Xunit;

namespace ARTSModbus.Tests
{
    [Collection("Server")]
    public class LicenseTests
    {
        ServerFixture fixture;

        public LicenseTests(ServerFixture _fixture)
        {
            fixture = _fixture;
        }

        [Fact]
        public void AnyKeyIsRefusedAndTheTrialRunsWithTheGivenLimits()
        {
            Assert.False(fixture.licenseValid);
            Assert.Equal(ServerFixture.RTUCount, Lisencing.gRef.GetNoofRTUs());
            Assert.True(Lisencing.gRef.AdvancedApp());
            Assert.True(Lisencing.gRef.CheckLTime());
            Assert.True(fixture.modServ.Process());
        }
    }
}
