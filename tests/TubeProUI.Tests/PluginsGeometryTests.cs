using System.Linq;
using RENREDOR.Plugins.TubePro.Classes.Geometry3D;
using Xunit;

namespace TubeProUI.Tests
{
    public class PluginsGeometryTests
    {
        [Fact]
        public void ComponentModelPutsTheShellAlongTheTubesAndItsNozzlesOnIt()
        {
            // The new project's exchanger: English units (model units = inches), shell nozzles S1
            // at 0° and S2 at 180°, 6 in from the front.
            var component = new Project(true).Layout.Component;
            component.CenterBundle = false;

            Assert.NotNull(new TubingComponentModel().BuildParts(component, 0));

            var shell = component.Shell.Entities.SelectMany(e => e.Vertices).ToArray();
            Assert.InRange(shell.Max(p => p.Y) - shell.Min(p => p.Y), component.Shell.Length - 1, component.Shell.Length + 1);

            double shellRadius = component.Shell.MidShell.OD / 2;
            var s1 = component.Nozzles.First(n => n.Name == "S1").Entities.SelectMany(e => e.Vertices).ToArray();
            var s2 = component.Nozzles.First(n => n.Name == "S2").Entities.SelectMany(e => e.Vertices).ToArray();
            Assert.Equal(shellRadius, s1.Min(p => p.Z), 3);
            Assert.Equal(-shellRadius, s2.Max(p => p.Z), 3);
            Assert.InRange((s1.Min(p => p.Y) + s1.Max(p => p.Y)) / 2, 5.5, 6.5);
        }

        // A new project whose layout of 2 rows (or as many as asked) of 3 tubes is a drum boiler
        // (a licensed unit type).
        private static Project drumBoilerProject(int rows = 2)
        {
            var project = new Project(true);
            project.ShapeLayout.AddTubeArea(new devDept.Geometry.Point3D(0, 0, 0), rows, 3, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
            project.ShapeLayout.Organize();
            project.Layout.Populate(project.ShapeLayout);
            project.Layout.Component.UnitType = RENREDOR.TubePro.Classes.TubingComponent.UnitTypeEnum.Boiler;
            return project;
        }

        // Reports worked out again without graphics: the layout, none of whose sections,
        // multi-views or 3D views was updated, stays current in the main report.
        [Fact]
        public void LayoutNotUpdatedStaysCurrentInTheMainReport()
        {
            var project = new Project(true);
            project.ShapeLayout.AddTubeArea(new devDept.Geometry.Point3D(0, 0, 0), 2, 3, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
            project.ShapeLayout.Organize();
            project.Layout.Populate(project.ShapeLayout);
            project.Layout.CurrentInMainReport = true;

            project.UpdateAllReports(true);

            Assert.True(project.Layout.CurrentInMainReport);
        }

        [Fact]
        public void BoilerModelHangsTheMudDrumBelowTheSteamDrum()
        {
            // A drum boiler (a licensed unit type) of the new project's layout, in model units.
            var project = drumBoilerProject();
            var component = project.Layout.Component;
            double m = 1 / component.TubeLayout.lengthMult;

            Assert.NotNull(new TubingComponentModel().BuildParts(component, 0));

            var steam = component.SteamDrum.Entities.SelectMany(e => e.Vertices).ToArray();
            var mud = component.MudDrum.Entities.SelectMany(e => e.Vertices).ToArray();
            Assert.Equal(0, (steam.Max(p => p.Z) + steam.Min(p => p.Z)) / 2, 3);
            Assert.Equal(-component.MudSteamDrumDistance * m, (mud.Max(p => p.Z) + mud.Min(p => p.Z)) / 2, 3);
            Assert.Equal(component.SteamDrum.DrumShell.OD * m, steam.Max(p => p.Z) - steam.Min(p => p.Z), 3);
        }

        [Fact]
        public void BoilerRowOnTheCentreLineGetsTheMudStraightLengthOfTheOthers()
        {
            // Of 3 rows, the middle one lies on the section's centre line: its tube runs straight
            // from drum to drum.
            var rows = drumBoilerProject(3).Layout.Sections[0].Rows;

            Assert.Equal(rows[0].MudSide_TubeEnd.LengthBeforeBendA, rows[1].MudSide_TubeEnd.LengthBeforeBendA, 6);
            Assert.Equal(rows[2].MudSide_TubeEnd.LengthBeforeBendA, rows[1].MudSide_TubeEnd.LengthBeforeBendA, 6);
        }

        [Fact]
        public void BoilerTubeEndsAreMarkedForARowWithASwageTwoBendMudEnd()
        {
            // A classified tube of a drum boiler row whose mud end is a swage with two bends.
            var project = drumBoilerProject();
            var component = project.Layout.Component;
            var section = project.Layout.Sections[0];
            section.Rows[0].MudSide_TubeEnd.TubeEndType = RENREDOR.TubePro.Classes.Row.BoilerTubeEndType.SwageTwoBend_Mud;
            section.Rows[0].Tubes[0].Classification = 0;
            var legend = new GUI.Legend(project);
            legend.BaseItems.Clear();
            legend.AddCounter(new RENREDOR.Classes.Objects.Counter { Name = "Plugged", Conditions = "[Code] = 'PLG'" }, true);

            Assert.NotEmpty(new TubingComponentModel().BuildTubes(component));

            Assert.NotNull(new TubingComponentModel().BuildDefectTubeEnds3D(section, legend, 0));
        }
    }
}
