/*
 * Turns this pillar in 90-degree steps, one per click made within 0.5 units of the Player,
 * starting from a random multiple of 90 added to its Y angle. Update rotates it about local Z at
 * 90 degrees per second until 90 degrees pass. It then sets world Y to the saved angle plus 90 and
 * rounds it to a whole degree.
 */
using UnityEngine;

public class PilarPuzle : MonoBehaviour {
    public bool rotate;
    public float rotationSave;
    public float time;
    // Use this for initialization
    void Start() {
        SetAngleY(transform.rotation.eulerAngles.y + Random.Range(0,4)*90);
        }
	

	
	// Update is called once per frame
	void Update () {
	if( rotate == true){
	transform.Rotate(0, 0, Time.deltaTime*90);
	time += Time.deltaTime*90;
	if(time >= 90){
	    SetAngleY(rotationSave + 90);
	    SetAngleY(Mathf.Round(transform.rotation.eulerAngles.y));
rotate = false;
time =0;
}

}

}

    private void SetAngleY(float value) {
        Quaternion rotation = transform.rotation;
        Vector3 angles = rotation.eulerAngles;
        angles.y = value;
        rotation.eulerAngles = angles;
        transform.rotation = rotation;
    }
    
   void OnMouseDown() {
    GameObject player = GameObject.FindWithTag("Player");
        float distance = Vector3.Distance(transform.position, player.transform.position); 
        if(distance < 0.5f){
        if(!rotate){
        rotationSave = transform.rotation.eulerAngles.y;
      
    
        audio.Play();
        rotate = true;

        }}
    }
    



}
