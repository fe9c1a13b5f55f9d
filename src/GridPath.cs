/*
 * Samples a square of sizeOfGrid by sizeOfGrid points spaced 0.8 apart on the y = 0 plane. Each
 * point is stored in Grid if a 0.4-radius sphere there overlaps any collider, otherwise as the
 * marker (-1,-1,-1). The index is i*sizeOfGrid + j, with i along x and j along z. GridPathFind
 * reads this list.
 */
using UnityEngine;
[System.Serializable]
public class GridPath : MonoBehaviour{
	public UnityScript.Lang.Array Grid ;
	public float sizeOfGrid;
	public GridPath() { Grid = new UnityScript.Lang.Array(new object[]{typeof(Vector3)}); }
	public virtual void Start (){
		// Clearing first keeps indices aligned with cell positions even if Start runs on a list
		// that already holds entries.
		Grid.length = 0;
		for(int i=0;i <  sizeOfGrid ;i++){
			for(int j=0;j <  sizeOfGrid ;j++){
				CheckAround(new Vector3(i*0.8f,0,j*0.8f));
			}	
		}
	}
	
	public virtual void Update (){
	}
	
	public virtual void CheckAround ( Vector3 target  ){
		Debug.DrawLine(target, target + new Vector3(0, 1, 0), Color.red);
		if(Physics.CheckSphere(target, 0.4f) == true){
			Grid.Push(target);
		}
		else{
			Grid.Push(new Vector3(-1,-1,-1));
		}
	}
}
