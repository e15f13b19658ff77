/*
 * Marks an object to appear as an icon on the minimap: starting or enabling registers it with
 * MiniMap.single, which moves the icon each frame, and disabling unregisters it and destroys the
 * icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniMapPoint : MonoBehaviour
{
    public Sprite           pointSptite;
    public Image            inMiniMapUI;
    public MiniPointType    type    = MiniPointType.Other;
    public Color            uiColor = Color.white;

    public bool alwaysShow = true;

    public float width  = 32;
    public float height = 32;

    private void Start()
    {
        // Forces the inspector value to true, so every point is clamped to the map edge.
        alwaysShow = true;
        if (MiniMap.single != null) MiniMap.single.AddPoint(this);
    }

    private void OnEnable()
    {
        if (MiniMap.single != null) MiniMap.single.AddPoint(this);
    }

    private void OnDisable()
    {
        if (MiniMap.single != null) MiniMap.single.RemovePoint(this);
    }

    public enum MiniPointType
    {
        Player,
        Other
    }
}
