using UnityEngine;

public class ToggleLabelName : MonoBehaviour
{
	public string otherName;
	string szName;
	bool bToggled = false;
	UILabel label;

	// Use this for initialization
	void Start () 
	{
		label = GetComponent<UILabel>();

		if(label)
		{
			szName = label.text;
		}
	}
	
	/// <summary>
	/// Alternates between otherName and the text captured at Start. It does nothing without a
	/// UILabel.
	/// </summary>
	void ToggleName()
	{
		bToggled = !bToggled;

		// Swap the name of the label
		if(bToggled)
		{
			if(label)
				label.text = otherName;
		}
		else
		{
			if(label)
				label.text = szName;
		}
	}
}
