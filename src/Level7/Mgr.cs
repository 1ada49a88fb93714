/*
 * Runs a grouped picture quiz. Start picks total / chushu distinct pictures at random, replaces
 * gos with them and shows the first. Every answer goes through Add, which collects results until a
 * group of chushu answers is complete. Then it either flashes the wrong mark and reports defeat,
 * or flashes the right mark and shows the next picture, with victory reported after the last
 * group.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Level7
{
	public class Mgr:SingletonMono<Mgr>
	{
        //多少个东西，对应的文字和图片数量必须相对应
        public int total = 12;
        //多少组，每组里面的图片都是唯一的
        public int chushu =3;
        private List<GameObject> pickedGos = new List<GameObject>();
        private void Start()
        {
            // Draws with repetition until enough distinct pictures are picked; e.g. total 12 and
            // chushu 3 give 4 pictures.
            while (true)
            {
                int rand = UnityEngine.Random.Range(0, gos.Count);
                GameObject go = gos[rand];
                if (!pickedGos.Contains(go))
                {
                    pickedGos.Add(go);
                }
                if(pickedGos.Count == total / chushu)
                {
                    break;
                }
            }
            List<GameObject> allGos = gos;
            gos = pickedGos;
            GameObject fixedPicture = null;
            // In Level9 a fixed picture always comes first, taken from all the pictures when the
            // random pick left it out.
            if (SceneManager.GetActiveScene().name == "Level9")
            {
                foreach (GameObject picture in allGos)
                {
                    if (picture.gameObject.name == "couplet_an_01")
                    {
                        fixedPicture = picture;
                    }
                }
                gos.Remove(fixedPicture);
                gos.Insert(0, fixedPicture);
            }
            ShowGo(0);
        }
        public int count;
		public List<GameObject> gos;
		public GameObject right;
		public GameObject wrong;
        public  bool isHide=true;
		public List<bool> results = new List<bool>();

		public void Add(bool right)
		{
			count++;
			results.Add(right);
			// A group is judged only when count reaches a multiple of chushu, and a single wrong
			// answer in it fails the level after 1 s.
			if (count % chushu == 0)
			{
				foreach (bool result in results)
				{
					if (!result)
					{
						wrong.gameObject.SetActive(true);
						ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(()=> { wrong.gameObject.SetActive(false);StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat0); }), 1000);
						return;
					}
				}
                if (isHide)
                {
                    this.right.gameObject.SetActive(true);
                }
				ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() => {
					this.right.gameObject.SetActive(false);
					// With total 12 and chushu 3, count 3 shows picture 1, count 6 shows picture
					// 2, and count 12 schedules victory one more second later.
					if (count == total)
					{
						ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() => StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0)), 1000);
					}
					else
					{
						ShowGo(count / chushu);
					}

				}), 1000);
				// This runs at once, before the delayed callback, so the next group starts with an
				// empty list.
				results.Clear();
			}
		}
		private void ShowGo(int index)
		{
            // With isHide off, earlier pictures stay visible and each new one is shown alongside
            // them.
            if (isHide)
            {
                foreach (GameObject go in gos)
                {
                    go.gameObject.SetActive(false);
                }
            }
			gos[index].gameObject.SetActive(true);
		}
		
	}
}
