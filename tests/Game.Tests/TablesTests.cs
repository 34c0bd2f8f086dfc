using UnityEngine;
using Xunit;

namespace Tests
{
    public class TablesTests
    {
        [Fact]
        public void StartupConfigPointsRemoteResourcesAtThisMachineAndLoadsLocally()
        {
            // Init runs first because the asserts below read the static ResourceLoadConfig
            // settings it leaves behind.
            new StartupConfig().Init();

            Assert.StartsWith("127.0.0.1", ResourceLoadConfig.ResourcesURLPath);
            Assert.StartsWith("file://", ResourceLoadConfig.GetURL(ResourceLoadType.Actor, "Model10001"));
            Assert.False(ResourceLoadConfig.IsDownloadToLocal());
        }
    }
}
