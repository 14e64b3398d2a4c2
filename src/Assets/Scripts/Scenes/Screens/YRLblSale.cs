/*
 * Shows the price with the localized currency text when the price is positive, and hides itself
 * for zero or negative prices.
 */
using UnityEngine;

public class YRLblSale : MonoBehaviour {

    public UILabel m_lblPrice;

    public void setPrice(int _price)
    {
        if (_price > 0)
        {
            m_lblPrice.text = _price.ToString() + " " + Localization.Localize("common_yrc_txt_yrc");
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
