/*
 * Moves the object in a loop along the waypoints, linearly interpolating each leg over duration
 * seconds, and keeps the SmoothLookAt target set to the waypoint it is heading for. Start makes
 * the first leg from the object's spawn position to waypoint 0; Update switches to the next leg
 * when one finishes.
 */
using UnityEngine;

[System.Serializable]
public class FishPathfinding : MonoBehaviour
{
    public Transform[] waypoints;
    public float duration = 1.0f;

    private Vector3 startPoint;
    private Vector3 endPoint;

    private float startTime;
    private int targetwaypoint;

    public void Start()
    {

        startPoint = transform.position;
        startTime = Time.time;
       
        if (waypoints.Length <= 0) {
            Debug.Log("No waypoints found");
            // Disabling stops Update and LateUpdate, which would otherwise index the empty array.
            enabled = false;
            return;
        }
        targetwaypoint = 0;
 
        endPoint = waypoints[targetwaypoint].position;
    }

    public void Update()
    {
        float t = (Time.time - startTime) / duration;

        transform.position = Vector3.Lerp(startPoint, endPoint, t);

        if (t >= 1.0f)
        {
           // Interpolation finished, calculate new points to move between:

           startTime = Time.time;
 
           targetwaypoint++;
           // Wraps the index so that with 3 waypoints it runs 0, 1, 2, 0 and the path loops.
           targetwaypoint%= waypoints.Length;

            // Vector3.Lerp clamps t to 1, so the object sits exactly at endPoint and the next leg
            // starts there.
            startPoint = endPoint;
            
            endPoint = waypoints[targetwaypoint].position;
            
        }
    }

    public void LateUpdate () {
   
        ((SmoothLookAt)GetComponent(typeof(SmoothLookAt))).target = waypoints[targetwaypoint];
    }

}
