/*
 * Slides the object down at 2 units per second in its own space each frame, and stops once the
 * game is over.
 */
using UnityEngine;

namespace Level21
{
    public class Move : MonoBehaviour
    {
        private float speed = 2;
        
        // Update is called once per frame
        
        void Update()
        {
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver)
            {
                return;
            }
            transform.Translate(Vector3.down *Time.deltaTime* speed);
        }
    }
}
