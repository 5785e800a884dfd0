using System.Collections.Generic;
using Xunit;

namespace TubeProUI.Tests
{
    public class SmallFoldersTests
    {
        [Fact]
        public void ResultRanking_SoundsAlikeRanksBeforeEquallyMisspelt()
        {
            ResultRanking ranking = new ResultRanking();
            ranking.setSearchStringAndCandidates("Filip", new List<string> { "Fxlxp", "Philip" });

            Assert.Equal(new[] { "Philip", "Fxlxp" }, ranking.getRankedResultList());
        }

        [Fact]
        public void ResultRanking_WithoutPhoneticWeight_TiesKeepInputOrder()
        {
            ResultRanking ranking = new ResultRanking();
            ranking.setPhoneticMultiplier(0);
            ranking.setSearchStringAndCandidates("Filip", new List<string> { "Fxlxp", "Philip", "Filips" });

            Assert.Equal(new[] { "Filips", "Fxlxp", "Philip" }, ranking.getRankedResultList());
        }
    }
}
