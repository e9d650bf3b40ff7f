/*
 * Serializable data holding a list of integer joints and a list of boolean invs.
 */
using System.Collections.Generic;

[System.Serializable]
public class DC_CellDraw
{
    public List<int> joints;
    public List<bool> invs;
}
