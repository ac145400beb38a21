/*
 * Destroys its own GameObject half a second after it wakes.
 */
using UnityEngine;

[System.Serializable]
public class antiMissileS : MonoBehaviour
{
    public void Awake()
    {
        Destroy(this.gameObject, 0.5f);
    }
}
