/*
 * Scrolls the gem's main and bump textures along X and keeps fading its colour toward a random
 * target colour. Whenever the material colour matches that target, it picks a new target and
 * restarts the fade.
 */
using UnityEngine;

public class GemStuff : MonoBehaviour {
public Color color1;	
public Color color;
	
    public float scrollSpeed = 0.5f;
    public float x;
    
    void Start()
    {

        
        color = this.renderer.material.color;
        
      
        
        color1 =  new Color( Random.Range(0f, 1f),Random.Range(0f, 1f),  Random.Range(0f, 1f));
    
    }
    // Update is called once per frame
    void Update () 
   {
         
        // x rises by one per second and is the Lerp factor, so each fade reaches its target after
        // about a second.
        x = x + Time.deltaTime * 1;
       
       
        
   
      
       
        float offset  = Time.time * scrollSpeed;
   
    
        this.renderer.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
        this.renderer.material.SetTextureOffset("_BumpMap", new Vector2(offset/2, 0));
       
       
       
        this.renderer.material.SetColor("_Color",Color.Lerp(color, color1, x));
    
    if (this.renderer.material.color == color1) {
    
         x = 0;
         color = this.renderer.material.color;
       
       
         color1 =  new Color( Random.Range(0f, 1f),Random.Range(0f, 1f),  Random.Range(0f, 1f));
    }
}
        
        
    
 
   }
