using UnityEngine;

/// <summary>
/// Receives the fades of Tutorial (iTween's onupdate) and applies them to the NGUI widget on this
/// object.
/// </summary>
public class AlphaHandler : MonoBehaviour
{
	public float objectAlpha;
	
	void UpdateAlpha(float alpha)
	{
		objectAlpha = alpha;
		GetComponent<UIWidget>().alpha = alpha;
	}
}
