using Jallalin.ZalnoZa.Design;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Gui
{
    /// <summary>
    /// The main window's start: the image and design libraries load from the art shipped in the
    /// program folder (Graphics/), which the table view's cursors and the ribbon need.
    /// </summary>
    [TestClass]
    public class DesignLibraryTests
    {
        [TestMethod]
        public void LibrariesLoadFromTheShippedArt()
        {
            ImageLibrary.LoadLibrary();
            DesignLibrary.LoadLibrary();

            Assert.IsNotNull(DesignLibrary.TableView.MpArrowRight);
            Assert.IsNotNull(ImageLibrary.RibbonIcons.Chart);
            Assert.IsNotNull(DesignLibrary.TabDesign.Images.GroupContainerTopLeft);
            Assert.IsTrue(ImageLibrary.General.Checkbox.StateAvailable(ControlStates.Selected));
        }
    }
}
