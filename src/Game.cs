/*
 * Holds the game's shared state in static fields and moves it to and from Unity PlayerPrefs.
 * LoadGameSettings reads every saved key into the fields. SaveGameSettings writes them all back,
 * while SaveIAPs writes only the unlock and purchase flags plus the two endless-mode best scores.
 * Reset clears progress, scores and purchases, leaves two players unlocked and then saves, so the
 * cleared state also replaces what was stored. The per-player arrays stay null until
 * LoadGameSettings or Reset has run, so one of them must come before any code reads those arrays.
 */
using UnityEngine;

/// <summary>
/// Every member is static, so the values are shared by all scripts and scenes without needing an
/// instance of this component.
/// </summary>
public class Game : MonoBehaviour {
    
    public enum GameState {
        None,
        Start,
        Playing,
        Pause,
        GameOver,
        Finish,
    }

    /// <summary>
    /// Six names, the same count as totalNumberOfPlayers, which sizes every per-player array below.
    /// </summary>
    public enum PlayerName {
        Andrew,
        Audry,
        Bridget,
        Jacob,
        Minyo,
        Nicole,
    }

    public enum GameType {
        SpringBoard,
        Trampoline,
        BeamBalance,
    }

    /// <summary>
    /// By C# defaults OFF is 0 and ON is 1, the same two values that int flags such as kidsMode
    /// hold.
    /// </summary>
    public enum KidsMode {
        OFF,
        ON,
    }

    public enum BoostSetting {
        OFF,
        ON,
    }

    /// <summary>
    /// Reset and LoadGameSettings size this at three entries per player, which is 18 for six
    /// players; it stays null until one of them runs.
    /// </summary>
    public static int[] medalAwarded;
    public static GameState gameState;
    public static int highScore;

    public static bool isReadyForAppStore = false;

    /// <summary>
    /// These are ints rather than bools because PlayerPrefs only stores int, float and string
    /// values; 1 is the value used until a saved one is read.
    /// </summary>
    public static int soundStatus = 1;
    public static int musicStatus = 1;
    /// <summary>
    /// The volumes are never saved, loaded or touched by Reset, so each run starts them at 1.0.
    /// </summary>
    public static float soundEffectVolume = 1.0f;
    public static float musicVolume = 1.0f;
    /// <summary>
    /// Holds one flag per player, in the same order as PlayerName, and IsAllPlayerUnlocked treats
    /// any nonzero entry as unlocked. LoadGameSettings and Reset both force the first two entries
    /// to 1.
    /// </summary>
    public static int[] isplayerUnlocked = {1, 0, 0, 0, 0, 0};
    /// <summary>
    /// Purchase flags: InAppReset zeroes all of them, SaveIAPs persists them without the score
    /// data, and IsEverythingPurchased tests fourteen of them for the value 1.
    /// </summary>
    public static int boostLand = 0;
    public static int boostSpeed = 0;
    public static int boostJump =0;
    public static int boostFlip = 0;
    public static int kidsMode = 0;
    public static int vaultTricks = 0;
    public static int playersUnlocked = 0;

    /// <summary>
    /// Best and current score arrays hold one entry per player, and their medal partners hold three
    /// entries per player, e.g. 6 and 18 for six players.
    /// </summary>
    public static int[] playersBestScoreVault;
    public static int[] playersBestMedalsVault;

    public static int[] playersBestScoreTrampoline;
    public static int[] playersBestMedalsTrampoline;

    public static int[] playersBestScoreBeamBalance;
    public static int[] playersBestMedalsBeamBalance;

    public static int[] playersCurrentScoreVault;
    public static int[] playersCurrentMedalsVault;

    public static int[] playersCurrentScoreTrampoline;
    public static int[] playersCurrentMedalsTrampoline;

    public static int[] playersCurrentScoreBeamBalance;
    public static int[] playersCurrentMedalsBeamBalance;

    /// <summary>
    /// Their lengths come from totalNumberOfPlayers: two entries per player for scores (12 for six
    /// players) and three per player for medals (18).
    /// </summary>
    public static int[] topSixScoreVault;
    public static int[] topSixScoreTrampoline;
    public static int[] topSixScoreBeamBalance;

    public static int[] topSixMedalsVault;
    public static int[] topSixMedalsTrampoline;
    public static int[] topSixMedalsBeamBalance;

    /// <summary>
    /// isKidsModeOn and isTutorialOn are never written by SaveGameSettings, so they last only for
    /// the current run; kidsMode is the flag that is persisted.
    /// </summary>
    public static bool isKidsModeOn = false;
    public static int isTutorialOn = 0;
    public static int springBoardTutorialPlayed = 0;
    public static int trampolineTutorialPlayed = 0;
    public static int beamBalanceTutorialPlayed = 0;

    public static int trampolineTricks = 0;
    public static int trampolineBoostJump = 0;
    public static int trampolineAutoCenter = 0;
    public static int trampolineEndLessMode = 0;
    public static int trampolinePerfectLanding = 0;

    public static int beamBalanceTricks = 0;
    public static int beamBalanceBetterBalance = 0;
    public static int beamBalancePerfectLanding = 0;
    public static int beamBalanceEndLessMode = 0;

    /// <summary>
    /// These switches exist only at runtime; the persisted flags are trampolineEndLessMode and
    /// beamBalanceEndLessMode.
    /// </summary>
    public static bool isTrampolineEndlessModeOn = false;
    public static bool isBeamBalanceEndlessModeOn = false;

    /// <summary>
    /// backFromAdColony lives only in memory, while isRestorePurchasePopupShown is saved and loaded
    /// under "Restore Popup Shown" and set back to 0 by Reset.
    /// </summary>
    public static bool backFromAdColony = false;
    public static int isRestorePurchasePopupShown = 0;

    /// <summary>
    /// Every array length in Reset and LoadGameSettings derives from this count. Reset also writes
    /// isplayerUnlocked up to this count without reallocating it, so that array must be at least
    /// this long.
    /// </summary>
    public static int totalNumberOfPlayers = 6;
    public static int currentPlayerIndex = 0;

    public static GameType gameType = GameType.SpringBoard;

    public static int endlessModeBestScoreTrampoline = 0;
    public static int endlessModeBestScoreBeamBalance = 0;

    /// <summary>
    /// Zeroes the settings flags, tutorial flags and best scores, allocates new arrays, unlocks
    /// players 0 and 1, clears purchases through InAppReset and finally saves. Sound and music go
    /// back to 1, while the volumes, gameState, gameType and currentPlayerIndex keep their values.
    /// </summary>
    public static void Reset() {
        isKidsModeOn = false;
        soundStatus = 1;
        musicStatus = 1;
        isRestorePurchasePopupShown = 0;
        isTutorialOn = 0;
        springBoardTutorialPlayed = 0;
        trampolineTutorialPlayed = 0;
        beamBalanceTutorialPlayed = 0;
        endlessModeBestScoreTrampoline = 0;
        endlessModeBestScoreBeamBalance = 0;
        highScore = 0;

        // Clears the existing array in place instead of replacing it, so it must already hold
        // totalNumberOfPlayers entries.
        for (int i = 0; i < Game.totalNumberOfPlayers; i++) {
            isplayerUnlocked[i] = 0;
        }
        // New C# int arrays are zero-filled, and that is how every score and medal array gets
        // cleared here.
        medalAwarded = new int[totalNumberOfPlayers * 3];

        playersBestScoreVault = new int[totalNumberOfPlayers];
        playersBestMedalsVault = new int[totalNumberOfPlayers * 3];

        playersBestScoreTrampoline = new int[totalNumberOfPlayers];
        playersBestMedalsTrampoline = new int[totalNumberOfPlayers * 3];

        playersBestScoreBeamBalance = new int[totalNumberOfPlayers];
        playersBestMedalsBeamBalance = new int[totalNumberOfPlayers * 3];

        playersCurrentScoreVault = new int[totalNumberOfPlayers];
        playersCurrentMedalsVault = new int[totalNumberOfPlayers * 3];

        playersCurrentScoreTrampoline = new int[totalNumberOfPlayers];
        playersCurrentMedalsTrampoline = new int[totalNumberOfPlayers * 3];

        playersCurrentScoreBeamBalance = new int[totalNumberOfPlayers];
        playersCurrentMedalsBeamBalance = new int[totalNumberOfPlayers * 3];

        topSixScoreVault = new int[totalNumberOfPlayers * 2];
        topSixScoreTrampoline = new int[totalNumberOfPlayers * 2];
        topSixScoreBeamBalance = new int[totalNumberOfPlayers * 2];

        topSixMedalsVault = new int[totalNumberOfPlayers * 3];
        topSixMedalsTrampoline = new int[totalNumberOfPlayers * 3];
        topSixMedalsBeamBalance = new int[totalNumberOfPlayers * 3];
    
        // Set after the clearing loop so the first two players stay available after a reset,
        // matching what LoadGameSettings enforces.
        isplayerUnlocked[0] = 1;
        isplayerUnlocked[1] = 1;

        // InAppReset runs before the save so the zeroed purchase flags also overwrite the stored
        // ones.
        InAppReset();
        SaveGameSettings();
    }

    /// <summary>
    /// Changes memory only and writes nothing to PlayerPrefs. A caller other than Reset must follow
    /// it with SaveIAPs or SaveGameSettings for the cleared flags to last.
    /// </summary>
    public static void InAppReset() {
        boostLand = 0;
        boostSpeed = 0;
        boostJump = 0;
        boostFlip = 0;
        kidsMode = 0;
        vaultTricks = 0;
        playersUnlocked = 0;

        trampolineTricks = 0;
        trampolineBoostJump = 0;
        trampolineAutoCenter = 0;
        trampolineEndLessMode = 0;
        trampolinePerfectLanding = 0;
        beamBalanceTricks = 0;
        beamBalanceBetterBalance =0 ;
        beamBalancePerfectLanding = 0;
        beamBalanceEndLessMode = 0;   
    }

    /// <summary>
    /// Each PlayerPrefs.GetInt passes the field's current value as its default, so a missing key
    /// leaves that field unchanged. On a first run the initializers stand: 1 for sound and music, 0
    /// elsewhere.
    /// </summary>
    public static void LoadGameSettings(){
        isRestorePurchasePopupShown = PlayerPrefs.GetInt("Restore Popup Shown", isRestorePurchasePopupShown);
        soundStatus = PlayerPrefs.GetInt("Sound Status", soundStatus);
        musicStatus = PlayerPrefs.GetInt("Music Status", musicStatus);
        springBoardTutorialPlayed = PlayerPrefs.GetInt("Spring Tutorial Played", springBoardTutorialPlayed);
        trampolineTutorialPlayed = PlayerPrefs.GetInt("Trampoline Tutorial Played", trampolineTutorialPlayed);
        beamBalanceTutorialPlayed = PlayerPrefs.GetInt("Beam Balance Tutorial Played", beamBalanceTutorialPlayed);

        highScore = PlayerPrefs.GetInt("High Score", highScore);
        isplayerUnlocked = PlayerPrefsX.GetIntArray("Player Available", 0, Game.totalNumberOfPlayers);
        // Applied after the read so stored data cannot lock the first two players.
        isplayerUnlocked[0] = 1;
        isplayerUnlocked[1] = 1;
        medalAwarded = PlayerPrefsX.GetIntArray("Medals Awarded", 0, Game.totalNumberOfPlayers * 3);

        // Vault data sits under keys with no event suffix. Any key changed here must be changed
        // the same way in SaveGameSettings, or previously saved values stop being found.
        playersBestScoreVault = PlayerPrefsX.GetIntArray("Players Best Score", 0, Game.totalNumberOfPlayers);
        playersBestMedalsVault = PlayerPrefsX.GetIntArray("Players Best Medal", 0, Game.totalNumberOfPlayers * 3);

        playersBestScoreTrampoline = PlayerPrefsX.GetIntArray("Players Best Score Trampoline", 0, Game.totalNumberOfPlayers);
        playersBestMedalsTrampoline = PlayerPrefsX.GetIntArray("Players Best Medal Trampoline", 0, Game.totalNumberOfPlayers * 3);

        playersBestScoreBeamBalance = PlayerPrefsX.GetIntArray("Players Best Score Beam", 0, Game.totalNumberOfPlayers);
        playersBestMedalsBeamBalance = PlayerPrefsX.GetIntArray("Players Best Medal Beam", 0, Game.totalNumberOfPlayers * 3);

        playersCurrentScoreVault = PlayerPrefsX.GetIntArray("Players Current Score", 0, Game.totalNumberOfPlayers);
        playersCurrentMedalsVault = PlayerPrefsX.GetIntArray("Players Current Medal", 0, Game.totalNumberOfPlayers * 3);

        playersCurrentScoreTrampoline = PlayerPrefsX.GetIntArray("Players Current Score Trampoline", 0, Game.totalNumberOfPlayers);
        playersCurrentMedalsTrampoline = PlayerPrefsX.GetIntArray("Players Current Medal Trampoline", 0, Game.totalNumberOfPlayers * 3);

        playersCurrentScoreBeamBalance = PlayerPrefsX.GetIntArray("Players Current Score Beam", 0, Game.totalNumberOfPlayers);
        playersCurrentMedalsBeamBalance = PlayerPrefsX.GetIntArray("Players Current Medal Beam", 0, Game.totalNumberOfPlayers * 3);

        topSixScoreVault = PlayerPrefsX.GetIntArray("Top Six Score Vault", 0, Game.totalNumberOfPlayers * 2);
        topSixScoreTrampoline = PlayerPrefsX.GetIntArray("Top Six Score Trampoline", 0, Game.totalNumberOfPlayers * 2);
        topSixScoreBeamBalance =  PlayerPrefsX.GetIntArray("Top Six Score Beam", 0, Game.totalNumberOfPlayers * 2);

        topSixMedalsVault = PlayerPrefsX.GetIntArray("Top Six Medal Vault", 0, Game.totalNumberOfPlayers * 3);
        topSixMedalsTrampoline = PlayerPrefsX.GetIntArray("Top Six Medal Trampoline", 0, Game.totalNumberOfPlayers * 3);
        topSixMedalsBeamBalance = PlayerPrefsX.GetIntArray("Top Six Medal Beam", 0, Game.totalNumberOfPlayers * 3);

        boostLand = PlayerPrefs.GetInt("Boost Landing", boostLand);
        boostSpeed = PlayerPrefs.GetInt("Boost Speed", boostSpeed);
        boostJump = PlayerPrefs.GetInt("Boost Jump", boostJump);
        boostFlip = PlayerPrefs.GetInt("Boost Flip", boostFlip);
        kidsMode = PlayerPrefs.GetInt("Kids Mode", kidsMode);
        // vaultTricks is stored under "allMoves", and SaveGameSettings and SaveIAPs use that same
        // key.
        vaultTricks = PlayerPrefs.GetInt("allMoves", vaultTricks);
        playersUnlocked = PlayerPrefs.GetInt("Players Unlocked", playersUnlocked);
        endlessModeBestScoreTrampoline = PlayerPrefs.GetInt("Endless Score Trampoline", endlessModeBestScoreTrampoline);
        endlessModeBestScoreBeamBalance = PlayerPrefs.GetInt("Endless Score Beam", endlessModeBestScoreBeamBalance);

        trampolineTricks = PlayerPrefs.GetInt("Tramp Tricks", trampolineTricks);
        trampolineBoostJump = PlayerPrefs.GetInt("Tramp Boost Jump", trampolineBoostJump);
        trampolineAutoCenter = PlayerPrefs.GetInt("Tramp AutoCenter", trampolineAutoCenter);
        trampolineEndLessMode = PlayerPrefs.GetInt("Tramp Endless Mode", trampolineEndLessMode);
        trampolinePerfectLanding = PlayerPrefs.GetInt("Tramp Perfect Landing", trampolinePerfectLanding);
        beamBalanceTricks = PlayerPrefs.GetInt("Beam Tricks", beamBalanceTricks);
        beamBalanceBetterBalance = PlayerPrefs.GetInt("Beam Better Balance", beamBalanceBetterBalance);
        beamBalancePerfectLanding = PlayerPrefs.GetInt("Beam Perfect Landing", beamBalancePerfectLanding);
        beamBalanceEndLessMode = PlayerPrefs.GetInt("Beam Endless Mode", beamBalanceEndLessMode);
        
    }

    /// <summary>
    /// Mirrors LoadGameSettings key for key, so any key added to or renamed in one must be matched
    /// in the other.
    /// </summary>
    public static void SaveGameSettings(){
        PlayerPrefs.SetInt("Restore Popup Shown",isRestorePurchasePopupShown);
        PlayerPrefs.SetInt("Sound Status", soundStatus);
        PlayerPrefs.SetInt("Music Status", musicStatus);
        PlayerPrefs.SetInt("Spring Tutorial Played", springBoardTutorialPlayed);
        PlayerPrefs.SetInt("Trampoline Tutorial Played", trampolineTutorialPlayed);
        PlayerPrefs.SetInt("Beam Balance Tutorial Played", beamBalanceTutorialPlayed);

        PlayerPrefs.SetInt("High Score", highScore);
        PlayerPrefsX.SetIntArray("Player Available", isplayerUnlocked);
        PlayerPrefsX.SetIntArray("Medals Awarded", medalAwarded);

        PlayerPrefsX.SetIntArray("Players Best Score", playersBestScoreVault);
        PlayerPrefsX.SetIntArray("Players Best Medal", playersBestMedalsVault);

        PlayerPrefsX.SetIntArray("Players Best Score Trampoline", playersBestScoreTrampoline);
        PlayerPrefsX.SetIntArray("Players Best Medal Trampoline", playersBestMedalsTrampoline);

        PlayerPrefsX.SetIntArray("Players Best Score Beam", playersBestScoreBeamBalance);
        PlayerPrefsX.SetIntArray("Players Best Medal Beam", playersBestMedalsBeamBalance);

        PlayerPrefsX.SetIntArray("Players Current Score", playersCurrentScoreVault);
        PlayerPrefsX.SetIntArray("Players Current Medal", playersCurrentMedalsVault);

        PlayerPrefsX.SetIntArray("Players Current Score Trampoline", playersCurrentScoreTrampoline);
        PlayerPrefsX.SetIntArray("Players Current Medal Trampoline", playersCurrentMedalsTrampoline);

        PlayerPrefsX.SetIntArray("Players Current Score Beam", playersCurrentScoreBeamBalance);
        PlayerPrefsX.SetIntArray("Players Current Medal Beam", playersCurrentMedalsBeamBalance);

        PlayerPrefsX.SetIntArray("Top Six Score Vault", topSixScoreVault);
        PlayerPrefsX.SetIntArray("Top Six Score Trampoline", topSixScoreTrampoline);
        PlayerPrefsX.SetIntArray("Top Six Score Beam", topSixScoreBeamBalance);

        PlayerPrefsX.SetIntArray("Top Six Medal Vault", topSixMedalsVault);
        PlayerPrefsX.SetIntArray("Top Six Medal Trampoline", topSixMedalsTrampoline);
        PlayerPrefsX.SetIntArray("Top Six Medal Beam", topSixMedalsBeamBalance);

        PlayerPrefs.SetInt("Boost Landing", boostLand);
        PlayerPrefs.SetInt("Boost Speed", boostSpeed);
        PlayerPrefs.SetInt("Boost Jump",boostJump);
        PlayerPrefs.SetInt("Boost Flip", boostFlip);
        PlayerPrefs.SetInt("Kids Mode",kidsMode);
        PlayerPrefs.SetInt("allMoves", vaultTricks);
        PlayerPrefs.SetInt("Players Unlocked", playersUnlocked);
        PlayerPrefs.SetInt("Endless Score Trampoline", endlessModeBestScoreTrampoline);
        PlayerPrefs.SetInt("Endless Score Beam", endlessModeBestScoreBeamBalance);

        PlayerPrefs.SetInt("Tramp Tricks", trampolineTricks);
        PlayerPrefs.SetInt("Tramp Boost Jump", trampolineBoostJump);
        PlayerPrefs.SetInt("Tramp AutoCenter", trampolineAutoCenter);
        PlayerPrefs.SetInt("Tramp Endless Mode", trampolineEndLessMode);
        PlayerPrefs.SetInt("Tramp Perfect Landing", trampolinePerfectLanding);
        PlayerPrefs.SetInt("Beam Tricks", beamBalanceTricks);
        PlayerPrefs.SetInt("Beam Better Balance", beamBalanceBetterBalance);
        PlayerPrefs.SetInt("Beam Perfect Landing", beamBalancePerfectLanding);
        PlayerPrefs.SetInt("Beam Endless Mode", beamBalanceEndLessMode);
    }
    /// <summary>
    /// Writes only the unlocked-player array, the purchase flags and the two endless-mode best
    /// scores. Scores, medals, tutorial flags and sound settings keep whatever values were last
    /// stored.
    /// </summary>
    public static void SaveIAPs() {
        PlayerPrefsX.SetIntArray("Player Available", isplayerUnlocked);
        PlayerPrefs.SetInt("Boost Landing", boostLand);
        PlayerPrefs.SetInt("Boost Speed", boostSpeed);
        PlayerPrefs.SetInt("Boost Jump", boostJump);
        PlayerPrefs.SetInt("Boost Flip", boostFlip);
        PlayerPrefs.SetInt("Kids Mode", kidsMode);
        PlayerPrefs.SetInt("allMoves", vaultTricks);
        PlayerPrefs.SetInt("Players Unlocked", playersUnlocked);
        PlayerPrefs.SetInt("Endless Score Trampoline", endlessModeBestScoreTrampoline); ;
        PlayerPrefs.SetInt("Endless Score Beam", endlessModeBestScoreBeamBalance);

        PlayerPrefs.SetInt("Tramp Tricks", trampolineTricks);
        PlayerPrefs.SetInt("Tramp Boost Jump", trampolineBoostJump);
        PlayerPrefs.SetInt("Tramp AutoCenter", trampolineAutoCenter);
        PlayerPrefs.SetInt("Tramp Endless Mode", trampolineEndLessMode);
        PlayerPrefs.SetInt("Tramp Perfect Landing", trampolinePerfectLanding);
        PlayerPrefs.SetInt("Beam Tricks", beamBalanceTricks);
        PlayerPrefs.SetInt("Beam Better Balance", beamBalanceBetterBalance);
        PlayerPrefs.SetInt("Beam Perfect Landing", beamBalancePerfectLanding);
        PlayerPrefs.SetInt("Beam Endless Mode", beamBalanceEndLessMode);
    }

    /// <summary>
    /// Scans players in index order and returns false at the first 0 entry; for example {1,1,0,...}
    /// stops at index 2. Any nonzero value counts as unlocked.
    /// </summary>
    public static bool IsAllPlayerUnlocked(){
        for (int i = 0; i < totalNumberOfPlayers; i++){
            if (isplayerUnlocked[i] == 0){
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// Returns true only when all fourteen flags in the condition equal exactly 1; any other value,
    /// such as 0 or 2, counts as not bought. boostLand and boostFlip take no part in the test.
    /// </summary>
    public static bool IsEverythingPurchased() {
        if (vaultTricks == 1 && boostSpeed == 1 && boostJump == 1 && trampolineTricks == 1 && trampolinePerfectLanding == 1 && trampolineBoostJump == 1 && 
            trampolineAutoCenter == 1 && trampolineEndLessMode == 1 && beamBalanceTricks == 1 && beamBalancePerfectLanding == 1 && 
            beamBalanceBetterBalance ==1 && beamBalanceEndLessMode == 1 && kidsMode == 1 && playersUnlocked == 1) {
            return true;
           
        }
        return false;
    }
}
