/*
 * Makes a clickable cat react once. A left click that lands on its own collider, and not on UI,
 * calls the audio manager's cat sound, swaps in the bark sprite and hides every child. It then
 * moves and grows the cat over one second before reporting its game result and firing the end
 * event with "CATEND".
 */
using DG.Tweening;
using UnityEngine;

public class Cat : MonoBehaviour
{
	public GameResult gameResult;
	public Sprite catBarkSpiteRender;
	public AnimationFinishEvent playAnimationEndEvent;
	public int maxSortOrder;
	public Vector3 offset = new Vector3(-1, -1, 0);
	public Vector3 localScale = new Vector3(1, 1, 0);
	// Start is called before the first frame update
	void Start()
	{
		// Zero means unset, so the cat keeps its own sorting order when it barks.
		if (maxSortOrder == 0)
		{
			maxSortOrder = GetComponent<SpriteRenderer>().sortingOrder;
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			//UI优先 大家要养成先检测ui的习惯
			if (UIRoot.CheckGuiRaycastObjects())
			{
				return;
			}

			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
			if (hit.collider == GetComponent<Collider2D>())
			{
				PlayAnimation();
			}
		}
	}
	public void PlayAnimation()
	{
		MonoSingleton<ModuleManager>.Instance.audioManger.Play_cat_angry();
		// Disabling the collider stops later clicks from starting the reaction again.
		GetComponent<Collider2D>().enabled = false;
		GetComponent<SpriteRenderer>().sprite = catBarkSpiteRender;
		GetComponent<SpriteRenderer>().sortingOrder = maxSortOrder;
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}
		transform.DOMove(transform.position + offset, 1);
		transform.localScale = localScale;
		transform.DOScale(localScale * 1.5F, 1).onComplete = () =>
		{
			StaticConstVariable.baseLevelMgr.GameResultAction(gameResult);
			playAnimationEndEvent?.Invoke("CATEND");
		};
	}
}
