using UnityEngine;

/// <summary>
/// Keeps a pooled emoji above its owner: it follows the owner's position at the given height and
/// takes the owner's scale times scale.
/// </summary>
public class EmojisMoveCtrl : MonoBehaviour
{
    Transform owener;
    float scale = 1f;
    float height;

    public void SetTarget(Transform owener, float scale, float height)
    {
        this.owener = owener;
        this.scale = scale;
        this.height = height;
    }

    void Update()
    {
        if (owener == null)
            return;

        // Hides itself with its owner.
        if (owener.gameObject.activeSelf == false)
        {
            transform.gameObject.SetActive(false);
        }

        transform.position = owener.position + Vector3.up * height;
        transform.localScale = owener.localScale * scale;
    }
}
