/*
 * Fills an NGUI grid with store entries built from one of three DataCenter product lists, picked
 * by StoreType, and keeps their text current. Start caches the scroll view and calls
 * PresetScrollView, which instantiates one prefab per shown product, configures it and sets
 * isPreset. OnEnable calls all three refresh methods. Each one returns early unless StoreType
 * matches its list and isPreset is set, so only one does work, and none does on the first enable
 * because Unity runs OnEnable before Start. Refreshes reconfigure existing cells and never add or
 * remove them.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreScrollView : AnimatedPanel
{
    #region variable

    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private GameObject itemPrefab;
    [SerializeField]
    private GameObject exchangePrefab;

    private UIScrollView scrollView;

    /// <summary>
    /// Read by PresetScrollView to choose the product list and by each refresh method's guard.
    /// </summary>
    public StoreTypes StoreType;

    /// <summary>
    /// Cells for the Supercharge, IAP and Exchange lists; only the list matching StoreType is
    /// created, and the others stay null.
    /// </summary>
    private List<StoreItem> items;
    private List<StoreItem> pillsItems;
    private List<ExchangeItem> eItems;

    /// <summary>
    /// Set at the end of PresetScrollView, even for an unassigned type; the refresh methods check
    /// it so they do nothing before the cell lists exist.
    /// </summary>
    private bool isPreset;

    /// <summary>
    /// Scratch count reused by each method for the length of the list it loops over.
    /// </summary>
    private int length;

    #endregion

    #region Monobehaviour Functions

    void Start()
    {
        scrollView = gameObject.GetComponent<UIScrollView>();

        PresetScrollView();
    }

    #endregion

    #region Function

    /// <summary>
    /// Each call instantiates new prefabs under the grid and replaces the list field without
    /// removing cells made earlier.
    /// </summary>
    public void PresetScrollView()
    {
        switch (StoreType)
        {
            case StoreTypes.IAP:
                length = DataCenter.Instance.IAPPrice.Count;

                pillsItems = new List<StoreItem>();

                for (int i = 0; i < length; i++)
                {
                    GameObject item = Instantiate(itemPrefab);
                    StoreProduct product = DataCenter.Instance.IAPPrice[i];

                    // Cells are added in product order, so pillsItems[i] is the cell for
                    // IAPPrice[i] here and in RefreshPillsList.
                    pillsItems.Add(item.GetComponent<StoreItem>());

                    // Tagged products also pass their tag colour, flag and description; the
                    // purchased flag is false for every IAP cell.
                    if (product.IsTag)
                    {
                        pillsItems[i].PresetItem(product.IconName, product.DisplayName, product.Description,
                                                 string.Format("{0}", product.Price), MunerisController.Instance.PurchasePackage,
                                                 i, product.Unit, product.Consumable, false, product.PriceWithUnit,
                                                 product.TagColor, product.IsTag, product.TagDesc);
                    }
                    else
                    {
                        pillsItems[i].PresetItem(product.IconName, product.DisplayName, product.Description,
                                                 string.Format("{0}", product.Price), MunerisController.Instance.PurchasePackage,
                                                 i, product.Unit, product.Consumable, false, product.PriceWithUnit);
                    }

                    // Reparenting keeps the world transform, so scale and position are reset to
                    // fit the grid before it lays the cells out.
                    item.transform.parent = grid.transform;
                    item.transform.localScale = Vector3.one;
                    item.transform.localPosition = Vector3.zero;

                    item.transform.name = product.NameTap;
                }

                grid.Reposition();

                // Once the grid is laid out, the scroll view is moved back to its start.
                scrollView.ResetPosition();
                break;
            case StoreTypes.Exchange:
                length = DataCenter.Instance.ExchangeRate.Count;

                eItems = new List<ExchangeItem>();

                // Exchange amounts are scaled by the increase for currency "1", clamped to at
                // least 1; e.g. an increase of 2.5 turns a product of 400 into 1000 before
                // GetDisplayNumber, while 0.4 leaves it at 400.
                double multiplier = System.Math.Max(1, DataCenter.Instance.GetBasicBuildingIncrease("1"));

                for (int i = 0; i < length; i++)
                {
                    GameObject item = Instantiate(exchangePrefab);
                    StoreProduct product = DataCenter.Instance.ExchangeRate[i];

                    eItems.Add(item.GetComponent<ExchangeItem>());

                    eItems[i].PresetItem(MathUtil.GetDisplayNumber(product.Product * multiplier, 3, true),
                                         string.Format("{0}", product.Price), ActionController.Instance.CurrencyExchange,
                                         i, product.Consumable);

                    item.transform.parent = grid.transform;
                    item.transform.localScale = Vector3.one;
                    item.transform.localPosition = Vector3.zero;

                    item.transform.name = product.NameTap;
                }

                grid.Reposition();

                scrollView.ResetPosition();
                break;
            case StoreTypes.Supercharge:
                length = DataCenter.Instance.SuperCharge.Count;

                items = new List<StoreItem>();

                // j counts the cells actually created, so items[j] is the one just added even when
                // products are skipped.
                int j = 0;

                for (int i = 0; i < length; i++)
                {
                    StoreProduct product = DataCenter.Instance.SuperCharge[i];

                    // A product counts as purchased when PlayerPrefs holds 1 under its NameTap; a
                    // missing key reads as 0.
                    bool isPurchased = PlayerPrefs.GetInt(product.NameTap, 0) == 1;

                    // Bought one-time products get no cell.
                    if (product.OneTime && isPurchased)
                    {
                        continue;
                    }

                    // Products gated by another key get no cell while that key's PlayerPrefs value
                    // is 0 or absent; "N/A" means ungated.
                    if (!product.LockedBy.Equals("N/A") && PlayerPrefs.GetInt(product.LockedBy, 0) == 0)
                    {
                        continue;
                    }

                    GameObject item = Instantiate(itemPrefab);

                    items.Add(item.GetComponent<StoreItem>());

                    // The callback index is i, the position in SuperCharge, not the cell index;
                    // e.g. if product 0 is a bought one-time item, cell 0 is given index 1.
                    items[j].PresetItem(product.IconName, product.DisplayName, product.Description,
                                        string.Format("{0}", product.Price), ActionController.Instance.SuperCharge,
                                        i, product.Unit, product.Consumable, isPurchased, product.PriceWithUnit);

                    item.transform.parent = grid.transform;
                    item.transform.localScale = Vector3.one;
                    item.transform.localPosition = Vector3.zero;

                    item.transform.name = product.NameTap;

                    j++;
                }

                // Unlike the other two types, the reposition is requested for NGUI's next grid
                // update rather than done immediately.
                grid.repositionNow = true;

                scrollView.ResetPosition();
                break;
            default:
                Debug.Log("Not Yet Assign Store Type!!");
                break;
        }

        isPreset = true;

    }

    void OnEnable()
    {
        RefreshInformation();

        RefreshSuperChargeList();
        RefreshPillsList();
    }

    /// <summary>
    /// Re-applies the Supercharge filter to the existing cells, giving the n-th cell the n-th
    /// product that still passes. If more products are filtered out than at preset, the trailing
    /// cells keep their old content; if fewer, the extra products get no cell.
    /// </summary>
    public void RefreshSuperChargeList()
    {
        if (StoreType != StoreTypes.Supercharge || !isPreset)
        {
            return;
        }

        Debug.Log("RefreshedSuperChargeList");

        length = items.Count;

        int j = 0;

        // i walks cells and advances only when a cell is filled, while j walks products on every
        // pass, so the loop stops when either runs out.
        for (int i = 0; i < length && j < DataCenter.Instance.SuperCharge.Count;)
        {
            StoreProduct product = DataCenter.Instance.SuperCharge[j];

            bool isPurchased = PlayerPrefs.GetInt(product.NameTap, 0) == 1;

            if (product.OneTime && isPurchased)
            {
                j++;
                continue;
            }

            if (!product.LockedBy.Equals("N/A") && PlayerPrefs.GetInt(product.LockedBy, 0) == 0)
            {
                j++;
                continue;
            }

            // As in PresetScrollView, the callback index is the product's position j in
            // SuperCharge.
            items[i].PresetItem(product.IconName, product.DisplayName, product.Description,
                                string.Format("{0}", product.Price), ActionController.Instance.SuperCharge,
                                j, product.Unit, product.Consumable, isPurchased, product.PriceWithUnit);

            j++;
            i++;
        }
    }

    /// <summary>
    /// Re-applies IAPPrice entries by position to the existing cells; IAPPrice must still have at
    /// least as many entries as there are cells.
    /// </summary>
    public void RefreshPillsList()
    {
        if (StoreType != StoreTypes.IAP || !isPreset)
        {
            return;
        }

        Debug.Log("RefreshedPillsList");

        length = pillsItems.Count;

        for (int i = 0; i < length; i++)
        {
            StoreProduct product = DataCenter.Instance.IAPPrice[i];

            if (product.IsTag)
            {
                pillsItems[i].PresetItem(product.IconName, product.DisplayName, product.Description,
                                         string.Format("{0}", product.Price), MunerisController.Instance.PurchasePackage,
                                         i, product.Unit, product.Consumable, false, product.PriceWithUnit,
                                         product.TagColor, product.IsTag, product.TagDesc);
            }
            else
            {
                pillsItems[i].PresetItem(product.IconName, product.DisplayName, product.Description,
                                         string.Format("{0}", product.Price), MunerisController.Instance.PurchasePackage,
                                         i, product.Unit, product.Consumable, false, product.PriceWithUnit);
            }
        }
    }

    /// <summary>
    /// Rewrites only the amount text of each exchange cell and recomputes the multiplier, so a
    /// changed building increase shows up. Each cell's product is found through its ItemID, which
    /// must be a valid ExchangeRate index.
    /// </summary>
    public void RefreshInformation()
    {
        if (StoreType != StoreTypes.Exchange || !isPreset)
        {
            return;
        }

        double multiplier = System.Math.Max(1, DataCenter.Instance.GetBasicBuildingIncrease("1"));

        for (int i = 0; i < eItems.Count; i++)
        {
            StoreProduct product = DataCenter.Instance.ExchangeRate[eItems[i].ItemID];

            eItems[i].ResetDesc(MathUtil.GetDisplayNumber(product.Product * multiplier, 3, true));
        }
    }

    #endregion
}
