/*
 * On each GUI pass, sets a gray GUI color, lets OnDrawGUI subscribers draw their controls, then
 * shows the accumulated log as one label.
 */
using UnityEngine;
using System;

public class Debuglog : MonoBehaviour
{
    static string log = string.Empty;

    public static event Action OnDrawGUI = () => {};

    public static void Add(object log)
    {
        // Prepends, so the newest entry appears first.
        Debuglog.log = log.ToString() + '\n' + Debuglog.log;
    }

    public static void Clear()
    {
        log = string.Empty;
    }

    void OnGUI()
    {
        GUI.color = new Color(127f / 255f, 127f / 255f, 127f / 255f);
        OnDrawGUI();
        GUILayout.Label(log, GUILayout.ExpandWidth(true), GUILayout.ExpandHeight(true));
    }
}
