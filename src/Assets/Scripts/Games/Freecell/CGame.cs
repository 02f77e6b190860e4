/*
 * Runs one FreeCell round as a Unity component. Start shuffles 52 cards, deals them onto the board
 * and records them in an 8-column logical grid, while arrays track the four free cells and the
 * next rank each of the four foundations accepts. pickCard replaces the clicked card, or a valid
 * run below it, with fresh clones held in a drag stack and unloads the originals. Update moves
 * that stack with the mouse and, on button release, releaseCard tries a free cell, then a
 * foundation, then a column, and writes the result back into the grid and arrays. _controlBoard
 * then sets how many cards may be dragged, checks for a win and looks for any remaining move.
 */
using UnityEngine;
using System.Collections.Generic;

namespace freecell{
public class CGame : MonoBehaviour {
	/// <summary>
	/// Assigned the running instance in Start; a later Start on another instance overwrites it.
	/// </summary>
	public static CGame s_oGame;
	
	//GAME VARIABLES
	private bool _bBlock;
	private bool _bInitGame;
	/// <summary>
	/// Set when a drop lands in a free cell during one release, so the foundation and column checks
	/// are skipped; cleared at the end of releaseCard.
	/// </summary>
	private bool _bFreeCellSnap;
	/// <summary>
	/// Set when a drop lands on a foundation during one release, so the column check is skipped;
	/// cleared at the end of releaseCard.
	/// </summary>
	private bool _bSuitSnap;	
	/// <summary>
	/// Largest run that may be picked from a column: empty free cells plus one, recomputed in
	/// _controlBoard after every release.
	/// </summary>
	private int _iMaxCardDraggable;
	/// <summary>
	/// Index of the free cell a picked free-cell card came from, used to put the card back there
	/// when its drop is rejected.
	/// </summary>
	private int _iCurFreecellClick;
	/// <summary>
	/// Starts at 500 and loses one point per successful move in _removeScore, never going below
	/// zero.
	/// </summary>
	private int _iScore;
	private int _iMoves;
	/// <summary>
	/// Seconds since Start, capped at 5999 in Update.
	/// </summary>
	private float _iTimeElaps;
	/// <summary>
	/// Vertical gap in world units between consecutive cards of a column and of the drag stack.
	/// </summary>
	private float _iStackOffset;
	/// <summary>
	/// z value scaleDepth gives to the next card; it drops by 0.01 per call, so each card placed
	/// later sits in front.
	/// </summary>
	private float _iDepth;
	/// <summary>
	/// Card position at pick time; failed drops restore cards to it, offset by _iStackOffset for
	/// each following card of a run.
	/// </summary>
	private Vector3 _iCurPos;
	/// <summary>
	/// Distance from the card origin to the mouse at pick time, so dragging keeps the card under
	/// the same grab point.
	/// </summary>
	private Vector2 _iMouseOffset;
	
	//Position array
	private Vector2 _oStartDeckPos;
	/// <summary>
	/// Foundation centres, one per suit index; _checkSuitCollision accepts a card only on the pile
	/// whose index equals its suit.
	/// </summary>
	private Vector2[] _aSuitPos;
	private Vector2[] _aFreeCellPos;
	/// <summary>
	/// Deal slots in row-major order, index = row * 8 + column; entries 0 to 7 are the first slots
	/// of the eight columns and also mark where an empty column's first card goes.
	/// </summary>
	private Vector2[] _aCardStartPos;
        
	/// <summary>
	/// Next rank each foundation accepts, indexed by suit: 1 means empty and waiting for an ace, 14
	/// means complete through the king.
	/// </summary>
	private int[] _aCurRank;
	
	/// <summary>
	/// Drop areas of the foundations, built once in Start from _aSuitPos.
	/// </summary>
	private Rect []_aSuitRect;
	
	/// <summary>
	/// Logical layout as [row, column], 25 rows by 8 columns; status 2 marks an occupied cell and 0
	/// an empty one, and a column fills from row 0 downward with no gaps.
	/// </summary>
	private CGridMatrixCell[,] _aGridMatrix;
	
	//Container
	private GameObject _oCardContainer;
	
	/// <summary>
	/// The 52 spawned cards in shuffled order; _setBoard deals them from the last index down.
	/// </summary>
	private CCard[] _aCard;
	/// <summary>
	/// Card held by each free cell, null when the cell is empty.
	/// </summary>
	private CCard[] _aFreeCell;
	/// <summary>
	/// Clones being dragged: index 0 is the clicked card and later entries are the cards below it
	/// in the same column.
	/// </summary>
	private List<CCard> _aStackCard;
	
	/// <summary>
	/// Grid row and column of the picked card; releaseCard resets it to null.
	/// </summary>
	private logicPosition _oStartLogicCardPos;
	
	//INITIALIZE
	void Start () {       
            s_oGame = this;
            
            //INIT GAME VARIABLES
            _bFreeCellSnap = false;
            _bSuitSnap = false;
            
            _iStackOffset = 0.25f;
            _iDepth = 0;
            // Starting value matches the rule in _controlBoard with all four free cells empty: 4 +
            // 1 = 5.
            _iMaxCardDraggable = 5;
            _iScore = 500;
            _iMoves = 0;
            
            _iTimeElaps = 0;
            
            _aStackCard = new List<CCard>();
            _aCard = new CCard[52];
            
            _aCurRank = new int[4];
            for(int i=0; i<4; i++){
                // Every foundation starts out accepting an ace.
                _aCurRank[i] = 1;
            }
            
            _aFreeCell = new CCard[4];
            for(int i=0; i<4; i++){
                 _aFreeCell[i] = null;
            }
            
            _aSuitPos = new Vector2[4];
            _aSuitPos[0] = new Vector2(12.94f, 5.56f);
            _aSuitPos[1] = new Vector2(12.94f, 4.2f);
            _aSuitPos[2] = new Vector2(12.94f, 2.85f);
            _aSuitPos[3] = new Vector2(12.94f, 1.48f);
            
            _aSuitRect = new Rect[4];
            for(int i=0; i<_aSuitPos.Length; i++){
                // Each rect is built from the pile centre: left = x - 0.38, y + 0.58 and a size of
                // 0.76 by 1.16, e.g. pile 0 gives (12.56, 6.14, 0.76, 1.16).
                _aSuitRect[i] = new Rect(_aSuitPos[i].x - 0.38f, _aSuitPos[i].y + 0.58f, 0.76f, 1.16f);
            }
            
            _aFreeCellPos = new Vector2[4];
            _aFreeCellPos[0] = new Vector2(3.04f, 5.56f);
            _aFreeCellPos[1] = new Vector2(3.04f, 4.2f);
            _aFreeCellPos[2] = new Vector2(3.04f, 2.85f);
            _aFreeCellPos[3] = new Vector2(3.04f, 1.48f);
                    
            // Spawn point of the deck; every card appears here before _setBoard moves it to its
            // slot.
            _oStartDeckPos = new Vector2 (8, 1.64f);
            
            int count = 0;
            _aCardStartPos = new Vector2[56];
            for (int i=0; i<7; i++) {
                for (int j=0; j<8; j++) {
                    // j * 100 / 100 is integer arithmetic equal to j, so columns sit one unit
                    // apart from x 4.49 and rows step down by 0.25, e.g. index 10 (row 1, column
                    // 2) gives (6.49, 5.31); 56 slots are built and 52 are used.
                    _aCardStartPos[count] = new Vector2(4.49f + j * 100/100, 5.56f - i * _iStackOffset);
                    
                    count++;
                }
            }
            
            _aGridMatrix = new CGridMatrixCell[25,8];
            for (int i=0; i<25; i++) {
                for (int j=0; j<8; j++) {
                    // All grid cells start empty: status 0 and no card.
                    _aGridMatrix[i,j] = new CGridMatrixCell(0,null);
                }
            }
            
            //Container
            _oCardContainer = transform.Find("Board").Find("CardContainer").gameObject;
            
            // _shuffleCard must run first because _setBoard reads the cards it spawns into _aCard.
            _shuffleCard();
            _setBoard();
	}
	
	//SHUFFLE CARD
	private void _shuffleCard(){
            // Builds an ordered deck where index i has rank (i + 1) % 13, with 0 mapped to 13, and
            // the suit steps up at each ace: i = 0 gives ace of suit 0, i = 12 king of suit 0, i =
            // 13 ace of suit 1.
            int iSuitCount = -1;
            CardInfo []aCard = new CardInfo[52];
            for(int i=0; i<52; i++) {
                int iRank = (i+1) % 13;
                if(iRank == 1){
                    iSuitCount++;
                }else if(iRank == 0){
                    iRank = 13;
                }
                
                aCard[i] = new CardInfo (i.ToString(), iRank, iSuitCount, true);
            }
            
            List<CardInfo> aOriginal = new List<CardInfo>();
            for(int i=0; i<aCard.Length; i++) {
                aOriginal.Add(aCard[i]);
            }

            List<CardInfo> aNewDeck = new List<CardInfo>();
            int iIntRand;

            // Each pass moves a random remaining card to the new deck; Random.Range with int
            // bounds excludes the upper bound, so every index in the list can be drawn.
            while(aOriginal.Count > 0) {
                iIntRand = Random.Range(0, aOriginal.Count);
                aNewDeck.Add(aOriginal[iIntRand]);
                aOriginal.RemoveAt(iIntRand);
            }
            
            for(int i=0; i<aNewDeck.Count; i++) {
                GameObject oCard = Instantiate(Resources.Load ("prefab/Freecell/card",typeof(GameObject)) as GameObject);
                
                _aCard[i] = oCard.GetComponent<CCard>();
                // Offsets every group of eight cards 0.01 left and up and sets z to -0.01 * i so
                // later cards lie in front, e.g. i = 17 spawns at (7.98, 1.66, -0.17).
                _aCard[i].init(new Vector3(_oStartDeckPos.x - (i/8)/100f, _oStartDeckPos.y + (i/8)/100f, -0.01f*i),
                                    _oCardContainer, aNewDeck[i].szFotogram, aNewDeck[i].iRank, aNewDeck[i].iSuit);
            }
	}
	
	//SET CARD IN START POSITIONS
	private void _setBoard(){
            float iDelay = 0;
            // Each card starts its move 0.1 s after the previous one, so the deal plays out one
            // card at a time.
            float iDelayOffset = 0.1f;
            float iTime = 0.1f;
            int top = _aCard.Length - 1;
            
            for(int i=0; i<52; i++){
                // Card 51 - i goes to slot i, so the last spawned card lands at the top of column
                // 0 and slot i means row i / 8, column i % 8.
                _aCard[51-i].moveCard(_aCardStartPos[i].x, _aCardStartPos[i].y, iTime, iDelay);
                _aCard[51-i].setType("board");
                iDelay += iDelayOffset;
            }

            // Fills the grid in the same order as the visual deal, so [0, 0] gets card 51; rows 0
            // to 5 fill completely and row 6 takes columns 0 to 3, leaving 7 cards in columns 0 to
            // 3 and 6 in columns 4 to 7.
            for (int i=0; i<7; i++) {
                for (int j=0; j<8; j++) {
                    _aGridMatrix[i,j].oCard = _aCard[top];
                    _aGridMatrix[i,j].status = 2;
                    top--;

                    if(top<0){
                        break;
                    }
                }
            }
	}
	
	//UPDATE DEPTH
	public void scaleDepth(Transform oCard){
            // Gives the card the current depth before lowering it, so each later call puts its
            // card in front of the earlier ones.
            oCard.localPosition = new Vector3 (oCard.localPosition.x, oCard.localPosition.y, _iDepth);
            _iDepth -= 0.01f;
            
            oCard.GetComponent<CCard>().showCard();
            
            if(_iDepth == 52){
                 _bBlock = false;
                 _bInitGame = false;
            }
	}
	
	//PICK UP CARD
	public void pickCard(CCard oCard, Vector3 oWorldPos) {
            // Only one pick is allowed at a time: a non-empty drag stack or a set block flag means
            // a previous pick has not been released yet.
            if(_aStackCard.Count != 0 || _bBlock){
                return;
            }
            
            bool pick_up_in_place = false;
            
            _bBlock  = true;
            _iCurPos = new Vector3 (oCard.getPos().x, oCard.getPos().y, oCard.getPos().z);
            _iMouseOffset = new Vector2(oWorldPos.x - _iCurPos.x, oWorldPos.y - _iCurPos.y);
            
            // Scans the whole grid for the clicked card to get its row and column, which the board
            // branch and the release checks index from.
            for(int i=0; i<8; i++){
                for (int j=_aGridMatrix.GetLength(0)-1;j>=0; j-- ) {
                    if (_aGridMatrix[j,i].oCard==oCard ) {
                        _oStartLogicCardPos = new logicPosition(j, i);
                    }
                }
            }
            
            if(oCard.checkType() == "freecell"){
                CardInfo info = oCard.saveInfo();
                // A free-cell card is replaced by a clone at the same spot with z -1, in front of
                // the board; the original is unloaded, but _aFreeCell keeps referring to it until
                // the release.
                CCard oStackCard = Instantiate (Resources.Load ("prefab/Freecell/card",typeof(GameObject)) as GameObject).GetComponent<CCard>();
                oStackCard.init(new Vector3(_iCurPos.x, _iCurPos.y, -1), _oCardContainer, info.szFotogram, info.iRank, info.iSuit);
                _aStackCard.Add(oStackCard);
                _aStackCard[0].setType("freecell");
                _aStackCard[0].instantShow();
                oCard.unload();

                // The clone still sits where the original was, so the free cell it overlaps most
                // is the one the card came from.
                _iCurFreecellClick = _getFreecellIntersection(_aStackCard[0]);
                            
            }else if(oCard.checkType() == "board"){
                int iNumCardToPick = 0;
                
                if(pick_up_in_place){
                    iNumCardToPick = 0;
                    for (int i=_oStartLogicCardPos.row; i<_aGridMatrix.GetLength(0); i++) {
                        if(_aGridMatrix[i, _oStartLogicCardPos.col].status == 2){
                            iNumCardToPick++;
                        }else{
                            break;
                        }
                    }
                }else{
                    iNumCardToPick = 1;
                    int iStartRank = oCard.getRank();
                    string szStartColor = oCard.getColor();
                    // Row just past the longest run that may be picked, e.g. clicking row 2 with
                    // five draggable cards gives row 7.
                    int iMaxLogicCard = _oStartLogicCardPos.row + _iMaxCardDraggable;

                    bool bFoundPattern = false;

                    // If that row is occupied, more cards lie below the clicked one than may be
                    // moved; when they form an alternating-colour run descending by one, the hint
                    // with the limit is shown, and either way nothing is picked.
                    if(_aGridMatrix[iMaxLogicCard, _oStartLogicCardPos.col].status == 2){
                        for (int i=_oStartLogicCardPos.row; i<_aGridMatrix.GetLength(0)-1; i++) {
                            if(_aGridMatrix[i+1, _oStartLogicCardPos.col].status == 0)
                                break;

                            if(_aGridMatrix[i+1, _oStartLogicCardPos.col].oCard.getColor() != szStartColor
                                    && _aGridMatrix[i+1, _oStartLogicCardPos.col].oCard.getRank() == iStartRank-1){

                                bFoundPattern = true;
                                iStartRank--;
                                szStartColor = _aGridMatrix[i+1, _oStartLogicCardPos.col].oCard.getColor();

                            }else{
                                bFoundPattern = false;
                                break;
                            }
                        }

                        if(bFoundPattern){
                            CInterface.s_oInterface.setMessage(string.Format(CLang.TEXT_HINT, _iMaxCardDraggable));
                        }
                        
                        return;
                    }else{
                        iStartRank = oCard.getRank();
                        szStartColor = oCard.getColor();

                        // Walks down from the clicked card: each next card must be the other
                        // colour and one rank lower, an empty cell ends the run and any other card
                        // cancels the pick; e.g. red 9, black 8, red 7 at the bottom picks three
                        // cards.
                        for (int i=_oStartLogicCardPos.row; i<iMaxLogicCard; i++) {
                            if(_aGridMatrix[i+1, _oStartLogicCardPos.col].status == 2 &&
                                    _aGridMatrix[i+1, _oStartLogicCardPos.col].oCard.getColor() != szStartColor
                                    && _aGridMatrix[i+1, _oStartLogicCardPos.col].oCard.getRank() == iStartRank-1){

                                iNumCardToPick++;
                                iStartRank --;
                                szStartColor = _aGridMatrix[i+1, _oStartLogicCardPos.col].oCard.getColor();

                            }else if(_aGridMatrix[i+1, _oStartLogicCardPos.col].status == 0){
                                break;

                            }else{
                                return;
                            }
                        }
                    }
                }

                // Each run card is saved, cloned at the pick point with z -1 and unloaded; grid
                // cells keep the unloaded originals until releaseCard writes the clones in or
                // clears the cells, and dragCard fans out the clones, which all start at one
                // point.
                List<CardInfo> aCopyCards = new List<CardInfo>();
                for (int i=0; i<iNumCardToPick; i++) {
                    aCopyCards.Add(_aGridMatrix[_oStartLogicCardPos.row+i, _oStartLogicCardPos.col].oCard.saveInfo());

                    CCard oStackCard = Instantiate (Resources.Load ("prefab/Freecell/card",typeof(GameObject)) as GameObject).GetComponent<CCard>();
                    oStackCard.init(new Vector3(_iCurPos.x, _iCurPos.y, -1), _oCardContainer, aCopyCards[i].szFotogram, aCopyCards[i].iRank, aCopyCards[i].iSuit);
                    _aStackCard.Add(oStackCard);
                    _aStackCard[i].setType("board");

                    _aGridMatrix[_oStartLogicCardPos.row+i, _oStartLogicCardPos.col].oCard.unload();
                    _aStackCard[i].instantShow();
                }

            }else{  //suit
                // A foundation card is always picked alone, as a single clone of the clicked card.
                CardInfo info = oCard.saveInfo();
                CCard oStackCard = Instantiate (Resources.Load ("prefab/Freecell/card",typeof(GameObject)) as GameObject).GetComponent<CCard>();
                oStackCard.init(new Vector3(_iCurPos.x, _iCurPos.y, -1), _oCardContainer, info.szFotogram, info.iRank, info.iSuit);
                _aStackCard.Add(oStackCard);
                _aStackCard[0].setType("suit");
                _aStackCard[0].instantShow();

                oCard.unload();
            }
	}
	
	//DRAG CARD
	public void dragCard() {
            // Runs every frame from Update, but only moves cards while a drag stack exists.
            if(_bInitGame || _aStackCard.Count <= 0){
                return;
            }
            
            for(int i=0; i<_aStackCard.Count; i++){
                Vector3 oWorldMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                // Card i trails i gaps below the mouse point and 0.01 closer in z, so the run
                // stays fanned out, and z of -1 or less keeps it in front of the board.
                _aStackCard[i].setPos(oWorldMouse.x - _iMouseOffset.x, oWorldMouse.y - _iMouseOffset.y - i*_iStackOffset, -1 -(i*0.01f));
            }
	}
	
	//RELEASE CARD
	public void releaseCard() {
            // Both branches clear the block flag so a new pick is possible; only a non-empty stack
            // goes on to the drop checks.
            if(!_bInitGame && _aStackCard.Count > 0){
                _bBlock = false;
            }else{
                _bBlock = false;
                return;
            }
            
            // Order matters: free cells take only single cards, a foundation is tried only if no
            // free cell took the card, and columns, which also handle putting the card back, only
            // if neither did.
            _checkFreeCellCollision(_aStackCard);

            if(!_bFreeCellSnap){
                _checkSuitCollision(_aStackCard);
            }
            
            if (!_bFreeCellSnap && !_bSuitSnap) {
                _checkCardCollision(_aStackCard);
            }
            
            // Runs after the grid and arrays reflect the drop, since it recomputes the drag limit
            // and searches moves from that state.
            _controlBoard();
            
            // Clearing the stack and flags readies the next pick, which pickCard refuses while the
            // stack is non-empty.
            _oStartLogicCardPos = null;
            _aStackCard         = new List<CCard>();
            _bFreeCellSnap      = false;
            _bSuitSnap          = false;
	}
	
	//CHECK COLLISION
	private void _checkCardCollision(List<CCard> oCard){
            int count = 0;
            List<Rect> aGridRect = new List<Rect>();
            List<LastCard> aLastCard = new List<LastCard>();
            for(int i=0; i<8; i++){
                // Scans each column from the bottom up: the first occupied cell gives its last
                // card, and a column with no such card reaches row 0 and gets its first deal slot
                // as drop area with a null last card, so both lists stay indexed by column.
                for (int j=_aGridMatrix.GetLength(0)-1; j>=0; j--) {

                    if(_aGridMatrix[j,i].oCard && _aGridMatrix[j,i].status == 2){
                        aGridRect.Add(_aGridMatrix[j,i].oCard.getLogicRect());
                        aLastCard.Add(new LastCard(_aGridMatrix[j,i].oCard, _aGridMatrix[j,i].oCard.getPos(), new logicPosition(j, i)));
                        count++;

                        break;

                    }else if(j==0){
                        // An empty row 0 gets the slot rect; otherwise a zero-size rect, which has
                        // no overlap and can never be chosen.
                        aGridRect.Add(_aGridMatrix[0, i].status == 0 ? new Rect(_aCardStartPos[i].x, _aCardStartPos[i].y, 0.76f, 1.16f) : new Rect());
                        aLastCard.Add(null);
                        count++;
                    }
                }
            }
            
            float iOverlayMax = 0;
            int iColIntersect = -1;
            Rect oCardCollider = oCard[0].getLogicRect();
            for (int i=0; i<aGridRect.Count; i++) {
                Rect oIntersect = ctl_utils.Intersect(oCardCollider, aGridRect[i]);
                // Picks the column with the largest overlap area; ties keep the earlier column,
                // and no overlap anywhere leaves -1.
                if( iOverlayMax < oIntersect.width * oIntersect.height){
                    iOverlayMax = oIntersect.width * oIntersect.height;
                    iColIntersect = i;
                }
            }

            //no column hit: put card back
            if(iColIntersect < 0){
                // A free-cell card returns to its cell, and a run returns to its rows, with the
                // grid cells now pointing at the clones while their status stays 2.
                if(oCard[0].checkType() == "freecell"){
                    oCard[0].stackInPlace(_iCurPos.x, _iCurPos.y, _iCurPos.z);
                    _aFreeCell[_iCurFreecellClick] = oCard[0];
                }else if(oCard[0].checkType() == "board"){
                    for (int i=0; i<oCard.Count; i++) {
                        oCard[i].stackInPlace(_iCurPos.x, _iCurPos.y - i*_iStackOffset, _iCurPos.z - i*0.01f);
                        _aGridMatrix[_oStartLogicCardPos.row+i, _oStartLogicCardPos.col].oCard = oCard[i];
                    }
                }else{
                   oCard[0].stackInPlace(_iCurPos.x, _iCurPos.y, _iCurPos.z);
                   return;
                }

            //add empty column
            }else if(_aGridMatrix[0, iColIntersect].status==0){
                if(oCard[0].checkType() == "freecell"){
                    oCard[0].stackInPlace(_aCardStartPos[iColIntersect].x, _aCardStartPos[iColIntersect].y,0);
                    oCard[0].setType("board");
                    _aGridMatrix[0, iColIntersect].status = 2;
                    _aGridMatrix[0, iColIntersect].oCard = oCard[0];
                    // The picked card's old cell still holds the unloaded original, a different
                    // object from the clone, so it is found by matching rank and suit and then
                    // emptied.
                    for (int i=0; i<_aFreeCell.Length; i++) {
                        if(_aFreeCell[i] == null)
                            continue;

                        if(oCard[0].getRank() == _aFreeCell[i].getRank() && oCard[0].getSuit() == _aFreeCell[i].getSuit()){
                            _aFreeCell[i] = null;
                        }
                    }

                }else if(oCard[0].checkType() == "board"){
                    for (int i=0; i<oCard.Count; i++) {
                        oCard[i].stackInPlace(_aCardStartPos[iColIntersect].x, _aCardStartPos[iColIntersect].y - i*_iStackOffset, _iCurPos.z - i*0.01f);
                        oCard[i].setType("board");
                        // Source rows are emptied and rows 0 to n - 1 of the empty column are
                        // filled with the run, so the run keeps its order.
                        _aGridMatrix[_oStartLogicCardPos.row+i, _oStartLogicCardPos.col].status = 0;
                        _aGridMatrix[i, iColIntersect].status = 2;
                        _aGridMatrix[i, iColIntersect].oCard = oCard[i];
                    }
                }else{
                    oCard[0].stackInPlace(_aCardStartPos[iColIntersect].x, _aCardStartPos[iColIntersect].y, _iCurPos.z);
                    oCard[0].setType("board");
                    _aGridMatrix[0, iColIntersect].status = 2;
                    _aGridMatrix[0, iColIntersect].oCard = oCard[0];
                    
                    // A card taken off a foundation lowers that suit's next rank, e.g. removing
                    // the 5 of suit 2 sets _aCurRank[2] from 6 back to 5.
                    _aCurRank[oCard[0].getSuit()] --;
                }

                _updateMoves();
                _removeScore();

            //with a valid move
            }else if(aLastCard[iColIntersect].oCard.getRank() - oCard[0].getRank()== 1 && aLastCard[iColIntersect].oCard.getColor() != oCard[0].getColor()){
                if(oCard[0].checkType() == "freecell"){
                    oCard[0].stackInPlace(aLastCard[iColIntersect].oPos.x, aLastCard[iColIntersect].oPos.y - _iStackOffset, aLastCard[iColIntersect].oPos.z  - 0.01f);
                    oCard[0].setType("board");
                    // The card goes into the row just after the target column's last card.
                    _aGridMatrix[aLastCard[iColIntersect].oLogicPos.row+1, iColIntersect].status = 2;
                    _aGridMatrix[aLastCard[iColIntersect].oLogicPos.row+1, iColIntersect].oCard = oCard[0];
                    for (int i=0; i<_aFreeCell.Length; i++) {
                        if(_aFreeCell[i] == null)
                            continue;

                        if(oCard[0].getRank() == _aFreeCell[i].getRank() && oCard[0].getSuit() == _aFreeCell[i].getSuit()){
                            _aFreeCell[i] = null;
                        }
                    }

                }else if(oCard[0].checkType() == "board"){
                    for (int i=0; i<oCard.Count; i++) {
                        // Card i lands i + 1 gaps below the target's last card and further forward
                        // in z; grid rows follow the same offsets, and source rows are emptied
                        // first.
                        oCard[i].stackInPlace(aLastCard[iColIntersect].oPos.x, aLastCard[iColIntersect].oPos.y - _iStackOffset - i*_iStackOffset, aLastCard[iColIntersect].oPos.z  - 0.01f - 0.01f - i*0.01f);
                        _aGridMatrix[_oStartLogicCardPos.row+i, _oStartLogicCardPos.col].status = 0;
                        _aGridMatrix[aLastCard[iColIntersect].oLogicPos.row+1+i, aLastCard[iColIntersect].oLogicPos.col].status = 2;
                        _aGridMatrix[aLastCard[iColIntersect].oLogicPos.row+1+i, aLastCard[iColIntersect].oLogicPos.col].oCard = oCard[i];
                    }
                }else{
                    oCard[0].stackInPlace(aLastCard[iColIntersect].oPos.x, aLastCard[iColIntersect].oPos.y - _iStackOffset, aLastCard[iColIntersect].oPos.z  - 0.01f);
                    oCard[0].setType("board");
                    _aGridMatrix[aLastCard[iColIntersect].oLogicPos.row+1, iColIntersect].status = 2;
                    _aGridMatrix[aLastCard[iColIntersect].oLogicPos.row+1, iColIntersect].oCard = oCard[0];

                    _aCurRank[oCard[0].getSuit()] --;
                }

                _updateMoves();
                _removeScore();
            //with a wrong move
            }else{
                // Rejected drop: the card or run goes back where it was picked, as in the case of
                // no column hit.
                if(oCard[0].checkType() == "freecell"){
                    oCard[0].stackInPlace(_iCurPos.x, _iCurPos.y, _iCurPos.z);
                    _aFreeCell[_iCurFreecellClick] = oCard[0];
                }else if(oCard[0].checkType() == "board"){
                    for (int i=0; i<oCard.Count; i++) {
                        oCard[i].stackInPlace(_iCurPos.x, _iCurPos.y - i*_iStackOffset, _iCurPos.z - i*0.01f);
                        _aGridMatrix[_oStartLogicCardPos.row+i, _oStartLogicCardPos.col].oCard = oCard[i];
                    }
                }else{
                    Debug.Log("iColIntersect"+iColIntersect);
                    // A foundation card goes back with a depth derived from its suit's current
                    // next rank.
                    oCard[0].stackInPlace(_iCurPos.x, _iCurPos.y, -_aCurRank[oCard[0].getSuit()]*0.01f);
                }
            }
	}
	
	private void _checkFreeCellCollision(List<CCard> oCard){
            // Free cells hold one card, so a run is never placed in one.
            if(oCard.Count> 1){
                return;
            }
            Rect []aFreeCellRect = new Rect[4];
            for (int i=0; i<4; i++) {
                if(_aFreeCell[i] == null){
                    aFreeCellRect[i] = new Rect(_aFreeCellPos[i].x - 0.38f, _aFreeCellPos[i].y + 0.58f, 0.76f, 1.16f);
                }else{
                    // Occupied cells get a zero-size rect so they can never have the largest
                    // overlap; a dragged free-cell card's own cell still holds its original at
                    // this point, so dropping it there falls through to the put-back in
                    // _checkCardCollision.
                    aFreeCellRect[i] = new Rect(_aFreeCellPos[i].x - 0.38f, _aFreeCellPos[i].y + 0.58f, 0, 0);
                }
            }
            
            float iOverlayMax = 0;
            int iColIntersect = -1;
            Rect oCardCollider = oCard[0].getLogicRect();
            for (int i=0; i<aFreeCellRect.Length; i++) {
                Rect oIntersect = ctl_utils.Intersect(oCardCollider, aFreeCellRect[i]);
                
                if( iOverlayMax < oIntersect.width * oIntersect.height){
                    iOverlayMax = oIntersect.width * oIntersect.height;
                    iColIntersect = i;
                }
            }
            
            if(iColIntersect < 0){
                return;
            }
            
            if(oCard[0].checkType() == "freecell"){
                for (int i=0; i<_aFreeCell.Length; i++) {
                    if(_aFreeCell[i] == null)
                        continue;
                    
                    // Moving between free cells empties the old cell, found by rank and suit
                    // because it still holds the unloaded original, before the new one is filled.
                    if(oCard[0].getRank() == _aFreeCell[i].getRank() && oCard[0].getSuit() == _aFreeCell[i].getSuit()){
                        _aFreeCell[i] = null;
                    }
                }

                oCard[0].stackInPlace(_aFreeCellPos[iColIntersect].x, _aFreeCellPos[iColIntersect].y, 0);
                _aFreeCell[iColIntersect] = oCard[0];
            }else if(oCard[0].checkType() == "board"){
                oCard[0].setType("freecell");
                oCard[0].stackInPlace(_aFreeCellPos[iColIntersect].x, _aFreeCellPos[iColIntersect].y, 0);
                // Only single board cards reach here, so only the picked cell is emptied.
                _aGridMatrix[_oStartLogicCardPos.row, _oStartLogicCardPos.col].status = 0;
                _aFreeCell[iColIntersect] = oCard[0];
            }else{
                oCard[0].setType("freecell");
                // Leaving a foundation lowers that suit's next rank by one.
                _aCurRank[oCard[0].getSuit()] --;
                oCard[0].stackInPlace(_aFreeCellPos[iColIntersect].x, _aFreeCellPos[iColIntersect].y, 0);
                _aFreeCell[iColIntersect] = oCard[0];
            }
            
            _bFreeCellSnap = true;
            
            _updateMoves();
            _removeScore();
	}
	
	private void _checkSuitCollision(List<CCard> oCard){
            // Only single cards that are not already on a foundation can be placed there.
            if(oCard.Count> 1 || oCard[0].checkType() == "suit"){
                return;
            }
            
            float iOverlayMax = 0;
            int iColIntersect = -1;
            Rect oCardCollider = oCard[0].getLogicRect();
            for (int i=0; i<_aSuitRect.Length; i++) {
                Rect oIntersect = ctl_utils.Intersect(oCardCollider, _aSuitRect[i]);            
                if( iOverlayMax < oIntersect.width * oIntersect.height){
                    iOverlayMax = oIntersect.width * oIntersect.height;
                    iColIntersect = i;
                }
            }
            
            if(iColIntersect < 0){
                return;
            }

            // Accepted only if the card is that suit's next rank and lies over its own suit's
            // pile, e.g. with _aCurRank[1] == 3 only the 3 of suit 1 on pile 1.
            if(oCard[0].getRank() == _aCurRank[oCard[0].getSuit()] && iColIntersect == oCard[0].getSuit()){
                if(oCard[0].checkType() == "freecell"){
                    for (int i=0; i<_aFreeCell.Length; i++) {
                        if(_aFreeCell[i] == null)
                            continue;

                        if(oCard[0].getRank() == _aFreeCell[i].getRank() && oCard[0].getSuit() == _aFreeCell[i].getSuit()){
                            _aFreeCell[i] = null;
                        }
                    }

                    // Depth of -rank * 0.01 puts higher ranks in front, e.g. a 3 at z -0.03.
                    oCard[0].stackInPlace(_aSuitPos[iColIntersect].x, _aSuitPos[iColIntersect].y, -_aCurRank[iColIntersect]*0.01f);
                }else{
                    oCard[0].stackInPlace(_aSuitPos[iColIntersect].x, _aSuitPos[iColIntersect].y, -_aCurRank[iColIntersect]*0.01f);
                    // A board card leaving for a foundation empties its grid cell.
                    _aGridMatrix[_oStartLogicCardPos.row, _oStartLogicCardPos.col].status = 0;
                }
                
                _aCurRank[oCard[0].getSuit()] ++;
                oCard[0].setType("suit");
                
                _bSuitSnap = true;
                
                _updateMoves();
                _removeScore();
            }
	}
	
	
	private void _controlBoard(){
		//Set max card draggable
        int iCountAvailableFreeCell = 0;
        // Counts empty free cells to set the drag limit.
        for (int i=0; i<_aFreeCell.Length; i++) {
            if(_aFreeCell[i] == null){
                iCountAvailableFreeCell++;
            }
        }

        // E.g. two empty free cells allow runs of up to three cards.
        _iMaxCardDraggable = (iCountAvailableFreeCell + 1);

        //Check endgame
        if(_aCurRank[0] == 14 && _aCurRank[1] == 14 && _aCurRank[2] == 14 && _aCurRank[3] == 14){
            // All four foundations at 14 means every suit is complete through the king.
            gameOver();
            return;
        }

        //Take last card logic
        List<CCard> aLastCard = new List<CCard>();
        // Takes each column's bottom card by scanning upward; empty columns add nothing, so fewer
        // than eight entries means an empty column exists, which counts as a possible move and
        // ends the search.
        List<logicPosition> aLastLogicPos = new List<logicPosition>();
        for(int i=0; i<8; i++){
            for (int j=_aGridMatrix.GetLength(0)-1; j>=0; j--) {
                if(_aGridMatrix[j,i].status == 2){
                    aLastCard.Add(_aGridMatrix[j,i].oCard);
                    aLastLogicPos.Add(new logicPosition(j,i));
                    break;
                }
            }
        }

        //Stop if there is an empty col
        if(aLastCard.Count < 8){
            return;
        }

        List<LastCard> aUpperCard = new List<LastCard>();
        List<CCard> aLowerCard = new List<CCard>();
        // From each column's last card, walks upward collecting the draggable run of alternating
        // colours rising by one into aUpperCard, within the drag limit; the colour starts as the
        // opposite of the last card so that card always qualifies, and where the run stops before
        // the limit its top card goes into aLowerCard.
        for (int i=0; i<8; i++) {
            int iRank = aLastCard[i].getRank();
            string szColor;
            if(aLastCard[i].getColor()=="red"){
                szColor = "black";
            }else{
                szColor = "red";
            }
            
            for (int j=aLastLogicPos[i].row; j>=aLastLogicPos[i].row-_iMaxCardDraggable+1; j--) {
                if(j<0){
                    aLowerCard.Add(_aGridMatrix[0,i].oCard);
                    break;
                }

                if(_aGridMatrix[j,i].oCard.getRank() == iRank && _aGridMatrix[j,i].oCard.getColor()!= szColor){
                    aUpperCard.Add(new LastCard (_aGridMatrix[j,i].oCard, new logicPosition(j, i)));

                    szColor = _aGridMatrix[j,i].oCard.getColor();
                    iRank++;
                }else{
                    aLowerCard.Add(_aGridMatrix[j+1,i].oCard);
                    break;
                }
            }
        }

        //check freecell
        for (int i=0; i<_aFreeCell.Length; i++) {
            // An empty free cell counts as a move; so does a free-cell card that fits on some
            // column's last card or is its suit's next foundation rank.
            if(_aFreeCell[i] == null){
                //Card to move
                return;
            }

            for (int j=0; j<aLastCard.Count; j++) {
                if(_aFreeCell[i].getRank() == aLastCard[j].getRank()-1 && _aFreeCell[i].getColor() != aLastCard[j].getColor()){
                    return;
                }
            }

            if(_aFreeCell[i].getRank() == _aCurRank[_aFreeCell[i].getSuit()]){
                return;
            }
        }

        //Check board
        for (int i=0; i<aLastCard.Count; i++) {
            // A column's last card that its foundation accepts next counts as a move.
            if(aLastCard[i].getRank() == _aCurRank[aLastCard[i].getSuit()]){
                return;
            }

            for (int j=0; j<aUpperCard.Count; j++) {
                // A run card that could go onto this column's last card counts as a move at once
                // if it starts its column, since moving it would empty that column.
                if(aLastCard[i].getRank() == aUpperCard[j].oCard.getRank()+1 && aLastCard[i].getColor() != aUpperCard[j].oCard.getColor()){

                    if(aUpperCard[j].oLogicPos.row == 0){
                        return;
                    }

                    //saveCurrentColumn
                    List<LastCard> aSaveColum = new List<LastCard>();
                    // Otherwise the card just above that run card is taken as the start of a run
                    // to collect upward.
                    LastCard oUpperColCard = new LastCard (_aGridMatrix[aUpperCard[j].oLogicPos.row-1, aUpperCard[j].oLogicPos.col].oCard, new logicPosition(aUpperCard[j].oLogicPos.row-1, -1));

                    int iRank = oUpperColCard.oCard.getRank();
                    string szColor;
                    if(oUpperColCard.oCard.getColor()=="red"){
                        szColor = "black";
                    }else{
                        szColor = "red";
                    }

                    for (int h=oUpperColCard.oLogicPos.row; h>=oUpperColCard.oLogicPos.row-_iMaxCardDraggable+1; h--) {
                        if(h<0){
                            break;
                        }

                        if(_aGridMatrix[h,j].oCard.getRank() == iRank && _aGridMatrix[h,j].oCard.getColor()!= szColor){
                            aSaveColum.Add(new LastCard (_aGridMatrix[h,j].oCard, new logicPosition(h, j)));

                            szColor = _aGridMatrix[h,j].oCard.getColor();
                            iRank++;
                        }else{
                            break;
                        }
                    }

                    //check if cards can be moved
                    for (int x=0; x<aSaveColum.Count; x++) {
                        
                        // A collected card counts as a move if its suit's foundation accepts it or
                        // it fits on another column's last card; the first one is also compared
                        // with the run tops in aLowerCard.
                        if(x==0){// check is overfill
                            for (int k=0; k<aLowerCard.Count; k++) {
                                if(aSaveColum[x].oCard.getRank() == aLowerCard[k].getRank()+1 && aSaveColum[x].oCard.getColor() == aLowerCard[k].getColor()){
                                    return;
                                }
                            }
                        }

                        if(aSaveColum[x].oCard.getRank() == _aCurRank[aSaveColum[x].oCard.getSuit()]){
                            return;
                        }

                        for (int k=0; k<aLastCard.Count; k++) {
                            if(aSaveColum[x].oCard.getRank() == aLastCard[k].getRank()-1
                                && aSaveColum[x].oCard.getColor() != aLastCard[k].getColor() && i != k){
                                
                                return;
                            }
                        }
                    }
                }
            }
        }
        
        for (int i=0; i<_aCurRank.Length; i++) {
            int iRest = (i%2);
            string szColor;
            if(iRest == 0){
                szColor = "red";
            }else{
                szColor = "black";
            }

            for (int j=0; j<aLastCard.Count; j++) {
                if(_aCurRank[i] == aLastCard[j].getRank() && i == aLastCard[j].getSuit()){
                    return;
                }
            }
        }

        // Reached only when none of the checks above found a move, so the no-move hint is shown.
        CInterface.s_oInterface.setMessage(CLang.TEXT_HINT_MOVE);
    }
	
	
	private int _getFreecellIntersection(CCard oCard){
            // All four rects are full size here, unlike in _checkFreeCellCollision, because the
            // cell the card came from is still occupied; the result is -1 when nothing overlaps.
            Rect []aFreeCellRect = new Rect[4];
            for (int i=0; i<4; i++) {
                aFreeCellRect[i] = new Rect(_aFreeCellPos[i].x - 0.38f, _aFreeCellPos[i].y + 0.58f, 0.76f, 1.16f);
            }
            
            float iOverlayMax = 0;
            int iColIntersect = -1;
            Rect oCardCollider = oCard.getLogicRect();
            for (int i=0; i<aFreeCellRect.Length; i++) {
                Rect oIntersect = ctl_utils.Intersect(oCardCollider, aFreeCellRect[i]);
                if( iOverlayMax < oIntersect.width * oIntersect.height){
                    iOverlayMax = oIntersect.width * oIntersect.height;
                    iColIntersect = i;
                }
            }

            return iColIntersect;
	}
	
	private void _removeScore () {
            // Each move costs one point and the score is clamped at zero before the interface is
            // refreshed.
            _iScore += -1;
            if (_iScore < 0) {
                _iScore = 0;
            }
            
            CInterface.s_oInterface.refreshScore(_iScore);
	}
	
	private void _updateMoves(){
            // Counts moves and passes the new total to the interface as text.
            _iMoves ++;
            CInterface.s_oInterface.refreshMoves(_iMoves.ToString());
	}
	
	public float getTimeElaps() {
		return _iTimeElaps;
	}
	
	public void restartGame(){
            // Restarting hands off to CMain instead of resetting the state here.
            CMain.s_oMain.gotoFreecellGame();
	}
	
	private void gameOver(){
            // Spawns the end panel and passes it the final score.
            GameObject oGameOver = Instantiate (Resources.Load ("prefab/Freecell/EndPanel",typeof(GameObject)) as GameObject);
            oGameOver.GetComponent<CEndPanel>().show(_iScore);
	}
	
	//GAME UPDATE
	void Update () {
            // Drag runs before the release check, so the stack follows the mouse on the frame the
            // button is released.
            dragCard();

            if(Input.GetMouseButtonUp(0)){
                releaseCard();
            }

            _iTimeElaps += Time.deltaTime;

            if(_iTimeElaps >5999){
                // Caps the timer at 5999 seconds.
                _iTimeElaps = 5999;
            }
	}
}
}
