using UnityEngine;

    /// <summary>
    /// Top-level states passed to Main.ChangeState from menus.
    /// </summary>
    public enum States { Start, Menu, Game, Exit };

    public enum LevelStates { Starting, Playing, Dying, Ending, Transitioning };
