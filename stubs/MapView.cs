// Stand-in for the native map view of the device, which is not rebuilt: it prints that the map
// is shown.
using UnityEngine;

public class MapView : MonoBehaviour
{
	public void showMap()
	{
		Debug.Log("[MapView] the map is shown");
	}
}
