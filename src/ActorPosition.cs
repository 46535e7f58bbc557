/*
 * Reads an actor's position as 2D vectors in world, parent-local or main-camera-relative space,
 * and routes every write through Transformer.
 */
using UnityEngine;

public class ActorPosition {
    private readonly Actor actor;
    public ActorPosition(Actor actor) {
        this.actor = actor;
    }

    public Vector2 global {
        get {
            return actor.transform.position;
        }
        set {
            Transformer.SetPosition(actor.transform, value);
        }
    }

    public Vector2 local {
        get {
            return actor.transform.localPosition;
        }
        set {
            Transformer.SetLocalPosition(actor.transform, value);
        }
    }

    public Vector2 screen {
        get {
            // Z is dropped by the Vector2 conversion; an actor at (5,3) with the camera at (2,1)
            // gives (3,2).
            return actor.transform.position - Camera.main.transform.position;
        }
        set {
            // Reverses the getter's subtraction.
            Transformer.SetPosition(actor.transform, (Vector2)Camera.main.transform.position + value);
        }
    }
}
