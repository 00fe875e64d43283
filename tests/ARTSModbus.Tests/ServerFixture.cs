using System;
using ARTS_ModLite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ARTSModbus.Tests
{
    /// <summary>
    /// The library keeps static gRef singletons and DalleViaModServLite holds a named mutex for
    /// its whole life, so the test process creates it once and every test class shares it.
    /// </summary>
    public class ServerFixture
    {
        public const int ModbusPort = 15020;
        public const int RTUCount = 64;
        public DalleViaModServLite modServ;
        public bool licenseValid;

        public ServerFixture()
        {
            modServ = new DalleViaModServLite(ModbusPort, RTUCount, true, "TestClient", "ANY-KEY", 0, out licenseValid);
        }
    }

    [CollectionDefinition("Server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
