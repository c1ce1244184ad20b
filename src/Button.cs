/*
 * Swaps a button's sprite among normal, hover and active looks; Menu calls the setters by
 * SendMessage.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
    /// <summary>
    /// Needs three or more sprites, ordered Normal, Hover, Active, as each setter indexes by the
    /// enum value.
    /// </summary>
    public Sprite[] sprites;
    SpriteRenderer spriteRenderer;

    enum ButtonState
    {
        Normal,
        Hover,
        Active
    }
    // Use this for initialization
    void Start()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetNormal()
    {
        spriteRenderer.sprite = sprites[(int)ButtonState.Normal];
    }
    public void SetHover()
    {
        spriteRenderer.sprite = sprites[(int)ButtonState.Hover];
    }
    public void SetActive()
    {
        spriteRenderer.sprite = sprites[(int)ButtonState.Active];
    }
}
