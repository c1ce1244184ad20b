using UnityEngine;

[System.Serializable]
public class LevelInfo
{
    public string name;
    public int index;
}

public class Levels : MonoBehaviour
{
    public LevelInfo[] levelInfos;

    // Use this for initialization
    void Awake()
    {
        // Find returns the first object with this name; any other copy, such as one from a
        // reloaded scene, is destroyed.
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

    /// <summary>
    /// Returns 0 for an unknown name, which cannot be told apart from a real entry with index 0.
    /// </summary>
    int GetLevelByName(string name)                                 // Either one could reference a different scene, this allows for ordering changes
    {
        foreach (LevelInfo info in levelInfos)                     // Lazy iteration  
        {
            if (info.name == name)
                return info.index;
        }

        return 0;
    }

    public int GetLevelScene(int levelNumber)
    {
        // For example 3 looks up the entry named "Level_3".
        return GetLevelByName("Level_" + levelNumber);
    }


}
