/*
 * Colors an anchor sprite at spawn from its inspector-set color enum, using GameManager's shared
 * colors; the size enum is only stored here.
 */
using UnityEngine;

public class Anchor : MonoBehaviour
{
    public enum AnchorColor
    {
        Green,
        Orange,
        Purple
    }

    public enum AnchorType
    {
        Small,
        Medium,
        Big
    }

    public AnchorColor anchorColor; //アンカーの色（初期色）
    public AnchorType anchorType;

    SpriteRenderer spriteRenderer;

    // Use this for initialization
    void Awake()
    {
        // Cached in Awake so it is already set when Start uses it.
        spriteRenderer = GetComponent<SpriteRenderer>();//アンカーのスプライト情報を取得
    }

    void Start()
    {
        //生成時にアンカーの色を設定に色指定する
        switch (anchorColor)
        {
            // A value outside these three cases leaves the sprite's color as it was.
            case AnchorColor.Green:
                spriteRenderer.color = GameManager.greenColor;
                break;
            case AnchorColor.Orange:
                spriteRenderer.color = GameManager.orangeColor;
                break;
            case AnchorColor.Purple:
                spriteRenderer.color = GameManager.purpleColor;
                break;
        }
    }
}
