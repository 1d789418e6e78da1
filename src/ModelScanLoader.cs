/*
 * On every scene load, spawns the Resources prefab under 3DGame named by modelName at the origin,
 * except in the Book scene where the component removes itself. SetModel changes which prefab the
 * next load uses.
 */
using UnityEngine;

public class ModelScanLoader : MonoBehaviour
{

    public string modelName = "DummyPlanePoly";
    void OnLevelWasLoaded()
    {
        if (Application.loadedLevelName == "Book")
        {

            Destroy(this);
        }
        else
        {
            print(modelName);

            GameObject modelIn = Instantiate(Resources.Load("3DGame/" + modelName), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            // Only the default dummy model is scaled up 35 times; other models keep their prefab
            // scale.
            if (modelName == "DummyPlanePoly")
            {
                modelIn.transform.localScale = new Vector3(35, 35, 35);
            }
            
        }
    }

    public void SetModel(string ModelName) {

        modelName = ModelName;
        print(modelName);
    
    }
}
