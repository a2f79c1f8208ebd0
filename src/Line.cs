/*
 * Links two ids to a GameObject and stores the ids in ascending order, so Line(7, 3, go) and
 * Line(3, 7, go) both get FromId 3 and ToId 7; IsVisible starts false.
 */
using UnityEngine;

public class Line
{
    public int FromId;
    public int ToId;

    public GameObject GameObject;
    public bool IsVisible;

    public Line( int fromId, int toId, GameObject gameObject)
    {
        if(fromId > toId)
        {
            int tmp = toId;
            toId = fromId;
            fromId = tmp;
        }
        FromId = fromId;
        ToId = toId;
        GameObject = gameObject;
        IsVisible = false;
    }
}
