/*
 * Gives the renderer exactly two leading material slots: its own material first, then a new
 * multiply material on top. The top material takes whichever of texture1 or texture2 has the
 * requested name. If neither matches, it is made fully clear.
 */
using UnityEngine;

public class ChangeMeshLightMap : MonoBehaviour {
	
	Material localMaterial;
	
	public Texture texture1;
	public Texture texture2;
	
	#region Unity Event Functions
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	#endregion
	#region Class Functions	
	
	public void ChangeLightMap(string nameOfNewSkybox)
	{
		//Add the lightmap material
		
		//we need to create a new material and then add it to the array so that we have 2 materials
		Material newSkyBoxMaterial = new Material(Shader.Find("Mobile/Particles/Multiply"));
		
		Material[] newMeshMaterialArray = new Material[2];
		
		// The empty array from the line above is replaced by the renderer's materials. Slots
		// beyond the second are kept unchanged.
		newMeshMaterialArray = GetComponent<Renderer>().materials;
		if(newMeshMaterialArray.Length < 2)
			System.Array.Resize(ref newMeshMaterialArray, 2);
		
		newMeshMaterialArray[0] = GetComponent<Renderer>().material;
		newMeshMaterialArray[1] = newSkyBoxMaterial;
		
		// Both textures must be assigned. If they share a name, texture1 wins.
		if(texture1.name == nameOfNewSkybox)
		{
			newMeshMaterialArray[1].mainTexture = texture1;
		}
		else if(texture2.name == nameOfNewSkybox)
		{
			newMeshMaterialArray[1].mainTexture = texture2;	
		}
		else
		{
			// With no match, the clear colour keeps the overlay from showing.
			newMeshMaterialArray[1].mainTexture = null;	
			newMeshMaterialArray[1].color = Color.clear;
		}
		
		GetComponent<Renderer>().materials = newMeshMaterialArray;
	}
	#endregion
}
