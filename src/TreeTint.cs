using UnityEngine;

public class TreeTint : MonoBehaviour {

	public Color[] differentColorsForTrees;		//Array with collors to be random chosen for the plants/tree

	public int choosenColor;					// The chosen color 

	public Material snowMaterial;				// Used to set snow material for the different LODs of the plants

	private int childCount;						// Counter for child of plants, as they are the different LODs we want to set the colors of the one that is visible

	void Start () {

		Color choosedColor = Color.white;		//Used for giving parts of plants different colors, for variations

		if(differentColorsForTrees.Length>0 || snowMaterial!=null)
		{
			if(differentColorsForTrees.Length>0)
			{	
				choosenColor = Random.Range(0,differentColorsForTrees.Length);

				choosedColor = differentColorsForTrees[choosenColor];
			}

			if(GetComponent<Renderer>()!=null)
			{
				if(gameObject.GetComponent<LODGroup>()!=null)
				{
					gameObject.GetComponent<LODGroup>().ForceLOD(0);
				}

				if(snowMaterial!=null)
				{
					GetComponent<Renderer>().material = snowMaterial;
				}
				else if(differentColorsForTrees.Length>0)
				{
					GetComponent<Renderer>().material.color = choosedColor;
				}
			}
		
			foreach(Transform child in transform) 
			{
				childCount = childCount+1;
			}
			
			if(childCount >= 1 && gameObject.transform.GetChild(0)!=null)
			{
				if(gameObject.GetComponent<LODGroup>()!=null)
				{
					gameObject.GetComponent<LODGroup>().ForceLOD(1);
				}

				if(snowMaterial!=null)
				{			
					gameObject.transform.GetChild(0).GetComponent<Renderer>().material = snowMaterial;
				}
				else if(differentColorsForTrees.Length>0)
				{
					gameObject.transform.GetChild(0).GetComponent<Renderer>().material.color = choosedColor;
				}
				
			}
			
			if(childCount >= 2 && gameObject.transform.GetChild(1)!=null)
			{
				if(gameObject.GetComponent<LODGroup>()!=null)
				{
					gameObject.GetComponent<LODGroup>().ForceLOD(2);
				}

				if(snowMaterial!=null)
				{
					gameObject.transform.GetChild(1).GetComponent<Renderer>().material = snowMaterial;
				}
				else if(differentColorsForTrees.Length>0)
				{
					gameObject.transform.GetChild(1).GetComponent<Renderer>().material.color = choosedColor;
				}
				
			}
			
			if(gameObject.GetComponent<LODGroup>()!=null)
			{
				gameObject.GetComponent<LODGroup>().ForceLOD(-1);
			}
		}	
	}

	/// <summary>
	/// Sets the material used for the LODs to SnowMaterial
	/// </summary>
	/// <param name="SnowMaterial">Snow material.</param>
	public void SetSnow(Material SnowMaterial)
	{
		snowMaterial = SnowMaterial;
	}
}
