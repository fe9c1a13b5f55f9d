using System;
using UnityEngine;
        
[Serializable]
public class OffsetOrbTexture : MonoBehaviour
{
    /*
	This script lets you scroll the texture on an object
	at "scrollSpeed".
	*/
	public float scrollSpeed = 0.5f;

	public virtual void Start ()
	{
	}
	public virtual void Update ()
	{
		// At 0.5, the texture shifts one full width every 2 seconds.
		float offset = Time.time * scrollSpeed;
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(offset, 0));	
	}
}
