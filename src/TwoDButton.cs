/*
 * Makes a sprite act as a button through 2D raycasts instead of UI events, and ignores input once
 * the level is GameOver. A press on its own collider dims it to alpha 0.9, scales it to 1.1 and
 * plays the click sound. On release it restores its look and invokes onClickEvent only if both the
 * press and the release landed on this collider.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class TwoDButton : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    public UnityEvent onClickEvent;
    private bool isPressed;
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver) return;

        if (Input.GetMouseButtonDown(0))
        {           
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);

            isPressed = hit.collider == GetComponent<Collider2D>();
            if (isPressed)
            {
                spriteRenderer.color = new Color(1, 1, 1, 0.9f);

                transform.DOScale(Vector3.one * 1.1f, 0.1f);

                ModuleManager.Instance.audioManger.PlayButtonClickAudio();
            }
        }
        else if (!Input.GetMouseButton(0))
        {
            // Runs on every mouse release, pressed or not, so the colour and scale reset also
            // applies to buttons that were never pressed.
            if (Input.GetMouseButtonUp(0))
            {
                spriteRenderer.color = new Color(1, 1, 1, 1f);

                transform.DOScale(Vector3.one, 0.1f);

                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);

                if (isPressed && hit.collider == GetComponent<Collider2D>())
                {
                    onClickEvent?.Invoke();
                }
            }
        }
    }
}
