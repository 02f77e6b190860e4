using UnityEngine;

namespace klondike
{
    // Klondike's flying points: the score is refreshed when they reach it.
    public class CBonusScore : CBonusScoreBase
    {
        // the timed penalty: taken from the score, shown flying into it
        public void removeScore(int iPoints)
        {
            CGame.s_oGame.updateScore(iPoints);
            Vector3 oScorePos = CInterface.s_oInterface.getScorePos();
            add(iPoints, new Vector3(oScorePos.x, oScorePos.y - 1f, 0f), oScorePos);
        }

        protected override void refreshGameScore()
        {
            CGame.s_oGame.updateVisualScore();
        }
    }
}
