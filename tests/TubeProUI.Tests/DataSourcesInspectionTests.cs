/*
 * Round-trips a layout's inspections through WriteInspections and ReadInspections on a memory
 * stream. It checks that the name survives and that a "Total Tubes Tested" property removed before
 * writing is present again after reading, hidden and of the tubes-inspected type.
 */
using System.IO;
using RENREDOR.TubePro.Classes;
using Xunit;

namespace TubeProUI.Tests
{
    public class DataSourcesInspectionTests
    {
        [Fact]
        public void InspectionsReadBackGainTheTotalsAnOlderFileLacks()
        {
            TubeLayout saved = new Project(true).Layout;
            saved.ActiveInspection.InspectionName = "Outage 2024";
            saved.ActiveInspection.BaseProperties.RemoveCustomProperty("Total Tubes Tested");
            var stream = new MemoryStream();
            saved.WriteInspections(new BinaryWriter(stream));

            TubeLayout read = new Project(true).Layout;
            // Writing leaves the stream at its end, so reading must start again from the first
            // byte.
            stream.Position = 0;
            read.ReadInspections(new BinaryReader(stream));

            var inspection = Assert.Single(read.Inspections);
            Assert.Equal("Outage 2024", inspection.InspectionName);
            Assert.Equal(0, read.InspectionIndex("Outage 2024"));
            Assert.True(inspection.BaseProperties.CustomPropertyExists("Total Tubes Tested"));
            GUI.CustomProperty total = inspection.BaseProperties.CustomProperty("Total Tubes Tested", false);
            Assert.Equal(GUI.CustomProperty.PropertyType.InspectionTubesInspected, total.Type);
            Assert.False(total.Visible);
        }
    }
}
