/*
 * Turns the Target object about its local Y axis in 36-degree steps, one step per click on this
 * object made within 0.5 units of the Player, while holding Target's X and Z angles at zero. A
 * click saves the Y angle and sets rotate. Update then spins Target at 24 degrees per second and,
 * once 36 degrees have built up, snaps the angle and clears rotate.
 */
using UnityEngine;

public class AstronomyKnob : MonoBehaviour {


    public GameObject Target;
    public bool rotate;
    public int rotationSave;
    public float time;

    public AudioClip[] sound;



    // Use this for initialization
    void Start() {
        SetTargetAngle(0, 0);
        SetTargetAngle(2, 0);
        SetTargetAngle(1, 0);
        // Integer Random.Range excludes 10, so the start offset is 0 to 9 steps; for example, 4
        // gives +144 degrees.
        SetTargetAngle(1, Target.transform.localRotation.eulerAngles.y + Random.Range(0,10)*36);
   

    }

    // Update is called once per frame
    void Update() {
        SetTargetAngle(0, 0);
        SetTargetAngle(2, 0);

        if (rotate == true) {
            Target.transform.Rotate(0, Time.deltaTime * 24, 0);
            time += Time.deltaTime * 24;
            if (time >= 36) {
                SetTargetAngle(1, rotationSave + 36);
                SetTargetAngle(1, Mathf.Round(Target.transform.localRotation.eulerAngles.y));
                rotate = false;
                time = 0;
            }
        }

    }

    private void SetTargetAngle(int axis, float value) {
        Quaternion rotation = Target.transform.localRotation;
        Vector3 angles = rotation.eulerAngles;
        angles[axis] = value;
        rotation.eulerAngles = angles;
        Target.transform.localRotation = rotation;
    }

    void OnMouseDown() {
      GameObject player = GameObject.FindWithTag("Player");
        float distance = Vector3.Distance(transform.position, player.transform.position); 
        if(distance < 0.5f){
        if (!rotate) {
            int random = Random.Range(0, sound.Length);
            audio.clip = sound[random];
            audio.Play();
            rotationSave = Mathf.RoundToInt(Target.transform.localRotation.eulerAngles.y);

            rotate = true;
        }}
    }

}
