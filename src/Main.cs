using UnityEngine;

    /// <summary>
    /// Top-level states passed to Main.ChangeState from menus.
    /// </summary>
    public enum States { Start, Menu, Game, Exit };

    public enum LevelStates { Starting, Playing, Dying, Ending, Transitioning };

/// <summary>
/// Loads the scene that Settings names for each top-level state, or quits.
/// </summary>
public class Main : MonoBehaviour
{
    Settings settings;

    // Use this for initialization
    void Start()
    {
        settings = GameObject.Find("Settings").GetComponent<Settings>();            // Kept across loads by Settings itself
    }

    public void ChangeState(States state)
    {
        switch (state)
        {
            case States.Start:
            case States.Menu:
                Application.LoadLevel(settings.GetMenuScene());
                break;
            case States.Game:
                Application.LoadLevel(settings.GetGameScene());
                break;
            case States.Exit:
                Application.Quit();
                break;
        }
    }
}
