/*
 * Holds one puzzle block's grid position, orientation, length, tile kind and id as a serializable
 * record; the full constructor also sets forHash from one coordinate.
 */
using UnityEngine;
using System;

[Serializable]
public class Block
{
    public int length;

    public int x;
    public int y;
    public int id;
    public bool isHorizontal;

    public bool isPrisoner = false;

    public float minPoint;
    public float maxPoint;

    public Block Instance;

    public BoardData.TileKind kind;

    public int forHash = 0;

    public Block()
    {

    }
    public Block(int _x, int _y, int _id, bool _isHorizontal, BoardData.TileKind _kind, int _length)
    {
        id = _id;
        y = _y;
        x = _x;
        isHorizontal = _isHorizontal;
        kind = _kind;
        length = _length;
        // Horizontal blocks take x and vertical ones take y. For example, a block at x=2, y=5 gets
        // forHash 2 when horizontal and 5 when vertical.
        if (isHorizontal)
            forHash = x;
        else
            forHash = y;
    }

}
