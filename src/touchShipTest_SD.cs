/*
 * Space dock version of the click-to-select ship pick: on a left click not over UI, while waitHit
 * is not 1 and the dock ship selector is hidden, it raycasts from the cursor and hands the hit
 * ship to the camera orbit and MGR_SpaceDockS. It has no radar mode and no stats panel, and it
 * also accepts NANSubObject colliders.
 */
using System;
using UnityEngine;

[Serializable]
public class touchShipTest_SD : MonoBehaviour
{
    public GameObject MGR_SpaceDock;
    public GameObject mainCamera;
    public int pickCount;
    public int radarHit;
    public int waitHit; // checks to see if the overUI function needs to wait a frame before checking
    public int overUI; // check to see if first touch is over a UI Button
    public LayerMask ignoreLayers;

    public void Start()
    {
        MGR_SpaceDock = GameObject.Find("MGR_SpaceDock");
        mainCamera = GameObject.Find("Main Camera");
        pickCount = 0;
    }

    public void setWaitHit(int setWait)
    {
        waitHit = setWait;
    }

    public void LateUpdate()
    {
        bool boolTrue;
        boolTrue = true;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit = default(RaycastHit);
		
		// On iPhone overUI is not refreshed from touchTestS, so there it keeps the value last
		// written to this public field.
		if (Application.platform != RuntimePlatform.IPhonePlayer){
			overUI 							= (mainCamera.GetComponent(typeof(touchTestS)) as touchTestS).overUI;
		}
		
        if (waitHit == 1) // block script until UIPanel capture is complete helper function with touchTest.cs script
        {
            return;
        }
        if ((MGR_SpaceDock.GetComponent(typeof(MGR_SpaceDockS)) as MGR_SpaceDockS).shipSelectorVisible == boolTrue) // do not check if ship selector is active
        {
            return;
        }
        if (Input.GetMouseButtonDown(0) && overUI == 0)
        {
            int layerMask = ~ignoreLayers.value;
            // The logged mask is the inverted value, so it is negative whenever layer 31 is not in
            // ignoreLayers.
            Debug.Log("Mask" +  layerMask);
            if (Physics.Raycast(ray, out hit, 100f, layerMask))
            {
                // Logged for any hit, tagged or not; untagged hits change nothing.
                Debug.Log("SD Object Hit" + hit.collider.gameObject);
                if (hit.collider.gameObject.tag == "NAN" || hit.collider.gameObject.tag == "USF")
                {
                    Debug.DrawLine(ray.origin, hit.point);
                    Debug.Log("SD Ship SELECTED " + hit.collider.gameObject);
                    (mainCamera.GetComponent(typeof(mouseOrbitS)) as mouseOrbitS).setFocus(hit.collider.gameObject);
                    (MGR_SpaceDock.GetComponent(typeof(MGR_SpaceDockS)) as MGR_SpaceDockS).setFocusedShip(hit.collider.gameObject);
                }
                else if (hit.collider.gameObject.tag == "USFSubObject" || hit.collider.gameObject.tag == "NANSubObject")
                {
                    Debug.Log("SD Ship SELECTED " + hit.collider.transform.parent.gameObject);
                    (mainCamera.GetComponent(typeof(mouseOrbitS)) as mouseOrbitS).setFocus(hit.collider.transform.parent.gameObject);
                    (MGR_SpaceDock.GetComponent(typeof(MGR_SpaceDockS)) as MGR_SpaceDockS).setFocusedShip(hit.collider.transform.parent.gameObject);
                }
            }
            else
            {
                Debug.Log("No Ship Selected");
            }
        }
    }
}
