using System.Collections;
using UnityEngine;

/// <summary>
/// The top menus in order: main menu, level selection, vehicle selection, then the race.
/// </summary>
public class MenuManager : SingeltonBase<MenuManager>
{
	GameManager.GameState[] menus = {
		GameManager.GameState.MAINMENU,
		GameManager.GameState.LEVELSELECTIONMENU,
		GameManager.GameState.VEHICLESELECTIONMENU
	};
	string[] menuNames = { "MainMenu", "LevelSelectionMenu", "VehicleSelectionMenu" };
	int currentMenu;
	GameObject menu;

	public bool isVehicleMenuPresent
	{
		get { return menu && currentMenu == 2; }
	}

	public void SwitchNextMenu ()
	{
		SwitchMenu (currentMenu + 1);
	}

	public void SwitchPreviousMenu ()
	{
		SwitchMenu (currentMenu - 1);
	}

	void SwitchMenu (int index)
	{
		if (index < menus.Length) {
			GameManager.Instance.ChangeState (menus [index]);
		} else {
			currentMenu = index;
			GameManager.Instance.ChangeState (GameManager.GameState.LOADING);
			StartCoroutine (LoadScene (0f));
		}
	}

	// Called by GameManager when a top menu state is entered in the menus scene.
	public void ShowMenu (GameManager.GameState state)
	{
		int index = System.Array.IndexOf (menus, state);
		if (menu && index == currentMenu) {
			return;
		}
		Destroy (menu);
		currentMenu = index;
		menu = (GameObject)Instantiate (Resources.Load ("MenusNew/" + menuNames [index]));
	}

	public IEnumerator LoadScene (float delay)
	{
		yield return new WaitForSeconds (delay);
		Application.LoadLevel (1);
	}
}
