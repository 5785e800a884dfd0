using System.Linq;
using System.Reflection;
using TmiFileImport;
using Xunit;

namespace TubeProUI.Tests
{
    /// <summary>
    /// The file formats walked as a user feeds them: what a TMI project's layout becomes in the
    /// project (the TMI import's extraction step needs WPF, so its layout step is run directly).
    /// </summary>
    public class WalkFilesTests
    {
        [Fact]
        public void TmiLayoutTubesKeepTheirRowAndTubeNumbers()
        {
            TMIProjectFile tmi = new TMIProjectFile();
            T45Layout.Section section = new T45Layout.Section { Name = "North" };
            T45Layout.Row row = new T45Layout.Row { RowIndex = 5 };
            for (int t = 1; t <= 3; t++)
            {
                row.Tubes.Add(new T45Layout.Tube { RowIndex = 5, TubeIndex = t, X = t * 10, Y = 50, Diameter = 5, Visible = true });
            }
            section.Rows.Add(row);
            tmi.Layout.Sections.Add(section);
            Project project = new Project(true);

            typeof(ProjectFile).GetMethod("populateMap", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new ProjectFile(), new object[] { project, tmi, "" });

            Assert.Equal(new[] { "5.1", "5.2", "5.3" }, project.ShapeLayout.Shapes.Select(s => s.RowIndex + "." + s.RowTubeIndex));
        }
    }
}
