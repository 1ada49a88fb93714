/*
 * Swaps the beizi sprite while the object is dragged, showing xiankai when a drag begins and
 * gaishang when it ends, around the base class's drag handling.
 */
using UnityEngine;

namespace Level1
{
    public class Me : BaseEquipt
    {
        public Sprite xiankai;
        public Sprite gaishang;
        public GameObject beizi;

        public override void OnBeginDrag()
        {
            base.OnBeginDrag();
            beizi.GetComponent<SpriteRenderer>().sprite = xiankai;
        }

        public override void OnDrag()
        {
            base.OnDrag();
        }

        public override void OnEndDrag()
        {
            base.OnEndDrag();
            beizi.GetComponent<SpriteRenderer>().sprite = gaishang;
        }
    }
}
