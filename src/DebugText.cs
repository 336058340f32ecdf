/*
 * setText and setText2 take a string and do nothing, so calls to them have no effect.
 */
using UnityEngine;

public class DebugText : MonoBehaviour {
    public static void setText(string s) {
    }

    public static void setText2(string s)
    {
    }
}
