/*
 * Runs one player's character picker. Start loads the saved color and animation indices. The four
 * button handlers step either index forward or back with wraparound, and each refreshes the
 * preview's animator controller; the color handlers also refresh the swatch sprite. Save writes
 * both indices back under the inspector-given PlayerPrefs keys, which the game and card scripts
 * read to dress that player.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerSelection : MonoBehaviour
{
    /// <summary>
    /// This struct has the same four controllers as Config.animObj, but its entries only drive the
    /// preview here.
    /// </summary>
    [System.Serializable]
    public struct animObj
    {
        public RuntimeAnimatorController red;
        public RuntimeAnimatorController blue;
        public RuntimeAnimatorController yellow;
        public RuntimeAnimatorController pink;
    }
    public animObj[] animations = new animObj[10];
    public Sprite[] colors;
    public GameObject color;
    public GameObject anim;
    public int colour;
    public int animatium;
    public string PlayerPrefAnimation;
    public string PlayerPrefColor;
    public void Start()
    {
        colour = PlayerPrefs.GetInt(PlayerPrefColor);
        animatium = PlayerPrefs.GetInt(PlayerPrefAnimation);
        color.GetComponent<Image>().sprite = colors[colour];
        Set();
    }
    public void PlusColor()
    {
        // Example with four colors: index 3 wraps to 0, and NegativeColor turns 0 back into 3.
        if (colour == colors.Length-1)
        {
            colour = 0;
        }
        else
        {
            colour++;
        }
        color.GetComponent<Image>().sprite = colors[colour];
        Set();
    }
    public void NegativeColor()
    {
        if (colour == 0)
        {
            colour = colors.Length-1;
        }
        else
        {
            colour--;
        }
        color.GetComponent<Image>().sprite = colors[colour];
        Set();
    }
    public void PlusAnim()
    {
        // Wraps over the full length of animations, the same way colors wraps.
        if (animatium == animations.Length-1)
        {
            animatium = 0;
        }
        else
        {
            animatium++;
        }
        Set();
    }
    public void NegativeAnim()
    {
        if (animatium == 0)
        {
            animatium = animations.Length-1;
        }
        else
        {
            animatium--;
        }
        Set();
    }
    private void Set()
    {
        // The mapping matches JoshScript's; a colour past 3 changes the swatch but leaves the
        // preview unchanged.
        switch (colour)
        {
            case 0:
                anim.GetComponent<Animator>().runtimeAnimatorController = animations[animatium].red;
                break;
            case 1:
                anim.GetComponent<Animator>().runtimeAnimatorController = animations[animatium].yellow;
                break;
            case 2:
                anim.GetComponent<Animator>().runtimeAnimatorController = animations[animatium].blue;
                break;
            case 3:
                anim.GetComponent<Animator>().runtimeAnimatorController = animations[animatium].pink;
                break;
        }
    }
    /// <summary>
    /// Choices are only persisted here, so leaving without calling Save keeps the old values.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetInt(PlayerPrefColor, colour);
        PlayerPrefs.SetInt(PlayerPrefAnimation, animatium);
    }
}
