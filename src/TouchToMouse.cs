/*
 * Forwards each newly begun touch as an OnMouseDown message to the object hit by a main-camera
 * ray, so click handlers also answer touches.
 */
using UnityEngine;
 
public class TouchToMouse : MonoBehaviour {
    void Update () {
        foreach (Touch touch in Input.touches) {
            Ray ray = Camera.main.ScreenPointToRay(touch.position);
       
            RaycastHit hit;
            if (!Physics.Raycast(ray, out hit))
                continue;

            if (touch.phase == TouchPhase.Began) {
                hit.transform.gameObject.SendMessage("OnMouseDown");
            }
        }
    }
}
