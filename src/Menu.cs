/*
 * Runs the main menu as a state machine: Update routes each frame to OnMenu or OnMenuPage by
 * menuState. In the menu, vertical presses move a wrapping selection, swap button sprites and fade
 * platforms through FadingPlatformMgr. Jump either hands the chosen button's state to Main or
 * opens the credits or tutorial page, which stays shown through its renderer until Jump is pressed
 * again.
 */
using UnityEngine;

[System.Serializable]
public class ButtonInfo
{
    public string name;
    public int index;
    /// <summary>
    /// Its sprite is swapped by SendMessage; the state is only passed on to Main for the entries
    /// named Start and Exit.
    /// </summary>
    public Button button;
    public States state;
}

public class Menu : MonoBehaviour
{
    public GameObject audioMenuHover;
    public GameObject audioMenuActive;
    public ButtonInfo[] buttonInfos;
    public GameObject tutorial;
    public GameObject credits;

    Main main;

    public enum MenuStates
    {
        Menu,
        Credits,
        Tutorial
    }
    public MenuStates menuState = MenuStates.Menu;

    GameObject menuPage;

    /// <summary>
    /// Index into buttonInfos of the highlighted entry, kept within 0 to Length-1 by the wrap logic
    /// in OnMenu.
    /// </summary>
    int currentButton = 0;

    // Use this for initialization
    void Start()
    {
        main = GameObject.Find("Main").GetComponent<Main>();
    }

    void Update()
    {
        switch (menuState)
        {
            case MenuStates.Menu:
                OnMenu();
                break;
            case MenuStates.Credits:
                OnMenuPage();
                break;
            case MenuStates.Tutorial:
                OnMenuPage();
                break;
        }


    }
    
    /// <summary>
    /// Cleanup runs for the current state before setup for the new one, and menuState is assigned
    /// last so the cleanup switch still sees the old value.
    /// </summary>
    void ChangeState(MenuStates newState)
    {
        switch (menuState)
        {
            case MenuStates.Menu:
                CleanUpMenu();
                break;
            case MenuStates.Credits:
                CleanUpMenuPage(credits);
                break;
            case MenuStates.Tutorial:
                CleanUpMenuPage(tutorial);
                break;
        }
        switch (newState)
        {
            case MenuStates.Menu:
                SetUpMenu();
                break;
            case MenuStates.Credits:
                SetUpMenuPage(credits);
                break;
            case MenuStates.Tutorial:
                SetUpMenuPage(tutorial);
                break;
        }

        menuState = newState;
    }

    void SetUpMenu()
    {

    }

    void OnMenu()
    {
        if (Input.GetButtonDown("Vertical"))
        {
            // Toggle sprites
            buttonInfos[currentButton].button.SendMessage("SetNormal");
            // Switch buttons
            if (Input.GetAxis("Vertical") > 0)                                      // UP
            {
                // Up from the first entry wraps to the last: with three buttons, index 0 becomes
                // 2.
                if (currentButton <= 0)                                             // Wrap around
                {
                    currentButton = buttonInfos.Length - 1;
                }
                else // No wrap
                {
                    currentButton--;
                }
                // Up passes 1 and down passes -1, so FadingPlatformMgr fades the platform sets one
                // way or the other as the selection moves.
                FadingPlatformMgr.SetPlatformsVisible(1);
            }
            else // Else go down
            {
                // Down from the last entry wraps to the first: with three buttons, index 2 becomes
                // 0. Any axis value not above zero on the press frame lands in this branch.
                if (currentButton >= buttonInfos.Length - 1)                           // Wrap around
                {
                    currentButton = 0;
                }
                else // No wrap
                {
                    currentButton++;
                }
                FadingPlatformMgr.SetPlatformsVisible(-1);
            }
            // Toggle sprites
            buttonInfos[currentButton].button.SendMessage("SetHover");

            // Make noise
            Instantiate(audioMenuHover, transform.position, transform.rotation);
        }

        if (Input.GetButtonDown("Jump"))
        {
            // Matching is on the exact name string; an unmatched name does nothing except play the
            // active sound below.
            switch (buttonInfos[currentButton].name)
            {
                case "Start":
                    // Toggle sprites
                    buttonInfos[currentButton].button.SendMessage("SetActive");
                    main.ChangeState(buttonInfos[currentButton].state);
                    break;
                case "Credits":
                    // Update has already dispatched this frame, so the page only starts reading
                    // Jump on the next frame and this same press does not close it.
                    ChangeState(MenuStates.Credits);
                    break;
                case "Tutorial":
                    ChangeState(MenuStates.Tutorial);
                    break;
                case "Exit":
                    // Toggle sprites
                    buttonInfos[currentButton].button.SendMessage("SetActive");
                    main.ChangeState(buttonInfos[currentButton].state);
                    break;
                default:
                    break;
            }

            // Make Noise
            Instantiate(audioMenuActive, transform.position, transform.rotation);
        }

    }

    void CleanUpMenu()
    {

    }

    void SetUpMenuPage(GameObject obj)
    {
        obj.renderer.enabled = true;
    }

    void OnMenuPage()
    {
        if (Input.GetButtonDown("Jump"))
        {
            ChangeState(MenuStates.Menu);
            Instantiate(audioMenuActive, transform.position, transform.rotation);
        }
    }

    void CleanUpMenuPage(GameObject obj)
    {
        obj.renderer.enabled = false;
    }

}
