/*
 * Loads an actor prefab by type and name, instantiates it and returns its T component; type Enemy
 * with name Tonmato loads Enemy/Tonmato/Tonmato.
 */
using UnityEngine;

public static class ActorGenerator
{
    public static T Create<T>(string type, string name) where T : Actor
    {
        //type, nameの情報からActorViewを読み込み
        GameObject original = Resources.Load<GameObject>
            (string.Format("{0}/{1}/{1}", type, name));

        //プレファブのインスタンスを生成する
        GameObject instance = Object.Instantiate(original) as GameObject;

        return instance.GetComponent<T>();
    }
}
