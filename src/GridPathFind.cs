/*
 * Finds a route over the GridPath cells from this object's cell to TargetPos's cell. It first
 * labels reachable cells by step count in a breadth-first wave, then walks back from the target
 * one step per frame to fill Waypoints. PathWay holds each cell's step number, with null meaning
 * unreached. Targets lists every labelled cell index in the order it was reached. stop marks the
 * target as found, and Done marks the walk-back as complete.
 */
using UnityEngine;
[System.Serializable]
public class GridPathFind : MonoBehaviour{
	public GridPath GridScript;
	public UnityScript.Lang.Array PathWay ;
	public UnityScript.Lang.Array Targets ;
	public UnityScript.Lang.Array Waypoints ;
	public int StartPos;
	public Transform TargetPos;
	public int CurrentPoint;
	public int CurrentN;
	public bool stop;
	public bool next;
	public int TargetNode;
	public bool Done;
	public GridPathFind() { PathWay = new UnityScript.Lang.Array(new object[]{typeof(int)}); Targets = new UnityScript.Lang.Array(new object[]{typeof(int)}); Waypoints = new UnityScript.Lang.Array(new object[]{typeof(Vector3)}); }
	public virtual void Start (){
		CurrentPoint = 0;
		CurrentN =0;
		ValdetecSavingLoadingSystem Controler = (ValdetecSavingLoadingSystem)UnityEngine.Object.FindObjectOfType(typeof(ValdetecSavingLoadingSystem));
		GridScript = (GridPath) Controler.GetComponent(typeof(GridPath));
		Waypoints.length = 0;
		Targets.length = 0;
		PathWay.length = 0;
		// Growing PathWay to the grid length fills it with nulls, which CheckTile treats as
		// unvisited.
		PathWay.length = GridScript.Grid.length;
		// Snapping to the nearest multiple of 0.8 with y = 0 reproduces the GridPath sample
		// coordinates, so the start cell can be found by equality.
		Vector3 CurrentTile = new Vector3(Mathf.RoundToInt(transform.position.x / 0.8f) * 0.8f ,0,Mathf.RoundToInt(transform.position.z / 0.8f) * 0.8f );
		for(int i=0;i <  GridScript.Grid.length;i++){
			if(object.Equals(CurrentTile, GridScript.Grid[i])){
				StartPos = i;
				PathWay[StartPos] = CurrentPoint;
				Targets.Push(StartPos);
				break;
			}
		}
	}
	
	public virtual void Update (){
		// The whole wave runs within one frame. Each pass re-expands every labelled cell under a
		// new step number and only cells still null get labelled. The method returns when a pass
		// adds nothing or the target is reached.
		while(stop == false){
			CurrentPoint++;
			int SizeOfTs = Targets.length;
			for(int i=0;i <  SizeOfTs;i++){
				if(stop == true) return;
					NumberGrid((int) Targets[i]);
				
			}
			if(SizeOfTs == Targets.length) return;
		}
		if(stop == true && Done != true){
			if(Waypoints.length ==0){
				Waypoints.Push(GridScript.Grid[TargetNode]);
				// Worked example: if the target was labelled 5, CurrentPoint is 5 here; after this
				// decrement the loop below looks for a neighbour labelled 4.
				CurrentPoint--;
			}
			int closestDistance = 100;
			int closest = default(int) ;
			for(int i=0;i <  Targets.length;i++){
				float distance = Vector3.Distance((Vector3)GridScript.Grid[TargetNode], (Vector3)GridScript.Grid[(int) Targets[i]]);
				// Candidates must carry the current step number and be nearer than the best so
				// far. Because that best is stored truncated to int, an adjacent cell 0.8 away
				// stores 0, and no later candidate can beat it.
				if(distance !=0 && !(distance  >=  closestDistance ) && object.Equals(PathWay[(int) Targets[i]], CurrentPoint) ){
					closestDistance = (int) distance;
					closest = (int) Targets[i];
				}
			}
			TargetNode = closest;
			Waypoints.Push(GridScript.Grid[TargetNode]);
			Vector3 cell = (Vector3)GridScript.Grid[TargetNode];
			Debug.DrawLine(cell, cell + new Vector3(0, 1, 0), Color.red);
			CurrentPoint--;
			// The walk-back ends once the step counter reaches the start cell's label, 0.
			if(CurrentPoint <=0){
				Done = true;
			}
		}
	}
	
	public virtual void NumberGrid ( int target  ){
		// Subtracting or adding sizeOfGrid moves one step along x; CheckTile's bounds test
		// discards indices off either end of the list.
		int neighbour = (int) (target-GridScript.sizeOfGrid);
		CheckTile(neighbour);
		neighbour = target + 1;
		bool obstacleSideCheck1 = default(bool) ;
		for(int i=0;i <  GridScript.sizeOfGrid;i++){
			// The +1 neighbour, one step along z, is skipped when target equals i*sizeOfGrid - 1
			// for some i from 0 to sizeOfGrid-1.
			if(target == (i * GridScript.sizeOfGrid)-1){
					obstacleSideCheck1 = false;
					break;
			}
			obstacleSideCheck1 = true;
		}
		if(obstacleSideCheck1 == true){
			CheckTile(neighbour);
		}
		neighbour = target - 1;
		bool obstacleSideCheck2 =  default(bool) ;
		for(int i=0;i <  GridScript.sizeOfGrid;i++){
			// The -1 neighbour is skipped when target is a multiple of sizeOfGrid, the first cell
			// of a row.
			if(target == i*GridScript.sizeOfGrid  ){
					obstacleSideCheck2 = false;
					break;
			}
			obstacleSideCheck2 = true;
		}
		if(obstacleSideCheck2 == true){
			CheckTile(neighbour);
		}
		neighbour = (int) (target+GridScript.sizeOfGrid);
		CheckTile(neighbour);
	}
	
	public virtual void CheckTile ( int TCheck   ){
		if (stop != true && TCheck >=0 && TCheck <= GridScript.Grid.length-1){
			// Only unlabelled cells that are not the (-1,-1,-1) marker get labelled, so each cell
			// enters Targets at most once.
			if(PathWay[TCheck] == null && !object.Equals(GridScript.Grid[TCheck], new Vector3 (-1,-1,-1)) ){
				PathWay[TCheck] = CurrentPoint;
				Vector3 cell = (Vector3)GridScript.Grid[TCheck];
				Debug.DrawLine(cell, cell + new Vector3(0, 1, 0), Color.red);
				Targets.Push(TCheck);
				CurrentN++;
				Vector3 targetCell =  new Vector3(Mathf.RoundToInt(TargetPos.transform.position.x / 0.8f) * 0.8f,0,Mathf.RoundToInt(TargetPos.transform.position.z / 0.8f) * 0.8f);
				if(object.Equals(GridScript.Grid[TCheck], targetCell)){
					TargetNode = TCheck;
					// Setting stop makes the remaining NumberGrid calls in this Update return
					// early and switches later Updates to the walk-back.
					stop = true;
				}
			}
		}
	}
}
