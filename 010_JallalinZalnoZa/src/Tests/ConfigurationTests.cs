/*
 * Checks that a MapConfiguration clone carries over the DrawSource value set on the original.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Jallalin.ZalnoZa.DataView.MapEssentials;

namespace Jallalin.ZalnoZa.Tests {
    [TestClass]
    public class ConfigurationTests {
        [TestMethod]
        public void MapConfigurationClone() {
            MapConfiguration original = new MapConfiguration() { DrawSource = false };
            MapConfiguration clone = original.Clone();
            Assert.AreEqual<bool>(original.DrawSource, clone.DrawSource);
        }
    }
}
