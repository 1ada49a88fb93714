/*
 * Player character that the user drags left and right along a fixed line at y = -8, catching
 * falling blocks. A trigger with a Red-named object lowers the progress bar by 0.1, and a
 * Green-named one raises it by 0.1. Each shows a sad or happy face and effect, and every touched
 * object is hidden. Input stops once the game state is GameOver.
 */
using UnityEngine;

namespace Level21
{
    public class Me : MonoBehaviour
    {
        public Sprite happy;
        public Sprite sad;
        public Sprite normal;
        private SpriteRenderer spriteRenderer;
        private bool isDrag = false;
        public GameObject happyEffectPre;
        public GameObject sadEffectPre;

        private void Start()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            spriteRenderer.sprite = normal;
        }
        
        
        private void OnTriggerEnter2D(Collider2D collision)
        {
            // Matching is by substring of the object's name, so a name containing both words
            // counts as Red.
            if (collision.gameObject.name.Contains("Red"))
            {
                SingletonMono<Mgr>.Instance.UpdateProgress(-0.1f);
                spriteRenderer.sprite = sad;
                var effect = Instantiate(sadEffectPre);
                // The sad effect is placed at the world origin, while the happy effect is parented
                // to the player.
                effect.transform.position = Vector3.zero;
                effect.SetActive(true);
            }else if (collision.gameObject.name.Contains("Green"))
            {
                SingletonMono<Mgr>.Instance.UpdateProgress(+0.1f);
                spriteRenderer.sprite = happy;
                var effect = Instantiate(happyEffectPre);
                effect.transform.SetParent(transform, false);
                effect.transform.localPosition = Vector3.zero;
                effect.SetActive(true);
                
            }

            collision.gameObject.SetActive(false);
            // Any touched object is hidden, even one matching neither name, and the face returns
            // to normal 500 ms later.
            ModuleManager.Instance.timeManager.AddSchedule(() => { spriteRenderer.sprite = normal; }, 500);
        }

        void Update()
        {
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver)
            {
                return;
            }
            
            if (Input.GetMouseButtonDown(0))
            {
                var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
                // Dragging starts only when the press lands on this object's own collider.
                if (hit.collider == GetComponent<Collider2D>())
                {
                    isDrag = true;
                }
            }else if (Input.GetMouseButton(0))
            {
                if (isDrag)
                {
                    var mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
                    transform.position = Camera.main.ScreenToWorldPoint(mousePos); //将鼠标坐标转换为世界坐标
                    transform.position = new Vector3(transform.position.x, transform.position.y, 0);

                }
            }else if (Input.GetMouseButtonUp(0))
            {
                isDrag = false;
            }


            // After any drag, x is clamped to [-4.5, 4.5] and y is pinned to -8; for example,
            // dragging to x = 5.2 leaves the player at (4.5, -8, 0).
            if (transform.position.x < -4.5f)
            {
                transform.position = new Vector3(-4.5f, -8, 0);
            }else if (transform.position.x > 4.5f)
            {
                transform.position = new Vector3(4.5f, -8, 0);
            }
            transform.position = new Vector3(transform.position.x, -8, 0);

        }
    }
}
