/*
 * Runs a cooking minigame that is driven by item-drop callbacks and a per-frame timer. Each pour
 * callback raises the shared step counter startGameIdx, and when both grain and water are in the
 * pan (step 2), startCooking plays the fire-lighting animation, whose end moves the counter to 3
 * and starts the timed phase. From then on Update balances three gauges: fire temperature on tbar,
 * wood on powerBar and a stirring countdown. The addTemperature, addPower and stir callbacks
 * refill these for a few seconds through isAddTemperature, isAddPower and isBlend. Time spent with
 * the temperature in its success band drains successTime, and GameOver reports the result the
 * first time the fire or the stirring fails too long or successTime reaches zero.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Level6
{
    public class CallBackClass : MonoBehaviour
    {
        public GameObject panTirgger;
        public GameObject woodTirgger;
        public SpeakDialog speakDialog;
        public GameObject spoon;
        public GameObject spoonCanotUse;
        public GameObject cylinder;
        public GameObject cylinderCanotUse;
        public Animator animator;
        public Animator bgAnim;
        public GameObject smoke;
        public GameObject topBar;
        public TemperatureBar tbar;
        public TDProgress powerBar;
        public bool isRice;
        public GameObject dialog;
        /// <summary>
        /// Step counter shared by the callbacks and Update: it is 0 to 2 while the pan is being
        /// filled, 3 once the lighting animation ends, then 4 and 5 after the 30 s and 15 s
        /// reminders.
        /// </summary>
        private int startGameIdx;
        /// <summary>
        /// Seconds since the last meaningful action during setup; Update shows the idle tip after
        /// 10 s, and the pour callbacks and hideTips reset it.
        /// </summary>
        private float clickTime;

        //搅拌初始时间
        private float initBlendTime = 10;
        /// <summary>
        /// Countdown until stirring is due; it only runs while no other action is active and is
        /// refilled from initBlendTime when a stir ends.
        /// </summary>
        private float blendTime = 10;
        [Header("每秒减少火温")]
        public float subTemperature = 0.05f;
        [Header("每秒减少木头")]
        public float subWood = 0.03f;
        [Header("成功时间")]
        public float winTime = 60;
        [Header("火的失败时间")]
        public float failFireTime = 3f;
        [Header("搅拌的失败时间")]
        public float failStirTime = 8;
        private bool gameOver;
        /// <summary>
        /// Grows while no fire is being added and is cleared only while tbar reports success, so
        /// time spent out of band after a fire boost still counts.
        /// </summary>
        private float failTemperatureTime;
        private float failPowerTime;

        
        /// <summary>
        /// Seconds spent past the stirring deadline; defeat comes once this exceeds failStirTime.
        /// </summary>
        public float failBlendTime;

        /// <summary>
        /// Seconds still needed inside the temperature band; loaded with winTime when the lighting
        /// animation finishes.
        /// </summary>
        private float successTime;

        /// <summary>
        /// 是否正在倒火
        /// </summary>
        public bool isAddTemperature;
        /// <summary>
        /// 是否正在加木头
        /// </summary>
        public bool isAddPower;
        /// <summary>
        /// 是否正在搅拌
        /// </summary>
        public bool isBlend;

        /// <summary>
        /// These latches make the low-wood and low-fire messages play once per dip rather than
        /// every frame; adding wood or returning to the band rearms them.
        /// </summary>
        public bool canShowWoodTips = true;
        public bool canShowFireTips = true;

        #region 放击时触发函数
        public void clickSpoonCanotUse(RaycastHit2D hit, EquiptNode equiptNode)
        {
            // Only while the pan is still being filled (steps 0 and 1) does clicking the disabled
            // spoon explain why it cannot be used.
            if(startGameIdx < 2)
            {
                speakDialog.ShowMsg(0);
            }
        }

        public void clickCylinderCanotUse(RaycastHit2D hit, EquiptNode equiptNode)
        {
            if(startGameIdx < 2)
            {
                speakDialog.ShowMsg(1);
            }
        }

        public void clickFlourOrRice(UiEquiptNode uiNode, EquiptNode equiptNode)
        {
            clickTime = 0;
        }

        /// <summary>
        /// 未放东西前不能放木头
        /// </summary>
        public void cannotPutWood(RaycastHit2D hit, EquiptNode equiptNode)
        {
            speakDialog.ShowMsg(4);
            equiptNode.uiEquiptNodes[0].useCount++;
        }

        /// <summary>
        /// 放米和放灰都调用
        /// </summary>
        public void pourRiceOrFlour(string animName,RaycastHit2D hit, EquiptNode equiptNode)
        {
            // Grain and water can arrive in either order; whichever pour brings the counter to 2
            // starts cooking.
            startGameIdx++;
            if(startGameIdx == 2)
            {
                startCooking();
            }
            // Only the rice animation marks the dish as rice, and that turns a finished cook into
            // a defeat in Update.
            if(animName.Equals("pour_rice"))
            {
                isRice = true;
            }    
            // Renaming the trigger records that the pan now holds grain.
            panTirgger.name = "panTirgger_has";
            clickTime = 0;
        }
        
        public void hasPutRiceOrFlour(RaycastHit2D hit, EquiptNode equiptNode)
        {
            speakDialog.ShowMsg(2);
            equiptNode.uiEquiptNodes[0].useCount++;
            clickTime = 0;
        }

        /// <summary>
        /// 未放水时不能进行下一步骤
        /// </summary>
        public void notPutWater(RaycastHit2D hit, EquiptNode equiptNode)
        {
            speakDialog.ShowMsg(3);
            equiptNode.uiEquiptNodes[0].useCount++;
            clickTime = 0;
        }

        public void pourWater(string animName, RaycastHit2D hit, EquiptNode equiptNode)
        {
            startGameIdx++;
            if (startGameIdx == 2)
            {
                startCooking();
            }
            clickTime = 0;
            // Renaming the trigger records that water is in the pan.
            panTirgger.name = "panTirgger_water";
        }
        #endregion

        public void addTemperature(string animName, RaycastHit2D hit, EquiptNode equiptNode)
        {
            // The fire boost starts after 1.2 s, but only if some wood is left, and the reset 4 s
            // later always runs and closes the fire tip. For example, dropping fire on an empty
            // wood bar changes nothing, but it still schedules that reset.
            ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
            {
                if(powerBar.getProgress() > 0)
                {
                    isAddTemperature = true;
                }
                ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                {
                    isAddTemperature = false;
                    hideTips(1);
                }), 4000);
            }), 1200);
        }

        public void addPower(string animName, RaycastHit2D hit, EquiptNode equiptNode)
        {
            // A wood refill counts as active for 6 s and then closes the wood tip (index 0).
            isAddPower = true;
            ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
            {
                isAddPower = false;
                hideTips(0);
            }), 6000);
        }

        public void stir(string animName, RaycastHit2D hit, EquiptNode equiptNode)
        {
            isBlend = true;
            // Stirring counts as active for 2.5 s; when it ends, the overdue time is cleared and
            // the countdown is refilled.
            ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
            {
                isBlend = false;
                failBlendTime = 0;
                // Integer Random.Range(-1, 1) yields -1 or 0, so initBlendTime itself stays or
                // drops by one second on each stir, and blendTime takes the new value, e.g. 10
                // then 9 or 10.
                blendTime = initBlendTime += UnityEngine.Random.Range(-1, 1);
                hideTips(2);
            }), 2500);
        }

        /// <summary>
        /// 点击烧火的时候开始做饭, 火、木屑、搅拌
        /// </summary>
        private void startCooking()
        {
            // Swaps the disabled spoon and cylinder placeholders for the usable ones.
            spoon.SetActive(true);
            spoonCanotUse.SetActive(false);
            cylinder.SetActive(true);
            cylinderCanotUse.SetActive(false);
            SingletonMono<GameAnimationMgr>.Instance.OpenAnimator();
            // The callback of the queued lighting animation is what starts the timed phase: it
            // shows the smoke and gauge bar, sets temperature to 0.7 and wood to full, moves the
            // counter from 2 to 3 and loads successTime.
            SingletonMono<GameAnimationMgr>.Instance.AddQueue(new AnimationQueueData("shenghuo", () => 
            {
                smoke.SetActive(true);
                topBar.SetActive(true);
                tbar.setVal(0.7f);
                powerBar.setProgress(1);
                startGameIdx++;
                successTime = winTime;
            }));
            SingletonMono<GameAnimationMgr>.Instance.PlayAnimation();
            // After 5.5 s the fire settles into its normal idle animation.
            ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
            {
                animator.Play("fire_idle1");
            }), 5500);
            // The renamed wood trigger marks that the fire has been started.
            woodTirgger.name = "woodTirgger_has";
        }

        // Update is called once per frame
        void Update()
        {
            if(gameOver)
            {
                return;
            }
            // Before the timed phase only the idle reminder runs: after 10 s without an action it
            // shows tip 3, unless another tip is up, and hides it 4 s later.
            if(startGameIdx < 3)
            {
                clickTime += Time.deltaTime;
                if(clickTime > 10)
                {
                    showTips(3,false);
                    ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
                    {
                        hideTips(3);
                    }), 4000);
                    clickTime = 0;
                }
                return;
            }
            #region 火温计算
            if (isAddTemperature)
            {
                // Heating speed depends on the wood level: 1.5x above 0.5, 1x above 0.3, otherwise
                // 0.5x, all on top of a 1.1 factor. For example, with subTemperature 0.05 and wood
                // at 0.6, one second adds 0.05 × 1.1 × 1.5 = 0.0825.
                float rate = 1;
                float power = powerBar.getProgress();
                if (power > 0.5)
                {
                    rate = 1.5f;
                }
                else if (power > 0.3)
                {
                    rate = 1;
                }
                else
                {
                    rate = 0.5f;
                }
                tbar.addVal(Time.deltaTime * subTemperature * 1.1f * rate);
            }
            else
            {
                // Without fire the temperature sinks by subTemperature per second and the failure
                // timer runs; after failFireTime seconds, which side of the band the bar is on
                // picks the defeat type.
                tbar.addVal(-Time.deltaTime * subTemperature);
                failTemperatureTime += Time.deltaTime;
                if (failTemperatureTime >= failFireTime)
                {
                    //远离焦过头
                    if (tbar.isRight())
                    {
                        GameOver(GameResult.GameDefeat0);
                    }
                    else
                    {
                        GameOver(GameResult.GameDefeat3);
                    }
                    return;
                }
            }
            #endregion
            // Outside the band, too hot forces the fire tip and the strong-fire animation every
            // frame, while too cold speaks message 5 once per dip.
            if(!tbar.isSuccess())
            {
                if (tbar.isRight())
                {
                    showTips(1, true);
                    animator.Play("fire_idle2");
                }
                else if (tbar.isLeft() && canShowFireTips)
                {
                    canShowFireTips = false;
                    speakDialog.ShowMsg(5);
                    animator.Play("fire_idle3");
                }
            }
            else
            {
                canShowFireTips = true;
                failTemperatureTime = 0;
                // successTime only drops during in-band seconds.
                successTime -= Time.deltaTime;
                //火焰中间动画
                animator.Play("fire_idle1");
            }
            // With winTime 60, message 7 plays after 30 in-band seconds and message 8 after 45.
            if (successTime <= 30 && startGameIdx == 3)
            {
                startGameIdx++;//保证只触发一次
                speakDialog.ShowMsg(7);
            }
            else if (successTime <= 15 && startGameIdx == 4)
            {
                startGameIdx++;//保证只触发一次
                speakDialog.ShowMsg(8);
            }

            #region 木屑计算
            if (isAddPower)
            {
                powerBar.addProgress(Time.deltaTime * subWood);
                canShowWoodTips = true;
            }
            else
            {
                // Wood burns 20% faster while the fire boost runs: 0.03 per second becomes 0.036.
                powerBar.addProgress(-Time.deltaTime * subWood * (isAddTemperature? 1.2f : 1f));
                if (powerBar.getProgress() < 0.3f && canShowWoodTips)
                {
                    canShowWoodTips = false;
                    speakDialog.ShowMsg(6);
                }
            }
            #endregion
            // Running out the time with rice in the pan is a defeat; only the other grain wins.
            if (successTime <= 0)
            {
                //成功了
                if(isRice)
                {
                    //饭烙坏了
                    GameOver(GameResult.GmaeDefeat2);
                }
                else
                {
                    //胜利
                    GameOver(GameResult.Victory0);
                }
                return;
            }
            
            #region 搅拌计时
            // The stirring countdown pauses while any action runs. From 3 s left the stir tip
            // shows; past zero, failBlendTime grows, and defeat comes once it exceeds failStirTime
            // (8 s by default).
            if (!isAddTemperature && !isAddPower && !isBlend)
            {
                blendTime -= Time.deltaTime;
                if(blendTime <= 3)
                {
                    showTips(2, false);
                }
                if (blendTime <= 0)
                {
                    failBlendTime += Time.deltaTime;
                    if (failBlendTime > failStirTime)
                    {
                        GameOver(GameResult.GameDefeat4);
                        return;
                    }
                }
                else
                {
                    failBlendTime = 0;
                }
            }
            else
            {
                // During an action, an overdue timer at the limit is pulled back to 80% of it,
                // e.g. from 8 s to 6.4 s.
                if(failBlendTime >= failStirTime)
                {
                    failBlendTime = failStirTime * 0.8f;
                }
            }
            #endregion
        }

        /// <summary>
        /// Setting gameOver makes Update return early from the next frame on, so the Update path
        /// reports a result only once.
        /// </summary>
        void GameOver(GameResult gameResult)
        {
            gameOver = true;
            StaticConstVariable.baseLevelMgr.GameResultAction(gameResult);
        }

        #region 提示框
        /// <summary>
        /// Only one tip shows at a time: showTips is refused while another tip is up unless forced,
        /// and hideTips closes only the tip whose index it is given, so a late timer cannot close a
        /// newer tip.
        /// </summary>
        private bool isShowTips;
        private int tipsIdx;
        void showTips(int idx,bool isForce)
        {
            if(isShowTips && !isForce)
            {
                return;
            }
            // Asking for the tip that is already recorded does nothing.
            if(tipsIdx == idx)
            {
                return;
            }
            isShowTips = true;
            tipsIdx = idx;
            // The dialog is hidden between tips, so its text is looked up among inactive objects too.
            Text text = dialog.transform.GetChild(0).GetComponentInChildren<Text>(true);
            if(idx == 0)
            {
                //木屑
            }
            else if(idx == 1)
            {
                //火焰
                text.text = "别让火势太高啊，都快焦了。";
            }
            else if(idx == 2)
            {
                //搅拌
                text.text = "多搅拌啊，不要让它沾锅底了";
            }
            else if (idx == 3)
            {
                //开始 
                text.text = "二狗，你在厨房里面孵小鸡吗？咋啥动静都没有";
            }
            else if (idx == 4)
            {
                //快成了
                text.text = "快成了!";
            }
            else if (idx == 5)
            {
                //就差一点点
                text.text ="就差一点点了!";
            }
            dialog.SetActive(true);
        }

        void hideTips(int idx)
        {
            if(tipsIdx != idx)
            {
                return;
            }
            // Clearing the index and clickTime lets the next tip show and restarts the idle
            // reminder.
            tipsIdx = -1;
            isShowTips = false;
            dialog.SetActive(false);
            clickTime = 0;
        }
        #endregion
    }
}
