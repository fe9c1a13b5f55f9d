/*
 * Sets Revelead once the Player, found by tag at start, comes within 0.8 units; the flag is never
 * cleared here.
 */
using UnityEngine;

public class SpecialMapPiece : MonoBehaviour {
          public Map map;
public bool Revelead;
public GameObject player;
public Texture2D texture;
public int Timer;
void Start(){
          player = GameObject.FindWithTag("Player");

}

void Update () {
          
          
float distance = Vector3.Distance(transform.position, player.transform.position); 
      if(distance < 0.8f){
         Revelead = true;
            }


}
}
