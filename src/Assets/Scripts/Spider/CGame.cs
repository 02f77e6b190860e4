/*
 * Runs one game of Spider solitaire with 104 cards in 10 columns. Start builds the screen
 * positions and a 40×10 logical grid, generates the card set for the chosen difficulty, shuffles
 * and instantiates it, deals 54 cards to the columns and keeps 50 in a deck list. Update plays a
 * frame-counted opening animation that flips each column's bottom card and splits the deck into
 * five piles, then forwards drags and mouse releases. A pick records the held run, and a release
 * resolves the drop against the grid. Every successful move scans the target column for a complete
 * ace-to-king run, which flies card by card to a foundation through stackInSuit. The _bBlock flag,
 * the deck-placement counter and the suit-animation index together gate input while animations
 * run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace spider {   
    public class CGame : MonoBehaviour{
        /// <summary>
        /// Static reference set in Start so that other objects can call into the running game; it
        /// is only valid once Start has run.
        /// </summary>
        public static CGame s_oGame;       
        
        /// <summary>
        /// Input gate. It is true while a stack is held or a deal, opening or foundation animation
        /// runs; pickCard and _turnDeck refuse to act while it is set, and dragCard only moves
        /// cards while it is set.
        /// </summary>
        public bool _bBlock;
        /// <summary>
        /// Stays true until the opening animation in Update finishes; while it is set, drags are
        /// ignored and releases only clear _bBlock.
        /// </summary>
        public bool _bInitGame;
        public bool _bStartGame;
        
        /// <summary>
        /// _iStackOffsetBack is the vertical gap between dealt rows in the opening layout;
        /// _iStackCardOffset is the gap between cards stacked during play and while dragging.
        /// </summary>
        public float _iStackOffsetBack;
        public float _iStackCardOffset;
        /// <summary>
        /// Running z value handed out by scaleDepth; each call lowers it by 0.01, and nothing here
        /// resets it.
        /// </summary>
        public float _iDepth;
        public float _iTimeElaps;
        
        /// <summary>
        /// Counts frames, not seconds, so the pacing of the opening animation depends on the frame
        /// rate.
        /// </summary>
        public int _iContAnim;
        
        /// <summary>
        /// Index within _aCardsToMoveSuit of the card currently flying to a foundation; it goes
        /// back to 0 once all 13 have arrived.
        /// </summary>
        public int _iCurIndexCardMovingToSuit;
        /// <summary>
        /// Counts activeDeck calls during a deal; any nonzero value makes releaseCard ignore drops
        /// until the count resets at 11.
        /// </summary>
        public int _iDeckCardPlaced;
        /// <summary>
        /// Column whose newly exposed card is flipped once a completed run has finished flying
        /// away.
        /// </summary>
        public int _iLastCol;
        /// <summary>
        /// Number of deals already made, from 0 to 5; it also indexes _aDeckPos to place the deck
        /// click area on the next pile.
        /// </summary>
        public int _iDeckButtPos;
        
        /// <summary>
        /// Completed runs so far; 8 ends the game, and the count also offsets the z of each new run
        /// laid on a foundation.
        /// </summary>
        public int _iFullSuitCounter;
        public int _iTurnCardCont;
        
        public int _iScore;
        public int _iMoves;
        
        /// <summary>
        /// 7 rows × 10 columns, with index = row × 10 + column; the deal uses slots 0..53, and the
        /// row-0 slots also anchor empty columns on a drop.
        /// </summary>
        private Vector2[] _aCardStartPos;
        
        private Vector2[] _aSuitPos;
        private Vector3[] _aDeckPos;
        private Vector2 _iMouseOffset;
        
        private Vector3 _iCurPos;
        
        /// <summary>
        /// Indexed [row, column], with row 0 at the top of a column; status 0 is empty, 1 is a
        /// face-down card and 2 is a face-up card (_turnCard turns 1 into 2 when it shows a card).
        /// </summary>
        private CGridMatrixCell[,] _aGridMatrix;
        
        private GameObject _oCardContainer;
		private CClickArea _oDeckArea;
        
        /// <summary>
        /// Cards at indices 50..103 are dealt to the board, and 0..49 form the deck.
        /// </summary>
        private CCard[] _aCard;
		
        /// <summary>
        /// Holds the deck cards in _aCard order; each deal takes the last ten.
        /// </summary>
        private List<CCard> _aDeckCard;
        /// <summary>
        /// Cards currently held by the pointer, with the picked card first; a non-empty list means
        /// a drag is in progress.
        /// </summary>
        private List<CCard> _aStackCard;
        /// <summary>
        /// Cards of a complete run flying to a foundation, ace first.
        /// </summary>
        private List<CCard> _aCardsToMoveSuit;
        
        /// <summary>
        /// Grid cell the held stack came from; a valid drop uses it to clear the source cells, and
        /// a rejected drop uses it to restore them.
        /// </summary>
        private logicPosition _oStartLogicCardPos;

        private CHistoryController _oHistoryController;

        private CHintsController _oHintsController;
        
        public CGame() { }
        
        /// <summary>
        /// Setup order matters: _aDeckPos must exist before _shuffleCard inits cards at pile 0, and
        /// _setBoard needs both the filled _aCard and _aCardStartPos.
        /// </summary>
        void Start() {
            s_oGame = this;

            _bBlock = false ;
            _bInitGame = true;
            _bStartGame = false;
            
            _iTimeElaps = 0;
            _iStackOffsetBack = 0.1f;
            _iStackCardOffset = 0.23f;
            _iDepth = 0;
            _iDeckCardPlaced = 0;
            _iDeckButtPos = 0;
            _iFullSuitCounter = 0;
            _iTurnCardCont = 0;
            
            _iScore = 500;
            _iMoves = 0;
            
            // _initCards always yields 104 entries, and _shuffleCard writes them into this array
            // by index.
            _aCard = new CCard[104];
            _aDeckCard = new List<CCard>();
            _aStackCard = new List<CCard>();
            
            //CARD GAME(7) STARTING POSITION
            int iIndex = 0;

            // Example: column 0 gives x 2.99, column 4 gives 6.23 and column 5 gives 7.05, because
            // columns 5..9 get an extra 0.01; row 0 gives y 5.48 and row 1 gives 5.38.
            _aCardStartPos = new Vector2[7 * 10];
            for(int r=0; r<7;r++){
                for(int c=0; c<10; c++){
                    
                    float fPosX = (299 + c*81)/100f ;
                    
                    float fPosY = 7.68f -  (2.2f + (r) * _iStackOffsetBack);
                    
                    if(c>4){
                        _aCardStartPos[iIndex] = new Vector2(fPosX+0.01f, fPosY) ;
                    }else{
                        _aCardStartPos[iIndex] = new Vector2(fPosX, fPosY) ;
                    }
                    
                    iIndex++;
                }
            }
            
            //DECK CARDS POSITION
            Vector2 iPosition = new Vector2(12.12f,1.54f);
            // Five deck piles, spaced 0.22 apart from x 12.12, all at z -1.
            _aDeckPos = new Vector3[5];
            for(int i=0; i<5;i++){
                _aDeckPos[i].x = iPosition.x + (i* 0.22f) ;
                _aDeckPos[i].y = iPosition.y;
                _aDeckPos[i].z = -1;
            }
            
            
            //LOGICAL BOARD 
            _aGridMatrix = new CGridMatrixCell[40, 10];
            // Every cell starts empty, with status 0 and no card.
            for(int r=0; r<40;r++){
                for(int c=0; c<10; c++){
                    _aGridMatrix[r,c] = new CGridMatrixCell(0, null);
                }
            }
            
            
            //SUIT POSITION
            _aSuitPos = new Vector2[4];
            // Indexed by suit number: _checkBoard and _checkScaleAllColumn use a card's suit as
            // the index; storing into Vector2 drops the z values.
            _aSuitPos[0] = new Vector3(12.12f,5.48f, 0);
            _aSuitPos[1] = new Vector3(13.02f,5.48f, 0);
            _aSuitPos[2] = new Vector3(12.12f,4.18f, 0);
            _aSuitPos[3] = new Vector3(13.02f,4.18f, 0);
            
            _oCardContainer = transform.Find("Board").Find("CardContainer").gameObject;
            
            _oDeckArea = transform.Find("Board").Find("DeckClickArea").GetComponent<CClickArea>();
            // The click area starts on pile 0, the pile the first deal takes from; _turnDeck moves
            // it after each deal.
            _oDeckArea.transform.localPosition = _aDeckPos[0];
            _oDeckArea.addEventListener(ctl_EventType.EVENT_RELEASE, _turnDeck);
            
            List<CardInfo> aDeckInfo = _initCards(settings.s_iDifficultyMode);
            
            _shuffleCard(aDeckInfo, true);
            
            _setBoard();

            _oHistoryController = new CHistoryController();
            _oHintsController = new CHintsController();
        }
        
        
        /// <summary>
        /// Ranks cycle 1..13 while the frame index walks from iCardIndexStart to iCardIndexEnd and
        /// then wraps, resetting the suit. Easy (0) uses 13 frames of suit 1 only, giving eight
        /// copies of one suit. Medium (1) uses 26 frames with suits 0 and 1, four copies each. Any
        /// other value uses 52 frames with suits 0..3, two copies each. Foundation graphics for
        /// unused suits are hidden.
        /// </summary>
        private List<CardInfo> _initCards(int iGameMode) {
            int iCardIndexStart = 0;
            int iCardIndexEnd = 0;
            int iSuitToStart = 0; 
            
            Transform oSuitsContainer = transform.Find("Board").Find("Suits");
            
            switch (iGameMode) {
                //EASY  ----------- 13 CARDS
                case 0:
                    iCardIndexStart = 13;
                    iCardIndexEnd = 25;
                    iSuitToStart = 1;
                    oSuitsContainer.Find("hearts_suit").gameObject.SetActive(false);
                    oSuitsContainer.Find("diamonds_suit").gameObject.SetActive(false);
                    oSuitsContainer.Find("clubs_suit").gameObject.SetActive(false);
                    break;
    			//MEDIUM ----------- 26 CARDS
                case 1:
                    iCardIndexStart = 0;
                    iCardIndexEnd = 25;
                    iSuitToStart = 0;
                    oSuitsContainer.Find("diamonds_suit").gameObject.SetActive(false);
                    oSuitsContainer.Find("clubs_suit").gameObject.SetActive(false);
                    break;
                //HARD  ----------- 52 CARDS
                default:
                    iCardIndexStart = 0;
                    iCardIndexEnd = 51;
                    iSuitToStart = 0;
                    break;
            }
            
            int iSuit = iSuitToStart;
            int iCardIndex = iCardIndexStart;
            
            List<CardInfo> aDeckInfo = new List<CardInfo>();
            
            for(int i=0; i<104; i+=1){
                
                // Example: i = 0 gives rank 1, i = 12 gives 0, which becomes 13, and i = 13
                // restarts at 1. Every frame range is a multiple of 13 long, so each wrap lands
                // just after a king.
                int iValue =  (i + 1)%13;
                if(iValue == 0){
                    iValue = 13;
                }
                
                aDeckInfo.Add(new CardInfo(iCardIndex+"", iValue, iSuit));
                
                // In easy mode the frame wrap on the same step sets the suit straight back to 1.
                if(iValue == 13 ){
                    iSuit++;
                }
                
                iCardIndex++;
                
                if( iCardIndex > iCardIndexEnd ){
                    iCardIndex = iCardIndexStart;
                    iSuit = iSuitToStart; 
                }
            }
            
            return aDeckInfo;
        }

        
        /// <summary>
        /// Each round draws a random remaining entry (Random.Range excludes its upper bound), so
        /// aCardShuffle ends up as a random permutation. With bShuffle true that permutation is
        /// used; otherwise the input order is kept. Each card is instantiated from the prefab on
        /// deck pile 0, every later card 0.01 lower in z.
        /// </summary>
        private void _shuffleCard(List<CardInfo> aCardDeck, bool bShuffle){
            List<CardInfo> aTmp = new List<CardInfo>();
            
            for(int i=0; i<aCardDeck.Count; i++){
                aTmp.Add(aCardDeck[i]);
            }
            
            List<CardInfo> aCardShuffle = new List<CardInfo>();

            while(aTmp.Count > 0){
                int iRan = UnityEngine.Random.Range(0, aTmp.Count);
                aCardShuffle.Add(aTmp[iRan]);
                aTmp.RemoveAt( iRan );
            }
            
            if(bShuffle){
                for(int i = 0; i<aCardShuffle.Count; i++){
                    
                    GameObject oCard = Instantiate (Resources.Load("prefab/Spider/card", typeof(GameObject))) as GameObject ;
                    _aCard[i] = oCard.GetComponent<CCard>();
                    _aCard[i].init(new Vector3(_aDeckPos[0].x,_aDeckPos[0].y, (-0.01f) * i), _oCardContainer, aCardShuffle[i].szFotogram, aCardShuffle[i].iRank, aCardShuffle[i].iSuit);
                }
            }else{
                for(int i = 0; i<aCardShuffle.Count; i++){
                    GameObject oCard = Instantiate (Resources.Load("prefab/Spider/card", typeof(GameObject))) as GameObject ;
                    _aCard[i] = oCard.GetComponent<CCard>();
                    _aCard[i].init(new Vector3(_aDeckPos[0].x,_aDeckPos[0].y, (-0.01f) * i), _oCardContainer, aCardDeck[i].szFotogram, aCardDeck[i].iRank, aCardDeck[i].iSuit);
                }
            }
            
        }
        
        /// <summary>
        /// Deals cards 103 down to 50 to slots 0..53: card 103 goes to row 0 column 0 and card 50
        /// to row 5 column 3, so columns 0..3 get six cards and columns 4..9 get five. Each move
        /// starts 0.05 after the previous one, so the last starts at 2.65.
        /// </summary>
        private void _setBoard(){
           
            float fDelay = 0;
            float fDispTime =  0.25f;
            float fDelayOffset = 0.05f;
            
            int iCardIndex = _aCard.Length -1;
            
            //CARD ON GAME
            for(int i=_aCard.Length-1; i>=50; i--){
                _aCard[i].moveCard(_aCardStartPos[_aCard.Length -1 -i].x, _aCardStartPos[_aCard.Length -1 -i].y, fDispTime, fDelay);
                
                fDelay += fDelayOffset;
            }
            
            //CARD TO PUSH INTO LOGICAL BOARD
            for(int j=0; j<6; j++){
                // Mirrors the visual deal in the grid, row by row, as face-down cells. The break
                // after row 5 column 3 stops at 54 cards, and row 5 is the outer loop's last row.
                for(int i=0; i<10; i++){
                    
                    _aGridMatrix[j,i].oCard = _aCard[iCardIndex];
                    _aGridMatrix[j,i].status = 1;
                    iCardIndex--;
                    
                    if(j == 5 && i == 3){
                        break;
                    }
                }
            }
            
            //CARD ON DECK
            CCard[] aCardOnDeck = new CCard[50];
            // i runs from 54 to 103, so the index 103 - i runs from 49 down to 0, and
            // aCardOnDeck[k] becomes _aCard[k] for k = 0..49.
            for(int i=54; i<_aCard.Length; i++){
                aCardOnDeck[_aCard.Length -1 -i] = _aCard[_aCard.Length -1 -i];
            }
            
            for( int i=0; i<aCardOnDeck.Length; i++){
                _aDeckCard.Add(aCardOnDeck[i]);
            }
        }

        /// <summary>
        /// Ignored while a stack is held or input is blocked. It sets _bBlock even when nothing
        /// turns out to be movable; releaseCard clears it again.
        /// </summary>
        public void pickCard(CCard oCard, Vector3 oWorldPos) {
            if((_aStackCard.Count != 0 ) || _bBlock) {
                return;
            }
            _bBlock = true;
            _iCurPos = new Vector3(oCard.getPos().x, oCard.getPos().y, oCard.getPos().z) ;

            // Keeping the pointer's offset from the card stops the card from jumping onto the
            // pointer when the drag begins.
            _iMouseOffset = new Vector2(oWorldPos.x - _iCurPos.x, oWorldPos.y - _iCurPos.y);
            
            // Finds the clicked card's cell by scanning the whole grid.
            for(int c = 0; c < 10; c++) {
                for(int r = _aGridMatrix.GetLength(0)-1; r >= 0; r--){
                    if(_aGridMatrix[r, c].oCard == oCard) {
                        _oStartLogicCardPos = new logicPosition(r, c);
                        
                    }
                }
            }
            
            int iSizeStack = 0;
            int iRank = oCard.getRank();
            
            // Walks down from the picked card: every face-up card must match its suit and be
            // exactly one rank lower than the one above it, and an empty cell ends the walk.
            // Example: a 7 with a 6 and a 5 of the same suit below it, then an empty cell, gives a
            // stack of 3; a card of another suit below resets the count to 0, so nothing is held.
            for(int r = _oStartLogicCardPos.row; r < _aGridMatrix.GetLength(0); r++){
                //CHECK IN STACK IF CARDS ARE POSSIBLE STACK TOGUETHER
                
                if(_aGridMatrix[r, _oStartLogicCardPos.col].status == 2 ) {
                    if(_aGridMatrix[r, _oStartLogicCardPos.col].oCard.getSuit() == oCard.getSuit()){
                        if(_aGridMatrix[r, _oStartLogicCardPos.col].oCard.getRank() == iRank ) {
                            iSizeStack++;
                            iRank--;
                        } else {
                            iSizeStack = 0;
                            break;
                        }
                    }else{
                        iSizeStack = 0;
                        break;
                    }
                }else{
                    if(_aGridMatrix[r, _oStartLogicCardPos.col].status == 0){
                        break;
                    }
                    if( _aGridMatrix[r, _oStartLogicCardPos.col].oCard.getSuit() != oCard.getSuit()){
                        iSizeStack = 0;
                        break;
                    }
                }
            }
            
            // The stack lists the picked card first, then the cards below it in grid order.
            for(int i = 0; i<iSizeStack; i++){
                _aStackCard.Add(_aGridMatrix[_oStartLogicCardPos.row+i, _oStartLogicCardPos.col].oCard);
                
            }
            
        }
        
        /// <summary>
        /// Called every frame from Update. Each held card follows the pointer minus the saved
        /// offset, _iStackCardOffset lower and 0.01 further forward in z than the card above it, so
        /// the stack keeps its layout over the board.
        /// </summary>
        public void dragCard() {
            
            if(_bInitGame || !_bBlock) {
                return;
            }
            
            for(int i = 0; i<_aStackCard.Count; i++){
                Vector3 oMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition) ;
                
                //CALCULATED CARD OFFSET ON MOUSE
                _aStackCard[i].setPos(oMousePosition.x - _iMouseOffset.x, oMousePosition.y - _iMouseOffset.y - (i * _iStackCardOffset) , -1 - (i*0.01f));

            }
            
        }

        //CHECK IF CARD MOVEMENT IS POSSIBLE
        public void releaseCard() {
            // Drops are ignored while a run flies to a foundation, the history controller has
            // animating cards or a deal is landing; _bBlock is left unchanged then.
            if( _iCurIndexCardMovingToSuit > 0 || _oHistoryController.getAnimationCard().Count>0 || _iDeckCardPlaced > 0){
                return;
            }else{
                // Otherwise _bBlock is cleared, and only a held stack outside the opening
                // animation goes on to be resolved.
                if(!_bInitGame){
                    if(_aStackCard.Count > 0){
                        _bBlock = false;
                    }else{
                        //WHEN PLAYER RELEASE CARD IN NOT VALID LINE
                        _bBlock = false;
                        return;
                    }
                }else{
                    _bBlock = false;
                    return;
                }
            }
            
            _checkCardCollision(_aStackCard);
            
            // Clearing both lets pickCard accept the next pick.
            _oStartLogicCardPos = null;
            _aStackCard = new List<CCard>();
        }
        
        
        /// <summary>
        /// Builds exactly one target rect per column, in column order, so a list index equals a
        /// column. The rect is that of the column's lowest face-up card, or a zero rect when that
        /// card is the stack's own last card (its source column), or a fixed box around the start
        /// slot for an empty column. The column whose rect overlaps the top held card's rect by the
        /// largest area wins, and ties keep the lower column.
        /// </summary>
        private void _checkCardCollision(List<CCard> oCard){
            //INSERT THE FIRST POSSTIBLE POSITION OF CARD STARTING FROM Y AT THE BASES OF THE STACK
            List<Rect> aMoveStack = new List<Rect>();
            
            List<LastCard> aLastCardPos = new List<LastCard>();
            
            for(int c = 0; c < 10; c++) {
                
                for(int r = _aGridMatrix.GetLength(0)-1; r >= 0; r--){
                    
                    if(_aGridMatrix[r, c].status == 2) {
                        
                        if(_aGridMatrix[r, c].oCard == oCard[oCard.Count - 1]){
                            aMoveStack.Add(new Rect (0, 0, 0, 0));
                        }else{
                            aMoveStack.Add(_aGridMatrix[r, c].oCard.getLogicRect());
                        }
						aLastCardPos.Add( new LastCard(_aGridMatrix[r, c].oCard, _aGridMatrix[r, c].oCard.getPos(), new logicPosition(
                                                                                                                                     r,
                                                                                                                                     c)));
					    break;
                    }else if(r == 0){
						aMoveStack.Add(new Rect (  _aCardStartPos[c].x - 0.38f,  _aCardStartPos[c].y + 0.58f, 0.76f, 1.16f));
						aLastCardPos.Add( new LastCard(null, new Vector3(0, 0, 0), new logicPosition(0, c)));
						print("PRIMABASE:" + aMoveStack[aMoveStack.Count-1]);
    				}

				}
            }
            
            // Because the best area starts at 0, a drop that overlaps nothing leaves iColIntersect
            // at -1, and the stack returns.
            float fOldInterSectionValue = 0;
            int iColIntersect = -1;
            Rect oRectCollisionChecker = oCard[0].getLogicRect();

            for(int i = 0; i<aMoveStack.Count; i++){
                Rect oColRect = aMoveStack[i];
                
                Rect oIntersecRect = ctl_utils.Intersect(oRectCollisionChecker, oColRect);
                
                if(fOldInterSectionValue < oIntersecRect.width * oIntersecRect.height){
                    fOldInterSectionValue = oIntersecRect.width * oIntersecRect.height;
                    iColIntersect = i;
                }
            }

            print("iColIntersect:"+iColIntersect);
            
                //RETURN IN STARTPOSITION
            if( iColIntersect < 0){
                // The grid was not changed during the drag, so returning only moves the cards back
                // on screen.
                for(int i = 0; i<oCard.Count; i++){
                    oCard[i].stackInPlace(_iCurPos.x, _iCurPos.y - (i * _iStackCardOffset), _iCurPos.z - (i*0.01f));
                    _aGridMatrix[_oStartLogicCardPos.row+i, _oStartLogicCardPos.col].oCard = oCard[i];
                }
                
            }else if(_aGridMatrix[0, iColIntersect].status == 0){
                //EMPTY GRID POSITION
                for(int i = 0; i<oCard.Count; i++){
                    oCard[i].stackInPlace(_aCardStartPos[iColIntersect].x, _aCardStartPos[iColIntersect].y - (i * _iStackCardOffset), 0 - (i * 0.01f));
                    
                    _aGridMatrix[i, iColIntersect].status = 2;
                    
                    _aGridMatrix[_oStartLogicCardPos.row+i,  _oStartLogicCardPos.col].oCard = null;
                    _aGridMatrix[_oStartLogicCardPos.row+i,  _oStartLogicCardPos.col].status = 0;
                    _aGridMatrix[i, iColIntersect].oCard = oCard[i];
                }
                // A valid move counts one move and costs one point before the board is checked.
                _updateMoves();  
                _removeScore();
                _checkBoard(oCard[0], iColIntersect);
            }else if(aLastCardPos[iColIntersect].oCard.getRank() - oCard[0].getRank() == 1){
                //ONE RANK LOWER

                for(int i = 0; i<oCard.Count; i++){
                    oCard[i].stackInPlace(aLastCardPos[iColIntersect].oPos.x, aLastCardPos[iColIntersect].oPos.y - _iStackCardOffset - (i * _iStackCardOffset), (aLastCardPos[iColIntersect].oPos.z - 0.01f) - (i * 0.01f));
                    
                    _aGridMatrix[_oStartLogicCardPos.row+i,  _oStartLogicCardPos.col].oCard = null;
                    _aGridMatrix[_oStartLogicCardPos.row+i, _oStartLogicCardPos.col].status = 0;
                    _aGridMatrix[aLastCardPos[iColIntersect].oLogicPos.row + 1 + i,  aLastCardPos[iColIntersect].oLogicPos.col].status = 2;
                    _aGridMatrix[aLastCardPos[iColIntersect].oLogicPos.row + 1 + i,  aLastCardPos[iColIntersect].oLogicPos.col].oCard = oCard[i];
                }
                
                _updateMoves();  
                _removeScore();
                _checkBoard(oCard[0], iColIntersect);
            }else {
                //RETURN IN STARTPOSITION
                for(int i = 0; i<oCard.Count; i++){
                    oCard[i].stackInPlace(_iCurPos.x, _iCurPos.y - (i * _iStackCardOffset), _iCurPos.z - (i*0.01f));
                    
                    _aGridMatrix[_oStartLogicCardPos.row+i, _oStartLogicCardPos.col].oCard = oCard[i];
                }
            }
        }
        
        /// <summary>
        /// Flips the newly exposed card in the source column and remembers the target column. It
        /// then scans the target column upward from the bottom for an ace, 2, 3 ... in the moved
        /// top card's suit, all face-up. Thirteen matches mean a full run: its rows are emptied,
        /// input is blocked and the ace starts flying, with stackInSuit sending the rest. The
        /// result of _checkIfActiveDeck is discarded.
        /// </summary>
        private void _checkBoard( CCard oCard, int iStackColumn){
            _turnCard(_oStartLogicCardPos.col);
            
            _iLastCol = iStackColumn;
            
            //CHECK FOR COMPLETE SUIT IN STACK WHEN POSITION CARD IT IS END
            int iSuitToFind = 1;
            int iPosEndStack = 0;
            
            _aCardsToMoveSuit =  new List<CCard>();
            
            for(int r = _aGridMatrix.GetLength(0)-1; r >= 0; r--){
                if(_aGridMatrix[r, iStackColumn].status == 0){
                    // Empty rows below the bottom card are skipped; iPosEndStack ends on the row
                    // of the last matched card, which is the king when the run is complete.
                    iPosEndStack = r;
                }else if((_aGridMatrix[r, iStackColumn].oCard.getRank() == iSuitToFind) 
                        &&  (_aGridMatrix[r, iStackColumn].oCard.getSuit() == oCard.getSuit()) 
                        && _aGridMatrix[r, iStackColumn].status == 2){
                    
                    iSuitToFind++;
                    iPosEndStack = r;
                    _aCardsToMoveSuit.Add(_aGridMatrix[r, iStackColumn].oCard);
                }else{
                    break;
                }
            }
            
            int iSuitToCheck = oCard.getSuit();
            
            //Move to Suit Position
            if(_aCardsToMoveSuit.Count == 13){
                _bBlock = true;
                
                _iCurIndexCardMovingToSuit = 0;
                
                for(int i=0; i<13; i++){
                    // Empties rows iPosEndStack to iPosEndStack+12, from the king's row down to
                    // the ace's; the cells keep their card references, but status 0 marks them
                    // free.
                    _aGridMatrix[iPosEndStack+12-i, iStackColumn].status = 0;
                }
                
                // Each earlier run adds 0.13 to the depth and each card of this run adds 0.01.
                // Example: the second run (counter 1) at its third card (index 2) gives 0.15,
                // passed as -0.15.
                float fStackOffset = (_iFullSuitCounter * 13 * 0.01f) + (_iCurIndexCardMovingToSuit * 0.01f);
                
                _aCardsToMoveSuit[_iCurIndexCardMovingToSuit].moveToSuit(_aSuitPos[iSuitToCheck].x, _aSuitPos[iSuitToCheck].y, -fStackOffset);
                
            }
            
            _checkIfActiveDeck();
        }
        
        /// <summary>
        /// Looks upward from the bottom of the column: if the first occupied cell is face-down, it
        /// is shown and marked face-up; if it is already face-up, nothing changes.
        /// </summary>
        private void _turnCard(int iCol){
            //--> TURN CARD
            for(int r = _aGridMatrix.GetLength(0)-1; r >= 0; r--){
                if(_aGridMatrix[r, iCol].status == 2) {
                    break;
                }else{
                    if(_aGridMatrix[r, iCol].status == 1){
                        _aGridMatrix[r, iCol].oCard.showCard();
                        _aGridMatrix[r, iCol].status = 2;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Each call advances the foundation animation by one card and sends the next card of
        /// _aCardsToMoveSuit, so a run moves one card at a time. After the 13th card it resets the
        /// index, counts the run, flips the exposed card in _iLastCol and awards 100 × (difficulty
        /// + 1) points. It then ends the game at 8 runs or looks for another complete run.
        /// </summary>
        public void stackInSuit(CCard oCard){
            _iCurIndexCardMovingToSuit++;

            if(_iCurIndexCardMovingToSuit < 13){
                int iSuitCheck = _aCardsToMoveSuit[_iCurIndexCardMovingToSuit].getSuit();
                
                float fStackOffset = (_iFullSuitCounter * 13 * 0.01f) + (_iCurIndexCardMovingToSuit * 0.01f);
                
                _aCardsToMoveSuit[_iCurIndexCardMovingToSuit].moveToSuit(_aSuitPos[iSuitCheck].x, _aSuitPos[iSuitCheck].y, -fStackOffset );
                
            }else{
                _iCurIndexCardMovingToSuit = 0;
                _iFullSuitCounter++;
                _iTurnCardCont = 0;
                
                _bBlock = false;
                
                _turnCard(_iLastCol );
                
                _calculateScore(oCard, 100);

                // 104 cards make 8 runs of 13.
                if(_iFullSuitCounter == 8){
                    gameOver();
                }else{
                    _bBlock = false;
                    _checkScaleAllColumn();
                }
            }
        }

        /// <summary>
        /// Returns false when any column has an empty row 0, that is, when any column is empty;
        /// _turnDeck refuses to deal then.
        /// </summary>
        private bool _checkIfActiveDeck(){
            int iEmptyColumn = 0;
            for(int i=0; i<10; i++) {
                if(_aGridMatrix[0, i].status == 0) {
                    iEmptyColumn++;
                } 
            }
            
            if(iEmptyColumn > 0) { //THERE'S AN EMPTY COLUMN
                return false;
            } else {
                return true;
            }
        }
        
        /// <summary>
        /// Handles the release on the deck click area. It refuses while input is blocked, after
        /// five deals, or while a column is empty (then it shows a message). Otherwise it blocks
        /// input, makes the first activeDeck call, moves the click area to the next pile and deals
        /// the last ten deck cards, one per column, starting with column 0.
        /// </summary>
        private void _turnDeck(object aParam){
            
            if(_bBlock || _iDeckButtPos == 5){
                return;
            }
            
            if(!_checkIfActiveDeck()){
                CInterface.s_oInterface.setMessage(CLang.TEXT_DECK);
                return;
            }
            
            _bBlock = true;
            activeDeck();
            
            
            _iDeckButtPos++;
            // After the fifth deal the index is 5, past the last pile, so the area stays where it
            // is; the check above refuses later clicks.
            if(_iDeckButtPos < _aDeckPos.Length){
                _oDeckArea.transform.localPosition = _aDeckPos[_iDeckButtPos];
            } 

            List<LastCard> aLastCardPos = new List<LastCard>();
            
            // For each column, the target is the cell below its lowest face-up card, at a spot one
            // offset lower and 0.01 forward in z.
            for(int c = 0; c < 10; c++) {
                for(int r = _aGridMatrix.GetLength(0)-1; r >= 0; r--){
                    if(_aGridMatrix[r, c].status == 2) {
                        aLastCardPos.Add( 
                            new LastCard(_aGridMatrix[r, c].oCard,
                                         new Vector3(_aGridMatrix[r, c].oCard.getPos().x, 
                                             _aGridMatrix[r, c].oCard.getPos().y-_iStackCardOffset, 
                                             _aGridMatrix[r, c].oCard.getPos().z - 0.01f), 
                                         new logicPosition(r+ 1, c)));
                        break;
                    }else if(r == 0){
                        aLastCardPos.Add( new LastCard(null, new Vector3(0, 0, 0), new logicPosition(
                                                                                                     0,
                                                                                                     c)));
                    }
                }
            }
            
            
            //LAST CARD POS
            float fDispTime = 0.2f;
            float fDelay =  0.1f;
            float fDelayOffset = 0.1f;
            
            // The grid cells are filled at once as face-up while the animations start 0.1 apart
            // (0.1 to 1.0), so the grid is complete before the cards land.
            for(int i=0; i<10; i++) {            
                
                CCard oCard = _aDeckCard[_aDeckCard.Count - 1];
                _aGridMatrix[aLastCardPos[i].oLogicPos.row, i].oCard = oCard;
                _aGridMatrix[aLastCardPos[i].oLogicPos.row, i].status = 2;
                oCard.moveDeckCard(aLastCardPos[i].oPos.x, aLastCardPos[i].oPos.y , fDispTime, fDelay, aLastCardPos[i].oPos.z);
                
                fDelay += fDelayOffset;
                
                _aDeckCard.RemoveAt(_aDeckCard.Count-1);
            }
        }
        
        /// <summary>
        /// _turnDeck makes the first call. When the count reaches 11, the deal counts as finished:
        /// input unblocks, the click area comes back, the counter resets and the columns are
        /// checked for runs the deal completed. Below 11 the click area stays hidden.
        /// </summary>
        public void activeDeck(){
            _iDeckCardPlaced++;
            if(_iDeckCardPlaced == 11){
                _bBlock = false;
                _oDeckArea.gameObject.SetActive(true);  
                _iDeckCardPlaced = 0;
                
                _checkScaleAllColumn();
            }else{
                _oDeckArea.gameObject.SetActive(false);  
            }
        }
        
        /// <summary>
        /// Handles at most one complete run per call. For each column it takes the suit of the
        /// lowest face-up card and counts upward: ace, 2, 3 ... in that suit. A count of 14 means
        /// ace to king, so those 13 rows are emptied, the cards are listed ace first and the ace
        /// starts flying. stackInSuit calls this again after a run lands, so further runs follow
        /// one after another.
        /// </summary>
        public void _checkScaleAllColumn(){
            //ACTIVA SCALE CARDS FOR ALL COLUMN
            for(int c=0; c<10; c++){
                int iSuitToFind = 1;
                int iPosEndStack = (_aGridMatrix.GetLength(0)-1);
                int iSuit = 0;
                int iPosEndSameColor = _aGridMatrix.GetLength(0)-1;
                
                for(int j=_aGridMatrix.GetLength(0)-1; j>=0; j--){
                    if(_aGridMatrix[j, c].status == 2) {
                        
                        iSuit = _aGridMatrix[j, c].oCard.getSuit();
                        iPosEndSameColor = j;
                        break;
                    }
                }
                
                for(int r=iPosEndSameColor; r>=0; r--){
                    
                    if(_aGridMatrix[r, c].status == 2 && (_aGridMatrix[r, c].oCard.getRank() == iSuitToFind) 
                       &&  (_aGridMatrix[r, c].oCard.getSuit() == iSuit)){
                        
                        iSuitToFind++;
                        
                    }else{
                        break;
                    }
                }
                
                if(iSuitToFind == 14){
                    _bBlock = true;
                    
                    _iLastCol = c;
                    
                    // The ace is the lowest card, so the king sits 12 rows higher: an ace at row
                    // 17 puts the king at row 5.
                    iPosEndStack = iPosEndSameColor - 12;
                    
                    _iCurIndexCardMovingToSuit = 0;
                    
                    _aCardsToMoveSuit = new List<CCard>();
                    
                    for(int i=0; i<13; i++){
                        _aGridMatrix[iPosEndStack+12-i, c].status = 0;
                        _aCardsToMoveSuit.Add(_aGridMatrix[iPosEndStack+12-i, c].oCard);
                    }
                    
                    int iSuitToCheck = _aCardsToMoveSuit[_iCurIndexCardMovingToSuit].getSuit();
                    
                    float fStackOffset = (_iFullSuitCounter * 13 * 0.01f) + (_iCurIndexCardMovingToSuit * 0.01f);
                    
                    _aCardsToMoveSuit[_iCurIndexCardMovingToSuit].moveToSuit(_aSuitPos[iSuitToCheck].x, _aSuitPos[iSuitToCheck].y, -fStackOffset );
                    break;
                    
                }
            }
        }

        /// <summary>
        /// Gives the transform the current depth, then lowers the depth by 0.01, so each call gets
        /// a more negative z than all earlier calls.
        /// </summary>
        public void scaleDepth(Transform oCard){
            oCard.localPosition = new Vector3 (oCard.localPosition.x, oCard.localPosition.y, _iDepth);
            _iDepth -= 0.01f;
        }
        
        public void blockGame(bool bBlock){
            _bBlock = bBlock;
        }
        
        /// <summary>
        /// Restarts by asking CMain to load the game again.
        /// </summary>
        public void restartGame(){
            CMain.s_oMain.gotoSpiderGame();
        }
        /// <summary>
        /// Shows the final score on an end panel and clears _bStartGame.
        /// </summary>
        private void gameOver(){
            
            GameObject oEndPanel = Instantiate ((Resources.Load("prefab/Spider/EndPanel", typeof(GameObject)))) as GameObject;
            
            oEndPanel.GetComponent<CEndPanel>().show(_iScore); 
            
            _bStartGame = false;
        }
        
        /// <summary>
        /// The gain is scaled by difficulty; in medium (1), 100 points become 200. A bonus effect
        /// is spawned moving from the card's position to the score display.
        /// </summary>
        private void _calculateScore(CCard oCard, int iPoints){
            _iScore+=iPoints*(settings.s_iDifficultyMode+1);

            GameObject oScoreBonus = Instantiate ((Resources.Load("prefab/Spider/bonus_score", typeof(GameObject)))) as GameObject;
            oScoreBonus.GetComponent<CBonusScore>().add(iPoints*(settings.s_iDifficultyMode+1), oCard.transform.localPosition, CInterface.s_oInterface.getScorePos());
        }

        /// <summary>
        /// The score starts at 500, loses one point per valid move and never goes below 0.
        /// </summary>
        private void _removeScore(){
            _iScore--;
            if(_iScore<0){
                _iScore=0;
            }

            CInterface.s_oInterface.fadeScore(_iScore);
            
        }
        
        public void updateScore(){
            CInterface.s_oInterface.refreshScore(_iScore);
        }
        
        public float getTimeElaps(){
            return _iTimeElaps;
        }

        private void _updateMoves(){
            _iMoves++;
            CInterface.s_oInterface.fadeMove(_iMoves);
        }
        
        /// <summary>
        /// During the opening, once _aCard[51] reports it is placed, every 4th frame flips one
        /// column's bottom card: card 59 at row 4 column 4 first, card 50 at row 5 column 3 last.
        /// At frames 44, 56, 68 and 80, ten deck cards at a time move to piles 1..4, leaving cards
        /// 40..49 on pile 0 for the first deal. At frame 80, play starts.
        /// </summary>
        void Update () {

         	if(_bInitGame){  
	            if(_aCard[51].getPlaced()){
	                _iContAnim++;
	                
	                int iTime = 4;
	                
	                if(_iContAnim == iTime) {
	                    _aCard[59].showCard();
	                    _aGridMatrix[4, 4].status = 2;
	                }else if(_iContAnim == 2*iTime){
	                    _aCard[58].showCard();
	                    _aGridMatrix[4, 5].status = 2;
	                }else if(_iContAnim == 3*iTime){
	                    _aCard[57].showCard();
	                    _aGridMatrix[4, 6].status = 2;
	                }else if(_iContAnim == 4*iTime){
	                    _aCard[56].showCard();
	                    _aGridMatrix[4, 7].status = 2;
	                }else if(_iContAnim == 5*iTime){
	                    _aCard[55].showCard();
	                    _aGridMatrix[4, 8].status = 2;
	                }else if(_iContAnim == 6*iTime){
	                    _aCard[54].showCard();
	                    _aGridMatrix[4, 9].status = 2;
	                }else if(_iContAnim == 7*iTime){
	                    _aCard[53].showCard();
	                    _aGridMatrix[5, 0].status = 2;
	                }else if(_iContAnim == 8*iTime){
	                    _aCard[52].showCard();
	                    _aGridMatrix[5, 1].status = 2;
	                }else if(_iContAnim == 9*iTime){
	                    _aCard[51].showCard();
	                    _aGridMatrix[5, 2].status = 2;
	                }else if(_iContAnim == 10*iTime){
	                    _aCard[50].showCard();
	                    _aGridMatrix[5, 3].status = 2;
	                }else if(_iContAnim == 11*iTime){
	                    for(int i=0; i<10; i++) {
	                        _aDeckCard[39 - i].stackAndDeactive(_aDeckPos[1].x,  _aDeckPos[1].y, 1);
	                    }
	                }else if(_iContAnim == 14*iTime){
	                    for(int i=0; i<10; i++) {
	                        _aDeckCard[29 - i].stackAndDeactive(_aDeckPos[2].x,  _aDeckPos[2].y, 1);
	                    }
	                }else if(_iContAnim == 17*iTime){
	                    for(int i=0; i<10; i++) {
	                        _aDeckCard[19 - i].stackAndDeactive(_aDeckPos[3].x,  _aDeckPos[3].y, 1);
	                    }
	                }else if(_iContAnim == 20*iTime){
	                    for(int i=0; i<10; i++) {
	                        _aDeckCard[9 - i].stackAndDeactive(_aDeckPos[4].x,  _aDeckPos[4].y, 1);
	                    }
	                    
	                    _bInitGame = false;
	                    _bBlock = false;
	                    _oDeckArea.gameObject.SetActive(true);
	                }          
	            }
			}

            // The drag and release handlers run every frame, also during the opening, where both
            // return early.
            dragCard();
            
            if(Input.GetMouseButtonUp(0)){
                releaseCard();
            }

            // The timer runs from Start whatever the value of _bStartGame, and it is capped at
            // 5999.
            _iTimeElaps += Time.deltaTime;
            
            //CHECK TIME ELAPS MAX
            if(_iTimeElaps > 5999) {
                _iTimeElaps = 5999;
            }
        }
    }

    /// <summary>
    /// One board cell, holding a status and a card; the constructor's iLabel becomes the status.
    /// </summary>
    public class CGridMatrixCell {
        public int status;
        public CCard oCard;
        
        public CGridMatrixCell(int iLabel, CCard oCard) {
            this.status = iLabel;
            this.oCard = oCard;
        }
    }
}
