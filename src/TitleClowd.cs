using UnityEngine;

/// <summary>
/// A cloud of the title: it drifts right and destroys itself once it has left the screen.
/// </summary>
public class TitleClowd : MonoBehaviour
{
    [SerializeField]
    private float speed;

    public void RndPosition()
    {
        Transformer.SetLocalPosition(transform, new Vector2(
            Random.Range(-Window.resolution.x, Window.resolution.x) / 2f,
            Random.Range(-Window.resolution.y, Window.resolution.y) / 2f));
    }

    void Update()
    {
        transform.localPosition += new Vector3(speed, 0, 0);

        if (transform.localPosition.x - this.GetSpriteRenderer().sprite.rect.width / 2f > Window.resolution.x / 2f)
        {
            Destroy(gameObject);
        }
    }
}
