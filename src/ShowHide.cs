/*
 * Toggles a panel on each click. Every objectsToMove[i] shifts down by relPositionToMove[i], and
 * the offsets then flip sign so the next click moves it back. objectsToHide move 1000 units down
 * and to the left on one click and return on the next.
 */
using UnityEngine;

public class ShowHide : MonoBehaviour {
	
	public GameObject[] objectsToMove;
	public float[] relPositionToMove;
	
	public GameObject[] objectsToHide;
	
	public GameObject[] objectsToHideIfAdRemoval;
	
	bool bClicked;
	
	void Clicked()
	{
		for(int i = 0 ; i < objectsToMove.Length ; i ++)
		{
				// relPositionToMove needs at least as many entries as objectsToMove.
				objectsToMove[i].transform.localPosition = new Vector3(objectsToMove[i].transform.localPosition.x, objectsToMove[i].transform.localPosition.y - relPositionToMove[i], objectsToMove[i].transform.localPosition.z);
		}
		
		
		for(int i = 0 ; i < relPositionToMove.Length ; i ++)  {
			// After the flip, an offset of 50 becomes -50, so the second click raises the object
			// by 50 again.
			relPositionToMove[i] = -relPositionToMove[i];
			}
		
		foreach(GameObject go in objectsToHide)  {
			if(!bClicked)  {
				go.transform.localPosition = go.transform.localPosition + new Vector3(-1000, -1000, 0);
				}
			else  {
				go.transform.localPosition = go.transform.localPosition + new Vector3(1000, 1000, 0);
				}
			}
		
		bClicked = !bClicked;
		}
}
