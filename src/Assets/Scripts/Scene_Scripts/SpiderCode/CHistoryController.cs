using System.Collections.Generic;

namespace spider
{
    // The cards still animating back from an undone move; the game waits for them before a release.
    public class CHistoryController
    {
        private List<CCard> _aAnimationCard = new List<CCard>();

        public List<CCard> getAnimationCard()
        {
            return _aAnimationCard;
        }
    }

    public class CHintsController
    {
    }
}
