/*
 * Animates a flame sprite sheet by stepping the material's main texture offset one cell whenever
 * more than frameRate seconds have passed since tempo.
 */
using UnityEngine;

public class FlameController : MonoBehaviour {

	public int n;
	public int y;
	public float frameRate;
	public float tempo;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
        {
	    animate(0.07692f, 0.08333f, 0, 156);
	}
	
	public virtual void animate(float offsetX, float offsetY, int nMin, int nMax)
	{
                if ((tempo + frameRate) < Time.time) {
                    n++;
                    if (n > 12) {
                        n = 0;
                        y++;
                        if (y > 11) {
                            y = 0;
                        
                        }
                    
                    }
                    
                    tempo = Time.time;
                
                }
                
		// Example: n = 3 and y = 2 give the offset (0.23076, 0.16666); n cycles 0 to 12 before y
		// advances, and y cycles 0 to 11.
		renderer.material.mainTextureOffset = new Vector2(offsetX * n, offsetY * y);
	}
}
