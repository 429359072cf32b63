using UnityEngine;

/// <summary>
/// Each frame this writes VerColor into every vertex colour of this object's mesh.
/// </summary>
public class AssignVerCol : MonoBehaviour 
{
	public Color VerColor = new Color(1f,1f,1f,1f);
	Mesh CurMesh;
	Color[] NewVerColor;
	bool IsMeshData         = false;
	
	void Start () 
	{
		if(GetComponent<SkinnedMeshRenderer>()){
			// sharedMesh is the mesh asset itself, so the colours written below reach every
			// renderer using it; MeshFilter.mesh below is this object's own instance.
			CurMesh = GetComponent<SkinnedMeshRenderer>().sharedMesh;
			NewVerColor = new Color[CurMesh.vertexCount];
			IsMeshData = true;
		}
		else if(GetComponent<MeshFilter>())
		{
			CurMesh = GetComponent<MeshFilter> ().mesh;
			NewVerColor = new Color[CurMesh.vertexCount];//setting the number of elements in our color array
			IsMeshData = true;
		}
	}
	
	/// <summary>
	/// Colours are rewritten every frame, so changes to VerColor from the inspector or an animation
	/// show at once.
	/// </summary>
	void Update () 
	{
		if(IsMeshData){
			for(int i = 0; i < CurMesh.vertexCount; i++) //iterating through our array elements
			{ 
				NewVerColor[i] = VerColor; //assigning the colors
			} 
			CurMesh.colors = NewVerColor; //create Vertex colors for each vertex.
		}
	}
}
