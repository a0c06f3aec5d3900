// Stand-in for the Asset Store minimap package: only what the scripts call.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject Target;

    // The map follows this target from now on.
    public void SetTarget(GameObject target)
    {
        Target = target;
    }
}

public class bl_MiniMapItem : MonoBehaviour
{
    public bool IconShown = true;

    // The item's icon leaves the map.
    public void HideItem()
    {
        IconShown = false;
    }
}
