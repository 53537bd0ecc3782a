/*
 * Checks how Units picks its default conversion, how user conversion factors are added and
 * updated, and how cloning rebinds conversions. Every test starts from the production helper: one
 * Units in a "Production" group, with an "Oil" conversion group holding kbbl/d (factor 1) and
 * Mbbl/y (factor 0.365, flagged). The tests compare conversions by reference, so the helper
 * returns both through out parameters.
 */
using Jallalin.ZalnoZa.Datastructure.UnitsSystem;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Model
{
    [TestClass]
    public class UnitsConversionTests
    {
        /// <summary>
        /// The fourth Conversion argument is true only for Mbbl/y;
        /// DefaultConversionIsTheMarkedOneElseTheFirst shows that this flag makes it the default.
        /// </summary>
        private static Units production(out Conversion kbbl, out Conversion mbbl)
        {
            var group = new UnitsGroup("Production", false, false);
            var units = new Units("kbbl/d", "kbbl/d", group, 7, true);
            group.Units.Add(units);
            var metric = new ConversionGroup("Oil");
            kbbl = new Conversion("kbbl/d", "kbbl/d", 1f, false, units);
            mbbl = new Conversion("Mbbl/y", "Mbbl/y", 0.365f, true, units);
            metric.Conversions.Add(kbbl);
            metric.Conversions.Add(mbbl);
            units.ConversionGroups.Add(metric);
            return units;
        }

        [TestMethod]
        public void DefaultConversionIsTheMarkedOneElseTheFirst()
        {
            Conversion kbbl, mbbl;
            var units = production(out kbbl, out mbbl);
            // Mbbl/y is chosen although kbbl/d comes first in the list, because only Mbbl/y is
            // flagged.
            Assert.AreSame(mbbl, units.GetDefaultConversion());

            var plain = new Units("t", "t", units.UnitsGroup, 8, false);
            // A Units with no conversion groups has no default, so GetDefaultConversion returns
            // null.
            Assert.IsNull(plain.GetDefaultConversion());
            plain.CreateUserConversionFactor("kt", 0.001f);
            // The single user factor is not flagged, yet it becomes the default because it is the
            // first conversion.
            Assert.AreEqual("kt", plain.GetDefaultConversion().Name);
        }

        [TestMethod]
        public void UserFactorIsAddedOnceAndUpdated()
        {
            Conversion kbbl, mbbl;
            var units = production(out kbbl, out mbbl);
            units.CreateUserConversionFactor("bbl/d", 1000f);
            // The second call uses the same name, so it updates the factor (1000 to 999) instead
            // of adding another conversion to the "User" group.
            Conversion user = units.CreateUserConversionFactor("bbl/d", 999f);

            ConversionGroup userGroup = units.ConversionGroups.Find(g => g.Name == "User");
            Assert.AreEqual(1, userGroup.Conversions.Count);
            Assert.AreEqual(999f, user.Factor);
            Assert.AreSame(units, user.Units);
        }

        [TestMethod]
        public void CloneBindsCopiedConversionsToTheCopy()
        {
            Conversion kbbl, mbbl;
            var units = production(out kbbl, out mbbl);
            var own = new UnitsGroup("My calc", true, false);
            // The clone is bound to a new group; the checks show its conversions are new objects
            // that point back to the clone.
            Units clone = units.Clone(own);

            Conversion copied = clone.GetDefaultConversion();
            Assert.AreSame(own, clone.UnitsGroup);
            Assert.AreSame(clone, copied.Units);
            Assert.AreEqual(0.365f, copied.Factor);
            Assert.AreNotSame(mbbl, copied);
            // A group made without a parent is its own BigParent. A group made with a parent
            // reports that parent.
            Assert.AreSame(own, own.BigParent);
            Assert.AreSame(units.UnitsGroup, new UnitsGroup("Child", false, false, units.UnitsGroup).BigParent);
        }
    }
}
