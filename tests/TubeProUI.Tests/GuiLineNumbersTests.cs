/*
 * Tests the grid-line labels for horizontal rows, and that a section view with a tube number
 * interval of 0 still renders its page image.
 */
using GUI.LineNumbers;
using GUI.Views;
using RENREDOR.TubePro.Classes;
using Xunit;

namespace TubeProUI.Tests
{
    public class GuiLineNumbersTests
    {
        [Fact]
        public void RowLabelsFollowTheViewsStartNumbersAndPrefix()
        {
            var project = new TubeProUI.Project(false, true);
            var section = new Section(project.Layout);
            var view = new View2D(section);
            view.RowStartNumber = 10;
            view.TubeStartNumber = 1;
            view.RowLeftTextPrefix = "R";
            var row = new Row { Section = section };
            var tube = new Tube { TubeIndex = 4, Row = row };
            row.Tubes.Add(tube);
            row.Tubes.Add(new Tube { TubeIndex = 5, Row = row });

            var lines = new GridLines();
            // Index 3 with RowStartNumber 10 gives 12 (10 + 3 − 1), placed after the prefix R.
            Assert.Equal("R12", lines.getRowText_Horz(3, row, tube, view, View2D.RowTextTypeEnum.Row));
            // RowTube adds the tube number after a comma: tube 4 with TubeStartNumber 1 gives 4.
            Assert.Equal("R12, 4", lines.getRowText_Horz(3, row, tube, view, View2D.RowTextTypeEnum.RowTube));
            // TubeCount gives the row's two tubes, without the prefix.
            Assert.Equal("2", lines.getRowText_Horz(3, row, tube, view, View2D.RowTextTypeEnum.TubeCount));
            // The label calls also leave the row's DisplayIndex as the number without the prefix.
            Assert.Equal("12", row.DisplayIndex);
        }

        // A tube number interval of 0 labels every tube: the section picture is still made.
        [Fact]
        public void TubeNumberIntervalOfZeroStillGivesTheSectionPicture()
        {
            using (frmMain main = Walk.mainWithGrid())
            {
                View2D view = Globals.Project.Layout.Sections[0].Views[0];
                view.TubeTopTextType = View2D.TubeTextTypeEnum.Tube;
                view.TubeNumberInterval = 0;

                view.GeneratePageImages(false);

                Assert.Single(view.PageImages);
            }
        }
    }
}
