/*
 * Picks what the attached AudioSource plays from AType: a looping clip for music or ambience, or a
 * coroutine that keeps choosing random noise clips with random gaps between them. Awake turns off
 * play-on-awake, so only Start decides what plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioSourceManager : MonoBehaviour {

    public enum AudioType
    { BGMusic, BGAmbience, BGRandomNoise };

    public AudioType AType;
    private AudioSource ASource;
    public AudioClip BGMusicClip;
    public AudioClip BGAmbienceClip;
    public List<AudioClip> BGRandomNoiseClips;

    void Awake()
    {
        ASource = GetComponent<AudioSource>();
        ASource.playOnAwake = false;
    }

	// Use this for initialization
	void Start () 
    {
		if(AType == AudioType.BGMusic)
        {
            ASource.clip = BGMusicClip;
            ASource.loop = true;
            ASource.Play();
        }

        else if (AType == AudioType.BGAmbience)
        {
            ASource.clip = BGAmbienceClip;
            ASource.loop = true;
            ASource.Play();
        }

        else if(AType == AudioType.BGRandomNoise && BGRandomNoiseClips.Count > 1)
        {
            // This branch needs more than one clip, so a list holding exactly one clip plays
            // nothing.
            StartCoroutine("BGRandomNoiseOperator");
        }
	}

    IEnumerator BGRandomNoiseOperator()
    {
        // The integer Random.Range excludes its upper bound, so any index from 0 to Count-1 can be
        // picked.
        ASource.clip = BGRandomNoiseClips[Random.Range(0, BGRandomNoiseClips.Count)];
        ASource.Play();
        // Waits the clip length plus a whole extra 0 to 19 seconds, since the integer Range never
        // returns 20.
        yield return new WaitForSeconds(ASource.clip.length + Random.Range(0, 20));
        ASource.Stop();
        yield return new WaitForSeconds(1f);
        // The coroutine restarts itself instead of looping, so the cycle runs until the object is
        // disabled or destroyed.
        StartCoroutine("BGRandomNoiseOperator"); 
    }
}
