// Stand-in of the minimap asset package: only the members the game calls. Nothing is drawn.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour { }

public class bl_MiniMapItem : MonoBehaviour
{
    /// <summary>Whether the item's icon is on the map.</summary>
    public bool iconShown = true;

    /// <summary>Takes the icon off the map; the component stays.</summary>
    public void DestroyItem(bool immediate) => iconShown = false;
}
