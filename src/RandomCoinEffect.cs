/*
 * Plays one of five coin clips when the static playCoin flag is set, as the collision code does on
 * a pickup. Awake adds one non-looping AudioSource per clip; Update picks a source by which
 * unit-wide band Random.value times 5 falls in, then clears the flag.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]

public class RandomCoinEffect : MonoBehaviour {

	float randomF;
	public static bool playCoin = false;

	public AudioClip coin1;
	public AudioClip coin2;
	public AudioClip coin3;
	public AudioClip coin4;
	public AudioClip coin5;
	
	public AudioSource newAudio;
	
	private AudioSource as1;
	private AudioSource as2;
	private AudioSource as3;
	private AudioSource as4;
	private AudioSource as5;

	public AudioSource AddAudio (AudioClip clip, bool loop) {
		// Each call adds another AudioSource, and newAudio keeps the most recent one.
		newAudio = gameObject.AddComponent<AudioSource>();
		newAudio.clip        = clip;
		newAudio.loop        = loop;
		return newAudio;
	}
	
	
	public void Awake () {
		
		as1 = AddAudio (coin1, false);
		as2 = AddAudio (coin2, false);
		as3 = AddAudio (coin3, false);	
		as4 = AddAudio (coin4, false);
		as5 = AddAudio (coin5, false);		

	}
	
	void random ()
	{
		// Random.value lies from 0 to 1 inclusive, so randomF lies from 0 to 5.
		randomF = Random.value * 5;
	}
	void Update ()
	{
		if (playCoin) 
		{
			random ();
			
			// Bands are open at both ends, so a value exactly on a whole number matches none and
			// plays nothing.
			if (randomF>0 && randomF<1) 
			{
				as1.PlayDelayed(0F);	
				playCoin = false;
			}
			
			else if (randomF>1 && randomF<2) 
			{
				as2.PlayDelayed(0F);
				playCoin =false;
			}
			else if (randomF>2 && randomF<3) 
			{
				as3.PlayDelayed(0F);
				playCoin = false;
			}
			
			else if (randomF>3 && randomF<4) 
			{
				as4.PlayDelayed(0F);
				playCoin = false;
			}
			
			else if (randomF>4 && randomF<5) 
			{
				as5.PlayDelayed(0F);
				playCoin = false;
			}
			// Cleared in every case, so several pickups in one frame produce a single sound.
			playCoin = false;
		}
}
}
