/// <summary>
/// What a store entry sells; StoreItemScript checks the matching Game flag to show it as owned.
/// </summary>
public enum InAppType
{
	UnlockAllPlayers,

	VaultUnlockAllMoves,
	VaultKidsMode,
	VaultSpeedBoost,
	VaultBoostJump,

	TrampolineUnlockAllMoves,
	TrampolinePerfectLanding,
	TrampolineBoostJump,
	TrampolineAutoCenter,
	TrampolineEndlessMode,

	BeamBalanceUnlockAllMoves,
	BeamBalancePerfectLanding,
	BeamBalanceBetterBalance,
	BeamBalanceEndlessMode
}
