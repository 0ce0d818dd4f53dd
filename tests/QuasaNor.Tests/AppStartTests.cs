/*
 * Starts the app through its Main path and checks the result: the project view sits in the main
 * window, the project has three passes, its product, water type and water source lists are filled,
 * and no alert appeared.
 */
using System.Linq;
using Xunit;

namespace QuasaNor.Tests
{
    public class AppStartTests
    {
        [Fact]
        public void StartBuildsTheMainWindowWithTheDefaultProjectAndDataLists()
        {
            ViewController main = App.Start();
            ucProjectController project = main.Project();
            Assert.Contains(project.View, main.View.Subviews);
            Assert.Equal(3, project._Project.passList.Count);
            Assert.NotEmpty(project._Project.editProductList);
            Assert.NotEmpty(project._Project.editWaterTypeList);
            Assert.Contains(project._Project.editWaterSourceList, s => s.Name == "Seawater-Open Intake (SDI<5)");
            Assert.Empty(AppKit.NSAlert.Shown);
        }
    }
}
