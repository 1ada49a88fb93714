/*
 * Plays one clip on the AudioSource fetched in Awake and returns its own GameObject to the audio
 * pool, either when a scheduled delay ends or when Update sees playback has stopped.
 */
using UnityEngine;

public class AudioEffect : MonoBehaviour
{
    private AudioSource audioSource;
    private int scheduleId;
    void Awake()
    {
        audioSource = this.GetComponent<AudioSource>();
    }

    public void PlayAudio(AudioClip audioClip)
    {
        audioSource.volume = 1;
        audioSource.clip = audioClip;
        audioSource.Play();
    }

    /// <summary>
    /// Volume defaults to 0.1 here, while the one-argument overload always plays at volume 1.
    /// </summary>
    public void PlayAudio(AudioClip audioClip,int time,float volume = 0.1f)
    {
        audioSource.clip = audioClip;
        audioSource.volume = volume;
        audioSource.Play();
        // The id is kept so Update can cancel this timed return if the clip ends first; time is
        // multiplied by 1000, so 3 becomes 3000.
        scheduleId = MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(
           delegate
           {
               MonoSingleton<ModuleManager>.Instance.poolManager.CollectObject(this.gameObject, SingletonMono<AudioManger>.Instance.audioContainer);
           },
           1000 * time
       );
    }

    /// <summary>
    /// Also returns the object to the pool as soon as playback stops, dropping the timed return.
    /// </summary>
    void Update()
    {
        if(!audioSource.isPlaying)
        {
            MonoSingleton<ModuleManager>.Instance.timeManager.Remove(scheduleId);
            MonoSingleton<ModuleManager>.Instance.poolManager.CollectObject(this.gameObject, SingletonMono<AudioManger>.Instance.audioContainer);
        }
    }
}
