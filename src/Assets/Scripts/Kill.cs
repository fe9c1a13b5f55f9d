using UnityEngine;

public class Kill : MonoBehaviour {
public int timer;

	void Update () 
        {
        timer++;
        if (timer > 1000) {
            Destroy(this.gameObject);
        }
         float newY = transform.position.y - 0.01f;
         Vector3 temp;
         temp = transform.position;
         temp.y = newY;
         transform.position = temp;
	}
}
