using UnityEngine;

namespace klondike{
// Status of a cell of the klondike board.
public enum kCellStatus{
	EMPTY = 0,
	ACTIVE = 1,		// face down
	SHOWN = 2		// face up
}

public class CGridMatrixCell{
	public int status;
	public CCard oCard;

	public CGridMatrixCell (int iLabel, CCard oCard){
		status = iLabel;
		this.oCard = oCard;
	}
}
}
