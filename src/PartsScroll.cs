using UnityEngine;

public class PartsScroll : MonoBehaviour {
	
	// Selects one entry of the list at random, as a click on it would.
	public void RandomizeSelected()
	{
		transform.GetChild(Random.Range(0, transform.childCount)).gameObject.SendMessage("OnClick");
	}
}
