using UnityEngine;

[System.Serializable]
public class pinchToZoom : MonoBehaviour {
	/// <summary>
	/// Degrees of field of view per pixel of change in finger distance, and per frame while a zoom
	/// key is held.
	/// </summary>
	public float perspectiveZoomSpeed=0.005f;        // The rate of change of the field of view in perspective mode.
    /// <summary>
    /// Orthographic size units per pixel of pinch change, and per frame while a zoom key is held.
    /// </summary>
    public float orthoZoomSpeed=0.005f ;

    /// <summary>
    /// Pinch and keys are checked separately, so both can apply in one frame. Keys step once per
    /// frame while held: at 60 frames per second that is 0.3 per second at 0.005.
    /// </summary>
    public virtual void Update () {
        // If there are two touches on the device...
        if(Input.touchCount == 2)
        {
            // Store both touches.
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            // Find the position in the previous frame of each touch.
            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            // Find the magnitude of the vector (the distance) between the touches in each frame.
            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            // Fingers moving together give a positive difference, which zooms out. For example,
            // 300 pixels apart last frame and 200 now gives 100, so fieldOfView grows by 0.5 at
            // 0.005.
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Find the difference in the distances between each frame.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
			
			 // If the camera is orthographic...
	            if (camera.isOrthoGraphic)
	            {
	                // ... change the orthographic size based on the change in distance between the touches.
	                camera.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
	
	                // Make sure the orthographic size never drops below 0.1.
	                camera.orthographicSize = Mathf.Max(camera.orthographicSize, 0.1f);
	            }
	            else
	            {
	                // Otherwise change the field of view based on the change in distance between the touches.
	                camera.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
	
	                // Clamp the field of view to make sure it's between 30 and 110.
	                camera.fieldOfView = Mathf.Clamp(camera.fieldOfView, 30.0f, 110.0f);
	            }
        }
		
		// Zoom Out with "-"
        if(Input.GetKey("-"))
        {
           
		
			 // If the camera is orthographic...
	            if (camera.isOrthoGraphic)
	            {
	                // ... increase the orthographic size by a fixed step.
	                camera.orthographicSize +=   1f * orthoZoomSpeed;
	
	                // Make sure the orthographic size never drops below 0.1.
	                camera.orthographicSize = Mathf.Max(camera.orthographicSize, 0.1f);
	            }
	            else
	            {
	                // Otherwise increase the field of view by a fixed step.
	                camera.fieldOfView += 1f * perspectiveZoomSpeed;
	
	                // Clamp the field of view to make sure it's between 30 and 110.
	                camera.fieldOfView = Mathf.Clamp(camera.fieldOfView, 30.0f, 110.0f);
	            }
        }
		
		// Zoom in with "="
        if(Input.GetKey("="))
        {
            // If the camera is orthographic...
            if (camera.isOrthoGraphic)
            {
                // ... decrease the orthographic size by a fixed step.
                camera.orthographicSize -= 1f * orthoZoomSpeed;

                // Make sure the orthographic size never drops below 0.1.
                camera.orthographicSize = Mathf.Max(camera.orthographicSize, 0.1f);
            }
            else
            {
                // Otherwise decrease the field of view by a fixed step.
                camera.fieldOfView += -1f * perspectiveZoomSpeed;

                // Clamp the field of view to make sure it's between 30 and 110.
                camera.fieldOfView = Mathf.Clamp(camera.fieldOfView, 30.0f, 110.0f);
            }
        }
    }
}
