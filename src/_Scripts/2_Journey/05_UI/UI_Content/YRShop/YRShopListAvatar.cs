using UnityEngine;
using UnityEngine.UI;

public class YRShopListAvatar : MonoBehaviour
{
    //----------------------------------------------------------
    // MEMBERS
    //----------------------------------------------------------
    // Inspector
    public Text m_name;
    public GameObject m_btnPrevious;
    public GameObject m_btnNext;
    public YRColorPickerWidget m_colorPicker;

    // Internal
    protected ISShopCustoType __type;
    protected string __selectedItem;
    protected Color __selectedColor;
    protected YRShopView __view;

    //----------------------------------------------------------
    // METHODS
    //----------------------------------------------------------
    /// <summary>
    /// Initialize the view.
    /// </summary>
    /// <param name="_view">The parent view.</param>
    public void initView(YRShopView _view)
    {
        __view = _view;
    }

    /// <summary>
    /// Set the type managed by this advatar selector.
    /// </summary>
    /// <param name="_type">The type.</param>
    public void setType(ISShopCustoType _type)
    {
        __type = _type;
        __selectedItem = string.Empty;
        __selectedColor = Color.white;

        // no way to choose an item if only one
        bool hasFreedom = _type.getItems().Count > 1;
        m_btnPrevious.SetActive(hasFreedom);
        m_btnNext.SetActive(hasFreedom);

        m_colorPicker.initColors(_type.getColors(), onColorClicked);
    }

    /// <summary>
    /// Get the type managed by this advatar selector.
    /// </summary>
    /// <returns>The type.</returns>
    public ISShopCustoType getType()
    {
        return __type;
    }

    /// <summary>
    /// Set the currently selected item.
    /// </summary>
    /// <param name="_selectedItem">Selected item.</param>
    /// <param name="_selectedColor">Selected color.</param>
    public void setSelected(string _selectedItem, Color _selectedColor)
    {
        __selectedItem = _selectedItem;
        __selectedColor = _selectedColor;

        m_name.text = Localization.Localize("shop_item_body_" + __selectedItem);
        m_colorPicker.setSelected(__selectedColor);
    }

    /// <summary>
    /// Color item clicked.
    /// </summary>
    /// <param name="_color">New body color.</param>
    public void onColorClicked(Color _color)
    {
        if (__selectedColor != _color)
        {
            changeBodyPart(__selectedItem, _color); 
        }
    }

    /// <summary>
    /// Next item button clicked.
    /// </summary>
    public void onBtnNextClicked()
    {
        string newTexture = __type.getNextItem(__selectedItem);
        changeBodyPart(newTexture, __selectedColor); 
    }

    /// <summary>
    /// Previous item button clicked.
    /// </summary>
    public void onBtnPreviousClicked()
    {
        string newTexture = __type.getPreviousItem(__selectedItem);
        changeBodyPart(newTexture, __selectedColor); 
    }

    /// <summary>
    /// Change the body part texture or color.
    /// </summary>
    /// <param name="_texture">New texture.</param>
    /// <param name="_color">New color.</param>
    protected void changeBodyPart(string _texture, Color _color)
    {
        __view.setCustoBodyPart(__type.getCode(), _texture, _color);
        setSelected(_texture, _color);
    }
}
