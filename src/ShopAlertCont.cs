/*
 * Shows or hides the shop's alert animation each time the object is enabled. The decision waits
 * until the end of the frame and depends on whether any item could be unlocked right now.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ShopAlertCont : MonoBehaviour
{
    public GameObject shopAlertAnimationCont;
    public void OnEnable()
    {
        StartCoroutine(OnEnableIE());
    }

    IEnumerator OnEnableIE()
    {
        yield return new WaitForEndOfFrame();
        // The alert shows if the diamond total reaches minBallPrice while some diamond item is
        // still locked. It also shows if any locked day item has isDayCompleted set. For example,
        // with minBallPrice 200 and 150 diamonds, it shows only if some day item qualifies.
        if ((M_Shop.I.minBallPrice <= M_Score.I.TotalDiamond && M_Shop.I.shopItems.Where(qq => qq.priceType == ShopItem.PriceType.diamond && qq.isCharacterLocked == true).Count() > 0) || (M_Shop.I.shopItems.Where(qq => (qq.priceType == ShopItem.PriceType.day) && (qq.isDayCompleted == true) && qq.isCharacterLocked == true).Count() > 0))
        {
            shopAlertAnimationCont.SetActive(true);
        }
        else
        {
            shopAlertAnimationCont.SetActive(false);
        }
    }
}
