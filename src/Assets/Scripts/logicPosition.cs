// A cell of a game's logical board.
public class logicPosition {
	public int row;
	public int col;

	public logicPosition(int iRow, int iCol){
		row = iRow;
		col = iCol;
	}
}
