/*
 * Awake publishes the instance in a static field and adds one AudioSource. playSound loads the
 * named clip from Resources and plays it once at the given volume.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    AudioSource audioSource;

    void Awake()
    {
        instance = this;
        audioSource = gameObject.AddComponent<AudioSource>();
    }

    public void playSound(string name, float volume)
    {
        audioSource.PlayOneShot(Resources.Load<AudioClip>(name), volume);
    }
}
