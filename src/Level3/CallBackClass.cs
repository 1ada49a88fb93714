/*
 * Scene callbacks for a level with two bosses and a money item. Each method takes the clicked 2D
 * hit and an EquiptNode, and switches on clip or collider names. Clicking a boss note disables the
 * note's collider, enables the boss's third child collider, shows its first child, hides that
 * boss's idle object and opens a purchase window whose yes action pays 100 through Money.Use100.
 * When the Boss1_chaffer or Boss2_chaffer clip ends, PlayAnimationEndCallBack pays 50 through
 * Money.Use50 and puts the matching goods into the bag.
 */
using UnityEngine;

namespace Level3
{
    public class CallBackClass : MonoBehaviour
    {
        /// <summary>
        /// Sprite that OpenNote shows in the info window.
        /// </summary>
        public Sprite checkInfo;

        public GameObject Boss1Idle;
        public GameObject Boss2Idle;
        public GameObject goods1;
        public GameObject goods2;
        public void  PlayAnimationEndCallBack(string animationClipName,RaycastHit2D hit,EquiptNode myself)
        {
            
            
            // The hit collider is disabled for any clip name, even one matching neither branch, so
            // the same object cannot be hit again.
            hit.collider.enabled = false;
            
            if (animationClipName == "Boss1_chaffer")
            {
                // The boss's world position is converted to screen space so the money UI node can
                // tween toward it.
                Mgr.Instance.money.Use50(Camera.main.WorldToScreenPoint(hit.transform.position));
                goods1.gameObject.SetActive(true);
                goods1.gameObject.GetComponent<EquiptNode>().doInBag(true);
            }
            else if (animationClipName == "Boss2_chaffer")
            {
                Mgr.Instance.money.Use50(Camera.main.WorldToScreenPoint(hit.transform.position));
                goods2.gameObject.SetActive(true); 
                goods2.gameObject.GetComponent<EquiptNode>().doInBag(true);
            }
        }

        public void CancelIdle(RaycastHit2D hit,EquiptNode myself)
        {
            if (hit.collider.gameObject.name == "Boss1")
            {
                
            }
            
            if (hit.collider.gameObject.name == "Boss2")
            {
                
            }
            
        }

        public void TargetCallBack(RaycastHit2D hit,EquiptNode mySelf)
        {
            // Only a drop onto the object named tashcan ends the level, as GameDefeat0. Any other
            // target does nothing.
            if (hit.collider.gameObject.name == "tashcan")
            {
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat0);
            }
        }

        public void AskForBoss(RaycastHit2D hit, EquiptNode mySelf)
        {
            hit.collider.GetComponent<Collider2D>().enabled = false;
            // The parent's children are addressed by index: child 2 gets its collider enabled and
            // child 0 is shown, so the sibling order under each boss must stay fixed.
            hit.collider.transform.parent.GetChild(2).GetComponent<Collider2D>().enabled = true;
            hit.collider.transform.parent.GetChild(0).gameObject.SetActive(true);
            if (hit.collider.gameObject.name == "Boss1Note")
            {
                Boss1Idle.gameObject.SetActive(false);
            }
            else if(hit.collider.gameObject.name == "Boss2Note")
            {
                Boss2Idle.gameObject.SetActive(false);
                
            }

            PurchaseSomethingWindow window = ModuleManager.Instance.windowManager.OpenWindow(WindowType.PurchaseSomethingWindow,AnimationDirection.None,0.2f) as PurchaseSomethingWindow;
       
            window.Init(new PurchaseSomethingBody()
            {
                yesAction = () =>
                {
                    // Only an exact total of 100 can pay. After one Use50 the total is 50, so yes
                    // opens a tips window with a fixed message instead. Use100 ends the level as
                    // GameDefeat1.
                    if (Mgr.Instance.money.total == 100)
                    {
                        Mgr.Instance.money.Use100(Camera.main.WorldToScreenPoint(hit.transform.position));
                    }
                    else
                    {
                        TipsWindow tipsWindow =  ModuleManager.Instance.windowManager.OpenWindow(WindowType.TipsWindow,AnimationDirection.None,0.2f) as TipsWindow;
                        tipsWindow.Init("你的钱不够");
                    }
                },
                noAction = () =>
                {
                    
                }
            });
        }

        public void OpenNote(UiEquiptNode uiEquiptNode,EquiptNode equiptNode)
        {
            // Both arguments are ignored; the window always shows the checkInfo sprite.
            CheckInfoWindow window = ModuleManager.Instance.windowManager.OpenWindow(WindowType.CheckInfoWindow,AnimationDirection.None,0.2f) as CheckInfoWindow;
            window.Init(checkInfo);
        }

        public void BeginEnd(string animationClicp)
        {
            // Turns both idle animators back on; the clip name argument is not read.
            Boss1Idle.GetComponent<Animator>().enabled = true;
            Boss2Idle.GetComponent<Animator>().enabled = true;
            
        }
    }
}
