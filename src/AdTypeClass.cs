/*
 * Enums that choose when an ad is triggered and which ad sequence to request.
 */
using UnityEngine;
using UnityEngine.UI;
 
 


public enum AdTriggerType
{
    OnEnable = 1,
    OnClick = 0
}


public enum AdCategory
{
   AllAds,
   Admobads,
   unityads
}
