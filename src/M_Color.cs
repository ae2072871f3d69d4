/*
 * Picks colours for a level from a shared palette. Each levelColorIndexs entry holds two indices
 * into Colors: x for index 0, and y for any other index. Levels past the end of the list wrap
 * around. Passing level -1 uses the current score level instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class M_Color : MonoBehaviour
{
    public Color[] Colors;
    public Gradient[] Gradients;
    public List<Vector2> levelColorIndexs;

    public static M_Color II;
    public static M_Color I
    {
        get { if (!II) { II = GameObject.Find("M_Color").GetComponent<M_Color>(); } return II; }
    }

    public Color GetColor(int index, int level = -1)
    {
        if (level == -1)
        {
            if (index == 0)
            {
                // Example: with 3 entries, level 5 gives (5-1)%3 = 1, the second entry. A level
                // below 1 gives a negative index.
                return Colors[(int)levelColorIndexs[(M_Score.I.Level - 1) % levelColorIndexs.Count].x];
            }
            else
            {
                return Colors[(int)levelColorIndexs[(M_Score.I.Level - 1) % levelColorIndexs.Count].y];
            }
        }
        else
        {
            if (index == 0)
            {
                return Colors[(int)levelColorIndexs[(level - 1) % levelColorIndexs.Count].x];
            }
            else
            {
                return Colors[(int)levelColorIndexs[(level - 1) % levelColorIndexs.Count].y];
            }
        }
    }

    void Awake()
    {
    }
}
