/*
 * One grid cell that pairs a status code with the card it holds.
 */
using UnityEngine;

namespace freecell{
public class CGridMatrixCell{
    public int status;
    public CCard oCard;
    
    public CGridMatrixCell (int iLabel, CCard oCard){    
        status  = iLabel;
        this.oCard  = oCard;
    }
 }
}
