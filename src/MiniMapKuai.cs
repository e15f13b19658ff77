/*
 * Registers a map tile with MiniMap.single on start and on each enable; disabling destroys its
 * image, so enabling again builds a fresh one.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniMapKuai : MonoBehaviour
{
    public Image     inMiniMapUI;
    public Sprite    mapSprite;
    public float     size    = 130;

    public Color     uiColor = Color.white;

    private void Start()
    {
        if (MiniMap.single != null)
            MiniMap.single.AddMapKuai(this);
    }

    /// <summary>
    /// OnEnable runs before Start, so the Start call usually finds the image already built.
    /// </summary>
    private void OnEnable()
    {
        if (MiniMap.single != null)
            MiniMap.single.AddMapKuai(this);

    }

    private void OnDisable()
    {
        if (MiniMap.single != null)
            if (inMiniMapUI != null)
                Destroy(inMiniMapUI.gameObject);
    }
}
