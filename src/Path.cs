/*
 * Holds one candidate route for WaypointManager's search. It keeps the waypoints in order, the
 * summed travel cost, and that cost plus the last waypoint's distancetooctave as the score. The
 * constructor copies the earlier list before appending, so extending a route leaves the earlier
 * Path unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class Path {

	List<GameObject> waypoints;
	float stepcost;
	float stepcostandheuristic;
	
	public Path(List<GameObject> earlierwaypoints, float earlierstepcost, GameObject nextwaypoint, float nextstepcost){
		waypoints = new List<GameObject>();
		for(int i = 0; i < earlierwaypoints.Count; i++){
			waypoints.Add(earlierwaypoints[i]);
		}
		waypoints.Add(nextwaypoint);
		stepcost = earlierstepcost + nextstepcost;
		stepcostandheuristic = stepcost + nextwaypoint.GetComponent<Waypoint>().distancetooctave;
	}

	public List<GameObject> GetWaypoints(){
		return waypoints;
	}
	
	public bool DoesContainWaypoint(GameObject waypoint){
	if(waypoints.Contains(waypoint)){
	return true;
	}
	return false;
	}
	
	public float GetStepCost(){
		return stepcost;
	}
	
	public float GetStepCostAndHeuristic(){
		return stepcostandheuristic;
	}
	
	/// <summary>
	/// The list is never empty, because the constructor always appends nextwaypoint.
	/// </summary>
	public bool EndsWithWaypoint(GameObject waypoint){
		if(waypoints[waypoints.Count - 1] == waypoint){
			return true;
		}
		return false;
	}
	
}
