/*
 * Picks a ship under the cursor on a left click during a mission, running in LateUpdate. It first
 * takes overUI from the touchTestS on the main camera and stops if a UI element is under the
 * probe, if waitHit is 1, or if the mission ship selector is shown. In radar mode, set through
 * MGR_MissionUI.radarHit, the click shows the radar range of the hit ship; otherwise it focuses
 * the camera orbit and the mission UI on that ship, or hides the stats panel on a miss.
 */
using System;
using UnityEngine;

[Serializable]
public class touchShipTest : MonoBehaviour
{
    public GameObject missionUI;
    public GameObject mainCamera;
    public int pickCount;
    public int radarHit;
    public int waitHit; // checks to see if the overUI function needs to wait a frame before checking
    public int overUI; // check to see if first touch is over a UI Button
    /// <summary>
    /// Layers listed here are excluded from the pick ray; the mask is inverted before the raycast.
    /// </summary>
    public LayerMask ignoreLayers;

    public void Start()
    {
        missionUI = GameObject.Find("MGR_Mission_UI");
        mainCamera = GameObject.Find("Main Camera");
        pickCount = 0;
    }

    public void setWaitHit(int setWait)
    {
        waitHit = setWait;
    }

    public void LateUpdate()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit = default(RaycastHit);
		
        // Replaces whatever value was written to this field, so touchTestS on the main camera is
        // the source of overUI here.
        overUI = (mainCamera.GetComponent(typeof(touchTestS)) as touchTestS).overUI;
		
        if (waitHit == 1) // block script until UIPanel capture is complete helper function with touchTest.cs script
        {
            return;
        }
        if ((missionUI.GetComponent(typeof(MGR_MissionUI)) as MGR_MissionUI).shipSelectorVisible == 1) // do not check if ship selector is active // 0 OFF // 1 ON
        {
            return;
        }
        int radarCheck = (missionUI.GetComponent(typeof(MGR_MissionUI)) as MGR_MissionUI).radarHit;
        if (Input.GetMouseButtonDown(0) && overUI == 0)
        {
            // Inverting turns the ignore list into every other layer; ignoring only layer 5, for
            // example, gives a mask with every bit but bit 5 set.
            int layerMask = ~ignoreLayers.value;
            //if in Radar Mode
            if (radarCheck == 1)
            {
                //radar mode
                if (Physics.Raycast(ray, out hit, 100f, layerMask))
                {
                    // Only objects tagged NAN or USF count in radar mode, and the ship under
                    // player control is skipped so it never shows its own range.
                    if (hit.collider.gameObject.tag == "NAN" || hit.collider.gameObject.tag == "USF")
                    {
                        if (hit.collider.gameObject != (missionUI.GetComponent(typeof(MGR_MissionUI)) as MGR_MissionUI).currentControlledShip)
                        { 
                            (missionUI.GetComponent(typeof(MGR_MissionUI)) as MGR_MissionUI).displayRadarRange(hit.collider.gameObject);
                        }
                    }
                }
                // Radar mode lasts for one click: the flag on MGR_MissionUI is cleared whether or
                // not anything was hit.
                radarCheck = 0;
                (missionUI.GetComponent(typeof(MGR_MissionUI)) as MGR_MissionUI).radarHit = 0;
            }
            else
            {
                //regular mode
                if (Physics.Raycast(ray, out hit, 100f, layerMask))
                {
                    if (hit.collider.gameObject.tag == "NAN" || hit.collider.gameObject.tag == "USF")
                    {
                        Debug.DrawLine(ray.origin, hit.point);
                        Debug.Log("Ship SELECTED " + hit.collider.gameObject);
                        // Clicking the ship that already has camera focus opens its stats panel;
                        // clicking another ship only moves focus.
                        if ((mainCamera.GetComponent(typeof(mouseOrbitS)) as mouseOrbitS).getFocus() == hit.collider.gameObject)
                        {
                            (missionUI.GetComponent(typeof(MGR_MissionUI)) as MGR_MissionUI).displayStats(1);
                        }
                        (mainCamera.GetComponent(typeof(mouseOrbitS)) as mouseOrbitS).setFocus(hit.collider.gameObject);
                        (missionUI.GetComponent(typeof(MGR_MissionUI)) as MGR_MissionUI).camChangeManual(0);
                        (missionUI.GetComponent(typeof(MGR_MissionUI)) as MGR_MissionUI).setFocusedShip(hit.collider.gameObject);
                    }
                    else if (hit.collider.gameObject.tag == "USFSubObject")
                    {
                        // Sub-object colliders select their parent, so the parent must be the ship
                        // object.
                        Debug.Log("Ship SELECTED " + hit.collider.transform.parent.gameObject);
                        if ((mainCamera.GetComponent(typeof(mouseOrbitS)) as mouseOrbitS).getFocus() == hit.collider.transform.parent.gameObject)
                        {
                            (missionUI.GetComponent(typeof(MGR_MissionUI)) as MGR_MissionUI).displayStats(1);
                        }
                        (mainCamera.GetComponent(typeof(mouseOrbitS)) as mouseOrbitS).setFocus(hit.collider.transform.parent.gameObject);
                        (missionUI.GetComponent(typeof(MGR_MissionUI)) as MGR_MissionUI).camChangeManual(0);
                        (missionUI.GetComponent(typeof(MGR_MissionUI)) as MGR_MissionUI).setFocusedShip(hit.collider.transform.parent.gameObject);
                    }
                }
                else
                {
                    (missionUI.GetComponent(typeof(MGR_MissionUI)) as MGR_MissionUI).displayStats(0);
                    Debug.Log("No Ship Selected");
                }
                
            }
        }
    }
}
