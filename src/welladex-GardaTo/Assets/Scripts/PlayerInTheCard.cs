/*
 * Shows a player's chosen character on a UI card. Start reads that player's saved color and
 * animation indices from PlayerPrefs, and Set applies the matching animator controller to the anim
 * object.
 */
using UnityEngine;

public class PlayerInTheCard : MonoBehaviour
{
    public int PlayerNumber;
    private int colorPP;
    private int animationPP;
    public GameObject anim;
    readonly string[] animationArr = { "animation1", "animation2", "animation3", "animation4" };
    readonly string[] colorArr = { "color1", "color2", "color3", "color4" };
    public Config.animObj[] animations = Config.animationsOutput;
    void Start()
    {
        // PlayerNumber 0 to 3 picks keys color1 to color4; an unset key reads as 0.
        colorPP = PlayerPrefs.GetInt(colorArr[PlayerNumber]);
        animationPP = PlayerPrefs.GetInt(animationArr[PlayerNumber]);
        Set();
    }
    private void Set()
    {
        // Color 0 to 3 maps to red, yellow, blue, pink; other values leave the controller
        // unchanged, and animationPP must index an existing entry.
        switch (colorPP)
        {
            case 0:
                anim.GetComponent<Animator>().runtimeAnimatorController = animations[animationPP].red;
                break;
            case 1:
                anim.GetComponent<Animator>().runtimeAnimatorController = animations[animationPP].yellow;
                break;
            case 2:
                anim.GetComponent<Animator>().runtimeAnimatorController = animations[animationPP].blue;
                break;
            case 3:
                anim.GetComponent<Animator>().runtimeAnimatorController = animations[animationPP].pink;
                break;
        }
    }
}
