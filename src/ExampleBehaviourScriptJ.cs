/*
 * Recolours this object's material red, green or blue on the R, G or B key.
 */
using UnityEngine;

[System.Serializable]
public class ExampleBehaviourScriptJ : MonoBehaviour {
    public void Start () {}

    public void Update () {

	// GetKeyDown is true only on the frame the key goes down.
	if (Input.GetKeyDown("r"))
		gameObject.renderer.material.color = Color.red;

	if (Input.GetKeyDown("g"))
		gameObject.renderer.material.color = Color.green;

	if (Input.GetKeyDown("b"))
		gameObject.renderer.material.color = Color.blue;
      
    }
}
