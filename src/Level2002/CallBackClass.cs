/*
 * Item handlers for the sheep level: combining pencil and eraser hides both and marks an animation
 * as playing, its end reveals the weapon, and a pencil hit kills a sheep and counts it.
 */
using UnityEngine;

namespace Level2002
{
    public class CallBackClass: MonoBehaviour
    {
        public GameObject pencil;
        public GameObject eraser;


        public GameObject weapon;

        public void make_weapon_start(string animationClipName,RaycastHit2D hit,EquiptNode myself)
        {
            StaticConstVariable.baseLevelMgr.GameState = GameState.GamePlayingAnim;
            pencil.gameObject.SetActive(false);
            eraser.gameObject.SetActive(false);
        }

        public void make_weapon(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            weapon.gameObject.SetActive(true);
        }

        public void pencilHitSheep(RaycastHit2D hit,EquiptNode myself)
        {
            
            // The hit collider must carry a SheepCtrl; Dead disables that collider, so one sheep
            // can't be hit twice.
            hit.collider.GetComponent<SheepCtrl>().Dead();
            myself.ToInitPos();
            SingletonMono<Mgr>.Instance.AddSheep();
        }
    }
}
