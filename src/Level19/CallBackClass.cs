/*
 * Runs dumpling making as a chain of animation callbacks. Taking a wrapper, adding filling, adding
 * water, folding and plating each enable the next step's collider or spawn the next picture under
 * BG. Every step sets a flag and schedules a hint: when the delay ends with the next step's flag
 * still false, the dialog shows the matching InfoText. Plating re-enables the wrapper board for
 * another dumpling, reveals a plated dumpling, counts it and adds to Mgr's progress. One index is
 * shared between hiding stacked wrappers and showing plated dumplings.
 */
using DG.Tweening;
using Helper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Level19
{
    public class CallBackClass : SingletonMono<CallBackClass>
    {
        public BoxCollider2D board_wrappers;
        public BoxCollider2D water_bowl;
        public BoxCollider2D stuffing_bowl;
        public BoxCollider2D dustpan;
        public GameObject wrappers_water_picuture;
        public GameObject make_dumplings_animation2;
        public GameObject make_dumplings_animation3;
        public GameObject wrappers_finish;
        public Transform BG;
        /// <summary>
        /// Reversed in Start, so index 0 is the entry set last in the inspector.
        /// </summary>
        public List<GameObject> jiaozipis;
        public List<GameObject> finishJiaos;
        /// <summary>
        /// Number of wrappers taken so far. Hidejiaozipi advances it, and ShowDumplingsFinish reads
        /// index-1.
        /// </summary>
        public int index;

        public int makeDumplingsCount;

        private object lockObject = new object();
        public bool isJiaoZiPi;
        public bool isYanliao;
        public bool isWater;
        public bool isMake;
        public bool isPutItOnThePlate;
        public bool isFinish;
        public GameObject dialog;
        public List<GameObject> infoTexts;
        public SpriteRenderer me;
        public Sprite happySprite;
        public Text makeDumplingsCountText;
        private void Start()
        {
            jiaozipis.Reverse();
            // If no wrapper has been taken when the 3000 delay elapses, this hides all hints and
            // shows InfoText0. The flags stay true once set, so each hint can only appear before
            // its step first completes.
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new(() =>
            {
                if (!isJiaoZiPi)
                {
                    DisaleInfo();
                    dialog.gameObject.SetActive(true);
                    dialog.transform.FindChildByName("InfoText0").gameObject.SetActive(true);
                }
            }),3000);
        }
        public void dumpling_wrapper_animation(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            // Disables the wrapper board and enables the filling bowl, so the next step needs the
            // bowl.
            board_wrappers.enabled = false;
            stuffing_bowl.enabled = true;

            Hidejiaozipi();
            isJiaoZiPi = true;
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new(() =>
            {
                if (!isYanliao)
                {
                    DisaleInfo();
                    dialog.gameObject.SetActive(true);
                    dialog.transform.FindChildByName("InfoText1").gameObject.SetActive(true);
                }
            }), 3000);
        }

        public void add_suffingP_animation(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            stuffing_bowl.enabled = false;
            water_bowl.enabled = true;
            isYanliao = true;
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new(() =>
            {
                if (!isWater)
                {
                    DisaleInfo();
                    dialog.gameObject.SetActive(true);
                    dialog.transform.FindChildByName("InfoText2").gameObject.SetActive(true);
                }
            }), 3000);
        }
        public void add_water_animation(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            water_bowl.enabled = false;
            // Each call spawns a fresh copy parented under BG. The default SetParent keeps the
            // copy's world position.
            var copy = Instantiate(wrappers_water_picuture.gameObject);
            copy.SetActive(true);
            copy.transform.SetParent(BG);
            isWater = true;

            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new(() =>
            {
                if (!isMake)
                {
                    DisaleInfo();
                    dialog.gameObject.SetActive(true);
                    dialog.transform.FindChildByName("InfoText3").gameObject.SetActive(true);
                }
            }), 3000);
        }

        public void make_dumplings_animation(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            
            // Chains the folding stages by clip name. The first clip spawns stage 2, stage 2
            // spawns stage 3, and stage 3 spawns the finished wrapper. Any other name spawns
            // nothing but still sets isMake and schedules the hint.
            if (animationClipName == "make dumplings animation")
            {
                var copy = Instantiate(make_dumplings_animation2);
                copy.SetActive(true);
                copy.transform.SetParent(BG);
            }
            else if (animationClipName == "make_dumplings_animation2")
            {
                var copy = Instantiate(make_dumplings_animation3);
                copy.SetActive(true);
                copy.transform.SetParent(BG);
            }
            else if (animationClipName == "make_dumplings_animation3")
            {
                var copy = Instantiate(wrappers_finish.gameObject);
                copy.SetActive(true);
                copy.transform.SetParent(BG);
            }
            isMake = true;
            // This hint waits 5000, while the other steps wait 3000.
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new(() =>
            {
                if (!isPutItOnThePlate)
                {
                    DisaleInfo();
                    dialog.gameObject.SetActive(true);
                    dialog.transform.FindChildByName("InfoText4").gameObject.SetActive(true);
                }
            }), 5000);
        }


        /// <summary>
        /// Does the same as the stage-3 branch above, but takes no animation arguments and uses a
        /// 3000 hint delay.
        /// </summary>
        public void Make_Dumplings_Animation()
        {
            var copy = Instantiate(wrappers_finish.gameObject);
            copy.SetActive(true);
            copy.transform.SetParent(BG);
            isMake = true;
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new(() =>
            {
                if (!isPutItOnThePlate)
                {
                    DisaleInfo();
                    dialog.gameObject.SetActive(true);
                    dialog.transform.FindChildByName("InfoText4").gameObject.SetActive(true);
                }
            }), 3000);
        }

        public void put_it_on_the_plate_animation(string animationClipName, RaycastHit2D hit, EquiptNode myself)
        {
            // Re-enabling the board starts the cycle again with the next wrapper.
            board_wrappers.enabled = true;
            ShowDumplingsFinish();
            // Each plated dumpling adds 0.02 on top of Mgr's time-based filling.
            Mgr.Instance.TwoDProgress.UpdateProgressByPercent(0.02f);
            this.isPutItOnThePlate = true;
            makeDumplingsCount++;
            makeDumplingsCountText.text = "x" + makeDumplingsCount;
            // Six or more plated dumplings switch to the happy sprite, the same threshold Mgr uses
            // for Victory2.
            if (makeDumplingsCount >= 6)
            {
                me.sprite = happySprite;
            }
        }


        public void DisaleInfo()
        {
            foreach (var infoText in infoTexts)
            {
                infoText.gameObject.SetActive(false);
            }
        }

        public void Hidejiaozipi()
        {
            // Does nothing once every wrapper is hidden, leaving index equal to jiaozipis.Count.
            if (index >=jiaozipis.Count)
            {
                return;
            }
            lock(lockObject)
            {
                jiaozipis[index].gameObject.SetActive(false);
                index++;
            }
        }

        /// <summary>
        /// Shows the plated dumpling matching the wrapper taken last, hence index-1. It needs
        /// Hidejiaozipi to have run at least once, or the index is -1. Once index passes
        /// finishJiaos.Count, nothing is shown.
        /// </summary>
        public void ShowDumplingsFinish()
        {
            if (index > finishJiaos.Count)
            {
                return;
            }
            lock (lockObject)
            {
                finishJiaos[index-1].gameObject.SetActive(true);
            }
        }
    }

}
