/// <summary>
/// Serializable data for one cell: its grid slot, the board size, the picture size and the cell
/// size.
/// </summary>
[System.Serializable]
public class DC_Cell
{
    public int posX;
    public int posY;
    public int sizeBoardX;
    public int sizeBoardY;
    public float sizePictX;
    public float sizePictY;
    public int sizeCellX;
    public int sizeCellY;
}
