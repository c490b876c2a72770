/*
 * Plays one of five chime clips when the static playSound flag is set, which the menu, coin
 * pickups and player acquisitions do. Awake creates one non-looping AudioSource for each clip;
 * Update draws Random.value times 5, plays the source whose open unit band contains it, and clears
 * the flag.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]

public class RandomSoundEffect : MonoBehaviour {

	float randomF;
	public static bool playSound = false;

	public AudioClip chime1;
	public AudioClip chime2;
	public AudioClip chime3;
	public AudioClip chime4;
	public AudioClip chime5;
	
	public AudioSource newAudio;
	
	private AudioSource as1;
	private AudioSource as2;
	private AudioSource as3;
	private AudioSource as4;
	private AudioSource as5;

	public AudioSource AddAudio (AudioClip clip, bool loop) {
		// Every call adds a fresh AudioSource, leaving newAudio pointing at the latest.
		newAudio = gameObject.AddComponent<AudioSource>();
		newAudio.clip        = clip;
		newAudio.loop        = loop;
		return newAudio;
	}
	
	
	public void Awake () {
		
		as1 = AddAudio (chime1, false);
		as2 = AddAudio (chime2, false);
		as3 = AddAudio (chime3, false);	
		as4 = AddAudio (chime4, false);
		as5 = AddAudio (chime5, false);		

	}
	
	void random ()
	{
		// Random.value includes both 0 and 1, so the result spans 0 to 5 inclusive.
		randomF = Random.value * 5;
	}
	void Update ()
	{
		if (playSound) 
		{
			random ();
			
				// Example: 2.7 falls in the third band and plays chime3; exactly 3.0 matches no
				// band.
				if (randomF>0 && randomF<1) 
				{
					as1.PlayDelayed(0F);	
					playSound = false;
				}
				
				else if (randomF>1 && randomF<2) 
				{
					as2.PlayDelayed(0F);
					playSound =false;
				}
				else if (randomF>2 && randomF<3) 
				{
					as3.PlayDelayed(0F);
					playSound = false;
				}
				
				else if (randomF>3 && randomF<4) 
				{
					as4.PlayDelayed(0F);
					playSound = false;
				}
				
				else if (randomF>4 && randomF<5) 
				{
					as5.PlayDelayed(0F);
					playSound = false;
				}
			// The flag is reset even when no band matched, so requests made in the same frame
			// yield one chime.
			playSound = false;
		}
}
}
