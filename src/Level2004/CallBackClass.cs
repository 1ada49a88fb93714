using UnityEngine;

namespace Level2004
{
    public class CallBackClass : MonoBehaviour
    {
        public GameObject pencil;
        public GameObject eraser;
        
        
        public GameObject weapon;
        public GameObject box;

        /// <summary>
        /// Combining pencil and eraser blocks input while its clip plays and hides both. make_weapon
        /// then reveals the weapon.
        /// </summary>
        public void make_weapon_start(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            StaticConstVariable.baseLevelMgr.GameState = GameState.GamePlayingAnim;
            pencil.gameObject.SetActive(false);
            eraser.gameObject.SetActive(false);
        }

        public void make_weapon(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            weapon.gameObject.SetActive(true);
        }


        /// <summary>
        /// The closed box is hidden as the opening clip starts.
        /// </summary>
        public void openBox_start(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            box.gameObject.SetActive(false);
        }
    }
}
