/*
 * Whenever a value is validated in the editor, sets the attached LineRenderer's points to the
 * world positions of its direct children, in sibling order.
 */
using UnityEngine;
using System.Collections.Generic;

public class LineOfChildren : MonoBehaviour {
	
	void OnValidate() {
		
		LineRenderer line = GetComponent<LineRenderer>();
		List<Vector3> vertexes = new List<Vector3>();
		
		for (int i = 0; i < transform.childCount; i ++) {
			vertexes.Add(transform.GetChild(i).position);
		}
		
		line.SetVertexCount(vertexes.Count);
		line.SetPositions(vertexes.ToArray());
		
	}
}
