using System;
using System.IO;
using System.Linq;
using devDept.Geometry;
using Xunit;

namespace TubeProUI.Tests
{
    /// <summary>
    /// The Magnifi instrument link: the project's tubes are listed in the inspection folder, and
    /// the tubes listed there are found again among the project's shapes.
    /// </summary>
    public class CoreIntegrationTests
    {
        [Fact]
        public void TubesSentToMagnifiAreFoundAgainFromItsFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string kept = RENREDOR.Classes.Objects.Static.RegistryFunctions.GetValue("MAGNIFI_REPORT_FOLDER");
            try
            {
                using (frmMain main = new frmMain())
                {
                    Globals.Project.ShapeLayout.AddTubeArea(new Point3D(0, 0, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
                    main.ApplyShapeLayout();
                    var shapes = Globals.Project.ShapeLayout.Shapes;
                    Assert.True(Globals.Project.MagnifiSetupProject(folder));

                    Globals.Project.MagnifiConnectionLoaded = true;

                    Assert.True(new Integration.Magnifi().UpdateGeometry(folder, Globals.Project, shapes.Take(5).ToList(), false));

                    Assert.Equal(shapes.Take(5), Globals.Project.MagnifiSelectListedTubes(shapes).OrderBy(s => shapes.IndexOf(s)));
                }
            }
            finally
            {
                RENREDOR.Classes.Objects.Static.RegistryFunctions.SetValue("MAGNIFI_REPORT_FOLDER", kept);
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Monitoring of the Magnifi report database ends with the project it watches.
        /// </summary>
        [Fact]
        public void MonitoringStopsWhenTheProjectIsDisposed()
        {
            using (frmMain main = new frmMain())
            {
                // No Magnifi import structure is installed here; its message is answered.
                Walk.whenShown(d => d.GetType().Name == "MessageBoxForm", d => d.Close());
                Globals.Project.MagnifiEnableMonitoring();
                System.Windows.Forms.Timer monitor = (System.Windows.Forms.Timer)typeof(Project).GetField("tmMagnifi", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Globals.Project);
                Assert.True(monitor.Enabled);

                Globals.Project.Dispose();

                Assert.False(monitor.Enabled);
            }
        }
    }
}
