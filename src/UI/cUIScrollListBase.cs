// The game's base of the rows that a CustomDraggablePanel creates (friend, shop, fleet... rows).
using UnityEngine;

public class cUIScrollListBase : MonoBehaviour
{
}
