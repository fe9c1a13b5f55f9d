/*
 * Turns the object to Euler angles (90, 180, 0) and starts its movie texture. Movie and audio both
 * stop, and isPlaying clears, as soon as any key is pressed or the movie ends.
 */
using System;
using UnityEngine;
        
[Serializable]
public class Movie : MonoBehaviour
{
	public MovieTexture movieFile;
	public bool isPlaying;
	public virtual void Start ()
	{
		Quaternion rotation = this.transform.rotation;
		rotation.eulerAngles = new Vector3(90, 180, 0);
		this.transform.rotation = rotation;
		isPlaying = true;
		movieFile.Play();
	}
	public virtual void Update ()
	{
		
	if (Input.anyKey)
    {
			isPlaying = false;
			movieFile.Stop();
			audio.Stop();
		}
	
	if (!movieFile.isPlaying)
	    {
			isPlaying = false;
			movieFile.Stop();
			audio.Stop();
		}	
	}
}
