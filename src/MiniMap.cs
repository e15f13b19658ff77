/*
 * Draws a UI minimap: each registered MiniMapPoint and MiniMapKuai gets an Image under the map
 * RectTransform, placed by mapping world x and z to UI x and y times scale. Every frame, Update
 * moves and rotates each point's icon and pulls always-shown icons back inside a rectangle given
 * by limits or a circle around center. It can also scroll the map and counter-rotate center so the
 * player icon stays fixed. Awake stores the instance in single, which points and tiles check
 * before registering, so anything enabled before it awakes is not added.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MiniMap : MonoBehaviour
{
    public List<MiniMapPoint> points;

    /// <summary>
    /// Edge markers read by position: 0 top, 1 bottom, 2 left, 3 right; circle mode reads only 0
    /// and 1.
    /// </summary>
    public RectTransform[] limits;
    public RectTransform map;
    public RectTransform center;

    public Vector2 centeroffset; //中心偏移
    /// <summary>
    /// UI units per world unit: with scale 2, a point at world (10, y, -5) sits at centeroffset +
    /// (20, -10).
    /// </summary>
    public float   scale = 1;

    /// <summary>
    /// Overwritten every frame while useRange is set.
    /// </summary>
    public float range = 1;

    public bool followPlayer;
    public bool isAngleFollowPlayer;

    public static MiniMap single;

    public bool useRange;
    
    private RectTransform rectTransform;


    /// <summary>
    /// Shared scratch values, rewritten before each use, holding nothing between frames.
    /// </summary>
    private static Vector2 positionSave = Vector2.zero;

    private static Vector3 vec3Save  = Vector3.zero;
    private static float   angleSave = 0;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        single        = this;
    }

    private void Update()
    {
        FreashPoints();
    }

    private void FreashPoints()
    {
        for (var i = 0; i < points.Count; i++)
        {
            positionSave.x = points[i].transform.position.x;
            positionSave.y = points[i].transform.position.z;

            points[i].inMiniMapUI.rectTransform.anchoredPosition =  centeroffset + positionSave * scale;
            // Yaw is negated so the icon turns on screen the same way the object turns seen from
            // above.
            points[i].inMiniMapUI.transform.localEulerAngles     =  new Vector3(0, 0, -(points[i].transform.eulerAngles.y));

            if (points[i].alwaysShow)
            {
                // Clamping works in world space because the limits are compared by their world
                // positions.
                vec3Save = points[i].inMiniMapUI.transform.position;
                if (!useRange)
                {
                    if (vec3Save.y > limits[0].position.y) vec3Save.y = limits[0].position.y;
                    if (vec3Save.y < limits[1].position.y) vec3Save.y = limits[1].position.y;

                    if (vec3Save.x < limits[2].position.x) vec3Save.x = limits[2].position.x;
                    if (vec3Save.x > limits[3].position.x) vec3Save.x = limits[3].position.x;
                }
                else
                {
                    // Radius is half the height between top and bottom markers: top at y 300 and
                    // bottom at 100 give 100, so an icon 150 from center is pulled back to 100
                    // along the same direction.
                    range = (limits[0].position.y - limits[1].position.y) / 2;
                    if (Vector3.Distance(vec3Save, center.position) > range)
                        vec3Save = center.position + (vec3Save - center.position).normalized * range;
                }

                points[i].inMiniMapUI.transform.position = vec3Save;
            }

            // Shifting the map by the opposite of the player icon's offset keeps the player still
            // while the map scrolls; with several Player points, the last one wins.
            if (followPlayer && points[i].type == MiniMapPoint.MiniPointType.Player)
                map.anchoredPosition = -points[i].inMiniMapUI.rectTransform.anchoredPosition;

            if (isAngleFollowPlayer && points[i].type == MiniMapPoint.MiniPointType.Player)
                center.localEulerAngles = -points[i].inMiniMapUI.transform.localEulerAngles;
        }
    }

    public void RemovePoint(MiniMapPoint miniPoint)
    {
        for (var i = 0; i < points.Count; i++)
        {
            if (points[i] == miniPoint)
            {
                Destroy(points[i].inMiniMapUI.gameObject);
                points.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Tiles are placed only here, not in Update, so a tile that moves later keeps its first map
    /// position.
    /// </summary>
    public void AddMapKuai(MiniMapKuai miniMapKuai)
    {
        // A tile's image is built once; further calls do nothing while it exists.
        if (miniMapKuai.inMiniMapUI == null)
        {
            var tile = new GameObject();
            tile.name   = miniMapKuai.gameObject.name;
            miniMapKuai.inMiniMapUI = tile.AddComponent<Image>();
            miniMapKuai.inMiniMapUI.sprite = miniMapKuai.mapSprite;
            tile.transform.SetParent(map);
            // Tile size scales with the map, while point icons keep their fixed width and height.
            miniMapKuai.inMiniMapUI.rectTransform.sizeDelta = new Vector2(miniMapKuai.size, miniMapKuai.size) * scale;
            tile.transform.localScale    = Vector3.one;
            tile.transform.localPosition = new Vector3(miniMapKuai.transform.position.x, miniMapKuai.transform.position.z, 0) * scale;
            tile.transform.localEulerAngles = new Vector3(0, 0, -(miniMapKuai.transform.eulerAngles.y));
            // First sibling draws the tile beneath icons and earlier tiles.
            tile.transform.SetAsFirstSibling();
            miniMapKuai.inMiniMapUI.color      = miniMapKuai.uiColor;
        }
    }

    public void AddPoint(MiniMapPoint miniPoint)
    {
        // An already registered point is ignored, so a Start call after OnEnable adds no second
        // icon.
        for (var i = 0; i < points.Count; i++)
        {
            if (points[i] == miniPoint)
            {
                return;
            }
        }

        GameObject  icon                            = new GameObject();
        icon.name = miniPoint.gameObject.name;
        miniPoint.inMiniMapUI            = icon.AddComponent<Image>();
        miniPoint.inMiniMapUI.sprite     = miniPoint.pointSptite;
        icon.transform.SetParent(map);
        miniPoint.inMiniMapUI.rectTransform.sizeDelta = new Vector2(miniPoint.width, miniPoint.height);
        icon.transform.localScale    = Vector3.one;
        miniPoint.inMiniMapUI.color = miniPoint.uiColor;
        points.Add(miniPoint);
    }
}
