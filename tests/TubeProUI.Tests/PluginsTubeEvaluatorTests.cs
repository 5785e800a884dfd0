using RENREDOR.Plugins.TubePro.Classes;
using Xunit;

namespace TubeProUI.Tests
{
    public class PluginsTubeEvaluatorTests
    {
        [Fact]
        public void CursorTextGivesPositionAndCursorLength()
        {
            var evaluator = new TubeEvaluator("", null, null);
            string cursor = "Position: 12.5 in. Cursor Length: 2.25 in.";

            Assert.Equal(12.5, evaluator.DefectLocation(cursor), 6);
            // In the cursor form the extent comes from the text, not from the extent passed in.
            Assert.Equal(2.25, evaluator.DefectLength(cursor, "9"), 6);
        }

        [Fact]
        public void TubeSheetReferencesAndPlainNumbersGiveTheirOffset()
        {
            var evaluator = new TubeEvaluator("", null, null);

            Assert.Equal(30, evaluator.DefectLocation("TS1+30"), 6);
            Assert.Equal(42.5, evaluator.DefectLocation("42.5"), 6);
            Assert.Equal(0, evaluator.DefectLocation(""), 6);
            Assert.Equal(0, evaluator.DefectLength("10", ""), 6);
            Assert.Equal(3, evaluator.DefectLength("10", "3"), 6);
        }

        [Fact]
        public void OnlyListedDefectCodesAreCritical()
        {
            var evaluator = new TubeEvaluator("HOLE,CRK", null, null);

            Assert.True(evaluator.IsCriticalCode("CRK"));
            Assert.False(evaluator.IsCriticalCode("DNT"));
        }
    }
}
