/*
 * Drives a three-tab customization screen of shirt, pant and shoe grids, reachable through a
 * static instance set in Awake. Enable and disable both deactivate all three grids recursively; on
 * enable the scroll view is reset and a coroutine waits one frame, then shows the shirts grid and
 * its tab ring. Each method ending in 1 shows one grid, hides the other two, resets the scroll
 * view and lights only the matching ring, doing nothing if that grid is already active; the
 * unsuffixed selectors have empty bodies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterCustomization : MonoBehaviour 
{
	/// <summary>
	/// Holds the most recently awakened component; a later Awake overwrites it without a check.
	/// </summary>
	public static CharacterCustomization instance;
	public GameObject ShirtsGrid;
	public GameObject PantsGrid;
	public GameObject ShoesGrid;
	public GameObject ShirtsTab;
	public GameObject PantsTab;
	public GameObject ShoesTab;
	public UIScrollView ScrollView;
	


	private void Awake() 
	{
		instance = this;	
	}

	
	void OnDisable()
	{

		
		InfiniteRunnerStarterPackUtility.ActiveRecursively(ShirtsGrid.transform, false);
		InfiniteRunnerStarterPackUtility.ActiveRecursively(PantsGrid.transform, false);
		InfiniteRunnerStarterPackUtility.ActiveRecursively(ShoesGrid.transform, false);
	}


	void OnEnable()
	{
		

		InfiniteRunnerStarterPackUtility.ActiveRecursively(ShirtsGrid.transform, false);
		InfiniteRunnerStarterPackUtility.ActiveRecursively(PantsGrid.transform, false);
		InfiniteRunnerStarterPackUtility.ActiveRecursively(ShoesGrid.transform, false);

		ScrollView.ResetPosition();

        StartCoroutine(ShowShirtsTab());

    }

    IEnumerator ShowShirtsTab()
    {
        // Waits one frame so the shirts grid is switched on after the same-frame deactivation and
        // scroll reset.
        yield return null;

        InfiniteRunnerStarterPackUtility.ActiveRecursively(ShirtsGrid.transform, true);
        // Each tab needs a child named Ring; Transform.Find returns null otherwise, and reading
        // gameObject then throws.
        ShirtsTab.transform.Find("Ring").gameObject.SetActive(true);
        PantsTab.transform.Find("Ring").gameObject.SetActive(false);
        ShoesTab.transform.Find("Ring").gameObject.SetActive(false);
    }

	public void SetShirtsTabSelected()
	{
	}

	public void SetShirtsTabSelected1()
	{
		// activeSelf reads only the grid's own flag; an already shown grid makes the call a no-op,
		// skipping the scroll reset.
		if(!ShirtsGrid.activeSelf)
		{
			InfiniteRunnerStarterPackUtility.ActiveRecursively(ShirtsGrid.transform, true);
			InfiniteRunnerStarterPackUtility.ActiveRecursively(PantsGrid.transform, false);
			InfiniteRunnerStarterPackUtility.ActiveRecursively(ShoesGrid.transform, false);
	
			ScrollView.ResetPosition();
	
			ShirtsTab.transform.Find("Ring").gameObject.SetActive(true);
			PantsTab.transform.Find("Ring").gameObject.SetActive(false);
			ShoesTab.transform.Find("Ring").gameObject.SetActive(false);
		}
	}
	
	public void SetPantsTabSelected()
	{
	}

	public void SetPantsTabSelected1()
	{
		if(!PantsGrid.activeSelf)
		{
			InfiniteRunnerStarterPackUtility.ActiveRecursively(ShirtsGrid.transform, false);
			InfiniteRunnerStarterPackUtility.ActiveRecursively(PantsGrid.transform, true);
			InfiniteRunnerStarterPackUtility.ActiveRecursively(ShoesGrid.transform, false);
	
			ScrollView.ResetPosition();
	
			ShirtsTab.transform.Find("Ring").gameObject.SetActive(false);
			PantsTab.transform.Find("Ring").gameObject.SetActive(true);
			ShoesTab.transform.Find("Ring").gameObject.SetActive(false);
		}
	}
	
	public void SetShoesTabSelected()
	{
	}

	public void SetShoesTabSelected1()
	{
		if(!ShoesGrid.activeSelf)
		{
			InfiniteRunnerStarterPackUtility.ActiveRecursively(ShoesGrid.transform, true);
			InfiniteRunnerStarterPackUtility.ActiveRecursively(ShirtsGrid.transform, false);
			InfiniteRunnerStarterPackUtility.ActiveRecursively(PantsGrid.transform, false);
	
			ScrollView.ResetPosition();
	
			ShirtsTab.transform.Find("Ring").gameObject.SetActive(false);
			PantsTab.transform.Find("Ring").gameObject.SetActive(false);
			ShoesTab.transform.Find("Ring").gameObject.SetActive(true);
		}
	}
}
