/*
 * Each physics step casts a 2D ray downward from this object and records in overUI whether any 2D
 * collider lies below it, both here and on the main camera's touchShipTest.
 */
using System;
using UnityEngine;

[Serializable]
public class touchTestS : MonoBehaviour
{
    public int overUI;
    public GameObject mainCamera;

    public void overElement(int over)
    {
    }

    public void FixedUpdate()
    {
        RaycastHit2D rayHitT = Physics2D.Raycast(transform.position, -Vector2.up);
        if (rayHitT.collider != null)
        {
            Debug.Log(rayHitT.transform.gameObject.name);
            (mainCamera.GetComponent(typeof(touchShipTest)) as touchShipTest).overUI = 1;
            overUI = 1;
        }
        else
        {
            Debug.Log("Nothing");
            (mainCamera.GetComponent(typeof(touchShipTest)) as touchShipTest).overUI = 0;
            overUI = 0;
        }
    }
}
