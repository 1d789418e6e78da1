/*
 * Looks up assets by name in arrays filled in the inspector. Each getter walks its array in order
 * and returns the first asset whose name matches exactly. It returns null if nothing matches or
 * the array is empty. FBX entries are game objects, and their mesh is read from a MeshFilter on
 * the root object.
 */
using UnityEngine;

public class CommonUsedAssetCache : MonoBehaviour {
	
	public Texture[] cachedTextures;
	
	public AudioClip[] cachedSounds;
	
	public Mesh[] cachedMeshs;
	
	public GameObject[] cachedFBXMeshs;
	
	public Material[] cachedMaterials;
	
	#region Class Functions
	
	public Texture GetCacheTexture(string TextureName)
	{
		for (int i = 0; i < cachedTextures.Length; i++)
		{
			// The comparison is ordinal and case-sensitive. If two assets share a name, the
			// earlier one wins.
			if (TextureName == cachedTextures[i].name)
			{
				//Found the texture
				return cachedTextures[i];
			}
		}
		//didn't find it
		return null;
	}
	
	public AudioClip GetCacheSound(string SoundName)
	{
		for (int i = 0; i < cachedSounds.Length; i++)
		{
			if (SoundName == cachedSounds[i].name)
			{
				//Found the Sounds
				return cachedSounds[i];
			}
		}
		//didn't find it
		return null;
	}
	
	public Mesh GetCacheMesh(string MeshName)
	{
		for (int i = 0; i < cachedMeshs.Length; i++)
		{
			if (MeshName == cachedMeshs[i].name)
			{
				//Found the Meshs
				return cachedMeshs[i];
			}
		}
		//didn't find it
		return null;
	}
	
	public Mesh GetCacheFBXMesh(string FBXMeshName)
	{
		for (int i = 0; i < cachedFBXMeshs.Length; i++)
		{
			if (FBXMeshName == cachedFBXMeshs[i].name)
			{
				//Found the Meshs
				return cachedFBXMeshs[i].GetComponent<MeshFilter>().sharedMesh;
			}
		}
		//didn't find it
		return null;
	}

	
	public Material GetCacheMaterial(string MaterialName)
	{
		for (int i = 0; i < cachedMaterials.Length; i++)
		{
			if (MaterialName == cachedMaterials[i].name)
			{
				//Found the Materials
				return cachedMaterials[i];
			}
		}
		//didn't find it
		return null;
	}
	#endregion
}
