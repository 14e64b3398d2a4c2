/*
 * Clickable overlay for one world map region. init takes its sprite and box colliders from the
 * region data, and its color reflects the combined selected, hover and unlocked state. Clicks go
 * to the owning region widget, while scroll, drag and double-click go to WorldMapInputManager, so
 * the map keeps responding when the pointer is over a region.
 */
using UnityEngine;

public class YRWorldMapBtnRegion : MonoBehaviour {

    protected YRWorldMapRegionWidget    __regionWidget;
    protected UISprite                  __overlay;
    protected bool                      __isSelected = false;
    protected bool                      __isUnlocked = false;
    protected bool                      __isHover = false;

    public void init(YRWorldMapRegionWidget _widget, ISJourneyRegion _region)
    {
        __regionWidget = _widget;
        __overlay = GetComponent<UISprite>();

        __overlay.atlas = YRMaterialFactory.Instance.findAtlas(_region.getAtlasName());
        __overlay.spriteName = _region.getAtlasSpriteName();
        __overlay.transform.localScale = _region.getAtlasImgScale();

        // The region's hit area is the union of these boxes, each added as a non-trigger collider
        // on this object.
        for (int i = 0; i < _region.getNbBoxColliders(); ++i)
        {
            Vector3 center = _region.getBoxColliderCenterAt(i);
            Vector3 size = _region.getBoxColliderSizeAt(i);

            addBoxCollider(center, size);
        }
    }

    protected void    addBoxCollider(Vector3 _center, Vector3 _size)
    {
        BoxCollider collider = gameObject.AddComponent<BoxCollider>();
        collider.center = _center;
        collider.size = _size;
        collider.isTrigger = false;
    }

    public void updateSelectedStatus(bool _isSelected)
    {
        __isSelected = _isSelected;

        updateColor();
    }

    public void updateUnlockedStatus(bool _isUnlocked)
    {
        __isUnlocked = _isUnlocked;

        updateColor();
    }

    /// <summary>
    /// Priority is selected, then hover, then locked, with the unlocked color as the default. For
    /// example, a locked region under the pointer shows the hover color, and a selected region
    /// ignores hover.
    /// </summary>
    protected void updateColor()
    {
        Color mainColor = ColorSet.Instance.UnlockedRegionColor;

        if (__isSelected)
        {
            mainColor = ColorSet.Instance.SelectedRegionColor;
        }
        else if (__isHover)
        {
            mainColor = ColorSet.Instance.HoverColor;
        }
        else if (!__isUnlocked)
        {
            mainColor = ColorSet.Instance.LockedRegionColor;
        }

        __overlay.color = mainColor;
    }

    protected virtual void OnClick()
    {
        __regionWidget.onClick();
    }

    protected void OnScroll(float _delta)
    {
        WorldMapInputManager.Instance.DelegateScroll(_delta);
    }

    protected void OnDrag(Vector2 _delta)
    {
        WorldMapInputManager.Instance.DelegateDrag(_delta);
    }

    protected void OnDoubleClick()
    {
        WorldMapInputManager.Instance.DelegateDoubleClick();
    }

    /// <summary>
    /// Hover only changes the color; the selection is left as it is.
    /// </summary>
    protected void OnHover(bool _isOver)
    {
        __isHover = _isOver;
        updateColor();
    }
}
