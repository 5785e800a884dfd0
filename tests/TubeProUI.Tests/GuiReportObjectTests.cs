using System.Drawing;
using System.IO;
using GUI;
using GUI.Elements;
using Xunit;

namespace TubeProUI.Tests
{
    public class GuiReportObjectTests
    {
        [Fact]
        public void PageSetupIsSavedAndLoadedAgain()
        {
            var saved = new PageSetup();
            saved.LeftMargin = 500;
            saved.BottomMargin = 120;
            saved.BaseProperties.CustomProperty("Location").Value = "Top";
            saved.BaseProperties.CustomProperty("Watermark Text").Value = "DRAFT";
            saved.BaseProperties.CustomProperty("Watermark Font").Font = new Font("Arial", 12f, FontStyle.Bold);

            var stream = new MemoryStream();
            saved.WriteToFile(new BinaryWriter(stream));
            stream.Position = 0;
            var loaded = new PageSetup();
            loaded.ReadFromFile(new BinaryReader(stream));

            Assert.Equal(500, loaded.LeftMargin);
            Assert.Equal(120, loaded.BottomMargin);
            Assert.Equal(177, loaded.RightMargin);
            Assert.Equal("Top", loaded.BaseProperties.CustomProperty("Location").Value);
            Assert.Equal("DRAFT", loaded.BaseProperties.CustomProperty("Watermark Text").Value);
            Font font = loaded.BaseProperties.CustomProperty("Watermark Font").Font;
            Assert.Equal(12f, font.Size);
            Assert.True(font.Bold);
        }

        [Fact]
        public void SymbolIsSavedAndLoadedAgain()
        {
            var saved = new Symbol(Symbol.SymbolShape.Square);
            saved.Filled = false;
            saved.Name = "PLUG";
            saved.Text = "P";
            saved.Color = Color.FromArgb(255, 10, 20, 30);

            var stream = new MemoryStream();
            saved.WriteToFile(new BinaryWriter(stream));
            stream.Position = 0;
            var loaded = new Symbol();
            loaded.ReadFromFile(new BinaryReader(stream));

            Assert.Equal(Symbol.SymbolShape.Square, loaded.Shape);
            Assert.False(loaded.Filled);
            Assert.Equal("PLUG", loaded.Name);
            Assert.Equal("P", loaded.Text);
            Assert.Equal(saved.Color.ToArgb(), loaded.Color.ToArgb());
            Assert.Equal(saved.Visible, loaded.Visible);
        }

        [Fact]
        public void LegendFileKeepsItsCountersAndMacros()
        {
            var project = new TubeProUI.Project(false, true);
            Legend saved = project.AddLegend((Legend)null, false);
            saved.Name = "Plugs";
            saved.AddCounter(new RENREDOR.Classes.Objects.Counter { Name = "PLUGGED", Conditions = "Code = 'PLG'" }, true);
            saved.AddMacro(new RENREDOR.Classes.Objects.Macro { Name = "TWICE", Script = "[PLUGGED] * 2" }, false);
            string file = Path.GetTempFileName();
            try
            {
                saved.WriteToFile(file);
                var loaded = new Legend(project);
                loaded.ReadFromFile(file);

                Assert.Equal("Plugs", loaded.Name);
                Assert.Equal(new[] { "PLUGGED", "TWICE" }, loaded.BaseItems.ConvertAll(b => b.Item.Name));
                Assert.Equal("Code = 'PLG'", ((RENREDOR.Classes.Objects.Counter)loaded.BaseItems[0].Item).Conditions);
                Assert.Equal("[PLUGGED] * 2", ((RENREDOR.Classes.Objects.Macro)loaded.BaseItems[1].Item).Script);
                Assert.True(loaded.BaseItems[0].Visible);
                Assert.False(loaded.BaseItems[1].Visible);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AttachedFileIsSavedAndLoadedWithItsContents()
        {
            string original = Path.GetTempFileName();
            string exported = Path.GetTempFileName();
            try
            {
                File.WriteAllText(original, "inspection notes");
                var project = new TubeProUI.Project(false, true);
                TubeProUI.Globals.Project = project;
                var saved = new FileAttachment(project);
                saved.LoadOriginalFile(original);
                var stream = new MemoryStream();
                saved.WriteToFile(new BinaryWriter(stream));
                stream.Position = 0;
                var loaded = new FileAttachment(project);
                loaded.ReadFromFile(new BinaryReader(stream));
                loaded.ExportFile(exported);

                Assert.Equal(Path.GetFileName(original), loaded.Name);
                Assert.Equal("inspection notes", File.ReadAllText(exported));
            }
            finally
            {
                File.Delete(original);
                File.Delete(exported);
            }
        }
    }
}
