/*
 * Checks that choosing a language sets the global language name and the texts of the shell and of
 * the klondike, spider and freecell games together, and that the LANG environment variable picks
 * the texts a started game shows. Parallel test runs are turned off because these tests change
 * process-wide state: static texts, the global language and an environment variable.
 */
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
        // string.Format puts 3 into the placeholder of the hint text.
        Assert.Equal("PUOI SPOSTARE SOLO 3 CARTE ALLA VOLTA", string.Format(freecell.CLang.TEXT_HINT, 3));

        // An unknown name does not leave Italian in place: the global becomes english and each
        // checked text is English again.
        CLang.setLanguage("klingon");
        Assert.Equal("english", CMain.s_szLang);
        Assert.Equal("PLEASE WAIT...", CLang.TEXT_LOADING);
        Assert.Equal("YOU WIN!", klondike.CLang.TEXT_HELP1_PAGE2);
        Assert.Equal("NO MORE MOVES AVAILABLE", freecell.CLang.TEXT_HINT_MOVE);
    }
}

public class SystemLanguageTests
{
    [Theory]
    [InlineData("it_IT.UTF-8", "PUNTEGGIO 15", "TEMPO 00:00")]
    [InlineData("fr_FR.UTF-8", "SCORE 15", "TEMPS 00:00")]
    [InlineData("es_ES.UTF-8", "MARCADOR 15", "TIEMPO 00:00")]
    [InlineData("pt_BR.UTF-8", "ESCORE 15", "TEMPO 00:00")]
    [InlineData("de_DE.UTF-8", "PARTITUR 15", "ZEIT 00:00")]
    [InlineData("nl_NL.UTF-8", "PARTITUUR 15", "TIJD 00:00")]
    [InlineData("en_GB.UTF-8", "SCORE 15", "TIME 00:00")]
    [InlineData("ja_JP.UTF-8", "SCORE 15", "TIME 00:00")]
    public void theGameShowsItsTextsInTheSystemLanguage(string szLang, string szScore, string szTime)
    {
        // LANG is set before the host starts; the Japanese case expects the English texts.
        System.Environment.SetEnvironmentVariable("LANG", szLang);
        CHost.start(1);
        CScene oScene = CScene.run("klondike easy");
        Assert.Equal(szScore, oScene.text("score"));
        Assert.Equal(szTime, oScene.text("time"));
    }
}
