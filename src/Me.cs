using UnityEngine;

public class Me : MonoBehaviour
{
    private float initX;

    public float endX = 5;

    SpriteRenderer spriteRenderer;

    // Start is called before the first frame update
    void Start()
    {
        // Start position along x, recorded when the object starts.
        initX = transform.position.x;
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void GotoRight()
    {
    }

    public void GotoLeft()
    {
    }
}
