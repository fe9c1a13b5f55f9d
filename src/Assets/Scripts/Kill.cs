/*
 * Sinks its object 0.01 units per frame and destroys it on the update where timer first exceeds
 * 1000.
 */
using UnityEngine;

public class Kill : MonoBehaviour {
public int timer;

	void Update () 
        {
        timer++;
        if (timer > 1000) {
            Destroy(this.gameObject);
        }
         Vector3 position = transform.position;
         position.y -= 0.01f;
         transform.position = position;
	}
}
