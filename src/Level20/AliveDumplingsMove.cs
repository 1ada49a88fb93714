/*
 * Drives a raw dumpling drifting in the pot. Start randomises its motion and spawn x, then
 * schedules the switch to its cooked state, after which CookedDumplingsMove takes over and this
 * component is disabled.
 */
using UnityEngine;

namespace Level20
{
    public class AliveDumplingsMove : MonoBehaviour
    {
        public float speedX = 1f;
        public float speedY = 1f;
        public float speedXX = 1f;
        public float time;

        public Sprite cookedSprite;
        void Start()
        {
            // Random.Range(0, 2) yields 0 or 1, so each direction is equally likely; the speed
            // magnitude is 0.2–0.4 either way.
            if (Random.Range(0, 2) == 0)
            {
                speedX = Random.Range(0.2f, 0.4f);
            }
            else
            {
                speedX = Random.Range(-0.4f, -0.2f);
            }
            speedY = Random.Range(0.2f, 0.4f);
            speedXX = Random.Range(1f, 3f);
            transform.localPosition = new Vector3(Random.Range(-3.36f, 3.36f), transform.localPosition.y, transform.localPosition.z);
            // The 5–8 roll is scaled by 1000 and truncated, so a roll of 6.4237 gives a delay of
            // 6423.
            ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() => 
            {
                GetComponent<SpriteRenderer>().sprite = cookedSprite;
                this.enabled = false;
                this.gameObject.GetComponent<CookedDumplingsMove>().enabled = true;
            }), (int)(Random.Range(5f, 8f) * 1000f));
        }
        void Update()
        {
            transform.Translate(Vector3.right * Time.deltaTime * speedX);
            time += speedXX * Time.deltaTime;
            // time advances by speedXX per second, so the vertical step follows a sine wave whose
            // speed peaks at speedY.
            transform.Translate(Vector3.up * Mathf.Sin(time) * Time.deltaTime * speedY);

            // Bounces off the same ±3.36 range used for the spawn x, heading back inwards once the
            // edge has been crossed.
            if (transform.localPosition.x > 3.36f)
            {
                speedX = -Mathf.Abs(speedX);
            }
            else if (transform.localPosition.x < -3.36f)
            {
                speedX = Mathf.Abs(speedX);
            }
        }
    }
}
