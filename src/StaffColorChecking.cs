using UnityEngine;

public class StaffColorChecking : MonoBehaviour {
    public GameObject MAt;
    public Light EyeLight;


    // Use this for initialization
    void Start() {
    
    }

    // Update is called once per frame
    void Update() {
        // Copies this light's color every frame, so later color changes carry over.
        EyeLight.color = light.color;
        MAt.renderer.material.SetColor("_Emission", light.color); 


    }
}
