using UnityEngine;
using System;

[Serializable]
public class UIFade : MonoBehaviour
{
    /// <summary>
    /// Start reads Length, so this array must be assigned.
    /// </summary>
    public GameObject[] canvasItems;

    // Use this for initialization
    public virtual void Start()
    {
         for (int i=0;i< canvasItems.Length;i++)
        {

             

        }
    }

    // Update is called once per frame
    public virtual void Update()
    {

    }

}
