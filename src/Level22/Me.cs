/*
 * Player ship that the user drags horizontally along y = -6 within minMaxX. It fires a bullet from
 * a random prefab every 0.3 s until the game is over. Touching an Enemy-named object shows the sad
 * face, and Happy and Sad each swap the sprite for 200 ms before returning to normal.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Level22
{
    public class Me : SingletonMono<Me>
    {
        /// <summary>
        /// x is the left limit and y the right limit of horizontal movement.
        /// </summary>
        public Vector2 minMaxX;
        private bool isDrag = false;
        public List<GameObject> bulletPres;

        //Sprite
        public Sprite sad;
        public Sprite happy;
        public Sprite normal;


        private SpriteRenderer spriteRenderer;


        public bool isSad = false;
        private void Start()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            // The first shot comes after 0.3 s, then one every 0.3 s. CreateBullet skips firing
            // once the game is over, since InvokeRepeating keeps calling it.
            InvokeRepeating("CreateBullet", 0.3f, 0.3f);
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
                // A drag begins only when the press hits this object's own collider; the raycast
                // from the mouse's world point along +z finds what is under the cursor.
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


            // Clamps x to minMaxX and pins y to -6 every frame; for example, with minMaxX (-2, 2),
            // a drag to x = 3 ends at (2, -6, 0).
            if (transform.position.x < minMaxX.x)
            {
                transform.position = new Vector3(minMaxX.x, -6, 0);
            }else if (transform.position.x > minMaxX.y)
            {
                transform.position = new Vector3(minMaxX.y, -6, 0);
            }
            transform.position = new Vector3(transform.position.x, -6, 0);

        }

        void CreateBullet()
        {
            if (StaticConstVariable.baseLevelMgr.GameState==GameState.GameOver)
            {
                return;
            }

            var go = Instantiate(bulletPres[Random.Range(0, bulletPres.Count)]);
            go.transform.position = transform.position;
            // Bullets spawn at the player's x and y, but at z = 0.5.
            go.transform.position = new Vector3(go.transform.position.x,go.transform.position.y,0.5f);
            go.gameObject.SetActive(true);
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.gameObject.name.Contains("Enemy"))
            {
                Sad();
            }
        }

        public void Happy()
        {
            spriteRenderer.sprite = happy;
            ModuleManager.Instance.timeManager.AddSchedule(() =>
            {
                spriteRenderer.sprite = normal;
            },200);
        }
        public void Sad()
        {
            // isSad stays true after the face returns to normal.
            isSad = true;
            spriteRenderer.sprite = sad;
            ModuleManager.Instance.timeManager.AddSchedule(() =>
            {
                spriteRenderer.sprite = normal;
            },200);
        }
    }
}
