/*
 * Counts the items the player has cut and moves the level through its stages. The 14th Add makes
 * "fu" dip and fade, then shows snow. The 28th Add does the same with snow, then shows tigger. Add
 * number totalCount reports Victory0. Each stage spawns the effect prefab at a fixed spot and
 * schedules its transition through the time manager with a delay of 3000.
 */
using UnityEngine;
using DG.Tweening;
using Helper;
using Game;

namespace Level11
{
    public class Mgr : SingletonMono<Mgr>
    {
        public GameObject fu;
        public GameObject snow;
        public GameObject tigger;
        /// <summary>
        /// The Add count that ends the level. The stage thresholds 14 and 28 are both below it.
        /// </summary>
        public const int totalCount = 40;
        public int currentCount = 0;
        public GameObject effectPre;

        public void Add()
        {
            currentCount++;
            // The thresholds are checked with ==, so each stage fires once, when the count reaches
            // it exactly. Counts above 40 trigger nothing.
            if (currentCount == 14)
            {
                GameObject effect = GameObject.Instantiate(effectPre);
                effect.transform.position = new Vector3(0, -3.74f, 0);
                MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() =>
                {
                    effect.gameObject.SetActive(false);
                    // Moves down by 1, then, from that new position, up by 2. The object ends 1
                    // above where it started while its child sprite fades out.
                    fu.transform.DOLocalMoveY(fu.transform.localPosition.y - 1, .5f).onComplete = () =>
                    {
                        fu.transform.DOLocalMoveY(fu.transform.localPosition.y + 2, .5f);
                        fu.transform.FindChildByName("Game_Fu").GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 0), .5f).onComplete = () =>
                        {
                            fu.gameObject.SetActive(false);
                            snow.gameObject.SetActive(true);
                        };
                    };
                }, 3000);
            }
            else if (currentCount == 28)
            {
                GameObject effect = GameObject.Instantiate(effectPre);
                effect.transform.position = new Vector3(0, -3.74f, 0);
                MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() =>
                {
                    effect.gameObject.SetActive(false);
                    snow.transform.DOLocalMoveY(snow.transform.localPosition.y - 1, .5f).onComplete = () =>
                    {
                        snow.transform.DOLocalMoveY(snow.transform.localPosition.y + 2, .5f);
                        snow.transform.FindChildByName("Game_Snow").GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 0), .5f).onComplete = () =>
                        {
                            snow.gameObject.SetActive(false);
                            tigger.SetActive(true);
                        };
                    };
                }, 3000);
            }
            // This is a separate if, not part of the else-if chain, so it is checked on every Add.
            if (currentCount == totalCount)
            {
                GameObject effect = GameObject.Instantiate(effectPre);
                effect.transform.position = new Vector3(0, -3.74f, 0);
                MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() =>
                {
                    // The effect is only deactivated, not destroyed.
                    effect.gameObject.SetActive(false);
                    StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
                }, 3000);
            }
        }
    }
}
