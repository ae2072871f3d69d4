// Stand-in for the FingerGestures touch input library: the host raises the drag events that the
// library would detect from the screen.
using UnityEngine;

public class FingerGestures
{
    public delegate void FingerDragMoveEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);

    public static event FingerDragMoveEventHandler OnFingerDragMove;

    public static void RaiseFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        if (OnFingerDragMove != null) OnFingerDragMove(fingerIndex, fingerPos, delta);
    }
}
