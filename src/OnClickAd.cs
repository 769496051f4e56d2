/*
 * Asks AdManager.Instance to show an ad sequence either when this object is enabled or when it is
 * clicked, as set by adTriggerType. Clicks arrive through OnPointerClick and go to OnClick. Both
 * paths map adCategory to a sequence index the same way: Admobads to 0, unityads to 1, AllAds to
 * 2.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OnClickAd : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// If left unset, this is OnClick, because OnClick has the value 0.
    /// </summary>
    public AdTriggerType adTriggerType;
    public AdCategory adCategory = AdCategory.Admobads;

    private void OnEnable()
    {
        if(adTriggerType == AdTriggerType.OnEnable)
        {


            if (adCategory == AdCategory.AllAds)
            {
                AdManager.Instance.ShowSequence(2);
            }

            else if (adCategory == AdCategory.Admobads)
            {
                AdManager.Instance.ShowSequence(0);
            }

            else if (adCategory == AdCategory.unityads)
            {
                AdManager.Instance.ShowSequence(1);
            }
        }
    }


    private void OnClick()
    {
        if (adTriggerType == AdTriggerType.OnClick)
        {

            if (adCategory == AdCategory.AllAds)
            {
                AdManager.Instance.ShowSequence(2);
            }

            else if (adCategory == AdCategory.Admobads)
            {
                AdManager.Instance.ShowSequence(0);
            }

            else if (adCategory == AdCategory.unityads)
            {
                AdManager.Instance.ShowSequence(1);
            }
        }
    }
    /// <summary>
    /// Called by the Unity event system on a pointer click. OnClick then ignores the click unless
    /// adTriggerType is OnClick.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        OnClick();
    }

   


    private void ShowAd()
    {

        
    }

}
