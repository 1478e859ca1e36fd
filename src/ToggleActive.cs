using UnityEngine;
using System.Collections;

/// <summary>
/// Switches which of two NGUI tables shows its sliced sprites, and swaps their positions on every
/// click.
/// </summary>
public class ToggleActive : MonoBehaviour
{
	

	public GameObject obj;
	public GameObject obj2;
	bool bToggled = false;

	void Start()
	{
		// Make the select all sprites visible/invisible
		foreach (Transform child in obj.transform)
		{
			// Every direct child must have a child named UISlicedSprite, otherwise Find returns
			// null and SetActive throws.
			child.Find("UISlicedSprite").gameObject.SetActive(true);
		}
		
		// Make the other slices invisible
		foreach (Transform child in obj2.transform)
		{
			child.Find("UISlicedSprite").gameObject.SetActive(false);
		}

		// Update the positioning
		obj.gameObject.GetComponent<UITable>().repositionNow = true;
	}
	void OnClick()
	{
		bToggled = !bToggled;
		
				
		if(bToggled)
		{
			// Make the select all sprites visible/invisible
			foreach (Transform child in obj.transform)
			{
				child.Find("UISlicedSprite").gameObject.SetActive(false);
			}
			
			// Make the other slices invisible
			foreach (Transform child in obj2.transform)
			{
				child.Find("UISlicedSprite").gameObject.SetActive(true);
			}
			
			// Swap their postiions
			Vector3 temp = obj.transform.position;
			
			// Both branches swap positions, so each click trades the two tables' places while the
			// sprite visibility alternates.
			obj.transform.position = obj2.transform.position;
			obj2.transform.position = temp;
		}
		else
		{
			// Make the select all sprites visible/invisible
			foreach (Transform child in obj.transform)
			{
				child.Find("UISlicedSprite").gameObject.SetActive(true);
			}
			
			// Make the other slices invisible
			foreach (Transform child in obj2.transform)
			{
				child.Find("UISlicedSprite").gameObject.SetActive(false);
			}

			// Swap their postiions
			Vector3 temp = obj.transform.position;
			
			obj.transform.position = obj2.transform.position;
			obj2.transform.position = temp;
		}

		// Update the positioning
		obj.gameObject.GetComponent<UITable>().repositionNow = true;
		// Both tables need a UITable and must lay out again after their children change.
		obj2.gameObject.GetComponent<UITable>().repositionNow = true;
	}

	IEnumerator MakeActive(float waitTime, GameObject ob)
	{
		yield return new WaitForSeconds(waitTime);
		ob.SetActive(true);
	}
}
