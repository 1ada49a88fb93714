/*
 * Animation-event hooks for the mother's dumpling animation. Taking a wrapper hides the next
 * stacked wrapper, and plating reveals its finished dumpling, both through CallBackClass.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Level19
{
    public class MomMakeDumplings : MonoBehaviour
    {
        //取面皮
        public void take_dumplings()
        {
            CallBackClass.Instance.Hidejiaozipi();
        }
        //把面皮放盘子上
        public void put_dumplings_on_plate()
        {
            CallBackClass.Instance.ShowDumplingsFinish();
        }
    } 

}
