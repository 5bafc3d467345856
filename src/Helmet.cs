/*
 * Swaps the helmet sprite on this object's SpriteRenderer to one of three inspector-assigned
 * sprites, chosen by a color name.
 */
using UnityEngine;

public class Helmet : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;

    // Helmet colors
    [SerializeField] private Sprite greenHelmet;
    [SerializeField] private Sprite orangeHelmet;
    [SerializeField] private Sprite purpleHelmet;
    
    /// <summary>
    /// Caches the renderer that SetHelmetColor writes to, so this must run before any color change.
    /// </summary>
    private void Awake()
    {
        // Get sprite renderer
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Set helmet color
    public void SetHelmetColor(string color) {
        // Matching is exact and case-sensitive.
        switch(color)
        {
            case "purple":
                spriteRenderer.sprite = purpleHelmet;
                break;
            case "green":
                spriteRenderer.sprite = greenHelmet;
                break;
            case "orange":
                spriteRenderer.sprite = orangeHelmet;
                break;
            // Any other name leaves the current sprite unchanged.
            default:
                break;
        }
    }
}
