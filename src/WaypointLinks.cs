/*
 * Stores a waypoint's neighbours as two parallel lists, with each neighbour and its distance at
 * the same index. AddWaypoint keeps both lists the same length. GetDistanceOfWaypoint scans
 * linearly and, if the waypoint isn't linked, logs an error and returns -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaypointLinks {

	private List<GameObject> waypoints;
	private List<float> distanceto;
	
	public WaypointLinks(){
		waypoints = new List<GameObject>();
		distanceto = new List<float>();
	}
			
	public void AddWaypoint(GameObject waypoint, float dist){
		waypoints.Add(waypoint);
		distanceto.Add(dist);
		if (waypoints.Count != distanceto.Count) {
			Debug.LogError("Odd number of waypoints/distances");
		}
	}
	
	public float GetDistanceOfWaypoint(GameObject waypoint){
		for (int i = 0; i < waypoints.Count; i++) {
			if(waypoints[i] == waypoint){
				return distanceto[i];
			}
		}
		Debug.LogError ("Couldn't find right waypoint");
		return -1f;
	}
	
	public List<GameObject> GetAllLinkedWaypoints(){
		return waypoints;
	}
}
