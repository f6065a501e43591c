/*
 * Merges every child mesh under roads into one new mesh on this object, hides the source objects,
 * and passes the result to ObjExporter.MeshToFile under the name roads2.
 */
using UnityEngine;

public class CombineRoads : MonoBehaviour {
	
	public GameObject roads;
	
	// Use this for initialization
	void Start () {
		MeshFilter[] filters = roads.GetComponentsInChildren<MeshFilter>();
		CombineInstance[] combine = new CombineInstance[filters.Length];
		for(int i=0;i<filters.Length;i++) {
			combine[i].mesh = filters[i].sharedMesh;
			// localToWorldMatrix bakes each piece's world placement into the vertices, so the
			// merged mesh lines up only if this object sits at the origin with no rotation or
			// scale.
			combine[i].transform = filters[i].transform.localToWorldMatrix; 
			filters[i].gameObject.active = false;
		}

		transform.GetComponent<MeshFilter>().mesh = new Mesh();
		transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
		transform.gameObject.active = true;

		ObjExporter.MeshToFile(transform.GetComponent<MeshFilter>(), "roads2");
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
