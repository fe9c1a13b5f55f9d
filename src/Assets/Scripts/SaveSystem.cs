/*
 * On start, finds the scene's ValdetecSavingLoadingSystem and pushes this game object onto its
 * Objects collection.
 */
using UnityEngine;

[System.Serializable]
public class SaveSystem : MonoBehaviour {
	
	//
	// class members
	// 
	
	public ValdetecSavingLoadingSystem Script;
	
	// 
	// member functions
	// 
	
	public virtual void Start() {
		Script = (ValdetecSavingLoadingSystem)UnityEngine.Object.FindObjectOfType(typeof(ValdetecSavingLoadingSystem));
		Script.Objects.Push(gameObject);
	}
	
	public virtual void Update() {
	}
	
	public virtual void Main() {
	}
}
