using UnityEngine;

/// <summary>
/// Athlete choice on the "Player Select Screen": one button per athlete in Game.PlayerName order,
/// the kids mode toggle (vault only) and the buttons that go back or start the chosen event.
/// </summary>
public class PlayerSelectionScreenScript : MonoBehaviour
{
	/// <summary>
	/// Both arrays are indexed like Game.isplayerUnlocked, so they need totalNumberOfPlayers
	/// entries each.
	/// </summary>
	public GameObject[] playerButtons;
	public GameObject[] playerLocks;
	/// <summary>
	/// Placed over the chosen athlete's button.
	/// </summary>
	public GameObject selectionMark;
	public GameObject kidsModeButton;
	/// <summary>
	/// Shown while kids mode is on.
	/// </summary>
	public GameObject kidsModeOnMark;

	/// <summary>
	/// The event screen shows the button for the vault only. Hiding it also turns kids mode off,
	/// so the other events never start with it. It refreshes the screen each time it opens.
	/// </summary>
	public void ShowKidsModeButton(bool show){
		kidsModeButton.SetActive(show);
		if(!show){
			Game.isKidsModeOn = false;
		}
		RefreshGUI();
	}

	void RefreshGUI(){
		for(int i = 0; i < Game.totalNumberOfPlayers; i++){
			playerLocks[i].SetActive(Game.isplayerUnlocked[i] != 1);
		}

		Vector3 buttonPosition = playerButtons[Game.currentPlayerIndex].transform.position;
		selectionMark.transform.position = new Vector3(buttonPosition.x, buttonPosition.y, selectionMark.transform.position.z);

		kidsModeOnMark.SetActive(Game.isKidsModeOn);
	}

	/// <summary>
	/// A locked athlete cannot be chosen; the tap is ignored.
	/// </summary>
	void SelectPlayer(int index){
		if(Game.isplayerUnlocked[index] != 1){
			return;
		}
		Game.currentPlayerIndex = index;
		iTween.PunchScale(playerButtons[index], new Vector3(0.1f, 0.1f, 0.1f), 0.5f);
		RefreshGUI();
	}

	public void AndrewButtonClicked(){
		SelectPlayer((int)Game.PlayerName.Andrew);
	}

	public void AudryButtonClicked(){
		SelectPlayer((int)Game.PlayerName.Audry);
	}

	public void BridgetButtonClicked(){
		SelectPlayer((int)Game.PlayerName.Bridget);
	}

	public void JacobButtonClicked(){
		SelectPlayer((int)Game.PlayerName.Jacob);
	}

	public void MinyoButtonClicked(){
		SelectPlayer((int)Game.PlayerName.Minyo);
	}

	public void NicoleButtonClicked(){
		SelectPlayer((int)Game.PlayerName.Nicole);
	}

	/// <summary>
	/// Toggles only when kids mode has been bought; otherwise the tap is ignored.
	/// </summary>
	public void KidsModeButtonClicked(){
		if(Game.kidsMode != 1){
			return;
		}
		Game.isKidsModeOn = !Game.isKidsModeOn;
		iTween.PunchScale(kidsModeButton, new Vector3(0.1f, 0.1f, 0.1f), 0.5f);
		RefreshGUI();
	}

	public void BackButtonClicked(){
		MainMenuScriptRefrences.mainMenuCameraMovement.GoToEventSelectScreen();
	}

	/// <summary>
	/// Covers the screen with the fader and loads the event's scene once it is covered. The scene
	/// names are the ones GameUIController reads back into Game.gameType.
	/// </summary>
	public void PlayButtonClicked(){
		MainMenuScriptRefrences.mainMenuCameraMovement.FadeInFader();
		Invoke("LoadEvent", MainMenuCameraMovement.fadeInTime);
	}

	void LoadEvent(){
		switch(Game.gameType){
		case Game.GameType.SpringBoard:
			Application.LoadLevel("Spring Board");
			break;
		case Game.GameType.Trampoline:
			Application.LoadLevel("Trampoline");
			break;
		case Game.GameType.BeamBalance:
			Application.LoadLevel("Beam Balance");
			break;
		}
	}
}
