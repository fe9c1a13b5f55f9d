/*
 * Builds a 7 by 7 grid of piece copies under this object, numbered row by row as y*7+x. It removes
 * the center cell and then carves a random path by destroying cells. CreatePath steps from the
 * center in one of four directions. It never repeats the previous direction code and never steps
 * past the left or right edge. It stops once the index lands in the first or last row.
 */
using UnityEngine;

[System.Serializable]
public class TrapRoomLoading : MonoBehaviour {
	
	//
	// class members
	// 
	
	public GameObject piece;
	
	public int[] LastPath;
	
	public UnityScript.Lang.Array Objects;
	
	public int path;
	
	public int lastDirection;
	
	public int direction;
	
	// 
	// member functions
	// 
	
	public TrapRoomLoading() {
		Objects = new UnityScript.Lang.Array();
		lastDirection = 5;
	}
	
	public virtual void Start() {
		for (var y = 0; y < 7; ++y)
		{
			for (var x = 0; x < 7; ++x) 
			{
				GameObject cube1 = (GameObject)UnityEngine.Object.Instantiate(piece, transform.position, Quaternion.Euler(0, 0, 0));
				// Cell (x, y) sits 0.8 units per step along this object's axes, plus 0.8 in x and
				// 4 in z, subtracted from its position.
				Vector3 vectormove = transform.TransformDirection(new Vector3(x*0.8f + 0.8f,0,y*0.8f+4));
				cube1.transform.position = cube1.transform.position - vectormove;
				cube1.transform.parent = transform;
				Objects.Push(cube1);
			}
		}
		
		// Index 24 is x=3, y=3, the center cell where the path starts.
		UnityEngine.Object.Destroy((UnityEngine.Object)Objects[24]);
		
		CreatePath();
	}
	
	public virtual void Update() {
	}
	
	public virtual void CreatePath() {
		var i = default(int);
		path = 24;
		lastDirection = 5;
		// LastPath needs at least 49 entries. It records the visited indices.
		for(var y = 0; y < 49; ++y) LastPath[y] = 0;
		while(path > 6 && path < 42) {
			direction = Random.Range(0,4);
			while(direction == lastDirection || (direction == 1 && path % 7 == 6) || (direction == 3 && path % 7 == 0)) direction = Random.Range(0,4);
			// Direction 0 is -7 (one row back), 1 is +1, 2 is +7 and 3 is -1. For example,
			// direction 2 from 24 gives 31.
			if(direction == 0) path = path - 7;
			if(direction == 1) path = path + 1;
			if(direction == 2) path = path + 7;
			if(direction == 3) path = path - 1;
			// A step onto an index already held in LastPath is replaced by the previously recorded
			// index.
			for(var y = 0; y < 49; ++y) if(path == LastPath[y]) path = LastPath[(i - 1) % 49];
			lastDirection = direction;
			LastPath[i % 49] = path;
			i = i + 1;
			UnityEngine.Object.Destroy((UnityEngine.Object)Objects[path]);
		}
	}
	
	public virtual void Main() {
	}
}
