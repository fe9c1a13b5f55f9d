/*
 * Sets killing on frames where the object moved down since the last frame. While it is set, a
 * player inside the trigger sets gameOver on the scene's ValdetecSavingLoadingSystem.
 */
using UnityEngine;

[System.Serializable]
public class TrapWallKill : MonoBehaviour {
	
	//
	// class members
	// 
	
	public float lastY;
	public bool killing;
	
	// 
	// member functions
	// 
	
	public virtual void Start() {
	}
	
	public virtual void Update() {
		// Only a real drop counts; a wall that rises or stands still does no harm.
		if((lastY-transform.position.y) > 0) killing = true;
		else killing = false;
		lastY = transform.position.y;
	}
	
	public virtual void OnTriggerStay(Collider other) {
		if(other.tag == "Player" && killing == true) {
			ValdetecSavingLoadingSystem gamecontrol = (ValdetecSavingLoadingSystem)UnityEngine.Object.FindObjectOfType(typeof(ValdetecSavingLoadingSystem));
			gamecontrol.gameOver = true;
		}
	}
	
	public virtual void Main() {
	}
}
