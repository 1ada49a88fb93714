/*
 * Places a chat bubble and shows its text, and each time it is enabled it schedules its own
 * fade-out.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChatCtrl : MonoBehaviour
{
    /// <summary>
    /// 设置
    /// </summary>
    /// <param name="content"> 内容 </param>
    /// <param name="position"> 位置 </param>
    public void Init(string content, Vector3 position )
    {
        transform.position = position;
        GetComponentInChildren<Text>().text = content;
    }

    private void OnEnable()
    {
        // After the 1000 delay (milliseconds, matching EffectManager's conversion), the bubble
        // fades over one second and is then deactivated.
        ModuleManager.Instance.timeManager.AddSchedule(() =>
        {
            GetComponentInChildren<CanvasGroup>().DOFade(0, 1).onComplete += () =>
            {
                gameObject.SetActive(false);
            };

        }, 1000L);
    }

    private void OnDisable()
    {
        // Restores full opacity so a re-enabled bubble starts visible.
        GetComponentInChildren<CanvasGroup>(true).alpha = 1;
    }
}
