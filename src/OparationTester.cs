/*
 * Calls SelectPlayer once, on the first Update.
 */
using UnityEngine;

public class OparationTester : MonoBehaviour
{
    private bool isFirst = true;

    private string moveData = string.Empty;

    void Update()
    {
        // isFirst is cleared after the call, so later frames skip it.
        if ( isFirst )
        {
            SelectPlayer();
            isFirst = false;
        }
    }

    void OnGUI()
    {
    }

    void SelectPlayer()
    {
    }
}
