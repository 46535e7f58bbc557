/*
 * Adds a debug GUI button, drawn through Debuglog's event, that deletes all PlayerPrefs keys when
 * clicked.
 */
using UnityEngine;

public class ResetSaveData : MonoBehaviour
{
    void Awake()
    {
        Debuglog.OnDrawGUI += OnDrawGUI;
    }

    void OnDestroy()
    {
        Debuglog.OnDrawGUI -= OnDrawGUI;
    }

    void OnDrawGUI()
    {
        if (GUILayout.Button("Reset Save Data"))
        {
            PlayerPrefs.DeleteAll();
        }
    }
}
