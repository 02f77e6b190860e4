namespace spider
{
    // Spider's flying points: the score is refreshed when they reach it.
    public class CBonusScore : CBonusScoreBase
    {
        protected override void refreshGameScore()
        {
            CGame.s_oGame.updateScore();
        }
    }
}
