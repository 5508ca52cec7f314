/*
 * Finds routes toward Octave through the Waypoint-tagged objects with an A*-style search. Start
 * links waypoint pairs that have a clear line and neighbouring section numbers. GetPath seeds
 * candidate Paths with the waypoints visible from the start point and keeps expanding the cheapest
 * one. It returns the first cheapest Path whose last waypoint can see Octave. frontierlowest holds
 * the best score seen for each waypoint.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaypointManager : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		CalculateInterWaypointConnections ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Returns an empty list when no waypoint is visible from beginning, or when every reachable
	/// waypoint is expanded without one that sees Octave.
	/// </summary>
	public List<GameObject> GetPath(Vector3 beginning, Vector3 destination){
	
		int count = 0;
		HashSet<GameObject> exploredset = new HashSet<GameObject>();
		Dictionary<GameObject, float> frontierlowest = new Dictionary<GameObject, float>();
		List<Path> candidatepaths = new List<Path>();
		
		GameObject[] allwaypoints = GameObject.FindGameObjectsWithTag("Waypoint");
		for(int i = 0; i < allwaypoints.Length; i++){
				
			Vector3 allwaypointposition = allwaypoints[i].transform.position;
			Vector3 relativeposition = new Vector3(allwaypointposition.x - beginning.x, allwaypointposition.y - beginning.y, allwaypointposition.z - beginning.z);
			RaycastHit[] hit = Physics.RaycastAll(beginning, relativeposition, relativeposition.magnitude);
			int nothits = hit.Length;	//it turns out that a raycast that starts on an object and ends on an object doesn't really register on the object, so normally nowaypoints = 1
			for(int j = 0; j < hit.Length; j++){
				if(hit[j].transform.tag.Equals("Enemy")){
					nothits--;
				}
			}
			// Zero means only Enemy colliders lie between beginning and the waypoint. A waypoint
			// 12 units away and 30 from Octave is seeded with score 42.
			if(nothits == 0){
				float fval = relativeposition.magnitude + allwaypoints[i].GetComponent<Waypoint>().distancetooctave;
				frontierlowest.Add(allwaypoints[i], fval);
				Path startingpath = new Path(new List<GameObject>(), 0f, allwaypoints[i], relativeposition.magnitude);
				candidatepaths.Add(startingpath);
			}		
		}
		
		while(candidatepaths.Count != 0){
			// The goal is tested only when a path becomes the cheapest, not when it is created, so
			// a later cheaper route can still win.
			bool isnextpathfinal = IsNextPathFinal(candidatepaths);
			if(isnextpathfinal){
				Path lowestcostpath = GetLowestCostPath(candidatepaths);
				return lowestcostpath.GetWaypoints();
			}else{
				ExpandNextCandidatePath(candidatepaths, exploredset, frontierlowest);
			}
			count++;
		}
		
		return new List<GameObject>();
	}

	bool IsNextPathFinal(List<Path> candidatepaths){
		Path lowestcostpath = GetLowestCostPath(candidatepaths);
		GameObject lastwaypoint = lowestcostpath.GetWaypoints()[lowestcostpath.GetWaypoints().Count - 1];
		if(lastwaypoint.GetComponent<Waypoint>().CanSeeOctave()){
			return true;
		}
		return false;
	}
	
	void ExpandNextCandidatePath(List<Path> candidatepaths, HashSet<GameObject> exploredset, Dictionary<GameObject, float> frontierlowest){
	
	Path lowestcostpath = GetLowestCostPath (candidatepaths);
	candidatepaths.Remove (lowestcostpath);
	GameObject lastwaypoint = lowestcostpath.GetWaypoints () [lowestcostpath.GetWaypoints ().Count - 1];
	Waypoint waypointscript = lastwaypoint.GetComponent<Waypoint> ();
	// Marking the end as explored before the loop stops links back to this waypoint from being
	// re-added.
	exploredset.Add (lastwaypoint);
		
	List<GameObject> wplinks = waypointscript.linkedwaypoints.GetAllLinkedWaypoints ();
	for(int i = 0; i < wplinks.Count; i++){
		GameObject wp = wplinks[i];
		if(exploredset.Contains(wp)){
			continue;
		}		
		float val = 0f;
		bool isinfrontier = frontierlowest.TryGetValue(wp, out val);
			
		if(isinfrontier){
			// Score is cost so far plus link distance plus the neighbour's distance to Octave. For
			// example, 10 + 5 + 20 = 35 replaces a stored 40 but not a stored 30.
			float fnew = lowestcostpath.GetStepCost() + waypointscript.linkedwaypoints.GetDistanceOfWaypoint(wp) + wp.GetComponent<Waypoint>().distancetooctave;
			if(val > fnew){
			/*we found a better way to get to wp*/
			frontierlowest.Remove(wp);
			frontierlowest.Add(wp, fnew);
			// At most one candidate ends at each waypoint, so removing the first match drops the
			// costlier route.
			RemovePathEndingWithWaypoint(candidatepaths, wp);
			Path pathtowp = new Path(lowestcostpath.GetWaypoints(), lowestcostpath.GetStepCost(), wp, waypointscript.linkedwaypoints.GetDistanceOfWaypoint(wp));
			candidatepaths.Add(pathtowp);
			}else{
			/*we found a worse way to get to wp*/
			}
		}else{
			float fnew = lowestcostpath.GetStepCost() + waypointscript.linkedwaypoints.GetDistanceOfWaypoint(wp) + wp.GetComponent<Waypoint>().distancetooctave;
			/*this is the first path to wp we have discovered*/
			frontierlowest.Add(wp, fnew);
			Path pathtowp = new Path(lowestcostpath.GetWaypoints(), lowestcostpath.GetStepCost(), wp, waypointscript.linkedwaypoints.GetDistanceOfWaypoint(wp));
			candidatepaths.Add(pathtowp);
		}
		}
	}
	
	void RemovePathEndingWithWaypoint(List<Path> candidatepaths, GameObject waypoint){
		for(int i = 0; i < candidatepaths.Count; i++){
		if(candidatepaths[i].EndsWithWaypoint(waypoint)){
		candidatepaths.RemoveAt(i);
		return;
		}
		}
	}
	
	/// <summary>
	/// Callers keep the list non-empty, since index 0 would throw otherwise. The strict comparison
	/// keeps the earliest of equal scores.
	/// </summary>
	Path GetLowestCostPath(List<Path> candidatepaths){
		float min = 9999999f;
		Path minpath = candidatepaths[0];
		for(int i = 0; i < candidatepaths.Count; i++){
		if(candidatepaths[i].GetStepCostAndHeuristic() < min){
			minpath = candidatepaths[i];
			min = candidatepaths[i].GetStepCostAndHeuristic();
		}
		}
		return minpath;
	}
	
	/// <summary>
	/// Runs once from Start, casting one ray per ordered pair of waypoints.
	/// </summary>
	void CalculateInterWaypointConnections(){
		
		GameObject[] allwaypoints = GameObject.FindGameObjectsWithTag("Waypoint");
		
		for(int i = 0; i < allwaypoints.Length; i++){
			Vector3 wp1pos = allwaypoints[i].transform.position;
			for(int j = 0; j < allwaypoints.Length; j++){
				if(i != j){
					Vector3 wp2pos = allwaypoints[j].transform.position;
					Vector3 relative = new Vector3(wp2pos.x-wp1pos.x, wp2pos.y-wp1pos.y, wp2pos.z-wp1pos.z);
					RaycastHit[] hit = Physics.RaycastAll(wp1pos, relative, relative.magnitude);
					int nothits = hit.Length;
					for(int k = 0; k < hit.Length; k++){
						if(hit[k].transform.tag.Equals("Enemy")){
							nothits--;
						}
						
					}
					int sectiondiff = Mathf.Abs(allwaypoints[i].GetComponent<Waypoint>().section - allwaypoints[j].GetComponent<Waypoint>().section);
					// Links are stored one direction at a time, so i gains j only when the ray
					// from i is clear. Sections 2 and 3 can link, but 2 and 4 never do.
					if(nothits == 0 && sectiondiff < 2){
						allwaypoints[i].GetComponent<Waypoint>().linkedwaypoints.AddWaypoint(allwaypoints[j], relative.magnitude);
					}
				}
			}
			
		}
		
	}
	
}
