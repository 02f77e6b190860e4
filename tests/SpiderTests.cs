/*
 * Drives seeded Spider games through CScene, which starts a game from a seed and a list of
 * commands, replays drags and clicks given as screen coordinates, and reports cards, face-up cards
 * and texts by position. The tests cover the deal at each difficulty, accepted and rejected moves,
 * dealing a row, refusing a deal while a column is empty, and completed runs reaching the
 * foundation with their bonus. Commands passed to CScene.run act on the game the earlier call
 * left, so their order matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpiderTests
{
    /// <summary>
    /// Cards left of x 11 are in the ten columns; the stock lies right of x 12 and is not counted.
    /// </summary>
    static int columnCards(CScene oScene) { return oScene.cards().Count(e => e.fX < 11); }

    [Fact]
    public void oneSuitGame_dealsMovesARunAndDealsARow()
    {
        // Seed 1, difficulty 0: 104 cards, 54 dealt into the columns with one face up in each, the
        // other 50 in the stock.
        CScene oScene = CScene.play(1, "spider 0");
        Assert.Equal(104, oScene.cards().Count);
        Assert.Equal(54, columnCards(oScene));
        Assert.Equal(10, oScene.faceUp().Count);
        // The characters after the five-letter prefix give the card index; index divided by 13
        // gives the suit, so 13 to 25 means a single suit.
        Assert.All(oScene.cards(), e => Assert.InRange(int.Parse(e.szName.Substring(5)), 13, 25));
        Assert.Equal(new[] { "spades_suit" }, oScene.aEntry.Where(e => e.szName.EndsWith("_suit")).Select(e => e.szName));

        // the 9 of the seventh column onto the 10 of the fifth: it stays, the card under it turns
        oScene = CScene.run("drag 7.05 5.53 6.24 5.30");
        Assert.Equal(2, oScene.faceUp().Count(e => CScene.near(e.fX, 6.24f)));
        Assert.NotEqual("52", oScene.at(7.05f, 5.18f)[0].szWhat);
        Assert.Equal("1", oScene.text("moves"));
        // The asserted scores fit 500 less one per counted move plus 100 per completed run: here
        // 500 − 1 = 499.
        Assert.Equal("SCORE 499", oScene.text("score"));

        // a 2 onto an ace goes back
        oScene = CScene.run("drag 5.42 5.43 9.48 5.30");
        Assert.Equal("1", oScene.text("moves"));
        Assert.Single(oScene.faceUp().Where(e => CScene.near(e.fX, 5.42f) && CScene.near(e.fY, 4.98f)));

        oScene = CScene.run("click 12.12 1.54");
        // A dealt row adds one card to each column: 54 + 10 = 64, and 10 first face-up cards + 1
        // turned by the move + 10 dealt = 21 face up.
        Assert.Equal(64, columnCards(oScene));
        Assert.Equal(21, oScene.faceUp().Count);
    }

    [Fact]
    public void theOtherDifficultiesDealTwoAndFourSuits()
    {
        CScene oScene = CScene.play(1, "spider 1");
        Assert.Equal(new[] { 0, 1 }, oScene.cards().Select(e => int.Parse(e.szName.Substring(5)) / 13).Distinct().OrderBy(i => i));
        Assert.Equal(new[] { "hearts_suit", "spades_suit" }, oScene.aEntry.Where(e => e.szName.EndsWith("_suit")).Select(e => e.szName));
        oScene = CScene.run("spider 2");
        Assert.Equal(new[] { 0, 1, 2, 3 }, oScene.cards().Select(e => int.Parse(e.szName.Substring(5)) / 13).Distinct().OrderBy(i => i));
        Assert.Equal(4, oScene.aEntry.Count(e => e.szName.EndsWith("_suit")));
    }

    [Fact]
    public void aRowIsNotDealtWhileAColumnIsEmpty()
    {
        // CScene.moves turns the semicolon-separated start and end coordinates into drag commands;
        // these twelve drags on seed 6 empty the column at x 4.61.
        CScene oScene = CScene.play(6, new[] { "spider 0" }.Concat(CScene.moves(
            "2.99 5.28 6.23 5.15;4.61 5.28 2.99 5.15;4.61 5.38 2.99 4.92;4.61 5.48 9.48 5.15;5.42 5.28 10.29 5.15;7.86 5.38 4.61 5.35;4.61 5.75 7.86 5.41;7.86 5.64 5.42 5.31;4.61 5.68 7.86 5.35;6.23 5.54 4.61 5.71;7.86 5.75 9.48 5.08;4.61 5.95 7.05 5.31")).ToArray());
        Assert.Empty(oScene.cards().Where(e => CScene.near(e.fX, 4.61f)));
        oScene = CScene.run("click 12.12 1.54");
        Assert.Equal("YOU CAN'T DEAL WHILE A COLUMN IS EMPTY", oScene.text("message"));
        // All 50 stock cards are still in place, so no row was dealt.
        Assert.Equal(50, oScene.cards().Count(e => e.fX > 12 && e.fY < 2));
    }

    [Fact]
    public void aRunOfMixedSuitsCantBePicked()
    {
        // seed 2, four suits: the 10 of diamonds onto the jack of clubs, then the jack (with the 10) towards the queen of hearts
        CScene oScene = CScene.play(2, "spider 2", "drag 6.23 5.38 7.86 5.15", "drag 7.86 5.54 4.61 5.21");
        // Only the jack and the 10 stay face up in their column and the target keeps one face-up
        // card, so the second drag did nothing and counted no move.
        Assert.Equal(new[] { 5.08f, 4.85f }, oScene.faceUp().Where(e => CScene.near(e.fX, 7.86f)).Select(e => e.fY).OrderByDescending(y => y));
        Assert.Single(oScene.faceUp().Where(e => CScene.near(e.fX, 4.61f)));
        Assert.Equal("1", oScene.text("moves"));
    }

    [Fact]
    public void aCompletedRunGoesToAFoundationWithItsBonus()
    {
        CScene oScene = CScene.play(15, new[] { "spider 0" }.Concat(CScene.moves(
            "2.99 5.28 10.29 5.15;2.99 5.38 9.48 5.15;3.80 5.28 6.23 5.15;9.48 5.54 6.23 5.08;9.48 5.48 10.29 4.92;" +
            "9.48 5.58 6.23 4.46;7.05 5.38 9.48 5.45;7.05 5.48 8.67 5.15;7.05 5.58 3.80 5.15;2.99 5.48 7.05 5.45;" +
            "2.99 5.58 10.29 4.69;2.99 5.68 3.80 4.92;7.05 5.85 8.67 5.08;9.48 5.85 4.61 5.22;10.29 5.54 7.05 5.71;" +
            "6.23 5.54 10.29 5.41;10.29 5.64 8.67 4.62;10.29 5.58 3.80 4.69;10.29 5.68 7.05 4.63;2.99 5.78 7.05 4.40;" +
            "4.61 5.45 2.99 5.95;4.61 5.38 7.05 4.17;4.61 5.48 3.80 4.46")).ToArray());
        // The foundation at x 13.02 stays empty until the final drag completes a run of 13 cards.
        Assert.Empty(oScene.at(13.02f, 5.48f));
        oScene = CScene.run("drag 7.05 5.95 3.80 4.39");
        Assert.Equal(13, oScene.at(13.02f, 5.48f).Count);
        // 500 − 24 moves + 100 for the run = 576.
        Assert.Equal("SCORE 576", oScene.text("score"));
        Assert.Equal("24", oScene.text("moves"));
    }

    // seed 4: moves that build the king to the 2 in the third and the ninth columns before the second row, which
    // deals an ace onto each
    const string SEED_4_TWO_RUNS_BEFORE_A_ROW =
        "10.29 5.38 4.61 5.05;9.48 5.38 4.61 4.82;2.99 5.28 7.86 5.15;5.42 5.28 2.99 5.15;2.99 5.54 5.42 5.31;" +
        "7.86 5.54 5.42 4.85;8.67 5.38 6.23 5.15;9.48 5.48 2.99 5.25;9.48 5.58 2.99 5.02;9.48 5.68 8.67 5.25;" +
        "2.99 5.42 9.48 5.71;10.29 5.48 2.99 5.25;10.29 5.58 4.61 4.59;8.67 5.64 4.61 4.52;10.29 5.68 3.80 5.05;" +
        "9.48 5.71 7.86 5.41;click 12.12 1.54;4.61 3.90 6.23 4.69;5.42 4.23 9.48 5.32;10.29 5.55 7.86 4.56;" +
        "10.29 5.78 3.80 4.59;5.42 5.54 10.29 5.95;5.42 5.48 4.61 3.90;10.29 5.95 4.61 3.83;2.99 5.02 6.23 4.46;" +
        "2.99 5.64 10.29 5.95;2.99 5.58 6.23 4.23;2.99 5.68 6.23 4.00;2.99 5.78 3.80 4.36;5.42 5.58 2.99 5.78;" +
        "6.23 5.08 3.80 4.29;5.42 5.68 6.23 4.92;5.42 5.78 7.86 4.33;3.80 4.98 5.42 5.95;3.80 5.45 6.23 4.85;" +
        "3.80 5.38 2.99 5.55;7.05 5.15 5.42 3.94;7.05 5.38 3.80 5.25;7.05 5.48 9.48 5.09;2.99 5.95 9.48 5.02;" +
        "3.80 5.64 2.99 5.95;7.05 5.58 10.29 5.32;6.23 5.54 7.05 5.61;5.42 4.79 2.99 5.48;5.42 5.48 9.48 4.56;" +
        "2.99 4.63 3.80 5.35;2.99 5.48 9.48 3.88";

    [Fact]
    public void aRowThatCompletesTwoRunsSendsBothToTheFoundation()
    {
        CScene oScene = CScene.play(4, new[] { "spider 0" }.Concat(CScene.moves(SEED_4_TWO_RUNS_BEFORE_A_ROW)).ToArray());
        Assert.Empty(oScene.at(13.02f, 5.48f));
        // The row puts an ace on both prepared runs, so both leave at once: 2 × 13 = 26 cards
        // reach the foundation and the column at x 9.48 is left empty.
        oScene = CScene.run("click 12.34 1.54");
        Assert.Equal(26, oScene.at(13.02f, 5.48f).Count);
        Assert.Equal(5, oScene.cards().Count(e => CScene.near(e.fX, 4.61f)));
        Assert.Empty(oScene.cards().Where(e => CScene.near(e.fX, 9.48f)));
        Assert.Equal("SCORE 654", oScene.text("score"));
    }

    [Fact]
    public void aCardGivenAnotherIdentityShowsItsFaceAndColour()
    {
        CScene.play(1, "spider 0");
        // Looks the card up by name under Board and CardContainer of the running game, changes its
        // identity and shows it at once, then checks the sprite name and colour.
        spider.CCard oCard = spider.CGame.s_oGame.transform.Find("Board").Find("CardContainer").Find("card_13").GetComponent<spider.CCard>();
        oCard.changeInfo("0", 1, 0);
        oCard.instantShow();
        Assert.Equal("0", oCard.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("red", oCard.getColor());
    }
}
