/*
 * On click, asks the video ad handler to show an ad and passes it a callback that adds one to the
 * coin total.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using WelbeVel;

public class GetFreeCointButton : MonoBehaviour , IPointerClickHandler
{
    static System.Action abu;



    public void OnPointerClick(PointerEventData eventData)
    {
        VideoAdHandler.instance.ShowAdvertisement(
            () => { 
					GameData.instance.totalCoins++ ;
				}
        );
    }
}
