// The game's skill cut-in shown over the battle; PlayerPlanes only keeps the reference.
using UnityEngine;

public class SkillCutScene : MonoBehaviour
{
}
