using UnityEngine;
[System.Serializable]
public class Dart_colision : MonoBehaviour {

public virtual void Start () {
}

public virtual void Update () {
}

public virtual void OnTriggerEnter (Collider other) {
	if (other.tag=="Player")
	{
	RunFunction SlowTime = other.GetComponent(typeof(RunFunction)) as RunFunction;
	SlowTime.Slow=Time.time+5;
	}
}
}
