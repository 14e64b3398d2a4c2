/*
 * Shows the name and price of the booster selected in a linked button group. Awake caches child
 * objects found by fixed path names. Start localizes the name and fills in the price.
 * UpdateBoosterDetails can be called again to refresh the view when the selection changes.
 */
using UnityEngine;
using YorRClassicVersionJalriDex;
using YorRClassicVersionStore;
using Com.YesOrRuin.Common ;

public class UIBoosterDetail : MonoBehaviour
{
    public UIBoosterButtonGroup BoosterGroupToDisplay;
    public string BoosterName;

    private Booster m_BoosterToDisplay;
    private GameObject m_PriceDisplay;
    private UILocalize m_BoosterName;
    private UILabel m_BoosterPrice;
    private GameObject m_UnavailableMark;

    private void Awake()
    {
        if (BoosterGroupToDisplay == null)
            Debug.LogError("[UIBoosterDetail] No UIBoosterButtonGroup to display");

        // Each child path must exist, since a failed Find returns null and the member access then
        // throws.
        m_PriceDisplay = this.transform.Find("Price").gameObject;
        m_BoosterName = this.transform.Find("Label - Booster Name").GetComponent<UILocalize>();
        m_BoosterPrice = this.transform.Find("Price/Label - Booster Price").GetComponent<UILabel>();
        m_UnavailableMark = this.transform.Find("UNAVAILABLE").gameObject;
    }

    void Start()
    {
        m_BoosterName.key = BoosterName;
        m_BoosterName.Localize();

        UpdateBoosterDetails();
    }

    public void UpdateBoosterDetails()
    {
        // The unavailable mark is only ever hidden here, never shown again.
        if (!BoosterGroupToDisplay.IsLocked)
        {
            if (m_UnavailableMark != null)
                m_UnavailableMark.SetActive(false);
            else
                Debug.Log("Unavailable Mark not found !");
        }

        m_BoosterToDisplay = BoosterGroupToDisplay.SelectedBooster;

        // With no selection the whole price block is hidden, so no stale price stays visible.
        if (m_BoosterToDisplay != null)
        {
            m_PriceDisplay.SetActive(true);

            m_BoosterPrice.text = m_BoosterToDisplay.Price.ToString();
            m_BoosterPrice.MarkAsChanged();
        }
        else
        {
            m_PriceDisplay.SetActive(false);
        }
    }
}
