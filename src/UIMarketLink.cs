using UnityEngine;
using UnityEngine.EventSystems;

public class UIMarketLink : MonoBehaviour, IPointerClickHandler
{
	public string bundleId;
	public string utmSource;
	public string bundleIdIOS;

	public void OnPointerClick(PointerEventData eventData)
	{
#if UNITY_IOS
		Application.OpenURL(string.Format("itms-apps://itunes.apple.com/app/{0}", bundleIdIOS));
#else
		Application.OpenURL(string.Format("market://details?id={0}&referrer=utm_source%3D{1}", bundleId, utmSource));
#endif
	}
}
