using UnityEngine;
using UnityEngine.UI;

namespace freecell{
// The freecell game's interface: score, moves, messages, restart and exit.
public class CInterface : CGameInterface {
	public static CInterface s_oInterface;

	private Text _oMoves;

	void Awake(){
		s_oInterface = this;
		init(_onRestart);
		_oMoves = _getText("moves");
		refreshScore(500);
		refreshMoves("0");
	}

	public void refreshMoves(string szMoves){
		_oMoves.text = szMoves;
	}

	private void _onRestart(params object[] aParam){
		CGame.s_oGame.restartGame();
	}
}
}
