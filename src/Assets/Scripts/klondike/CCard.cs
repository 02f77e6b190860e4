using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace klondike
{
    /// <summary>
    /// Modella il comportamento delle carte
    /// </summary>
    public class CCard : MonoBehaviour
    {
        //PROPRIETA' MEMBRO
        public delegate void ActionWithParam(params object[] aParam);
        
        //proprietà di stato/puntamento  
        private bool _bPlaced; // Flag di posizionamento   
        private bool _bValue; // Flag di punteggio (calcolo punti od ininfluente)   
        private bool _bTurned; // Flag per azioni che vanno fatte solo se la carta è attiva     
        private string _szType; // Tipo di carta (a seconda del contenitore)   
        private string _szColor;// Colore della carta (ROSSO O NERO)   
        private string _szFotogram; //indice dello sprite della carta
        private int _iRank;// Valore da 1 a 13 per ogni seme    
        private int _iSuit;// Numero che individua il seme
        private int _iFirstDrag;
        private int _iDepth; // Livello di sovrapposizione
        private GameObject _oParentContainer; // Contenitore
        //proprietà grafiche  
        private SpriteRenderer _oCardSprite; // Immagine della carta
        private Sprite _oCardFace;
        private Sprite _oCardBack;
        private Vector3 _oOldPos; // Stack per preservare la posizione iniziale

        /// <summary>
        /// Only slot 1 is read here, by cardHidden after a flip to the back; a null slot is
        /// skipped.
        /// </summary>
        private ActionWithParam[] _aCbCompleted = new ActionWithParam[6];

        //CONSTRUCT
        // Start is called before the first frame update
        private void Start()
        {
        }

        //METODI
        public void init(Vector3 oPos,
        GameObject oParentContainer,
        string szFotogram,
        int iRank,
        int iSuit,
        bool bValueToCalculate)

        {
            //salvataggio delle informazioni della carta
            _bValue = bValueToCalculate;
            _oParentContainer = oParentContainer;
            // Parenting happens before localPosition is set below, so oPos is taken relative to
            // the container.
            transform.SetParent(oParentContainer.transform);
            transform.name = "card_" + szFotogram;
            //passo i parametri e li memorizzo
            _szFotogram = szFotogram;
            _iRank = iRank;
            _iSuit = iSuit;
            _iFirstDrag = 0;
            //di default creando è COPERTA 
            _bTurned = false;
            //di default le carte sono tutte nel mazzo '_szType'    
            _szType = "deck";
            //stabilisco il colore in base al seme
            if (_iSuit == 0 || _iSuit == 2)
            {
                // Suits 0 and 2 are red and every other suit is black; changeInfo repeats this
                // rule, so keep the two in step.
                _szColor = "red";
            }
            else
            {
                _szColor = "black";
            }
            //stesso codice per tutte le carte ma dipende dalle x e y passate
            transform.localPosition = oPos;

            //Prendo gli sprite della faccia e del dorso
            _oCardFace = CCardSpritesheet.getCardSprite(szFotogram);
            _oCardBack = CCardSpritesheet.getCardBackSprite();
            //Mi prendo il reference del box dello sprite
            _oCardSprite = transform.GetComponent<SpriteRenderer>();
            // Every card starts face down and with type "deck".
            _oCardSprite.sprite = _oCardBack;
        }

        public void unload()
        {
            //Distruggo
            Destroy(gameObject);
        }

        public CardInfo saveInfo()
        {
            return new CardInfo(_szFotogram, _iRank, _iSuit, _bValue);
        }

        public void changeInfo(string szFotogram, int iRank, int iSuit)
        {
            _szFotogram = szFotogram;
            _iRank = iRank;
            _iSuit = iSuit;
            _szColor = (_iSuit == 0 || _iSuit == 2) ? "red" : "black";
            // The renderer is not updated, so a card already face up keeps its old image until
            // instantShow runs again.
            _oCardFace = CCardSpritesheet.getCardSprite(szFotogram);
        }

        public void instantShow()// Sovrascrivo il dorso
        {
            _oCardSprite.sprite = _oCardFace;
        }

        public void setValue()//questo è uguale al setBack, ma non innesca la rotazione & blocco
        {
            instantShow(); //Sovrascrivo lo sprite, e lo espando

            // Second half of a flip: x grows back from 0.1 to 1 with the face already set. When
            // called directly it still ends in cardShown, which unblocks the game.
            iTween.ScaleTo(
                gameObject,
                iTween.Hash("x", 1,
                "time", 0.2f,
                "islocal", true,
                "easetype", "linear",
                "oncompletetarget", gameObject,
                "oncomplete", "_onCardSet")
                );
        }

        private void _onCardSet()
        {
            cardShown();
            // Input is unblocked before an ace is auto-moved, and only once the flip has finished.
            _aceInPlace();
        }

        private void _aceInPlace()
        {
            if (_iRank == 1)
            {
                CGame.s_oGame.autoMoveAce(this);
            }
        }

        public void setType(string szType)
        {
            _szType = szType;
        }

        public string checkType()
        {
            return _szType;
        }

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
            gameObject.SetActive(bVar);
        }

        //MOVE TO X Y CON DELAY
        public void moveCard(float iX, float iY, float iTime, float iDelay)
        {
            iTween.MoveTo(
                gameObject,
                iTween.Hash("position", new Vector3(iX, iY, this.transform.localPosition.z),
                "delay", iDelay,
                "time", iTime,
                "islocal", true,
                "easetype", "linear",
                "oncompletetarget", gameObject,
                "oncomplete", "setPlaced")
                );
        }

        // Animazione di ritorno ciclo
        public void returnInPlace(float iX, float iY, float iDepth)
        {
            if (_szType == "board")
            {
                //3d with iDepth
                iTween.MoveTo(
                gameObject,
                iTween.Hash("position", new Vector3(iX, iY, iDepth),
                "time", 0.15f, "islocal", true,
                "easetype", "easeOutCubic", "oncompletetarget",
                gameObject, "oncomplete", "_returnedFromBoard")
                );
            }
            else
            {
                //3d with iDepth
                iTween.MoveTo(
                gameObject,
                iTween.Hash("position", new Vector3(iX, iY, iDepth),
                "time", 0.15f, "islocal", true,
                "easetype", "easeOutCubic", "oncompletetarget",
                gameObject, "oncomplete", "_returnedFromOtherPlace")
                );
            }
        }

        /// <summary>
        /// A card returned to the board only becomes draggable again.
        /// </summary>
        private void _returnedFromBoard()
        {
            _bTurned = true;
        }

        private void _returnedFromOtherPlace()
        {
            _bTurned = true;
            // Returning from anywhere else also asks the game to reveal the previous card.
            CGame.s_oGame.setPreviousCardVisible();
        }

        // Movimento carte in pila (leggero ritardo)
        public void stackInPlace(float iX, float iY, float iDepth)
        {
            iTween.MoveTo(
                gameObject,
                iTween.Hash("position", new Vector3(iX, iY, iDepth),
                "time", 0.15f,
                "islocal", true,
                "easetype", "easeOutCubic",
                "oncompletetarget", gameObject,
                "oncomplete", "_returnedFromBoard")
                );
        }

        /// <summary>
        /// Runs at the end of moveCard, which keeps the current z and only tweens x and y.
        /// </summary>
        public void setPlaced()
        {
            _bPlaced = true;
            CGame.s_oGame.scaleDepth(transform);
        }

        public bool getPlaced()
        {
            return _bPlaced;
        }

        //ANIMAZIONE GIRO CARTA (ROTAZIONE)
        public void showCard()
        {
            // Input stays blocked from here until cardShown runs at the end of setValue. If the
            // tween chain is cut, nothing here unblocks it.
            CGame.s_oGame.blockGame(true);
            iTween.ScaleTo(
                gameObject,
                iTween.Hash("x", 0.1f,
                "time", 0.2f,
                "islocal", true,
                "easetype", "linear",
                "oncompletetarget", gameObject,
                "oncomplete", "_onCardShownTurning") 
                );
        }

        private void _onCardShownTurning()
        {
            setValue();
            // The flag is set while the card is still widening, so it can be picked before the
            // animation ends.
            _bTurned = true;
        }

        /// <summary>
        /// Unlike showCard, hiding does not block the game.
        /// </summary>
        public void hideCard()
        {
            iTween.ScaleTo(
                gameObject,
                iTween.Hash("x", 0.1f,
                "time", 0.2f,
                "islocal", true,
                "easetype", "linear",
                "oncompletetarget", gameObject,
                "oncomplete", "_onCardHideTurning")
                );
        }

        private void _onCardHideTurning()
        {
            setBack();
        }

        public void setOldPos(float iX, float iY, float iDepth)
        {
            _oOldPos = new Vector3(iX, iY, iDepth);
        }

        public void setPos(float iX, float iY, float iDepth)
        {
            this.transform.localPosition = new Vector3(iX, iY, iDepth);
        }

        public void setBack()
        {
            //Rimuovo le informazioni delle carte:
            _bTurned = false;
            _oCardSprite.sprite = _oCardBack;

            iTween.ScaleTo(
                gameObject,
                iTween.Hash("x", 1,
                "time", 0.2f,
                "islocal", true,
                "easetype", "linear",
                "oncompletetarget", gameObject,"oncomplete", "cardHidden")
                
                );
        }

        public void cardShown()
        {
            CGame.s_oGame.blockGame(false);
        }

        public void cardHidden()
        {
            if (_aCbCompleted[1] != null)
            {
                _aCbCompleted[1]();
            }

        }

        //GETTERS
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
            return transform.localPosition;
        }

        // Mi restituisce lo sprite: per permettere il clone
        public Transform getSprite()
        {
            return transform;
        }

        public Rect getLogicRect()
        {
            // Centred on x: 0.86 wide, so x runs from position.x - 0.43 to + 0.43. The y origin is
            // offset by +0.67, half of the 1.34 height.
            return new Rect(transform.localPosition.x - 0.43f, transform.localPosition.y + 0.67f, 0.86f, 1.34f);
        }

        // TOCCO - gestione dell'input
        private void _mouseDown(Vector3 oPos) // oPos è la posizione del mouse
        {
            // Face-down cards ignore clicks.
            if (!_bTurned)
            {
                return;
            }
            // Stored so the card can be sent back if the drop is rejected.
            _oOldPos = transform.localPosition;
            //Passo al game l'informazione di quale carta ho preso
            CGame.s_oGame.pickCard(this, oPos);
        }

        private void OnMouseOver()
        {
            // OnMouseOver needs the BoxCollider2D, so a card turned off with setActive(false) gets
            // no input. GetMouseButtonDown is true only on the press frame, so one press gives one
            // pick.
            if (Input.GetMouseButtonDown(0)) // Se è stato preso il mio collider rispetto all'input esegui il codice sotto
            {
                //Passo dove ho pigiato
                _mouseDown(Camera.main.ScreenToWorldPoint(Input.mousePosition)); 
            }
        }


    }

    //classe supporto
    public class CardInfo
    {
        /// <summary>
        /// Snapshot from saveInfo; it holds no position, type or face-up state.
        /// </summary>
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
    }

    public class LastCard
    {
        public klondike.CCard oCard;
        public Vector3 oPos;
        public logicPosition oLogicPos;

        public LastCard(klondike.CCard oCard, Vector3 oPos, logicPosition oLogicPos)
        {
            this.oCard = oCard;
            this.oPos = oPos;
            this.oLogicPos = oLogicPos;
        }
    }

    public static class CCardSpritesheet //mi carica i 52 sprites per le 52 carte più il dorso
    {
        public static Sprite getCardSprite(string szFotogram)
        {
            // Indexes 0 to 51 are faces and 52 is the back, so the folder must hold at least 53
            // sprites.
            return aCardSprite[System.Int32.Parse(szFotogram)];
        }

        public static Sprite getCardBackSprite()
        {
            return aCardSprite[52];
        }

        /// <summary>
        /// Loaded once, on the first use of the class.
        /// </summary>
        private static Sprite[] aCardSprite = Resources.LoadAll<Sprite>("sprites/Klondike/cards"); //Resources è un container di risorse

    }
}
