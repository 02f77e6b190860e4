/*
 * Runs a Klondike solitaire table in Unity. Start creates and shuffles 52 cards, deals 28 onto a
 * 7-column tableau and keeps 24 as the stock, and Update then reveals the last card of each column
 * before unlocking play. Board state lives in a 19x7 grid, indexed row first, whose cells are
 * EMPTY, ACTIVE (dealt face down) or SHOWN; _aCurRank tracks the next rank each foundation
 * accepts. A drag begins in pickCard, which copies the grabbed card or run into _aStackCard and
 * sets _bBlock; dragCard moves those copies each frame; releaseCard tries a foundation, then an
 * empty column for a king, then the tableau. The stock turns one card at a time in easy mode and
 * three otherwise, and scoring goes through updateScore, with a popup for -8 every 30 seconds of
 * play.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace klondike {

/// <summary>
/// Other scripts reach this component through s_oGame, which Start assigns, so it stays null until
/// this object has started.
/// </summary>
public class CGame : MonoBehaviour {

	public static CGame s_oGame;

	private bool _bInitGame = true;		// Verificar se o jogo foi inicializado;
	/// <summary>
	/// Set by pickCard and by both stock turn handlers. Cleared by releaseCard, autoMoveAce, the
	/// end of the opening reveal, or blockGame. While it is set, pickCard and the turn handlers
	/// ignore input.
	/// </summary>
	private bool _bBlock = true;		// bloquear jogadas durante construcao do jogo e qdo uma carta está sendo jogada;
	private bool _bStartGame;			// Flag para aumento do timer(cronometro) do jogo;
	private bool _bTouchActive;			// Verificar se foi feita alguma jogada no jogo antes de adicionar pontos no timer;
	/// <summary>
	/// Set by either snap method when a release lands on a foundation or an empty column.
	/// releaseCard reads it to skip the tableau check, then resets it.
	/// </summary>
	private bool _bBoardSnapped;		// Verificar se alguma carta foi jogada;
	private bool _bSecondStage;

    private int _iScore = 0;				// Score do jogo;
    private float _iTimer = 0f;				// Timer a cada 30 segundos remove pontos de score;
    private float _iTimeElaps = 0f;			// Tempo gasto no jogo;
    private int _iCardPoints;				// Valor de pontos box;
    /// <summary>
    /// Next z handed out by scaleDepth; reset to 0 when the stock is rebuilt or a new one-card pass
    /// starts.
    /// </summary>
    private float _iDepth = 0f;				// valor dos depth cards;
    private int _iCont = 0;					// Contador da animacao de inicio do jogo;
    /// <summary>
    /// Index in _aDeckCard of the turned card that can be played. It starts at -1 so the first
    /// one-card turn wraps to the top of the stock.
    /// </summary>
    private int _iTurnCardCont;				// Identificador da carta pra virar;
    private Vector3 _iCurPos;				// Posicao temporaria do stack;
    private Vector2 _iMouseOffset;			// Offset da posicao da carta pra posicao do mouse;
    private float _iStackCard;				// Valor a ser decrementado em y a cada stack de cards;
    /// <summary>
    /// The next three-card turn hides this many cards plus one. It is reset to 2 after each turn
    /// and lowered by _setActiveCard each time a turned card is played.
    /// </summary>
    private int _iCurActiveCard;			// Cartas visiveis do deck;
    /// <summary>
    /// Position in _aCardDeck3Index of the next group to turn; at -1 the next three-card turn
    /// rebuilds the stock.
    /// </summary>
    private int _iDeck3Cont;				// index do deck vector;
    private int[] _aBackCard;
    private Rect[] _aSnapKing;				// Rect's para Snap do REI no jogo;
    /// <summary>
    /// Next rank each suit's foundation accepts, from 1 for an ace up to 14 once the king is on.
    /// Moving a card off a foundation lowers it again.
    /// </summary>
    private int[] _aCurRank;				// Controla a atualizacao do valor da primeira carta dentro de cada slot do suit da escada;
    /// <summary>
    /// Next rank per suit that earns a foundation bonus. It only rises, so a card taken off a
    /// foundation and put back earns nothing the second time.
    /// </summary>
    private int[] _aScoreSuit;				// Array pra controlar pontuacao extra pra cada suit;
    private Vector2[] _aCardStartPos;		// Posicao inicial das cartas no tabuleiro do jogo;
    private Vector2[] _aSuitPos;			// Posicoes dos suits do jogo;
    private Vector2[] _aDeckPos;			// Posicoes do deck de cards;
    private Rect[] _aSuitRect;				// Rects para descobrir Snap's no stack de suits;
	private CGridMatrixCell[,] _aGridMatrix;// Matriz para mapear o board do klondike;

	private GameObject _oCardContainer;		// Nome do Container que contem todas as cartas criadas via instantiate;
	private CClickArea _oDeckArea;			// Area de click do deck;
	private CCard[] _aCard;					// Vector de cartas;
	private List<CCard> _aDeckCard;			// Cartas do Deck embaralhadas;
	private List<int> _aCardDeck3Index;		// Index usado pra armazenar indexes das cartas no Deck Vector;
	private List<CCard> _aStackCard; 		// Stack de cartas;
    private CCard _oTempCard;				// Carta temporaria pra controlar as cartas sendo jogadas no tabuleiro;
    private logicPosition _oStartLogicCardPos;// Posicao logica de onde a carta saiu pra construir o stack;

    void Start(){
		// Controle total do if-hell de jogadas no jogo;
		s_oGame = this;
		_bInitGame = true;
		_bBlock = true;
		_bBoardSnapped = false;
		_bStartGame = false;
		_bSecondStage = false;
		// VARIAVEIS GERAIS
		_aCard = new CCard[52];
		_aDeckCard = new List<CCard>();
		_aStackCard = new List<CCard>(); 
		// Pontuacao extra
		_aScoreSuit = new int[4];
		for (int i = 0; i < 4; i++){ _aScoreSuit[i] = 1; }
		_aCurRank = new int[4];
		for (int i = 0; i < 4; i++){ _aCurRank[i] = 1; }
		// Each column starts with an empty rect. A column joins king snapping only after
		// _checkBoard or _snapOnBoardKing gives it a card-sized rect because it has emptied.
		_aSnapKing = new Rect[7];
		for (int i = 0; i < 7; i++){ _aSnapKing[i] = new Rect(); }
		_aBackCard = new int[7];
		for (int i = 0; i < 7; i++){ _aBackCard[i] = i; }
    	// SCORE
    	_iScore = 0;
    	_iTimer = 0f;
    	_iTimeElaps = 0f;
    	_iCardPoints = 10;
		// DEPTH
    	_iDepth = 0f;
    	// STACK
		_iStackCard = 0.26f;
		_iCont = 0;
		_iTurnCardCont = -1;
		_iDeck3Cont = -1;
		_iCurActiveCard = 2;
		// OFFSET ENTRE CARTAS NO BOARD
		float offset1 = 0.11f;
		// POSICOES INICIAIS DAS CARTAS NO BOARD
		int iCont = 0;
		// Positions follow the deal order: row i, columns i to 6, with 1.11 units between columns
		// and 0.11 between rows. For example, entry 7 is row 1, column 1 at (7.35, 5.27).
		_aCardStartPos = new Vector2[28];
		for (int i = 0; i < 7; i++){
			for (int j = i; j < 7; j++){
				_aCardStartPos[iCont] = new Vector2(6.24f+j*111/100f,5.38f-i*offset1);
				iCont++;
			}
		}
		// Foundation slots are fixed per suit: _snapOnSuit only accepts a card on the slot whose
		// index equals its suit.
		_aSuitPos = new Vector2[4];
		_aSuitPos[0] = new Vector2(3.12f,3.15f);
		_aSuitPos[1] = new Vector2(4.23f,3.15f);
		_aSuitPos[2] = new Vector2(3.12f,1.58f);
		_aSuitPos[3] = new Vector2(4.23f,1.58f);
		_aSuitRect = new Rect[4];
		for (int i = 0; i < _aSuitPos.Length; i++){
			// Each foundation's drop rect is 0.86 by 1.34, offset from its slot position by half
			// of each size.
			_aSuitRect[i] = new Rect(_aSuitPos[i].x-0.43f,_aSuitPos[i].y+0.67f,0.86f,1.34f);
		}
		// Index 0 is the stock pile. Indices 1 to 3 are the fan for turned cards; the playable
		// card of a three-card turn lands on index 3.
		_aDeckPos = new Vector2[4];
		_aDeckPos[0] = new Vector2(3.12f,5.37f);
		_aDeckPos[1] = new Vector2(4.23f,5.37f);
		_aDeckPos[2] = new Vector2(4.43f,5.27f);
		_aDeckPos[3] = new Vector2(4.63f,5.17f);
		// CONTROLES DO JOGO
		_aGridMatrix = new CGridMatrixCell[19,7];
		for (int i = 0; i < 19; i++){
			for (int j = 0; j < 7; j++){
			_aGridMatrix[i,j] = new CGridMatrixCell((int)kCellStatus.EMPTY, null);
			}
		}
		_bTouchActive = false;

		_oCardContainer = transform.Find ("Board").Find ("CardContainer").gameObject;
		_oDeckArea = transform.Find ("Board").Find ("DeckClickArea").GetComponent<CClickArea>();
		// adicionar eventListeners para os clickAreas;
		if (settings.s_bEasyMode) {
			_oDeckArea.addEventListener (ctl_EventType.EVENT_RELEASE, _turnCard, new object[0]);
		} else {
			_oDeckArea.addEventListener (ctl_EventType.EVENT_RELEASE, _turn3Card, new object[0]);
		}
		// criacao e organizacao do deck;
		_shuffleCard();
		// criacao do tabuleiro do board;
		_setBoard();
   	}

	/// <summary>
	/// Adds the points, then spawns a popup that travels from the card to the score display. The
	/// displayed total changes only when updateVisualScore is called.
	/// </summary>
	private void _calculateScore(CCard oCard, int iPoints){
		updateScore(iPoints);
		GameObject bonus_score = Instantiate(Resources.Load("prefab/bonus_score", typeof(GameObject)) as GameObject);
		bonus_score.GetComponent<CBonusScore>().add(iPoints, oCard.transform.localPosition, CInterface.s_oInterface.getScorePos());
	}


	/// <summary>
	/// Pays only when the card's rank equals its suit's next unscored rank, then advances that
	/// rank. For example, placing the 3 of a suit whose counter is 3 pays and sets the counter to
	/// 4.
	/// </summary>
	private void _calculateScoreOnDeck(CCard oCard, int iPoint){
		if (_aScoreSuit[oCard.getSuit()] == oCard.getRank()){
			_calculateScore(oCard, iPoint);
			_aScoreSuit[oCard.getSuit()]++;
		}
	}

	/// <summary>
	/// Clamps at zero: a score of 5 given -8 becomes 0, not -3.
	/// </summary>
	public void updateScore(int iPoint){
		_iScore+= iPoint;
		if (_iScore < 0){ _iScore = 0;}
	}

	public void updateVisualScore(){
		CInterface.s_oInterface.refreshScore(_iScore);
	}

    /**
     * cria as cartas do jogo e embaralha
     */
    private void _shuffleCard() {
        // k is the suit index; it rises each time the rank wraps back to 1.
        int k = -1;

		CardInfo[] aCardInfo = new CardInfo[52];
		for(int i=0; i<52; i++){
			// Rank runs 1 to 13, and 13 comes from i+1 being a multiple of 13. For example, i=12
			// gives the 13 of suit 0, and i=13 gives rank 1 of suit 1.
			int rank = (i+1) % 13;
			if (rank == 1){
				k++;
			}
			else if (rank == 0){ rank = 13;}
			aCardInfo[i] = new CardInfo(i.ToString(), rank, k, true);
		}
		List<CardInfo> lTempCardInfo = new List<CardInfo>();
		for (int i = 0 ; i < aCardInfo.Length ; i ++){
			lTempCardInfo.Add(aCardInfo[i]);
		}
		List<CardInfo> li = new List<CardInfo>();
		// Drawing a random remaining entry and removing it gives every ordering an equal chance.
		while (lTempCardInfo.Count > 0) {
	        int randIndex = UnityEngine.Random.Range(0, lTempCardInfo.Count);
	        li.Add(lTempCardInfo[randIndex]);
	        lTempCardInfo.RemoveAt(randIndex);
	    }
		for (int i = 0 ; i < li.Count ; i ++){
			GameObject newCard = Instantiate(Resources.Load("prefab/Klondike/card", typeof(GameObject)) as GameObject);
			_aCard[i] = newCard.GetComponent<CCard>();
			// i/8 is integer division, so x and y shift by 0.01 only every eight cards. z falls by
			// 0.01 per card, so each card gets its own depth.
			_aCard[i].init(new Vector3(_aDeckPos[0].x-i/8/100f, _aDeckPos[0].y+i/8/100f, -0.01f*i), _oCardContainer, li[i].szFotogram, li[i].iRank, li[i].iSuit, li[i].bValue);
		}
	}
	
	public void blockGame(bool bBlock){
		_bBlock = bBlock;
	}


	/// <summary>
	/// Deals the last 28 cards of _aCard onto the tableau and makes the first 24 the stock.
	/// </summary>
	private void _setBoard(){
		float delay = 0f;
		float speed = 0.2f;
		float deltaDelay = 0.1f;

		// DISTRIBUICAO CARTAS DO DECK
		int index = _aCard.Length-1;
		// Card 51-i goes to position i, each starting 0.1 seconds after the one before. Card 24 is
		// dealt last, and Update waits on it.
		for (int i = 0 ; i < 28 ; i ++){
			_aCard[51-i].moveCard(_aCardStartPos[i].x, _aCardStartPos[i].y, speed, delay);
			_aCard[51-i].setType("board");
			delay += deltaDelay;
		}	

		// PREENCHIMENTO DA MATRIZ DO KLONDIKE
		for (int j = 0; j < 7; j++){
			for (int k = j; k < 7; k++){
				_aGridMatrix[j,k].oCard = _aCard[index];
				_aGridMatrix[j,k].status = (int)kCellStatus.ACTIVE;
				index--;
			}
		}

		// O valor 28 é o index da carta no deck array - depende do layout do klondike
		int iStartCardNumber = 28;
		// Popular um array da primeira carta do deck pra ultima
		for (int i = 0 ; i < 52 - iStartCardNumber ; i ++){
			_aDeckCard.Add (null);
		}
		// The list is sized first and then filled by index, so _aDeckCard[k] is _aCard[k] for k
		// from 0 to 23.
		for (int i = iStartCardNumber ; i < 52 ; i ++){
			_aDeckCard[51-i] = _aCard[51-i];
		}
	}


	/// <summary>
	/// Starts a drag. It copies the grabbed card, or for a tableau card the whole face-up run from
	/// it down, into new card objects in _aStackCard; releaseCard later places those copies.
	/// </summary>
	public void pickCard(CCard oCard, Vector3 oWorldPos){
		// Allows one drag at a time; releaseCard clears the flag.
		if (_bBlock){
			return;
		}
		else{
			_bBlock = true;
		}
		_iCurPos = new Vector3(oCard.getPos().x, oCard.getPos().y, oCard.getPos().z);
		// The offset keeps the cursor on the same point of the card while dragging.
		_iMouseOffset = new Vector2 (oWorldPos.x - _iCurPos.x, oWorldPos.y - _iCurPos.y);
		// A stock original stays in _aDeckCard but is hidden; _oTempCard keeps it so
		// setPreviousCardVisible can show it again.
		if (oCard.checkType() == "deck") { // Cartas no DECK VECTOR;
			CardInfo info = oCard.saveInfo();
			GameObject newCard = Instantiate(Resources.Load("prefab/Klondike/card", typeof(GameObject)) as GameObject);
			CCard temp = newCard.GetComponent<CCard>();
			temp.init(new Vector3(_iCurPos.x, _iCurPos.y, -1f), _oCardContainer, info.szFotogram, info.iRank, info.iSuit, info.bValue);
			_aStackCard.Add(temp);
			temp.setPointValue(oCard.saveInfo().bValue);
			temp.instantShow();	
			_oTempCard = oCard;
			oCard.setVisible(false);
		}
		else if (oCard.checkType() == "board"){ // Cartas no BOARD;
			// Saber o row/col da carta que esta sendo clicada;
			for (int i = 0; i < 7; i++){
				for (int j = _aGridMatrix.GetLength(0)-1;  j >= 0; j--){
					if (_aGridMatrix[j,i].oCard == oCard){
						_oStartLogicCardPos = new logicPosition(j,i);
					}
				}
			}
			// Counts face-up cells from the grabbed row to the bottom of the column. For example,
			// grabbing row 3 with rows 3 to 5 shown moves three cards.
			int iHowMany = 0;
			for (int i = _oStartLogicCardPos.row; i < _aGridMatrix.GetLength(0); i++){
				if (_aGridMatrix[i, _oStartLogicCardPos.col].status == (int)kCellStatus.SHOWN){
					iHowMany++;
				}
			}
			CardInfo[] info = new CardInfo[iHowMany];
			for (int i = 0; i < iHowMany; i++){
				info[i] = _aGridMatrix[_oStartLogicCardPos.row+i, _oStartLogicCardPos.col].oCard.saveInfo();
				print(oCard.getPointValue());
				print(info[i].bValue);
				GameObject newCard = Instantiate(Resources.Load("prefab/Klondike/card", typeof(GameObject)) as GameObject);
				CCard temp = newCard.GetComponent<CCard>();
				temp.init(new Vector3(_iCurPos.x, _iCurPos.y-i*_iStackCard, -1f), _oCardContainer, info[i].szFotogram, info[i].iRank, info[i].iSuit, info[i].bValue);
				_aStackCard.Add(temp);
				temp.setPointValue(info[i].bValue);
				// Unlike the other sources, tableau originals are unloaded. Their grid cells keep
				// pointing at them until the release writes the copies in or marks the cells
				// empty.
				_aGridMatrix[_oStartLogicCardPos.row+i, _oStartLogicCardPos.col].oCard.unload();
				temp.setType("board");
				temp.instantShow();
			}
		}
		else{ // Cartas entre um dos 4 suits;
			// Any other type is treated as a foundation card. Typing the copy "suit" makes
			// _snapOnSuit refuse to drop it back on a foundation.
			CardInfo info = oCard.saveInfo();
			GameObject newCard = Instantiate(Resources.Load("prefab/Klondike/card", typeof(GameObject)) as GameObject);
			CCard temp = newCard.GetComponent<CCard>();
			temp.init(new Vector3(_iCurPos.x, _iCurPos.y, -1f), _oCardContainer, info.szFotogram, info.iRank, info.iSuit, info.bValue);
			_aStackCard.Add(temp);
			temp.setPointValue(oCard.saveInfo().bValue);
			temp.setType("suit");
			temp.instantShow();
			_oTempCard = oCard;
			oCard.setVisible(false);
		}
	}


	// Drag and drop das cartas jogadas;
  	public void dragCard(){
		// Each copy sits 0.26 below the one before it with a slightly lower z, so a dragged run
		// keeps its fanned layout.
		if (!_bInitGame && _aStackCard.Count > 0){
			for (int i = 0; i < _aStackCard.Count; i++){
				Vector3 oCamScrCard = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				_aStackCard[i].setPos(oCamScrCard.x-_iMouseOffset.x, oCamScrCard.y - _iMouseOffset.y- i*_iStackCard, -1f-i*0.01f);
			}
		}
	}


	/// <summary>
	/// Drops the first dragged copy and shows the hidden original again. It relies on _oTempCard,
	/// which only stock and foundation picks set.
	/// </summary>
	public void setPreviousCardVisible(){
		if (_aStackCard.Count == 0){ return;}
		_aStackCard[0].unload();
		_aStackCard = new List<CCard>();
		_oTempCard.setVisible(true);
	}


	/// <summary>
	/// Targets are tried in a fixed order. A single card tries the foundations and a king tries the
	/// empty columns. If neither snapped, the tableau check runs, which also sends the card back
	/// when nothing matches.
	/// </summary>
	public void releaseCard(){
		if (!_bInitGame && _aStackCard.Count > 0){
			_bBlock = false;
		}
		else{return;}
		if (_aStackCard.Count == 1){
			_snapOnSuit(_aStackCard);
		}
		if (_aStackCard[0].getRank() == 13){
			_snapOnBoardKing(_aStackCard);
		}
		if (!_bBoardSnapped){
			_checkCardCollision(_aStackCard);

		}
		// Stock copies stay in the list after release; all others are dropped here.
		if (_aStackCard[0].checkType() != "deck"){
			_aStackCard = new List<CCard>();
		}
		_bBoardSnapped = false;
	}
	
	
	/// <summary>
	/// Destroys every inactive child of the card container.
	/// </summary>
	private void _destroyInactiveCards(){
		foreach (Transform child in _oCardContainer.transform) {
			if (!child.gameObject.activeSelf){
				Destroy(child.gameObject);
			}
		}
	}


	/**
	 * Bonificar o snap de uma slot + aproximar um pouco a carta pra ficar mais organizado;
	 */
	private void _snapOnSuit(List<CCard> oCard){
		// Picks the foundation rect that overlaps the dragged card by the largest area. The card
		// is accepted only if it is the next rank of that slot's suit and did not come from a
		// foundation.
		float fRealVal = 0f;
		int iSnapValue = -1;
		Rect recCurCard = oCard[0].getLogicRect();
		for (int i = 0; i < _aSuitRect.Length; i++){
			Rect recInt = ctl_utils.Intersect(recCurCard, _aSuitRect[i]);
			if (recInt.width != 0f && fRealVal < recInt.width*recInt.height){
				fRealVal = recInt.width*recInt.height;
				iSnapValue = i;
			}
		}
		if (iSnapValue < 0){ return;}
		if (oCard[0].getRank() == _aCurRank[oCard[0].getSuit()] && iSnapValue == oCard[0].getSuit() && oCard[0].checkType() != "suit"){
			// A z of -rank*0.01 gives each rank on the slot its own depth, lower for higher ranks.
			oCard[0].stackInPlace(_aSuitPos[iSnapValue].x, _aSuitPos[iSnapValue].y, -_aCurRank[oCard[0].getSuit()]*0.01f);
			_bBoardSnapped = true;
			_aCurRank[oCard[0].getSuit()]++;
			// The placed card is a copy, so the stock original at _iTurnCardCont is unloaded and
			// removed. In three-card mode, _setActiveCard then makes the next fanned card
			// playable.
			if (oCard[0].checkType() == "deck"){
				_aDeckCard[_iTurnCardCont].unload();
				_aDeckCard.RemoveAt(_iTurnCardCont);
				oCard[0].setType("suit");
				if (!settings.s_bEasyMode){ _setActiveCard();_calculateScoreOnDeck(oCard[0], 30);}
				else{ _calculateScoreOnDeck(oCard[0], 15);}
				oCard[0].setPointValue(false);
			}
			else if (oCard[0].checkType() == "board"){
				// Frees the source cell so _checkBoard can flip the card that was under it.
				_aGridMatrix[_oStartLogicCardPos.row, _oStartLogicCardPos.col].status = (int)kCellStatus.EMPTY;
				oCard[0].setType("suit");
				_checkBoard(oCard);
				if(settings.s_bEasyMode){ _calculateScoreOnDeck(oCard[0], 15);}
				else {_calculateScoreOnDeck(oCard[0], 30);	}
				oCard[0].setPointValue(false);
			}
		}

		// All four counters reach 14 only after every king is placed, and that ends the game.
		if (_aCurRank[0] == 14 && _aCurRank[1] == 14 && _aCurRank[2] == 14 && _aCurRank[3] == 14){
			gameOver();
		}
	}


	private void _snapOnBoardKing(List<CCard> oCard){
		// Moves a king, or a run headed by one, into the empty column whose rect overlaps it most.
		// Occupied columns hold empty rects.
		float fRealVal = 0f;
		int iSnapValue = -1;
		Rect recCurCard = oCard[0].getLogicRect();
		for (int i = 0; i < _aSnapKing.Length; i++){
			Rect recInt = ctl_utils.Intersect(recCurCard, _aSnapKing[i]);
			if (fRealVal < recInt.width*recInt.height){
				fRealVal = recInt.width*recInt.height;
				iSnapValue = i;
			}
		}
		if (iSnapValue < 0){ return;}
		if (oCard[0].checkType() == "deck"){
			// Entries 0 to 6 of _aCardStartPos are the row-0 positions of columns 0 to 6, so
			// iSnapValue serves as both column and position index.
			oCard[0].stackInPlace(_aCardStartPos[iSnapValue].x, _aCardStartPos[iSnapValue].y, 0f);
			_aGridMatrix[0, iSnapValue].status = (int)kCellStatus.SHOWN;
			_aGridMatrix[0, iSnapValue].oCard = oCard[0];
			_aGridMatrix[0, iSnapValue].oCard.setType("board");
			_aDeckCard[_iTurnCardCont].unload();
			_aDeckCard.RemoveAt(_iTurnCardCont);
			// Stock kings earn a flat 10, or 5 in easy mode, through _calculateScore with no
			// per-suit check.
			if (!settings.s_bEasyMode){ _setActiveCard();_calculateScore(oCard[0], 10); }
			else{  _calculateScore(oCard[0], 5);}
			oCard[0].setPointValue(false);
			_bBoardSnapped = true;
		}
		else if(oCard[0].checkType() == "board"){
			// Only cards still flagged by getPointValue add points. The flag is then cleared, so
			// moving the same card again pays nothing.
			int iAux = 0;
			for (int i = 0; i < oCard.Count; i++){
				// Card i goes to row i of the target column, and its matching source cell is
				// emptied.
				oCard[i].stackInPlace(_aCardStartPos[iSnapValue].x, _aCardStartPos[iSnapValue].y-i*_iStackCard, -i*0.01f);
				_aGridMatrix[i,iSnapValue].status = (int)kCellStatus.SHOWN;
				_aGridMatrix[i,iSnapValue].oCard = oCard[i];
				_aGridMatrix[i,iSnapValue].oCard.setType("board");
				_aGridMatrix[_oStartLogicCardPos.row+i, _oStartLogicCardPos.col].status = (int)kCellStatus.EMPTY;
				_bBoardSnapped = true;
				if (oCard[i].getPointValue()){
					oCard[i].setPointValue(false);
					if (!settings.s_bEasyMode){ iAux += 10;}
					else{iAux += 5;}
				}
			}
			if (iAux > 0){_calculateScore(oCard[0], iAux);}	
		}
		else{
			oCard[0].stackInPlace(_aCardStartPos[iSnapValue].x, _aCardStartPos[iSnapValue].y, 0f);
			_aGridMatrix[0, iSnapValue].status = (int)kCellStatus.SHOWN;
			_aGridMatrix[0, iSnapValue].oCard = oCard[0];
			_aGridMatrix[0, iSnapValue].oCard.setType("board");
			// A king taken from a foundation lowers that suit's expected rank back to 13.
			_aCurRank[oCard[0].getSuit()]--;
		}
		// If the move emptied the source column, that column becomes a king target again. The
		// target column's rect is cleared last so it stops taking kings.
		if (_aGridMatrix[0, _oStartLogicCardPos.col].status == (int)kCellStatus.EMPTY){
			_aSnapKing[_oStartLogicCardPos.col] = new Rect(_aCardStartPos[_oStartLogicCardPos.col].x-0.43f, _aCardStartPos[_oStartLogicCardPos.col].y+0.67f, 0.86f, 1.34f);
		}
		_checkBoard(oCard);
		_aSnapKing[iSnapValue] = new Rect();
	}


	/// <summary>
	/// Handles drops on the tableau. It finds the column whose lowest face-up card overlaps the
	/// dragged card most and accepts the move if that card is one rank higher and of the other
	/// colour. Otherwise the card or run goes back to where it was picked up.
	/// </summary>
	private void _checkCardCollision(List<CCard> oCard){
		int iCont = 0;
		List<Rect> recCard = new List<Rect>();
		List<LastCard> lCard = new List<LastCard>();
		// Scanning each column from the bottom and stopping at the first face-up card gives one
		// target per column. Columns with no face-up card add none, so indices into lCard and
		// recCard need not equal column numbers.
		for (int i = 0; i < 7; i++){
			for (int j = _aGridMatrix.GetLength(0)-1;  j >= 0; j--){
				if (_aGridMatrix[j,i].oCard && _aGridMatrix[j,i].status == (int)kCellStatus.SHOWN){
					recCard.Add(_aGridMatrix[j,i].oCard.getLogicRect());
					lCard.Add(new LastCard(_aGridMatrix[j,i].oCard, _aGridMatrix[j,i].oCard.getPos(), new logicPosition(j, i)));
					iCont++;
					break;
				}
			}
		}
		float fRealVal = 0f;
		int iSnapValue = -1;
		Rect recCurCard = oCard[0].getLogicRect();
		for (int i = 0; i < recCard.Count; i++){
			Rect recInt = ctl_utils.Intersect(recCurCard, recCard[i]);
			if (fRealVal < recInt.width*recInt.height){
				fRealVal = recInt.width*recInt.height;
				iSnapValue = i;
			}
		}
		if (iSnapValue < 0){ 
			if (oCard[0].checkType() == "deck"){
				oCard[0].returnInPlace(_iCurPos.x, _iCurPos.y, _iCurPos.z);		// FROM DECK TO FAIL
			}
			else if(oCard[0].checkType() == "board"){
				// Tableau copies go back into the source cells, replacing the originals pickCard
				// unloaded; cell statuses stay as they were.
				for (int i = 0; i < oCard.Count; i++){
					oCard[i].stackInPlace(_iCurPos.x, _iCurPos.y-i*_iStackCard, _iCurPos.z-i*0.01f);
					_aGridMatrix[_oStartLogicCardPos.row+i, _oStartLogicCardPos.col].oCard = oCard[i];
				}
			}
			else{ // FROM SUIT TO FAIL
				oCard[0].returnInPlace(_iCurPos.x, _iCurPos.y, _iCurPos.z);
				return;
			}
		}
		else if (lCard[iSnapValue].oCard.getRank() - oCard[0].getRank() == 1 && lCard[iSnapValue].oCard.getColor() != oCard[0].getColor()){
			if (oCard[0].checkType() == "deck"){ //FROM DECK SUCCESS
				// The card goes one step below and slightly in front of the target card, in the
				// grid cell under it.
				oCard[0].stackInPlace(lCard[iSnapValue].oPos.x, lCard[iSnapValue].oPos.y-_iStackCard, lCard[iSnapValue].oPos.z-0.01f);
				_aGridMatrix[lCard[iSnapValue].oLogicPos.row+1,lCard[iSnapValue].oLogicPos.col].status = (int)kCellStatus.SHOWN;
				_aGridMatrix[lCard[iSnapValue].oLogicPos.row+1,lCard[iSnapValue].oLogicPos.col].oCard = oCard[0];
				_aGridMatrix[lCard[iSnapValue].oLogicPos.row+1,lCard[iSnapValue].oLogicPos.col].oCard.setType("board");
				_aDeckCard[_iTurnCardCont].unload();
				_aDeckCard.RemoveAt(_iTurnCardCont);
				if (!settings.s_bEasyMode){ _setActiveCard();_calculateScore(oCard[0], 10); }
				else{ _calculateScore(oCard[0], 5);}
				oCard[0].setPointValue(false);
				return;
			}
			else if (oCard[0].checkType() == "board"){
				int iAux = 0;
				for (int i = 0; i < oCard.Count; i++){
					// Run cards fill rows row+1, row+2 and so on under the target, each emptying
					// its source cell.
					oCard[i].stackInPlace(lCard[iSnapValue].oPos.x, (lCard[iSnapValue].oPos.y-_iStackCard)-i*_iStackCard, lCard[iSnapValue].oPos.z-0.01f-i*0.01f);
					_aGridMatrix[_oStartLogicCardPos.row+i, _oStartLogicCardPos.col].status = (int)kCellStatus.EMPTY;
					_aGridMatrix[lCard[iSnapValue].oLogicPos.row+1+i, lCard[iSnapValue].oLogicPos.col].status = (int)kCellStatus.SHOWN;
					_aGridMatrix[lCard[iSnapValue].oLogicPos.row+1+i, lCard[iSnapValue].oLogicPos.col].oCard = oCard[i];
					Debug.Log("CARD NEED TO BE VALUATE?? " + oCard[i].getPointValue());
					// GAMBIARRA DO CHAOS 2: pontuacao duplicada ao ser jogada em cima do board
					if (oCard[i].getPointValue()){
						oCard[i].setPointValue(false);
						if (!settings.s_bEasyMode){ iAux += 10;}
						else{iAux += 5;}
					}
				}
				if (iAux > 0){_calculateScore(oCard[0], iAux);}	
			}
			else{ //FROM SUIT SUCCESS
				oCard[0].stackInPlace(lCard[iSnapValue].oPos.x, lCard[iSnapValue].oPos.y-_iStackCard, lCard[iSnapValue].oPos.z-0.01f);
				_aGridMatrix[lCard[iSnapValue].oLogicPos.row+1,lCard[iSnapValue].oLogicPos.col].status = (int)kCellStatus.SHOWN;
				_aGridMatrix[lCard[iSnapValue].oLogicPos.row+1,lCard[iSnapValue].oLogicPos.col].oCard = oCard[0];
				_aGridMatrix[lCard[iSnapValue].oLogicPos.row+1,lCard[iSnapValue].oLogicPos.col].oCard.setType("board");
				// A card taken from a foundation lowers that suit's expected rank, so the same
				// rank can be placed again later.
				_aCurRank[oCard[0].getSuit()]--;
				return;
			}
		}
		else{
			// On a mismatch, stock and foundation cards go back. A tableau run is laid out again
			// at its start, as in the no-overlap case.
			if (oCard[0].checkType() != "board"){
				oCard[0].returnInPlace(_iCurPos.x, _iCurPos.y, _iCurPos.z);
				return;
			}
			for (int i = 0; i < oCard.Count; i++){
				oCard[i].stackInPlace(_iCurPos.x, _iCurPos.y-i*_iStackCard, _iCurPos.z-i*0.01f);
				_aGridMatrix[_oStartLogicCardPos.row+i, _oStartLogicCardPos.col].oCard = oCard[i];
			}
		}
		// Reached by tableau moves and by a stock card with no overlap; _checkBoard ignores stock
		// cards.
		_checkBoard(oCard);
	}


	/// <summary>
	/// Runs after a card or run leaves a tableau column. It flips the new last card if it is face
	/// down, and re-arms the column's king rect if the column is now empty.
	/// </summary>
	private void _checkBoard(List<CCard> oCard){
		if (oCard[0].checkType() != "deck"){
			int iCont = _oStartLogicCardPos.col;
			// Scans the source column from the bottom. Empty cells are skipped, a face-up card
			// means nothing needs flipping, and the first face-down card is turned and marked
			// SHOWN.
			for (int i = _aGridMatrix.GetLength(0)-1; i >= 0; i--){
				if (_aGridMatrix[i, iCont].status == (int)kCellStatus.SHOWN) {
					break;
				}
				if (_aGridMatrix[i, iCont].status == (int)kCellStatus.ACTIVE){
					_aGridMatrix[i, iCont].oCard.showCard();
					_aGridMatrix[i, iCont].status = (int)kCellStatus.SHOWN;
					break;
				}
			}
			if (_aGridMatrix[0, iCont].status == (int)kCellStatus.EMPTY){
				_aSnapKing[iCont] = new Rect(_aCardStartPos[iCont].x-0.43f, _aCardStartPos[iCont].y+0.67f, 0.86f, 1.34f);
			}
		}
	}

	/// <summary>
	/// Sends a card straight to its foundation when it is its suit's next rank, either from the
	/// tableau or as the turned stock card. _setActiveCard calls it when the newly playable stock
	/// card is an ace.
	/// </summary>
	public void autoMoveAce(CCard oCard){
		List<CCard> temp = new List<CCard>();
		temp.Add(oCard);
		
		if (temp[0].getRank() == _aCurRank[oCard.getSuit()] && temp[0].checkType() == "board"){
			// No overlap test is used here; the slot is chosen by suit.
			temp[0].stackInPlace(_aSuitPos[temp[0].getSuit()].x, _aSuitPos[temp[0].getSuit()].y, 0f);
			// The grid position is looked up here because this path does not go through pickCard.
			for (int i = 0; i < 7; i++){
				for (int j = _aGridMatrix.GetLength(0)-1;  j >= 0; j--){
					if (_aGridMatrix[j,i].oCard == oCard){
						_oStartLogicCardPos = new logicPosition(j,i);
					}
				}
			}
			_aGridMatrix[_oStartLogicCardPos.row, _oStartLogicCardPos.col].status = (int)kCellStatus.EMPTY;
			temp[0].setType("suit");
			_checkBoard(temp);
			_aCurRank[oCard.getSuit()]++; 
			if (!settings.s_bEasyMode){
				_calculateScoreOnDeck(oCard, 30);
			}
			else{
				_calculateScoreOnDeck(oCard, 15);
			}
			oCard.setPointValue(false);
		}
		else if (oCard.getRank() == _aCurRank[oCard.getSuit()] && oCard.checkType() == "deck" && _aDeckCard[_iTurnCardCont].getRank() == 1){
			temp[0].stackInPlace(_aSuitPos[oCard.getSuit()].x, _aSuitPos[oCard.getSuit()].y, 0f);
			temp[0].setType("suit");
			_aDeckCard.RemoveAt(_iTurnCardCont);
			_aCurRank[oCard.getSuit()]++; 
			if (!settings.s_bEasyMode){ _setActiveCard();_calculateScoreOnDeck(oCard, 30);}
			else{ _calculateScoreOnDeck(oCard, 15);}
			oCard.setPointValue(false);
		}
		// Input is unblocked whether or not a move was made.
		_bBlock = false;
	}
	
	// JOGO NORMAL virando 3 de 1;
	private void _turn3Card(object aParam){
		// Turns the next group of up to three stock cards into the fan. Groups are stored as
		// indices into _aDeckCard, each naming the highest card of its group.
		if (_aDeckCard.Count == 0 || _bBlock){
			return;
		}

		// A negative _iDeck3Cont means a pass ended or none has started, so the stock is stacked
		// face down again and the groups are rebuilt.
		bool bRecycled = _iDeck3Cont < 0;
		if (_iDeck3Cont < 0){
			_iDepth = 0f;
			for (int i = 0; i < _aDeckCard.Count; i++){
				_aDeckCard[i].setBack();
				_aDeckCard[i].setVisible(true);
				_aDeckCard[i].setPos(_aDeckPos[0].x-i/8/100f, _aDeckPos[0].y-i/8/100f, -i*0.01f);
			}
			_aCardDeck3Index = new List<int>();
			// Updated na logica das cartas do deck pra ter certeza que as cartas são todas compriveis;
			for (int i = 0; i < Mathf.Ceil(_aDeckCard.Count/3f); i++){
				// One entry per group of three from the top. For example, 24 cards give 23, 20,
				// ..., 2, and 10 cards give 9, 6, 3, 0, where the last group holds one card.
				_aCardDeck3Index.Add(_aDeckCard.Count-1-i*3);
			}
			// After the ascending sort below, the last entry names the top group, so turning walks
			// from the end of the list to the start.
			_iDeck3Cont = _aCardDeck3Index.Count-1;
			// depuracao do array pra facilitar o trabalho;
			_aCardDeck3Index.Sort();
		}
		// Returns without turning when the groups were not just rebuilt, fewer than three cards
		// remain and there is only one group.
		if(!bRecycled && _aDeckCard.Count < 3 && _aCardDeck3Index.Count - 1 == 0)
			return;

		// The lowest card of the three stays playable; it lands on _aDeckPos[3].
		_iTurnCardCont = _aCardDeck3Index[_iDeck3Cont]-2;
		// With fewer than three cards in the stock, index 0 is the playable card.
		if(_aDeckCard.Count < 3){
			_iTurnCardCont = 0;
		}
		_bBlock = true;
		// The first group of a pass has no earlier fan to hide.
		if (_iDeck3Cont == _aCardDeck3Index.Count-1){
			// With three or fewer stock cards, all of them are fanned. The method returns here,
			// before _iCurActiveCard and _iDeck3Cont are updated below.
			if (_aDeckCard.Count < 4){
				for (int i = 0; i < _aDeckCard.Count; i++){
					_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].transform.localPosition = new Vector3(_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].transform.localPosition.x, _aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].transform.localPosition.y, -1f);
					_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].moveCard(_aDeckPos[i+1].x, _aDeckPos[i+1].y, 0.15f, 0f);	// desvirar a carta
					_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].showCard();	
					_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].setActive(false);		
				}
				// depois de todos moverem, a que eh pra interagir passa a interagir
				_aDeckCard[_iTurnCardCont].setActive(true);
				return;
			}
			for (int i = 0; i < 3; i++){
				// Setting z to -1 lifts each card off the stack before moveCard animates it to fan
				// slot i+1. Cards stay inactive until the playable one is enabled.
				_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].transform.localPosition = new Vector3(_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].transform.localPosition.x, _aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].transform.localPosition.y, -1f);
				_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].moveCard(_aDeckPos[i+1].x, _aDeckPos[i+1].y, 0.15f, 0f);	// desvirar a carta
				_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].showCard();	
				_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].setActive(false);		
				}
		}else{
			// Hides the previous fan, which sits just above this group's index. For example, with
			// group index 17 an untouched fan hides 18 to 20. After one play, RemoveAt has shifted
			// the rest down, so only 18 and 19 are hidden.
			for (int i = _iCurActiveCard+1, j = 0; i > j; j++){
				_aDeckCard[_aCardDeck3Index[_iDeck3Cont]+j+1].setVisible(false);
			}
			int check3 = 0;
			// The last group holds one to three cards, so its size is its index plus one and the
			// playable card is at index 0.
			if (_iDeck3Cont == 0){
				check3 = _aCardDeck3Index[_iDeck3Cont] + 1;
				_iTurnCardCont = 0;
			}else{
				check3 = 3;}
			for (int i = 0; i < check3; i++)
			{
				_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].transform.localPosition = new Vector3(_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].transform.localPosition.x, _aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].transform.localPosition.y, -1f);
				_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].moveCard(_aDeckPos[i+1].x, _aDeckPos[i+1].y, 0.15f, 0f);	// desvirar a carta
				_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].showCard();	
				_aDeckCard[_aCardDeck3Index[_iDeck3Cont]-i].setActive(false);	
			}
		}
		// Resets the count for the new fan and moves to the next group; reaching -1 makes the next
		// click rebuild the stock.
		_iCurActiveCard = 2;
		_aDeckCard[_iTurnCardCont].setActive(true);	// setar as cartas ativas, aqui seria setar a parte de baixo como interativa...
		_iDeck3Cont--; // diminuir quando a variavel de controle
	}
	
	/// <summary>
	/// Runs after a played stock card is removed in three-card mode. RemoveAt shifted the next
	/// fanned card into _iTurnCardCont, so that index is made playable unless the removed card was
	/// last in the list. A newly exposed ace goes straight to its foundation.
	/// </summary>
	private void _setActiveCard(){
		_iCurActiveCard--;
		if (_aDeckCard.Count == _iTurnCardCont){
			return;
		}
		_aDeckCard[_iTurnCardCont].setActive(true);
		if (_aDeckCard[_iTurnCardCont].getRank() == 1){
			autoMoveAce(_aDeckCard[_iTurnCardCont]);
		}
	}
	
	// JOGO NORMAL virando 1 carta;
	private void _turnCard(object aParam){
		// One-card turning walks _iTurnCardCont down through the stock. Going below 0 restarts at
		// the top with every card face down and stacked again.
		if (_aDeckCard.Count == 0 || _bBlock){
			return;
		}
		
		_iTurnCardCont--;
		if (_iTurnCardCont < 0){
			_iTurnCardCont = _aDeckCard.Count-1;
			for (int i = 0; i < _aDeckCard.Count; i++){
				_aDeckCard[i].setBack();
				_aDeckCard[i].setPos(_aDeckPos[0].x-i/8/100f, _aDeckPos[0].y+i/8/100f, -i*0.01f);
			}
		}
		if (_iTurnCardCont == _aDeckCard.Count-1){
			_iDepth = 0f;
		}
		_bBlock = true;
		// The card animates to the waste position and is lifted to z -1, the same depth used for
		// dragged cards.
		_aDeckCard[_iTurnCardCont].moveCard(_aDeckPos[1].x, _aDeckPos[1].y, 0.15f, 0f);
		_aDeckCard[_iTurnCardCont].transform.localPosition = new Vector3(_aDeckCard[_iTurnCardCont].transform.localPosition.x, _aDeckCard[_iTurnCardCont].transform.localPosition.y, -1f);
		_aDeckCard[_iTurnCardCont].showCard();
	}
	
	/// <summary>
	/// Gives the card the current _iDepth, then lowers it by 0.01, so successive calls get
	/// distinct, decreasing depths until the next reset.
	/// </summary>
	public void scaleDepth(Transform oCard){
		oCard.localPosition = new Vector3(oCard.localPosition.x, oCard.localPosition.y, _iDepth);
		_iDepth-=0.01f;
	}
	
	public float getTimeElaps(){
		return _iTimeElaps;
	}

	public void restartGame(){
		CMain.s_oMain.gotoKlondikeGame();
	}
		
	/// <summary>
	/// Shows the end panel with the final score, then stops the clock and the 30-second popups.
	/// </summary>
	private void gameOver(){
		GameObject oWinPanel;
		oWinPanel = Instantiate(Resources.Load("prefab/Klondike/EndPanel", typeof(GameObject)) as GameObject);
		oWinPanel.GetComponent<CEndPanel>().show(_iScore);
		_bStartGame = false;
	}
	
	void Update () {
		// animacao da carta no inicio do jogo e blocking das ultimas cartas pra todas as animacoes rolarem
		if (_bInitGame && _aCard[24].getPlaced()){
			_iCont++;
			int iTiming = 10;
			if (_iCont == 1){
				_aCard[51].showCard();
				_aGridMatrix[0,0].status = (int)kCellStatus.SHOWN;
			}
			else if (_iCont == 1*iTiming){
				_aCard[44].showCard();
				_aGridMatrix[1,1].status = (int)kCellStatus.SHOWN;
			}
			else if (_iCont == 2*iTiming){
				_aCard[38].showCard();
				_aGridMatrix[2,2].status = (int)kCellStatus.SHOWN;
			}
			else if (_iCont == 3*iTiming){
				_aCard[33].showCard();
				_aGridMatrix[3,3].status = (int)kCellStatus.SHOWN;
			}
			else if (_iCont == 4*iTiming){
				_aCard[29].showCard();
				_aGridMatrix[4,4].status = (int)kCellStatus.SHOWN;
			}
			else if (_iCont == 5*iTiming){
				_aCard[26].showCard();
				_aGridMatrix[5,5].status = (int)kCellStatus.SHOWN;
			}
			else if (_iCont == 6*iTiming){
				_aCard[24].showCard();
				_aGridMatrix[6,6].status = (int)kCellStatus.SHOWN;
				// Play unlocks and the clock starts only after the last reveal.
				_bInitGame = false;
				_bBlock = false;
				_bStartGame = true;
			}
		}
		// drag and drop das cartas;
		dragCard();
		// release das cartas - joga elas em algum lugar;
		if (Input.GetMouseButtonUp(0)){
			releaseCard();
		}
		
		// Update dos pontos por segundo, em caso de derrota ou vitoria nao dar mais refresh na tela;
		if (_bStartGame){
			// Tempo gasto no jogo;
			_iTimeElaps+= Time.deltaTime;
			// Forcar tempo abaixo de 100min;
			if (_iTimeElaps > 5999f){
				// Clamped at 5999 seconds, just under 100 minutes.
				_iTimeElaps = 5999f;
			}
			CInterface.s_oInterface.refreshTime(ctl_utils.formatTime3(_iTimeElaps));
			// Score desconta pontos;
			_iTimer+= Time.deltaTime;
			// Every 30 seconds of play, a score popup is spawned and given -8 through removeScore.
			if (_iTimer > 30f){
				_iTimer = 0f;
				GameObject bonus_score = Instantiate(Resources.Load("prefab/bonus_score", typeof(GameObject)) as GameObject);
				bonus_score.GetComponent<CBonusScore>().removeScore(-8);
			}
		}
	}
}

}
