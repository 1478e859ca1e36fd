/*
 * Cycles store pages: each change plays every page tween backward, steps nPage with wrap-around
 * (right from the last page gives 0, left from 0 gives the last), then plays that page forward.
 */
using UnityEngine;

public class StoreChangePage : MonoBehaviour {
	
	public TweenPosition[] pages;
	int nPage;
	
	void ChangePageRight()
	{
		foreach(TweenPosition page in pages)  {
			page.Play(false);
			}
		nPage ++;
			
		if(nPage > pages.Length - 1)
			nPage = 0;
		pages[nPage].Play(true);
		}
	void ChangePageLeft()
	{
		foreach(TweenPosition page in pages)  {
			page.Play(false);
			}
		nPage --;
			
		if(nPage < 0)
			nPage = pages.Length - 1;
		pages[nPage].Play(true);
		}
}
