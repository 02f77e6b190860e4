using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LanguageTests
{
    [Fact]
    public void aKnownLanguageSetsTheGlobalAndTheGamesTexts_anUnknownOneGivesEnglish()
    {
        CLang.setLanguage("italian");
        Assert.Equal("italian", CMain.s_szLang);
        Assert.Equal("CARICAMENTO...", CLang.TEXT_LOADING);
        Assert.Equal("HAI VINTO!", klondike.CLang.TEXT_HELP1_PAGE2);
        Assert.Equal("NON PUOI DISTRIBUIRE CON UNA COLONNA VUOTA", spider.CLang.TEXT_DECK);
        Assert.Equal("PUOI SPOSTARE SOLO 3 CARTE ALLA VOLTA", string.Format(freecell.CLang.TEXT_HINT, 3));

        CLang.setLanguage("klingon");
        Assert.Equal("english", CMain.s_szLang);
        Assert.Equal("PLEASE WAIT...", CLang.TEXT_LOADING);
        Assert.Equal("YOU WIN!", klondike.CLang.TEXT_HELP1_PAGE2);
        Assert.Equal("NO MORE MOVES AVAILABLE", freecell.CLang.TEXT_HINT_MOVE);
    }
}
