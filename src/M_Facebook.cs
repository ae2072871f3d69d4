/*
 * All three callbacks are empty, so this component does nothing.
 */
using UnityEngine;

public class M_Facebook : MonoBehaviour
{
    private void Start()
    {
    }

    void OnInitComplete()
    {
    }

    void OnHideUnity(bool isGameShown)
    {
    }
}
