/*
 * Exposes a public method that plays the surprise sound through the audio manager.
 */
using UnityEngine;

namespace Level1
{
    public class PlaySuripriseAudio : MonoBehaviour
    {

        public void PlayAudio()
        {
            MonoSingleton<ModuleManager>.Instance.audioManger.Play_surprise();
        }
    }

}
