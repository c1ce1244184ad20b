using UnityEngine;

[System.Serializable]

public class SceneInfo
{
    public string name;
    public int index;
}

public class Settings : MonoBehaviour
{
    public SceneInfo[] sceneInfos;

    // Use this for initialization
    void Awake()
    {
        // Keeps the first instance with this name across scene loads and destroys duplicates.
        if (GameObject.Find(gameObject.name) != gameObject)                  // Don't destroy on this load
        {
            Destroy(gameObject);                       // There can be only one!
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    int GetSceneByName(string name)                                 // Either one could reference a different scene, this allows for ordering changes
    {
        foreach(SceneInfo info in sceneInfos)                      // Lazy iteration  
        {
            if(info.name == name)
                return info.index;
        }

        // 0 means not found and is also the first scene's index.
        return 0;
    }

    public int GetGameScene()
    {
        return GetSceneByName("Game");
    }

    public int GetMenuScene()
    {
        return GetSceneByName("Menu");
    }


}
