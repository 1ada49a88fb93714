/*
 * Level 2001 crafting callbacks. Starting the make_gun clip hides the tape and bottle, and
 * finishing it shows the gun and enables the acting node's collider. Placing the node on a hit
 * target shows it together with the fire trigger, and the fire clip hides the gun.
 */
using UnityEngine;
namespace Level2001{
    public class CallBackClass : MonoBehaviour
    {
        public GameObject gun;
        public GameObject tape;
        public GameObject bottle;

        public GameObject fireTrigger;
        public void make_gun_start(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            tape.gameObject.SetActive(false);
            bottle.gameObject.SetActive(false);
        }
        public void make_gun(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            gun.gameObject.SetActive(true);
            tape.gameObject.SetActive(false);
            bottle.gameObject.SetActive(false);
            // The node's collider is turned on only here, after the gun is made.
            myself.GetComponent<Collider2D>().enabled = true;
        }

        public void put_gun_to_pos(RaycastHit2D hit, EquiptNode myself)
        {
            myself.transform.position = hit.transform.position;
            myself.gameObject.SetActive(true);
            fireTrigger.gameObject.SetActive(true);
        }

        public void fire(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            gun.gameObject.SetActive(false);
        }
    }
}
