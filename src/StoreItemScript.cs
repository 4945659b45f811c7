/*
 * Drives a single entry in the store list. OnStart picks up the parent's UIListButton and the
 * parent's "Buy" child sprite, then calls Refresh. Refresh compares inAppType with the matching
 * flag on Game. When the item is owned (flag equal to 1, or all players unlocked), it shrinks the
 * button's BoxCollider to zero so taps no longer hit it, and plays animation 1 on the buy icon.
 * The private product-named methods punch-scale the parent and ask Unibiller to start a purchase
 * for an id from Constants.kPurchaseKeys. The outcome comes back through StoreScript's purchase
 * handler, which sets the flags and calls Refresh again.
 */
using UnityEngine;
using SelterexGames.Framework.Common;

public class StoreItemScript : SGFBehaviour
{	
	/// <summary>
	/// The list button that holds this script, found on the parent transform.
	/// </summary>
	private UIListButton myButton;
	/// <summary>
	/// The parent's "Buy" child. Its animation 1 marks the item as owned.
	/// </summary>
	private PackedSprite buyIcon;
	
	public InAppType inAppType;
	
	/// <summary>
	/// This needs a parent carrying a UIListButton and a child named "Buy". If either is missing,
	/// the lookup chain throws before Refresh runs.
	/// </summary>
	protected override void OnStart(){
		myButton = transform.parent.GetComponent<UIListButton>();
		buyIcon = transform.parent.FindChild("Buy").GetComponent<PackedSprite>();
		Refresh();
	}
	
	/// <summary>
	/// This only ever disables. Nothing restores the collider size or the icon animation, so an
	/// entry marked owned stays that way until it is rebuilt.
	/// </summary>
	public void Refresh(){
		// For example, an item set to UnlockAllPlayers is disabled once Game.IsAllPlayerUnlocked()
		// returns true; any other inAppType skips this block.
		if(inAppType == InAppType.UnlockAllPlayers && Game.IsAllPlayerUnlocked()){
			myButton.GetComponent<BoxCollider>().size = Vector3.zero;
			buyIcon.gameObject.GetComponent<PackedSprite>().PlayAnim(1);
		}
		
		// All three checks run for every item, but each one only acts on its own inAppType values,
		// so at most one branch matches.
		SpringBoardIAPSetting();
		TrampolineIAPSetting();
		BeamBalanceIAPSetting();
	}
	
	private void SpringBoardIAPSetting(){
		// The Game flags are ints where 1 means bought, and StoreScript sets them that way after a
		// purchase.
		if(inAppType == InAppType.VaultUnlockAllMoves && Game.vaultTricks == 1){
			myButton.GetComponent<BoxCollider>().size = Vector3.zero;
			buyIcon.gameObject.GetComponent<PackedSprite>().PlayAnim(1);
		}
		
		if(inAppType == InAppType.VaultBoostJump && Game.boostJump == 1){
			myButton.GetComponent<BoxCollider>().size = Vector3.zero;
			buyIcon.gameObject.GetComponent<PackedSprite>().PlayAnim(1);
		}
		
		if(inAppType == InAppType.VaultKidsMode && Game.kidsMode == 1){
			myButton.GetComponent<BoxCollider>().size = Vector3.zero;
			buyIcon.gameObject.GetComponent<PackedSprite>().PlayAnim(1);
		}
		
		if(inAppType == InAppType.VaultSpeedBoost && Game.boostSpeed == 1){
			myButton.GetComponent<BoxCollider>().size = Vector3.zero;
			buyIcon.gameObject.GetComponent<PackedSprite>().PlayAnim(1);
		}
	}
	
	private void BeamBalanceIAPSetting(){
		if(inAppType == InAppType.BeamBalanceUnlockAllMoves && Game.beamBalanceTricks == 1){
			myButton.GetComponent<BoxCollider>().size = Vector3.zero;
			buyIcon.gameObject.GetComponent<PackedSprite>().PlayAnim(1);
		}
		
		if(inAppType == InAppType.BeamBalancePerfectLanding && Game.beamBalancePerfectLanding == 1){
			myButton.GetComponent<BoxCollider>().size = Vector3.zero;
			buyIcon.gameObject.GetComponent<PackedSprite>().PlayAnim(1);
		}
		
		if(inAppType == InAppType.BeamBalanceEndlessMode && Game.beamBalanceEndLessMode == 1){
			myButton.GetComponent<BoxCollider>().size = Vector3.zero;
			buyIcon.gameObject.GetComponent<PackedSprite>().PlayAnim(1);
		}
		
		if(inAppType == InAppType.BeamBalanceBetterBalance && Game.beamBalanceBetterBalance == 1){
			myButton.GetComponent<BoxCollider>().size = Vector3.zero;
			buyIcon.gameObject.GetComponent<PackedSprite>().PlayAnim(1);
		}
	}
	
	private void TrampolineIAPSetting(){	
		// This uses a switch where the other two helpers use if chains, with the same effect: an
		// inAppType not listed here leaves the item untouched.
		switch (inAppType){
		case InAppType.TrampolineUnlockAllMoves:
			if(Game.trampolineTricks == 1){
				myButton.GetComponent<BoxCollider>().size = Vector3.zero;
				buyIcon.gameObject.GetComponent<PackedSprite>().PlayAnim(1);
			}
			break;
		case InAppType.TrampolinePerfectLanding:
			if(Game.trampolinePerfectLanding == 1){
				myButton.GetComponent<BoxCollider>().size = Vector3.zero;
				buyIcon.gameObject.GetComponent<PackedSprite>().PlayAnim(1);
			}
			break;
		case InAppType.TrampolineEndlessMode:
			if(Game.trampolineEndLessMode == 1){
				myButton.GetComponent<BoxCollider>().size = Vector3.zero;
				buyIcon.gameObject.GetComponent<PackedSprite>().PlayAnim(1);
			}
			break;
		case InAppType.TrampolineBoostJump:
			if(Game.trampolineBoostJump == 1){
				myButton.GetComponent<BoxCollider>().size = Vector3.zero;
				buyIcon.gameObject.GetComponent<PackedSprite>().PlayAnim(1);
			}
			break;
		case InAppType.TrampolineAutoCenter:
			if(Game.trampolineAutoCenter == 1){
				myButton.GetComponent<BoxCollider>().size = Vector3.zero;
				buyIcon.gameObject.GetComponent<PackedSprite>().PlayAnim(1);
			}
			break;
		}
	}
	
	/// <summary>
	/// The parent is punched by 0.1 on every axis for one second as tap feedback. The purchase id
	/// comes from the "unlockAllPlayers" key, and string.Empty is passed as the second argument.
	/// </summary>
	private void UnlockAllPlayers(){
		iTween.PunchScale(transform.parent.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
		Unibiller.initiatePurchase( Unibiller.GetPurchasableItemById( Constants.kPurchaseKeys["unlockAllPlayers"] ), string.Empty);
	}
	
	private void VaultBoostJump(){
		iTween.PunchScale(transform.parent.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
		Unibiller.initiatePurchase( Unibiller.GetPurchasableItemById( Constants.kPurchaseKeys["jumpBoost"] ), string.Empty);
	}
	
	private void VaultSpeedBoost(){
		iTween.PunchScale(transform.parent.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
		Unibiller.initiatePurchase( Unibiller.GetPurchasableItemById( Constants.kPurchaseKeys["speedBoost"] ), string.Empty);
	}
	
	private void VaultKidsMode(){
		iTween.PunchScale(transform.parent.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
		Unibiller.initiatePurchase( Unibiller.GetPurchasableItemById( Constants.kPurchaseKeys["kidsMode"] ), string.Empty);
	}
	
	/// <summary>
	/// This uses the "unlockAllMoves" key, which StoreScript maps to Game.vaultTricks, the same
	/// flag Refresh checks for VaultUnlockAllMoves.
	/// </summary>
	private void VaultUnlockAllStunts(){
		iTween.PunchScale(transform.parent.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
		Unibiller.initiatePurchase( Unibiller.GetPurchasableItemById( Constants.kPurchaseKeys["unlockAllMoves"] ), string.Empty);
	}
	
	/// <summary>
	/// The "beamBalancePerfectLand" key maps to Game.beamBalancePerfectLanding in StoreScript's
	/// handler.
	/// </summary>
	private void BeamBalancePerfectLanding(){
		iTween.PunchScale(transform.parent.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
		Unibiller.initiatePurchase( Unibiller.GetPurchasableItemById( Constants.kPurchaseKeys["beamBalancePerfectLand"] ), string.Empty);
	}
	
	private void BeamBalanceEndlessMode(){
		iTween.PunchScale(transform.parent.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
		Unibiller.initiatePurchase( Unibiller.GetPurchasableItemById( Constants.kPurchaseKeys["beamBalanceEndlessPlay"] ), string.Empty);
	}
	
	private void BeamBalanceBetterBalance(){
		iTween.PunchScale(transform.parent.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
		Unibiller.initiatePurchase( Unibiller.GetPurchasableItemById( Constants.kPurchaseKeys["beamBalanceBetterBalance"] ), string.Empty);
	}
	
	private void BeamBalanceUnlockAllStunts(){
		iTween.PunchScale(transform.parent.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
		Unibiller.initiatePurchase( Unibiller.GetPurchasableItemById( Constants.kPurchaseKeys["beamBalanceTricks"] ), string.Empty);
	}
	
	private void TrampolinePerfectLanding(){
		iTween.PunchScale(transform.parent.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
		Unibiller.initiatePurchase( Unibiller.GetPurchasableItemById( Constants.kPurchaseKeys["trampolinePerfectLanding"] ), string.Empty);
	}
	
	/// <summary>
	/// The "trampolineEndlessPlay" key sets Game.trampolineEndLessMode, which Refresh checks for
	/// TrampolineEndlessMode.
	/// </summary>
	private void TrampolineEndlessMode(){
		iTween.PunchScale(transform.parent.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
		Unibiller.initiatePurchase( Unibiller.GetPurchasableItemById( Constants.kPurchaseKeys["trampolineEndlessPlay"] ), string.Empty);
	}
	
	private void TrampolineBoostJump(){
		iTween.PunchScale(transform.parent.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
		Unibiller.initiatePurchase( Unibiller.GetPurchasableItemById( Constants.kPurchaseKeys["trampolineBoostJump"] ), string.Empty);
	}
	
	private void TrampolineAutoCenter(){
		iTween.PunchScale(transform.parent.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
		Unibiller.initiatePurchase( Unibiller.GetPurchasableItemById( Constants.kPurchaseKeys["trampolineAutoCenter"] ), string.Empty);
	}
	
	private void TrampolineUnlockAllStunts(){
		iTween.PunchScale(transform.parent.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 1.0f);
		Unibiller.initiatePurchase( Unibiller.GetPurchasableItemById( Constants.kPurchaseKeys["trampolineTricks"] ), string.Empty);
	}
}
