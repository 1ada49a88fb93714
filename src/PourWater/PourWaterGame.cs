/*
 * Runs a water-pouring puzzle with mouse drag and drop. Update picks a cup tagged box under the
 * press and drags it over the others. On release it finds the nearest overlapping collider: the
 * faucet fills the cup to capacity, another cup receives as much as fits, and with no target the
 * cup goes back. After each transfer, checkWin tests the cups involved against winV and, on the
 * first match, shows the mark and reports victory.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

namespace PourWater
{
	public class PourWaterGame : MonoBehaviour
	{
		/// <summary>
		/// Set in Start and read by every Cup through Instance.
		/// </summary>
		private static PourWaterGame instance;
		public static PourWaterGame Instance
		{
			get
			{
				return instance;
			}
		}
		//成功的水量
		public Vector2 winV;
		//右边标记
		public GameObject right;
		private Cup currCup;
		private float z;
		private Vector3 start;
		private Vector3 moveOffset;
		//游戏是否结束了，防止游戏结束后产生不必要的移动操作
		private bool gameOver;
		private bool drag;
		//水龙头动画
		public Animation faucetAnim;
		//动画播放次数,不为0不允许移动
		public int playAnim;
		Vector3 temp_v3;

		Vector3 boxCenter;
		Vector2 boxSize;
		void Start()
		{
			instance = this;
		}

		void Update()
		{
			if (gameOver)
			{
				return;
			}
			// While any cup animation runs, the current drag is dropped and input is ignored.
			if (playAnim > 0)
			{
				currCup = null;
				return;
			}
			if (StaticConstVariable.baseLevelMgr.GameState == GameState.GamePlayingAnim)
			{ return;
			}
			if (Input.GetMouseButtonDown(0))
			{
				if (UIRoot.CheckGuiRaycastObjects())
					return;
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
				if(hit.collider==null)
				{
					return;
				}
				if(!hit.collider.tag.Equals("box"))
				{
					return;
				}
				currCup = hit.collider.transform.GetComponent<Cup>();
				start = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				z = currCup.transform.position.z;
				moveOffset = currCup.transform.position - start;
			}
			else if (currCup != null && Input.GetMouseButton(0))
			{
				Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				pos += moveOffset;//修正偏差值
				// The dragged cup's depth is set 5 units off its grab depth, and sorting order
				// 1000 draws it above the others.
				pos.z = z + 5;
				currCup.transform.position = pos;
				currCup.sortingGroup.sortingOrder = 1000;
			}
			else if (currCup != null && Input.GetMouseButtonUp(0))
			{
				// The drop area is the cup's position plus its scaled click offset and size. Among
				// the colliders overlapping it on the given layer mask, the one whose offset
				// center is nearest, other than the dragged cup, becomes the target.
				boxCenter = (currCup.transform.position + currCup.offset);
				boxSize = currCup.size;
				Collider2D[] overlaps = Physics2D.OverlapBoxAll(boxCenter, boxSize, 0, 512);
				Collider2D outCol = null;
				float dis = 1000000;
				for(int i = 0;i< overlaps.Length;i++)
				{
					Collider2D t = overlaps[i];
					float tempDis = ((Vector2)t.transform.position + t.offset * t.transform.localScale.x - (Vector2)boxCenter).sqrMagnitude;
					if(tempDis < dis && t.transform != currCup.transform)
					{
						dis = tempDis;
						outCol = t;
					}
				}
				if (outCol != null && currCup.transform != outCol.transform)
				{
					if(outCol.name.Equals("faucet"))
					{
						addWaterByFauce(currCup);
					}
					else
					{
						pourWater(currCup, outCol.GetComponent<Cup>());
					}
					currCup = null;
				}
				else
				{
					currCup.resetPos();
					currCup = null;
				}
			}
		}

		void addWaterByFauce(Cup inCup)
		{
			// The faucet tops the cup up to capacity; a cup that is already full just goes back.
			float v = inCup.getCanPourWaterV();
			if (v <= 0)
			{
				inCup.resetPos();
				return;
			}
			faucetAnim.Play("faucetOpen");
			temp_v3 = faucetAnim.transform.position;
			// Placement puts the cup's center under the faucet, 2 units lower, at the cup's own
			// depth.
			temp_v3.x -= inCup.center.position.x - inCup.transform.position.x;
			temp_v3.y -= 2f;
			temp_v3.z = inCup.transform.position.z;
			inCup.toWorldPos(temp_v3, () =>
			{
				inCup.sortingGroup.sortingOrder = 1000;
				inCup.addWater(v, () =>
				{
					faucetAnim.Play("faucetClose");
					inCup.resetPos(() =>
					{
						checkWin(inCup);
					});
				});
			});
		}

		void pourWater(Cup outCup, Cup inCup)
		{
			float outV = outCup.volumel.x;
			float inV = inCup.getCanPourWaterV();
			if (outV <= 0 || inV <= 0)
			{
				outCup.resetPos();
				return;
			}
			// Transfers the smaller of the room left and the volume held; e.g. pouring 5 into a
			// cup with 3 free moves 3 and leaves 2.
			float v = Mathf.Min(inV,outV);
			outCup.toWorldPos(inCup.topCenter.position, () =>
			{
				// The pouring cup is drawn one order above the target so it overlaps it while
				// tilting.
				outCup.sortingGroup.sortingOrder = inCup.sortingGroup.sortingOrder + 1;
				outCup.pourWaterStart(v, () => 
				{
					inCup.addWater(v, () =>
					{
					});
				},
				() =>
				{
					outCup.resetPos(()=> 
					{
						// Both cups are checked, and the first one that matches ends the game.
						checkWin(inCup);
						checkWin(outCup);
					});
				});
			});
		}

		/// <summary>
		/// 获胜判定
		/// </summary>
		public void checkWin(Cup cup)
		{
			if (gameOver)
			{
				return;
			}
			// A win needs the current volume to equal winV.y and the capacity to equal winV.x.
			if (cup.volumel.x == winV.y && cup.volumel.y == winV.x)
			{
				gameOver = true;
				showResult(true,cup.center.position);
			}
		}

		/// <summary>
		/// Grows and fades in the mark at pos over 0.5 s; when isRight it then reports victory,
		/// otherwise it shrinks and fades back out.
		/// </summary>
		void showResult(bool isRight, Vector3 pos)
		{
			float time = 0.5f;
			GameObject go = right;
			go.transform.position = pos;
			SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
			sr.color = new Color(1, 1, 1, 0);
			go.transform.localScale = Vector3.zero;
			go.transform.DOScale(Vector3.one, time);
			sr.DOColor(Color.white, time).onComplete = () =>
			{
				if (isRight)
				{
					StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
				}
				else
				{
					go.transform.DOScale(Vector3.zero, time);
					sr.DOColor(new Color(1, 1, 1, 0), time);
				}
			};
		}
	}
}
