/*
 * Scales this object uniformly each frame to the value of an AnimationCurve at the current game
 * time. Scaling can be paused, which resets the scale to 1, and resumed.
 */
using System.Collections;
using UnityEngine;

public class UIScale : MonoBehaviour
{
    public float minScale = 0.8f;
    public float maxScale = 1.3f;
    public float speed = 1;


    public AnimationCurve cure;

    private Vector3 maxVector;

    private Vector3 minVector;
    private bool isAnimate = true;

    public void StopAnimate()
    {
        transform.localScale = Vector3.one;
        isAnimate = false;
    }

    public void StartAnimate()
    {
        isAnimate = true;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    private void Update()
    {
        if (!isAnimate)
        {
            return;
        }

        // Uses absolute game time, so the curve's wrap mode decides what happens after its last
        // key. A curve value of 1.2 gives a scale of (1.2, 1.2, 1.2).
        transform.localScale = cure.Evaluate(Time.time) * Vector3.one;
    }

    IEnumerator ButtonEffect()
    {
        while (isAnimate)
        {
            yield return null;

            // Grows by speed per second, clamps at maxScale or minScale, and flips the sign of
            // speed there, so the scale bounces between the two bounds until isAnimate is false.
            transform.localScale += Vector3.one * speed * Time.deltaTime;

            if (transform.localScale.x >= maxScale)
            {
                transform.localScale = new Vector3(maxScale, maxScale, maxScale);
                speed = -speed;
            }
            else if (transform.localScale.x <= minScale)
            {
                transform.localScale = new Vector3(minScale, minScale, minScale);
                speed = -speed;
            }

        }
    }

    private void FixedUpdate()
    {
    }
}
