// Stand-in for FXMaker's NcSpriteAnimation: the frame rate the scripts set; no sprite sheet is drawn.
using UnityEngine;

public class NcSpriteAnimation : MonoBehaviour
{
    public float m_fFps;
}
