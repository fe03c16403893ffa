/*
 * HUD for the shop scene that exposes its loading indicator as a property and routes the back tap
 * to ShopSController.CloseShop.
 */
using UnityEngine;

/// <summary>
/// HUD
/// </summary>
public class View_Shop_HUD : MonoBehaviour
{
    /// <summary>
    /// Overwritten by every Awake, so it refers to the most recently woken HUD.
    /// </summary>
    public static View_Shop_HUD SharedInstance;

    [SerializeField] GameObject LoadingObject;

    public bool IsLoading
    {
        get { return LoadingObject.activeSelf; }
        set { LoadingObject.SetActive(value); }
    }
	
    void DidTapBack()
    {
        ShopSController.SharedInstance.CloseShop();
    }

    void Awake()
    {
        SharedInstance = this;
    }
}
