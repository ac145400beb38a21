/*
 * Plays the animation on the first object in animObject forward to open the missile doors or
 * backward to close them. The direction comes from the speed set on this object's own animation
 * states.
 */
using UnityEngine;

[System.Serializable]
public class animationControllerS : MonoBehaviour
{
    public GameObject[] animObject;
    public AnimationClip animClip;

    public void missileDoorsOpen(bool open, string playing)
    {

        if (open)
        {
            foreach (AnimationState state in this.GetComponent<Animation>())
            {
                state.speed = 1;
                
            }

            Debug.Log("Open Doors");
            animObject[0].GetComponent<Animation>().Play();
            
        }
        else
        {
            // If the named clip has stopped, each state jumps to its end before reversing, so the
            // close runs its full length; if it is still playing, only the speed flips, and it
            // reverses from where it is.
            if (!this.GetComponent<Animation>().IsPlaying(playing))
            {
                Debug.Log("Animation Not Playing");
                foreach (AnimationState state in this.GetComponent<Animation>())
                {
                    state.time = state.length; // set to end of clip
                    state.speed = -1; // play backwards
                }
            } else
            {
                foreach (AnimationState state in this.GetComponent<Animation>())
                {
                    state.speed = -1; // play backwards
                }
            }
            animObject[0].GetComponent<Animation>().Play();

          
            
        }
    }
}
