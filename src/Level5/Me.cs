/*
 * Player that slides sideways while the mouse is dragged, loses on any trigger contact, and wins
 * once Fall finishes its drop.
 */
using DG.Tweening;
using UnityEngine;

namespace Level5
{
    public class Me : MonoBehaviour
    {
        private float endX;
        private float intX;
        public float speed = 4;

        void Update()
        {
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver) return;
            if (Input.GetMouseButtonDown(0))
            {
                intX = Input.mousePosition.x;
            }
            else if (Input.GetMouseButton(0))
            {
                endX = Input.mousePosition.x;
                // Movement is the horizontal pixel change since the last frame times deltaTime and
                // speed. For example, 20 pixels at 60 fps with speed 4 moves about 20 × 0.0167 × 4
                // = 1.33 units.
                transform.position += new Vector3((endX - intX), 0, 0) * Time.deltaTime * speed;
                intX = Input.mousePosition.x;
            }
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver) return;
            // Setting GameOver first stops later contacts, this input and the road, so the defeat
            // is reported once.
            StaticConstVariable.baseLevelMgr.GameState = GameState.GameOver;
            StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat0);
        }

        public void Fall()
        {
            // Drops to y = -5.27 over one second, then reports Victory0. RoadCtrl sets GameOver
            // before calling this, so a trigger contact during the fall is ignored.
            transform.DOMoveY(-5.27f, 1).onComplete = () =>
            {
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
            };
        }
    }
}
