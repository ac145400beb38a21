/*
 * Keeps the materials of one ship's parts and switches them for stealth. Awake saves each part's
 * material arrays and builds a second set of the same shape that holds matTrans in every slot.
 * changeToTransparent swaps between the two sets, and cloakShip or disableCloak turn the part
 * renderers on or off. stealthControl starts a fade by setting timeLerp and a direction flag, and
 * Update then writes timeLerp to the _Blend property of every saved slot each frame until the fade
 * reaches its end. bridgeTransition shows or hides the bridge object and returns its camera.
 */
using UnityEngine;

////////////////////
/////// Ships //////
/// in this script we need to keep track of each different ship
/// other rendering has already been implemented and moved out of here

[System.Serializable]
public class shipRenderer : MonoBehaviour {
	//variables
	public bool multipleHulls;
	
	//gameobjects
	public GameObject[] changeObjectsHull;
	public GameObject[] changeObjectsHullB;
	public GameObject[] changeObjectsTurret;
	public GameObject[] changeObjectsMissileDoors;
	public GameObject[] changeObjectsInside;
	
	//materials
	public Material matTrans;
	/// <summary>
	/// Index i holds the material array saved in Awake for changeObjectsHull[i]. Every mat and
	/// transMat array pairs indices with parts the same way, so the changeObjects arrays must keep
	/// their length and order after Awake.
	/// </summary>
	public Material[][] matHull;
	/// <summary>
	/// Stays null when multipleHulls is false. Every later HullB loop checks that same flag, so the
	/// flag must keep its Awake value.
	/// </summary>
	public Material[][] matHullB;
	public Material[][] matTurret;
	public Material[][] matMissileDoors;
	public Material[][] matInside;
	/// <summary>
	/// Same shape as matHull with matTrans in every slot, so swapping it in keeps each renderer's
	/// slot count.
	/// </summary>
	public Material[][] transMatHull;
	public Material[][] transMatHullB;
	public Material[][] transMatTurret;
	public Material[][] transMatMissileDoors;
	public Material[][] transMatInside;
	
	public bool hasBridge;
	public GameObject bridgeObject;
	public GameObject bridgeCam;
	
	//stealth
	public bool stealthActive = false;
	public bool transitionToStealth = false;
	public bool transitionFromStealth = false;
	/// <summary>
	/// Fade progress passed to _Blend. It is 0 at the start of a fade to stealth and 1 at the start
	/// of a fade back.
	/// </summary>
	public float timeLerp;
	/// <summary>
	/// Seconds a full fade takes, since Update moves timeLerp by Time.deltaTime / duration each
	/// frame.
	/// </summary>
	private float duration = 6.0f;

	public void Awake(){
		//we want all of the initial materials calculated in the beginning	
		if (bridgeObject != null) bridgeObject.SetActive(false);
		
		int i;
		// In Unity, reading renderer.materials makes per-renderer copies, so the saved arrays
		// point at this ship's own instances. Each part keeps its own set.
		matHull = new Material[changeObjectsHull.Length][];
		for(i = 0; i < changeObjectsHull.Length; i++){
			matHull[i] = changeObjectsHull[i].renderer.materials; 
		}
		//if this Ship has two hulls, initialize the other materials
		if(multipleHulls){
			matHullB = new Material[changeObjectsHullB.Length][];
			for(i = 0; i < changeObjectsHullB.Length; i++){
				matHullB[i] = changeObjectsHullB[i].renderer.materials; 
			}
		}
		matTurret = new Material[changeObjectsTurret.Length][];
		for(i = 0; i < changeObjectsTurret.Length; i++){
			matTurret[i] = changeObjectsTurret[i].renderer.materials; 
		}
		matMissileDoors = new Material[changeObjectsMissileDoors.Length][];
		for(i = 0; i < changeObjectsMissileDoors.Length; i++){
			matMissileDoors[i] = changeObjectsMissileDoors[i].renderer.materials; 
		}
		matInside = new Material[changeObjectsInside.Length][];
		for(i = 0; i < changeObjectsInside.Length; i++){
			matInside[i] = changeObjectsInside[i].renderer.materials;
		}
		
		//we know the materials at this spot, now setup the transparent materials
		transMatHull = new Material[matHull.Length][];
		if(multipleHulls) transMatHullB = new Material[matHullB.Length][];
		transMatTurret = new Material[matTurret.Length][];
		transMatMissileDoors = new Material[matMissileDoors.Length][];
		transMatInside = new Material[matInside.Length][];
		
		// Each slot holds the same matTrans reference, and the inner length copies the saved slot
		// count of that part.
		for(i = 0; i < matHull.Length; i++){
			transMatHull[i] = new Material[matHull[i].Length];
			for(int j = 0; j < matHull[i].Length; j++) transMatHull[i][j] = matTrans;
		}
		if(multipleHulls){
			for (i = 0; i < matHullB.Length; i++){
				transMatHullB[i] = new Material[matHullB[i].Length];
				for(int j = 0; j < matHullB[i].Length; j++) transMatHullB[i][j] = matTrans;
			}
		}
		for (i = 0; i < matTurret.Length; i++){
			transMatTurret[i] = new Material[matTurret[i].Length];
			for(int j = 0; j < matTurret[i].Length; j++) transMatTurret[i][j] = matTrans;
		}		
		for (i = 0; i < matMissileDoors.Length; i++){
			transMatMissileDoors[i] = new Material[matMissileDoors[i].Length];
			for(int j = 0; j < matMissileDoors[i].Length; j++) transMatMissileDoors[i][j] = matTrans;
		}
		for (i = 0; i < matInside.Length; i++){
			transMatInside[i] = new Material[matInside[i].Length];
			for(int j = 0; j < matInside[i].Length; j++) transMatInside[i][j] = matTrans;
		}
		
		timeLerp = 0.0f;			//this variable will be used for the _Blend mat variable to change opacity
	}
	
	
	/// <summary>
	/// Only sets flags and the start value; Update does the fading over later frames. Each call
	/// restarts from the end value instead of the current timeLerp. For example, calling with false
	/// while timeLerp is 0.4 sets it to 1 and fades down from there.
	/// </summary>
	public void stealthControl(bool on){
		// A fade still running the other way stops, so only one fade moves timeLerp.
		if(on == true){
			transitionToStealth = true;
			transitionFromStealth = false;
			timeLerp = 0.0f;
		}else{
			transitionFromStealth = true;	//reached by setting the stealthActive variable to false
			transitionToStealth = false;
			timeLerp = 1.0f;
		}
		
		// cloakShip reads this flag, so it changes renderers only after stealthControl(true) has
		// been called.
		stealthActive = on;
	}
	
	/// <summary>
	/// Does nothing unless stealthActive is true. Otherwise on=false hides every part renderer and
	/// on=true shows them, including HullB parts when multipleHulls is set.
	/// </summary>
	public void cloakShip(bool on){
		if(stealthActive){
			int i;
			for(i = 0; i < changeObjectsHull.Length; i++){
				changeObjectsHull[i].renderer.enabled = on; 
			}
			if(multipleHulls){
				for(i = 0; i < changeObjectsHullB.Length; i++){
					changeObjectsHullB[i].renderer.enabled = on; 
				}
			}
			for(i = 0; i < changeObjectsTurret.Length; i++){
				changeObjectsTurret[i].renderer.enabled = on; 
			}
			for(i = 0; i < changeObjectsMissileDoors.Length; i++){
				changeObjectsMissileDoors[i].renderer.enabled = on;
			}
			for(i = 0; i < changeObjectsInside.Length; i++){
				changeObjectsInside[i].renderer.enabled = on;
			}
		}
	}
	
	/// <summary>
	/// Same loops as cloakShip without the stealthActive check, so it sets renderer visibility in
	/// any stealth state.
	/// </summary>
	public void disableCloak(bool on){
		//TEMP FUNCTION
		int i;
		for(i = 0; i < changeObjectsHull.Length; i++){
			changeObjectsHull[i].renderer.enabled = on; 
		}
		if(multipleHulls){
			for(i = 0; i < changeObjectsHullB.Length; i++){
				changeObjectsHullB[i].renderer.enabled = on; 
			}
		}
		for(i = 0; i < changeObjectsTurret.Length; i++){
			changeObjectsTurret[i].renderer.enabled = on; 
		}
		for(i = 0; i < changeObjectsMissileDoors.Length; i++){
			changeObjectsMissileDoors[i].renderer.enabled = on;
		}
		for(i = 0; i < changeObjectsInside.Length; i++){
			changeObjectsInside[i].renderer.enabled = on;
		}
	}
	
	
	/// <summary>
	/// Assigning a whole array to renderer.materials replaces all slots of a renderer at once. true
	/// puts in the matTrans arrays and false puts back the arrays saved in Awake.
	/// </summary>
	public void changeToTransparent(bool change){
		Debug.Log("Change to Transparent " + change);
		int i;
		if(change){
			for(i = 0; i < changeObjectsHull.Length; i++){
				changeObjectsHull[i].renderer.materials = transMatHull[i]; 
			}
			if(multipleHulls){
				for(i = 0; i < changeObjectsHullB.Length; i++){
					changeObjectsHullB[i].renderer.materials = transMatHullB[i]; 
				}
			}
			for(i = 0; i < changeObjectsTurret.Length; i++){
				changeObjectsTurret[i].renderer.materials = transMatTurret[i]; 
			}
			for(i = 0; i < changeObjectsMissileDoors.Length; i++){
				changeObjectsMissileDoors[i].renderer.materials = transMatMissileDoors[i]; 
			}
			for(i = 0; i < changeObjectsInside.Length; i++){
				changeObjectsInside[i].renderer.materials = transMatInside[i];
			}
		}else{
			for(i = 0; i < changeObjectsHull.Length; i++){
				changeObjectsHull[i].renderer.materials = matHull[i]; 
			}
			if(multipleHulls){
				for(i = 0; i < changeObjectsHullB.Length; i++){
					changeObjectsHullB[i].renderer.materials = matHullB[i]; 
				}
			}
			for(i = 0; i < changeObjectsTurret.Length; i++){
				changeObjectsTurret[i].renderer.materials = matTurret[i]; 
			}
			for(i = 0; i < changeObjectsMissileDoors.Length; i++){
				changeObjectsMissileDoors[i].renderer.materials = matMissileDoors[i]; 
			}
			for(i = 0; i < changeObjectsInside.Length; i++){
				changeObjectsInside[i].renderer.materials = matInside[i];
			}
		}
	}
	
	public void changeColor(Color newColor, int numMaterials){
	}
	
	/// <summary>
	/// Returns bridgeCam when bridgeObject is set and null otherwise, so callers must handle null.
	/// mainCamera needs a Camera component, because its near clip plane is changed.
	/// </summary>
	public GameObject bridgeTransition(bool toBridge, GameObject mainCamera){
		GameObject bridgeCamera = null;
		if(bridgeObject != null){
			//dissolve in/out toward and from the bridge
			bridgeObject.SetActive(toBridge);
			if(toBridge == true){
				// The near clip plane is 0.001 on the bridge and 0.01 off it.
				mainCamera.camera.nearClipPlane = 0.001f; 
			}else{
				mainCamera.camera.nearClipPlane = 0.01f; 
			}
			
			bridgeCamera = bridgeCam;		
		}
		return bridgeCamera;
	}
	
	/// <summary>
	/// Runs each fade only while its flag is set. stealthControl clears the other flag, so only one
	/// branch writes _Blend in a frame.
	/// </summary>
	public void Update(){
		int i;
		if(transitionToStealth == true){
			for(i = 0; i < changeObjectsHull.Length; i++){
				// Each part has the slots saved for it in Awake.
				for(int j = 0; j < matHull[i].Length; j++){
					changeObjectsHull[i].renderer.materials[j].SetFloat("_Blend", timeLerp);
				}
			}
			if(multipleHulls){
				for(i = 0; i < changeObjectsHullB.Length; i++){
					for(int j = 0; j < matHullB[i].Length; j++){
						changeObjectsHullB[i].renderer.materials[j].SetFloat("_Blend", timeLerp); 
					}
				}
			}
			for(i = 0; i < changeObjectsTurret.Length; i++){
				for(int j = 0; j < matTurret[i].Length; j++){
					changeObjectsTurret[i].renderer.materials[j].SetFloat("_Blend", timeLerp); 
				}
			}
			for(i = 0; i < changeObjectsMissileDoors.Length; i++){
				for(int j = 0; j < matMissileDoors[i].Length; j++){
					changeObjectsMissileDoors[i].renderer.materials[j].SetFloat("_Blend", timeLerp); 
				}
			}
			for(i = 0; i < changeObjectsInside.Length; i++){
				for(int j = 0; j < matInside[i].Length; j++){
					changeObjectsInside[i].renderer.materials[j].SetFloat("_Blend", timeLerp);
				}
			}
			
			// The value is written before it is stepped, so the last frame can write a value just
			// past 1. With duration 6 at 60 fps, each step is about 0.0028, which gives roughly
			// 360 frames for a full fade.
			if(timeLerp < 1.0f) {
		    	timeLerp += Time.deltaTime / duration;
	    	}else {
	    		//reached the set time
	    		transitionToStealth = false;
	    	}
		}
    	
    	if(transitionFromStealth == true){
			for(i = 0; i < changeObjectsHull.Length; i++){
				for(int j = 0; j < matHull[i].Length; j++){
					changeObjectsHull[i].renderer.materials[j].SetFloat("_Blend", timeLerp);
				}
			}
			if(multipleHulls){
				for(i = 0; i < changeObjectsHullB.Length; i++){
					for(int j = 0; j < matHullB[i].Length; j++){
						changeObjectsHullB[i].renderer.materials[j].SetFloat("_Blend", timeLerp); 
					}
				}
			}
			for(i = 0; i < changeObjectsTurret.Length; i++){
				for(int j = 0; j < matTurret[i].Length; j++){
					changeObjectsTurret[i].renderer.materials[j].SetFloat("_Blend", timeLerp); 
				}
			}
			for(i = 0; i < changeObjectsMissileDoors.Length; i++){
				for(int j = 0; j < matMissileDoors[i].Length; j++){
					changeObjectsMissileDoors[i].renderer.materials[j].SetFloat("_Blend", timeLerp); 
				}
			}
			for(i = 0; i < changeObjectsInside.Length; i++){
				for(int j = 0; j < matInside[i].Length; j++){
					changeObjectsInside[i].renderer.materials[j].SetFloat("_Blend", timeLerp);
				}
			}
			
			// Mirrors the fade to stealth: timeLerp steps down by the same amount, and the flag
			// clears once timeLerp is 0 or below. The last written value can dip just under 0.
			if(timeLerp > 0.0f) {
		    	timeLerp -= Time.deltaTime / duration;
	    	}else {
	    		//reached the set time
	    		transitionFromStealth = false;
	    	}
		}
	}
}
