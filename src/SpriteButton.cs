/*
 * A sprite that counts how many consecutive frames a touch has stayed on it. Each BeforeUpdate
 * builds a hit rectangle of the sprite's pixel size centred on its local position. With no touch
 * it resets. On the first touch frame it sets the start flag, and after that it counts frames
 * while the touch stays inside.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteButton : ManagedBehaviour
{
    private SpriteRenderer spriteRenderer;

    public bool isBeginButton;

    public Sprite sprite
    {
        get { return spriteRenderer.sprite; }
        set { spriteRenderer.sprite = value; }
    }
    public int touchCount { get; private set; }

    protected override void BehaviourInitialize()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        gameObject.layer = GameLayer.guiLayer;
        transform.localScale = new Vector3(100f, 100f, 100f);
    }
    protected override void BeforeUpdate()
    {
        // Only the size of sprite.rect is used; its position is replaced, so the area is centred
        // on localPosition and ignores the scale set in BehaviourInitialize.
        Rect touchArea = sprite.rect;
        touchArea.x = transform.localPosition.x - touchArea.width / 2;
        touchArea.y = transform.localPosition.y - touchArea.height / 2;

        if (Touch2D.touchFrameCount == 0)
        {
            isBeginButton = false;
            touchCount = 0;
            return;
        }

        if (Touch2D.touchFrameCount == 1)
        {
            if (touchArea.Contains(Touch2D.touchVirtualPosition))
            {
                isBeginButton = true;
                touchCount = 1;
            }
            else
            {
                touchCount = 0;
                isBeginButton = false;
            }
        }
        else
        {
            // isBeginButton keeps its first-frame value here, so it records whether the touch
            // began on this button; moving off the button resets only touchCount.
            if (touchArea.Contains(Touch2D.touchVirtualPosition))
                touchCount++;
            else
                touchCount = 0;
        }
    }
}
