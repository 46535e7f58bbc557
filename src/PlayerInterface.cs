using UnityEngine;

public class PlayerInterface : MonoBehaviour
{
    /// <summary>
    /// Made anew, full, each time the interface is built.
    /// </summary>
    public static Life life { get; private set; }

    void Awake()
    {
        life = new Life();
    }

    public class Life
    {
        public int value = PlayerCommon.defaultLife;

        public int max { get { return PlayerCommon.defaultLife; } }
    }
}
