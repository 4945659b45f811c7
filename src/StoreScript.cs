/*
 * Runs the store screen. Three tab buttons each rebuild the scroll list from their own prefab
 * array. The chosen tab is set to z -0.5 and the other two to 0.5. storeItemArray tracks the list
 * entries currently shown, so the next tab can remove them and RefreshStore can re-check each one.
 * While the component is enabled, it listens for Unibiller purchase completions, sets the matching
 * Game flags, saves them and refreshes the list.
 */
using UnityEngine;

public class StoreScript : MonoBehaviour
{
	public GameObject vaultButton;
	public GameObject trampolineButton;
	public GameObject beamBalanceButton;
	public UIScrollList itemScrollList;
	public GameObject[] vaultIAPSPrefabs;
	public GameObject[] trampolineIAPSPrefabs;
	public GameObject[] beamBalanceIAPSPrefabs;
	/// <summary>
	/// This mirrors the items in itemScrollList in order, and it is replaced every time a tab is
	/// built.
	/// </summary>
	public GameObject[] storeItemArray;
	/// <summary>
	/// Assigned to each created list item as its click sound; it is looked up by object name in
	/// Start.
	/// </summary>
	AudioSource buttonAudio;
	
	/// <summary>
	/// The vault tab is built first, so the list is never empty once Start has run.
	/// </summary>
	void Start(){
		buttonAudio = GameObject.Find("Button Tap Sound").GetComponent<AudioSource>();
		VaultButtonClicked();
	}
	
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps exactly one handler attached, and none
	/// while the store is disabled.
	/// </summary>
	void OnEnable(){
		Unibiller.onPurchaseCompleteEvent += HandleonPurchaseCompleteEvent;
	}
	
	void OnDisable(){
		Unibiller.onPurchaseCompleteEvent -= HandleonPurchaseCompleteEvent;
	}
	
	/// <summary>
	/// The bought id is found in Constants.kPurchaseKeys, and the flags of that key are set, saved
	/// and shown on the list.
	/// </summary>
	void HandleonPurchaseCompleteEvent(Unibill.PurchaseEvent purchaseEvent){
		// Every key is scanned, so each key whose id matches sets its flag. A matching key missing
		// from the switch sets nothing, yet SaveIAPs and RefreshStore still run.
		foreach(var purchaseKey in Constants.kPurchaseKeys){
			if(purchaseKey.Value != purchaseEvent.PurchasedItem.Id){
				continue;
			}
			switch(purchaseKey.Key){
			case "unlockAllPlayers":
				Game.playersUnlocked = 1;
				// Each index from 0 to totalNumberOfPlayers - 1 is marked unlocked, in addition to
				// the playersUnlocked flag.
				for(int i = 0; i < Game.totalNumberOfPlayers; i++){
					Game.isplayerUnlocked[i] = 1;
				}
				break;
			case "unlockAllMoves": Game.vaultTricks = 1; break;
			case "kidsMode": Game.kidsMode = 1; break;
			case "speedBoost": Game.boostSpeed = 1; break;
			case "jumpBoost": Game.boostJump = 1; break;
			case "landBoost": Game.boostLand = 1; break;
			case "flipBoost": Game.boostFlip = 1; break;
			case "trampolineTricks": Game.trampolineTricks = 1; break;
			case "trampolinePerfectLanding": Game.trampolinePerfectLanding = 1; break;
			case "trampolineBoostJump": Game.trampolineBoostJump = 1; break;
			case "trampolineAutoCenter": Game.trampolineAutoCenter = 1; break;
			case "trampolineEndlessPlay": Game.trampolineEndLessMode = 1; break;
			case "beamBalanceTricks": Game.beamBalanceTricks = 1; break;
			case "beamBalancePerfectLand": Game.beamBalancePerfectLanding = 1; break;
			case "beamBalanceBetterBalance": Game.beamBalanceBetterBalance = 1; break;
			case "beamBalanceEndlessPlay": Game.beamBalanceEndLessMode = 1; break;
			}
		}
		Game.SaveIAPs();
		RefreshStore();
	}
	
	void AddVaultIAPs(){
		UIListItem instantiatedObject;
		
		// Removing index 0 once per stored item empties the list, because each removal moves the
		// next item up. For example, 4 stored items give 4 removals at index 0. This assumes the
		// list holds only these items.
		if(storeItemArray != null){
			for(int i = 0; i < storeItemArray.Length; i++){
				itemScrollList.RemoveItem(0, true);
				Destroy(storeItemArray[i]);
			}
		}
		
		// The new array has one slot per prefab of this tab, so RefreshStore and the next rebuild
		// see exactly these entries.
		storeItemArray = new GameObject[vaultIAPSPrefabs.Length];
		
		for(int i = 0; i < vaultIAPSPrefabs.Length; i++){
			instantiatedObject = (UIListItem) itemScrollList.CreateItem(vaultIAPSPrefabs[i], "Level1");
			// Each new entry uses the shared tap sound found in Start, so Start must run before
			// any tab is built.
			instantiatedObject.soundOnClick = buttonAudio;
			storeItemArray[i] = instantiatedObject.gameObject;
		}
	}
	
	void AddTrampolineIAPs(){
		UIListItem instantiatedObject;
		
		if(storeItemArray != null){
			for(int i = 0; i < storeItemArray.Length; i++){
				itemScrollList.RemoveItem(0, true);
				Destroy(storeItemArray[i]);
			}
		}
		
		storeItemArray = new GameObject[trampolineIAPSPrefabs.Length];
		
		for(int i = 0; i < trampolineIAPSPrefabs.Length; i++){
			instantiatedObject = (UIListItem) itemScrollList.CreateItem(trampolineIAPSPrefabs[i], "Level1");
			instantiatedObject.soundOnClick = buttonAudio;
			storeItemArray[i] = instantiatedObject.gameObject;
		}
	}
	
	void AddBeamBalanceIAPs(){
		UIListItem instantiatedObject;
		
		if(storeItemArray != null){
			for(int i = 0; i < storeItemArray.Length; i++){
				itemScrollList.RemoveItem(0, true);
				Destroy(storeItemArray[i]);
			}
		}
		
		storeItemArray = new GameObject[beamBalanceIAPSPrefabs.Length];
		
		for(int i = 0; i < beamBalanceIAPSPrefabs.Length; i++){
			instantiatedObject = (UIListItem) itemScrollList.CreateItem(beamBalanceIAPSPrefabs[i], "Level1");
			instantiatedObject.soundOnClick = buttonAudio;
			storeItemArray[i] = instantiatedObject.gameObject;
		}
	}
	
	public void RefreshStore(){
		// Until a tab has been built there are no entries, so there is nothing to refresh.
		if(storeItemArray == null){
			return;
		}
		
		for(int i = 0; i < storeItemArray.Length; i++){
			// Each list item needs a child named "StoreItemScript" carrying that component, or
			// this line throws.
			storeItemArray[i].transform.FindChild("StoreItemScript").GetComponent<StoreItemScript>().Refresh();	
		}
	}
	
	public void VaultButtonClicked(){
		SendAllBack();
        // SendAllBack has just set all three tabs to z 0.5; this gives the chosen one -0.5 so it
        // differs in depth from the others.
        vaultButton.transform.position = new Vector3 (vaultButton.transform.position.x, vaultButton.transform.position.y, -0.5f);
		AddVaultIAPs();
	}
	
	public void TrampolineButtonClicked(){
		SendAllBack();
        trampolineButton.transform.position = new Vector3 (trampolineButton.transform.position.x, trampolineButton.transform.position.y, -0.5f);
		AddTrampolineIAPs();
	}
	
	public void BeamBalanceButtonClicked(){
		SendAllBack();
        beamBalanceButton.transform.position = new Vector3 (beamBalanceButton.transform.position.x, beamBalanceButton.transform.position.y, -0.5f);
		AddBeamBalanceIAPs();
	}
	
	public void BackButtonClicked(){
		// The store is reset to the vault tab before the camera leaves, so it reopens on vault.
		VaultButtonClicked();
		MainMenuScriptRefrences.mainMenuCameraMovement.GoToPreviousScreen();
	}
	
	/// <summary>
	/// Only the z of each tab changes, to 0.5; x and y stay where they were.
	/// </summary>
	void SendAllBack(){
		trampolineButton.transform.position = new Vector3 (trampolineButton.transform.position.x, trampolineButton.transform.position.y, 0.5f);
		beamBalanceButton.transform.position = new Vector3 (beamBalanceButton.transform.position.x, beamBalanceButton.transform.position.y, 0.5f);
		vaultButton.transform.position = new Vector3 (vaultButton.transform.position.x, vaultButton.transform.position.y, 0.5f);
	}
}
