// Stand-in for the online leaderboard service: keeps the best score sent for each leaderboard id.
using System.Collections.Generic;

public class CLeaderboardManager
{
    public static CLeaderboardManager s_oLeaderboardManager = new CLeaderboardManager();

    public Dictionary<string, int> aBestScore = new Dictionary<string, int>();

    public void sendScore(int iScore, string szLeaderboardId)
    {
        int iBest;
        if (!aBestScore.TryGetValue(szLeaderboardId, out iBest) || iScore > iBest) aBestScore[szLeaderboardId] = iScore;
    }
}
