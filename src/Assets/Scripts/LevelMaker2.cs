/*
 * Builds a random square grid of Piece tiles and spreads the level setup over update counts held
 * in timer. The first Update creates levelSize × levelSize tiles, marks all of them as path and
 * turns some into walls. Update 2 picks a random path tile as the start and places the exit object
 * there. Update deletePieces picks an end tile from the last row, places the entrance and may
 * spawn dogKid. Six updates later every tile is destroyed and the player is moved to the start.
 */
using UnityEngine;

public class LevelMaker2 : MonoBehaviour {

    public Piece basicPiece;
	public int levelSize;
    public Piece[] pieces;
   
    public bool run = false;
	public int show;
	public int lastShow;
    public int deletedPiece;
    public int nWalls;
    public bool delete = false;

    public int timer;
    public GameObject player;
    public Map map;
    public int StartPiece;
    public bool StartCHosen = false;
     public bool BotCHosen = false;
     public Vector3 StartPos;
     public Vector3 BotPos;
     public bool trapTop;
     public GameObject dogKid;
     public int deletePieces;
     public GameObject entrance;
    public GameObject exit;
	// Use this for initialization
	void Start () {
    
        
     player = GameObject.FindWithTag("Player");
   
   
   
        Instantiate(map, transform.position , Quaternion.Euler(180, 0, 0));
     
        
	}
	
	// Update is called once per frame
	void Update () {
        
        
       
        timer++;
         // deletePieces is the floor of the grid diagonal, levelSize·√2. For levelSize 12, √288 ≈
         // 16.97 gives 16, so the end tile is chosen on update 16 and the teardown happens on
         // update 22.
         deletePieces = (int)Mathf.Sqrt(levelSize*levelSize+levelSize*levelSize);
        
        if (timer == deletePieces + 6) {
        for (int i = 0; i < pieces.Length; i++) {
        Destroy(pieces[i].gameObject);
        }
        player.transform.position = StartPos;
        Vector3 position = player.transform.position;
        position.y = 0.5f;
        player.transform.position = position;
        ((RunFunction)player.GetComponent(typeof(RunFunction))).Blinked = false;
            
        }
        
    
     // Runs only on the first Update; Random.Range with ints excludes its upper bound, so
     // levelSize is 10 to 14.
     if (!run) {
       levelSize = Random.Range(10, 15);
       deletedPiece = levelSize*levelSize;
       
       
   
        pieces = new Piece[levelSize*levelSize];
         for (var x = 0; x < levelSize; x++) {
         for (var y = 0; y < levelSize; y++) {
             Piece piece = (Piece)Instantiate(basicPiece, transform.position + new Vector3(0.8f * x, 0, 0.8f * y), Quaternion.Euler(270, 0, 0));
                // Tiles are 0.8 units apart on X and Z and are stored flat at index x * levelSize
                // + y.
                pieces[x *levelSize + y] = piece;
            }
        }
        
        for (var i = 0; i < levelSize*levelSize; i++) {
            pieces[i].isPath = true;
        }
      }
         run = true;
        
          // Only the first Update does work here: it makes levelSize² random picks, and
          // deletedPiece stays 0 afterwards.
          while(deletedPiece > 0){
        var randomPiece = Random.Range(0, levelSize*levelSize);
        
        
        // Seven neighbour indices are checked, each guarded to stay inside the array. nWalls
        // counts path neighbours, carries over between picks and drops to 0 at any non-path
        // neighbour, so a tile becomes a wall once that run reaches 4.
        if (randomPiece + 1 < levelSize*levelSize) {
        if (pieces[randomPiece + 1].isPath == true) {
        nWalls++;
        } else {
        nWalls = 0;}
        }
        
         if (randomPiece + 1 + levelSize< levelSize*levelSize) {
        if (pieces[randomPiece + 1 + levelSize ].isPath == true) {
        
        nWalls++;
        } else {
        nWalls = 0;
        }
        }
        
           if (randomPiece + levelSize < levelSize*levelSize) {
        if (pieces[randomPiece + levelSize].isPath == true) {
        
        nWalls++;
        } else {
        nWalls = 0;
        }
        }
         if (randomPiece + levelSize < levelSize*levelSize) { 
        if (pieces[randomPiece + levelSize - 1].isPath == true) {
        
        nWalls++;
        } else {
        nWalls = 0;
        }
        }
            if (randomPiece - 1 >= 0) {
        if (pieces[randomPiece - 1].isPath == true) {
        
        nWalls++;
        } else {
        nWalls = 0;
        }
        }
        
         if (randomPiece - levelSize - 1 >= 0) {
        if (pieces[randomPiece - 1 - levelSize].isPath == true) {

        nWalls++;
        } else {
        nWalls = 0;
        }
        }
        
        if (randomPiece - levelSize  >= 0) {
        if (pieces[randomPiece - levelSize].isPath == true) {
        
        nWalls++;
        } else {
        nWalls = 0;
        }
        }
        
        if (nWalls >= 4) {
        delete = true;
        }
        
        if (delete == true) {
        pieces[randomPiece].isPath = false;
        }
        delete = false;
        deletedPiece--;
        }
        

   

         StartPiece = Random.Range(0, levelSize*levelSize);
         // Only on update 2: keeps drawing random tiles until one is a path tile, which becomes
         // the start, sets StartPos and gets the exit object at height 0.
         while (StartCHosen == false && timer == 2) {
             if (pieces[StartPiece].isPath == true) {
             StartPos = pieces[StartPiece].pos;
             pieces[StartPiece].isPartOfMaze = true;
             pieces[StartPiece].isStartPiece = true; 
        StartCHosen = true;
        GameObject startObject = (GameObject)Instantiate(exit, pieces[StartPiece].transform.position , Quaternion.Euler(0, 0, 0));
            Vector3 startPosition = startObject.transform.position;
           startPosition.y = 0;
           startObject.transform.position = startPosition;
           }
             
              StartPiece = Random.Range(0, levelSize*levelSize);
         }
        

          // The end tile is drawn from the last levelSize indices, the row with x = levelSize - 1.
          // It must be part of the maze and must not sit at StartPos.
          StartPiece = Random.Range(levelSize*levelSize - levelSize, levelSize*levelSize);
         while (BotCHosen == false && timer == deletePieces ) {
             if (pieces[StartPiece].isPartOfMaze == true && pieces[StartPiece].pos != StartPos) {
              BotPos = pieces[StartPiece].pos;
             pieces[StartPiece].isEndPiece = true;
             BotCHosen = true;
             
             GameObject endObject = (GameObject)Instantiate(entrance, pieces[StartPiece].transform.position , Quaternion.Euler(0, 0, 0));
            Vector3 endPosition = endObject.transform.position;
           endPosition.y = 0;
           endObject.transform.position = endPosition;
               
             var roll = Random.Range(0, 100);
             
                  // roll is 0 to 99, so dogKid spawns with a 75 percent chance and is given the
                  // grid size.
                  if (roll < 75) {
                  
                  GameObject toSpawn = (GameObject)Instantiate(dogKid, pieces[StartPiece].transform.position , Quaternion.Euler(0, 0, 0));
            Vector3 dogPosition = toSpawn.transform.position;
            dogPosition.y = 0.3f;
           toSpawn.transform.position = dogPosition;
                  DogKidRaycastSystem dog = (DogKidRaycastSystem)toSpawn.GetComponent(typeof(DogKidRaycastSystem));
        
                  dog.lvlSize = levelSize;  
                  }
             }
              StartPiece = Random.Range(levelSize*levelSize - levelSize, levelSize*levelSize);
         }
    
        }
         
	
}
