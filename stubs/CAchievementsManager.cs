// Stand-in for the online achievements service: records the achievement ids reported.
using System.Collections.Generic;

public class CAchievementsManager
{
    public static CAchievementsManager s_oAchievementsManager = new CAchievementsManager();

    public List<string> aReported = new List<string>();

    public void checkAchievements(string szAchievementId, float fTime = 0)
    {
        aReported.Add(szAchievementId);
    }
}
