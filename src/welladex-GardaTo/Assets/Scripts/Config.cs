/*
 * Holds the per-player up and down keys and a table of animator controller sets, and Start
 * publishes the inspector-filled table through a static field so other scripts can read it.
 */
using UnityEngine;

public class Config : MonoBehaviour
{
    [System.Serializable] public class animObj
    {
        public RuntimeAnimatorController red;
        public RuntimeAnimatorController blue;
        public RuntimeAnimatorController yellow;
        public RuntimeAnimatorController pink;
    }
    public animObj[] animationsInput = new animObj[10];
    public static KeyCode[] UpArr = {KeyCode.W,KeyCode.UpArrow,KeyCode.I,KeyCode.T};
    public static KeyCode[] DownArr = { KeyCode.S, KeyCode.DownArrow, KeyCode.K, KeyCode.G };
    public static animObj[] animationsOutput = new animObj[10];
    
    private void Start()
    {
        // Arrays are reference types, so both fields now point to the same array object.
        animationsOutput = animationsInput;
    }
}
