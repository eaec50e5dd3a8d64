/*
 * ScriptableObject asset type that stores a single clip name as a string.
 */
using UnityEngine;

public class AudioClipName : ScriptableObject {
    public string clipName;
}
