/*
 * Models one cup in the pouring puzzle: volumel holds the current volume in x and the capacity in
 * y, and the water sprite's Y scale follows the filled fraction of height. PourWaterGame drags
 * cups and calls addWater, pourWaterStart, resetPos and the move methods. addWater, the pour
 * chain, toPos and toWorldPos raise PourWaterGame.Instance.playAnim and lower it when their tweens
 * end, which blocks input in the meantime. A pour runs as a chain: tilt by fill level, show the
 * stream for 0.5 s, then drain and tilt back, firing onStart and onEnd along the way.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Rendering;
using DG.Tweening;

namespace PourWater
{
	public class Cup : MonoBehaviour
	{
		//当前水量,最大水量
		public Vector2 volumel;
		//水
		public Transform water;
		//上边
		public Transform top;
		//底边
		public Transform bottom;
		public Transform topCenter;
		//中心
		public Transform center;
		//水流出特效
		public Transform waterPour;
		//水量文本
		public Text volumelText;
		public float height;//最大水量的高度
		public float heightY;
		public float rate = 0.65f;
		public float heightOffset = 0.66f;//水龙头喷出水的高度偏移量

		//点击区域偏移量，水杯自身可能未占满背景图，导致无法点击，通过偏移点击范围调整点击判定
		public Vector3 offset;
		//点击区域大小
		public Vector2 size;

		public Transform cup;

		private Vector3 initScale;
		private Vector3 initPos;

		public SortingGroup sortingGroup;
		public int sortingOrder;

		private Vector3 temp_v3 = Vector3.zero;
		private Vector2 temp_v2 = Vector2.zero;

		void Start()
		{
			initPos = transform.localPosition;
			initScale = transform.localScale;
			// Click size and offset are scaled once by the cup's starting X scale.
			size *= transform.localScale.x;
			offset *= transform.localScale.x;
			sortingOrder = sortingGroup.sortingOrder;
			init();
		}

		void init()
		{
			temp_v3 = water.position;
			temp_v3.y = bottom.transform.position.y;
			water.position = temp_v3;
			// Full height in water-scale units: twice the world distance from bottom to top,
			// divided by the cup's X scale.
			height = (top.transform.position.y - bottom.transform.position.y) * 2 / transform.localScale.x;
			renderWater();
		}

		void renderWater()
		{
			// Fill fraction times height, capped at height; e.g. 3 of 5 litres with height 2 gives
			// 1.2.
			float y = Mathf.Min(volumel.x / volumel.y * height, height);
			temp_v2 = water.localScale;
			temp_v2.y = y;
			water.localScale = temp_v2;
			updateVolumeText();
		}

		void updateVolumeText()
		{
			volumelText.text = volumel.x + "L/" + volumel.y + "L";
		}

		public float getCanPourWaterV()
		{
			return volumel.y - volumel.x;
		}

		public void addWater(float v, UnityAction callback)
		{
			float time = 0.5f;
			PourWaterGame.Instance.playAnim++;
			// The volume changes at once, but the label is updated only when the tween ends.
			volumel.x += v;
			float y = Mathf.Min(volumel.x / volumel.y * height, height);
			water.DOScaleY(y, time).onComplete = () =>
			{
				callback();
				PourWaterGame.Instance.playAnim--;
				updateVolumeText();
			};
		}

		public void pourWaterStart(float v, UnityAction onStart, UnityAction onEnd)
		{
			float time = 0.3f;
			PourWaterGame.Instance.playAnim++;
			float rate = Mathf.Min(volumel.x / volumel.y, 1);
			// Tilt angle by fill level: a full cup tilts 20°, an empty one 90°; half full gives
			// 0.5 × 90 + 0.5 × 20 = 55°.
			float rotateZ = (1 - rate) * 90 + rate * 20;

			temp_v3 = cup.localEulerAngles;
			temp_v3.z = rotateZ;
			cup.DOLocalRotate(temp_v3, time);


			// The water turns the opposite way so its surface stays level while the cup tilts.
			temp_v3 = water.localEulerAngles;
			temp_v3.z = -rotateZ;

			// The extra height peaks at half full: 0.66 × 0.5 × 0.5 = 0.165 with the default
			// offset.
			float y = water.localScale.y + heightOffset * (1 - rate) * rate;//高度补偿
			water.DOScaleY(y, time);
			Tween tween = water.DOLocalRotate(temp_v3, time);
			tween.onUpdate = () =>
			{
				// Pinning the water to the cup's bottom every frame keeps it inside while the cup
				// turns.
				water.position = bottom.position;
			};
			tween.onComplete = () =>
			{
				onStart();
				pourWaterIng(v, onEnd);
			};
		}

		void pourWaterIng(float v, UnityAction onEnd)
		{
			waterPour.gameObject.SetActive(true);
			ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() =>
			{
				waterPour.gameObject.SetActive(false);
				powerWaterEnd(v, onEnd);
			}), 500);
		}

		void powerWaterEnd(float v, UnityAction onEnd)
		{
			float time = 0.3f;
			// Volume and label change at once, but the level shrinks over 1 s while the cup turns
			// back in 0.3 s.
			volumel.x -= v;
			updateVolumeText();
			float y = Mathf.Min(volumel.x / volumel.y, 1) * height;
			water.DOScaleY(y, 1);
			temp_v3 = cup.localEulerAngles;
			temp_v3.z = 0;
			cup.DOLocalRotate(temp_v3, time);
			Tween tween = water.DOLocalRotate(temp_v3, time);
			tween.onUpdate = () =>
			{
				water.position = bottom.position;
			};
			tween.onComplete = () =>
			{
				// playAnim is lowered only here, after the whole chain, so input stays blocked
				// from the tilt until the return.
				PourWaterGame.Instance.playAnim--;
				onEnd();
			};
		}

		public void powerWaterBtn()
		{
			// Emptying by button is refused while any animation runs or the cup is empty;
			// otherwise it pours out the whole volume and then checks for a win.
			if (PourWaterGame.Instance.playAnim > 0 || volumel.x <= 0)
			{
				return;
			}
			ModuleManager.Instance.audioManger.PlayButtonClickAudio();
			pourWaterStart(volumel.x, () =>
			{

			}, () =>
			{
				PourWaterGame.Instance.checkWin(this);
			});
		}

		public void resetPos(UnityAction callback = null)
		{
			// Unlike toPos and toWorldPos, this leaves playAnim untouched; it restores the sorting
			// order saved in Start.
			transform.DOLocalMove(initPos, 0.2f).onComplete = () =>
			{
				sortingGroup.sortingOrder = sortingOrder;
				if (callback != null)
				{
					callback();
				}
			};
		}

		public void toPos(Vector3 pos, UnityAction callback = null)
		{
			PourWaterGame.Instance.playAnim++;
			transform.DOLocalMove(pos, 0.2f).onComplete = () =>
			{
				sortingGroup.sortingOrder = sortingOrder;
				PourWaterGame.Instance.playAnim--;
				if (callback != null)
				{
					callback();
				}
			};
		}

		public void toWorldPos(Vector3 pos, UnityAction callback = null)
		{
			PourWaterGame.Instance.playAnim++;
			transform.DOMove(pos, 0.2f).onComplete = () =>
			{
				sortingGroup.sortingOrder = sortingOrder;
				PourWaterGame.Instance.playAnim--;
				if (callback != null)
				{
					callback();
				}
			};
		}
	}
}
