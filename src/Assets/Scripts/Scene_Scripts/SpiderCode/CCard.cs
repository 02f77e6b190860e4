/*
 * Controls one card of the spider game: its sprites, flip animations, tweened moves and mouse
 * pick-up. init parents the card, takes its color from the suit, loads the face and back sprites
 * and leaves it showing the back. A flip squashes the x scale to 0.1 with iTween, swaps the
 * sprite, then scales back to 1, so showCard leads to _onCardShownTurning, setValue and
 * _onCardSet, while hideCard leads to setBack and cardHidden. Move methods tween the local
 * position and call back into CGame.s_oGame when done. A click on a card whose _bTurned is set
 * passes it to CGame.s_oGame.pickCard; CardInfo and LastCard only hold data.
 */
using UnityEngine;

namespace spider 
{
    public class CCard : MonoBehaviour
    {
        public delegate void ActionWithParam(params object[] aParam);
        private bool _bPlaced;
        private bool _bValue;
        /// <summary>
        /// Gates picking in _mouseDown; it becomes true when a face appears or a return tween ends,
        /// and false in setBack.
        /// </summary>
        private bool _bTurned;

        private string _szType;
        private string _szColor;
        private string _szFotogram;

        private int _iRank;
        private int _iSuit;
        private int _iFirstDrag;
        private int _iDepth;

        private GameObject _oParentContainer;
        private SpriteRenderer _oCardSprite;
        private Sprite _oCardFace;
        private Sprite _oCardBack;

        private Vector3 _oOldPos;
        /// <summary>
        /// Only slot 1 is read, by cardHidden.
        /// </summary>
        private ActionWithParam[] _aCbCompleted = new ActionWithParam[6];

        private void Start()
        {

        }

        public void init(Vector3 oPos,GameObject oParentContainer,string szFotogram,int iRank,int iSuit)
        {

            _oParentContainer = oParentContainer;
            this.transform.SetParent(oParentContainer.transform);
            this.transform.name = "card_" + szFotogram;

            _szFotogram = szFotogram;
            _iRank = iRank;
            _iSuit = iSuit;

            _iFirstDrag = 0;
            _bTurned = false;
            // Every new card starts as type "deck"; returnInPlace picks its completion callback by
            // comparing this string with "board".
            _szType = "deck";

            // Suits 0 and 2 give "red" and any other suit gives "black", so suit 1 gives "black";
            // changeInfo repeats this rule.
            if(_iSuit == 0 || _iSuit == 2)
            {
                _szColor = "red";
            }
            else
                _szColor = "black";

            this.transform.localPosition = oPos;
            _oCardFace = CCardSpritesheet.getCardSprite(szFotogram);
            _oCardBack = CCardSpritesheet.getCardBackSprite();
            _oCardSprite = this.transform.GetComponent<SpriteRenderer>();
            // The face is loaded but not shown, so the card starts face down until a flip or
            // instantShow.
            _oCardSprite.sprite = _oCardBack;

        }

        public void unload()
        {
            Destroy(this.gameObject);
        }

        public CardInfo saveInfo()
        {
            // The snapshot holds identity and point value only, not position, type or facing.
            return new CardInfo(_szFotogram, _iRank, _iSuit, _bValue);
        }

        public void changeInfo(string szFotogram, int iRank, int iSuit)
        {
            _szFotogram = szFotogram;
            _iRank = iRank;
            _iSuit = iSuit;
            _szColor = (_iSuit == 0 || _iSuit == 2) ? "red" : "black";
            // Only the cached face is replaced; the renderer keeps its current sprite until
            // instantShow or a flip sets the face.
            _oCardFace = CCardSpritesheet.getCardSprite(szFotogram);
        }

        public void instantShow()
        {
            _oCardSprite.sprite = _oCardFace;
        }

        public void setValue()
        {
            instantShow();

            // Runs at the midpoint of a flip: the face is already set, and scaling x back to 1
            // over 0.2 s opens the card before _onCardSet.
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1, "time", 0.2f, "islocal", true, "easetype", "linear", "oncompletetarget", this.gameObject, "oncomplete", "_onCardSet"));
        }

        private void _onCardSet()
        {
            cardShown();
        }

        public void setType(string szType)
        {
            _szType = szType;
        }

        public string checkType()
        {
            return _szType;
        }

        /// <summary>
        /// OnMouseOver needs an enabled collider, so turning off the BoxCollider2D stops this card
        /// from being clicked.
        /// </summary>
        public void setActive(bool bVar)
        {
            if (bVar)
            {
                this.GetComponent<BoxCollider2D>().enabled = true;
            }
            else
            {
                this.GetComponent<BoxCollider2D>().enabled = false;
            }

        }

        public void setVisible(bool bVar)
        {
            this.gameObject.SetActive(bVar);
        }

        public void moveCard(float iX, float iY, float iTime, float iDelay)
        {
            // The current z is kept; on completion setPlaced runs and marks the card placed.
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(iX, iY, this.transform.localPosition.z), "delay", iDelay, "time", iTime, "islocal", true, "easetype", "linear", "oncompletetarget", this.gameObject, "oncomplete", "setPlaced"));
        }

        /// <summary>
        /// The two completion callbacks both set _bTurned to true, so after either tween the card
        /// can be picked again.
        /// </summary>
        public void returnInPlace(float iX, float iY, float iDepth)
        {
            if (_szType == "board")
                iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(iX, iY, iDepth), "time", 0.15f, "islocal", true, "easetype", "easeOutCubic", "oncompletetarget", this.gameObject, "oncomplete", "_returnedFromBoard"));
            else
                iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(iX, iY, iDepth), "time", 0.15f, "islocal", true, "easetype", "easeOutCubic", "oncompletetarget", this.gameObject, "oncomplete", "_returnedFromOtherPlace"));
        }

        private void _returnedFromBoard()
        {
            _bTurned = true;
        }

        private void _returnedFromOtherPlace()
        {
            _bTurned = true;
        }

        public void stackInPlace(float iX, float iY,float iDepth)
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(iX, iY, iDepth),"time", 0.15f, "islocal", true, "easetype", "easeOutCubic", "oncompletetarget", this.gameObject,"oncomplete", "_returnedFromBoard"));
        }

        public void stackAndDeactive(float iX, float iY,float iTime)
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(iX, iY, this.gameObject.transform.localPosition.z),"time", iTime, "islocal", true, "easeOutCubic", "linear"));
        }

        public void moveDeckCard(float iX, float iY, float iTime,float iDelay, float iDestDepth)
        {

            // The card travels at z = -1 and the final depth goes through oncompleteparams, so for
            // iDestDepth 5 it moves at -1 and _movedFromDeck then sets z to 5.
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(iX, iY, -1), "time", iTime, "delay", iDelay, "islocal", true, "easetype", "easeOutCubic", "oncompletetarget", this.gameObject, "oncomplete", "_movedFromDeck", "oncompleteparams", iDestDepth));
        }

        /// <summary>
        /// Order: the real depth is set first, then CGame.s_oGame.activeDeck is called, then the
        /// flip to the face starts.
        /// </summary>
        private void _movedFromDeck(float iDepth)
        {
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, iDepth);
            CGame.s_oGame.activeDeck();
            showCard();
        }

        public void moveToSuit(float iX, float iY,float iDestDepth)
        {
            // Same pattern as moveDeckCard: the card moves at z = -1 for 0.2 s and gets its depth
            // only on arrival.
            iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(iX, iY, -1), "time", 0.2f, "delay", 0, "islocal", true, "easeOutCubic", "linear", "oncompletetarget", this.gameObject, "oncomplete", "_movedToSuit", "oncompleteparams", iDestDepth));
        }

        private void _movedToSuit(float iDepth)
        {
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, iDepth);
            // The depth is fixed before this card is passed to CGame.s_oGame.stackInSuit.
            CGame.s_oGame.stackInSuit(this);
        }

        public void setPlaced()
        {
            _bPlaced = true;
            // Passes this card's transform to CGame.s_oGame.scaleDepth after each moveCard tween.
            CGame.s_oGame.scaleDepth(this.transform);
        }

        public bool getPlaced()
        {
            return _bPlaced;
        }

        public void showCard()
        {
            // First half of a flip: x shrinks to 0.1 in 0.2 s, so with setValue a full reveal
            // takes 0.4 s.
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.1f, "time", 0.2f, "islocal", true, "easetype", "linear", "oncompletetarget", this.gameObject, "oncomplete", "_onCardShownTurning"));
        }

        private void _onCardShownTurning()
        {
            setValue();
            // _bTurned is set when the face appears, at the start of the second half, so the card
            // can be picked while it still widens.
            _bTurned = true;
        }

        public void hideCard()
        {
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.1f, "time", 0.2f, "islocal", true, "easetype", "linear", "oncompletetarget", this.gameObject, "oncomplete", "_onCardHideTurning"));
        }

        private void _onCardHideTurning()
        {
            setBack();
        }

        public void setOldPos(float iX,float iY,float iDepth)
        {
            _oOldPos = new Vector3(iX, iY, iDepth);
        }

        public void setPos(float iX, float iY, float iDepth)
        {
            this.transform.localPosition = new Vector3(iX, iY, iDepth);
        }

        public void setBack()
        {
            // The card stops being pickable as soon as the back is shown, before the widening
            // tween ends.
            _bTurned = false;
            _oCardSprite.sprite = _oCardBack;

            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1, "time", 0.2f, "islocal", true, "easetype", "linear", "oncompletetarget", this.gameObject, "oncomplete", "cardHidden"));
        }

        public void cardShown()
        {
        }

        public void cardHidden()
        {
            // The callback in slot 1 is invoked only when present, so a hide with no callback just
            // ends.
            if (_aCbCompleted[1] != null)
                _aCbCompleted[1]();
        }

        public bool getPointValue()
        {
            return _bValue;
        }

        public void setPointValue(bool bValue)
        {
            _bValue = bValue;
        }


        public int getRank()
        {
            return _iRank;
        }

        public int getSuit()
        {
            return _iSuit;
        }

        public string getColor()
        {
            return _szColor;
        }

        public string getFotogram()
        {
            return _szFotogram;
        }

        public Vector3 getPos()
        {
            return this.transform.localPosition;
        }

        public Transform getSprite()
        {
            return this.transform;
        }

        public Rect getLogicRect()
        {
            // A 0.76 by 1.16 box centered on x; at local position (2, 1) it gives Rect(1.62, 1.58,
            // 0.76, 1.16).
            return new Rect(this.transform.localPosition.x - 0.38f, this.transform.localPosition.y + 0.58f, 0.76f, 1.16f);
        }


        private void _mouseDown(Vector3 oPos)
        {
            if (!_bTurned)
                return;
            // The position before the pick is saved so the card can later go back there.
            _oOldPos = this.transform.localPosition;
            CGame.s_oGame.pickCard(this,oPos);
        }

        private void OnMouseOver()
        {
            if (Input.GetMouseButtonDown(0))
            {
                // The screen point is turned into world space before it reaches pickCard.
                _mouseDown(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }
        }

    }

    public class CardInfo
    {
        public bool bValue;
        public string szFotogram;
        public int iRank;
        public int iSuit;

        public CardInfo(string szFotogram, int iRank, int iSuit, bool bValue)
        {
            this.bValue = bValue;
            this.szFotogram = szFotogram;
            this.iRank = iRank;
            this.iSuit = iSuit;
        }

        /// <summary>
        /// bValue keeps its default of false with this constructor.
        /// </summary>
        public CardInfo(string szFotogram, int iRank, int iSuit)
        {
            this.szFotogram = szFotogram;
            this.iRank = iRank;
            this.iSuit = iSuit;
        }
    }

    /// <summary>
    /// Pairs a card with a position and a logicPosition.
    /// </summary>
    public class LastCard
    {
        public CCard oCard;
        public Vector3 oPos;
        public logicPosition oLogicPos;

        public LastCard(CCard oCard, Vector3 oPos, logicPosition oLogicPos)
        {
            this.oCard = oCard;
            this.oPos = oPos;
            this.oLogicPos = oLogicPos;
        }
    }
}
