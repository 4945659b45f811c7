/*
 * Runs a podium reveal for one player entry. Awake caches the named child objects. Animate reads
 * the score already shown in the text, hides the medals and the rank number, shows 0, and
 * schedules PunchRankingNumber one second later. That method plays sounds, grows the medals,
 * spawns sparks, switches the player sprite's animation, bounces the rank number in and passes the
 * stored score to ScrollTextScript.
 */
using UnityEngine;

public class PodiumPlayerObject : MonoBehaviour{

    private int score;
    private TextMesh scoreText;

    private GameObject medal1;
    private GameObject medal2;
    private GameObject medal3;
    private GameObject playerImage;
    private GameObject rankNumber;

    private void Awake(){
        medal1 = transform.FindChild("Medal 1").gameObject;
        medal2 = transform.FindChild("Medal 2").gameObject;
        medal3 = transform.FindChild("Medal 3").gameObject;
        playerImage = transform.FindChild("Player Image").gameObject;
        scoreText = transform.FindChild("Score Text").GetComponent<TextMesh>();
        rankNumber = transform.FindChild("Rank Number").gameObject;
    }

    public void Animate(){
        // scoreText must hold a plain integer when Animate is called, because int.Parse throws on
        // anything else.
        score = int.Parse(scoreText.text);
        medal1.transform.localScale = medal2.transform.localScale = medal3.transform.localScale = Vector3.zero;
        rankNumber.transform.localScale = Vector3.zero;
        scoreText.text = "0";
        Invoke("PunchRankingNumber",1f);
    }

    private void PunchRankingNumber(){
        InGameScriptRefrences.soundFxManager.PlayLevelClearSound();
        iTween.ScaleTo(medal1, new Vector3(0.55f,0.55f,0.55f), 1f);
        iTween.ScaleTo(medal2, new Vector3(0.55f,0.55f,0.55f),1f);
        iTween.ScaleTo(medal3, new Vector3(0.55f,0.55f,0.55f), 1f);


        InGameScriptRefrences.soundFxManager.PlayStarSound();
        Object.Instantiate(InGameScriptRefrences.gamePrefabs.oneShotSparkParticleGUI, playerImage.transform.position, Quaternion.identity);
        // Plays the animation seven indices after the current one, so the sprite's animation list
        // must keep that offset.
        playerImage.GetComponent<PackedSprite>().PlayAnim(playerImage.GetComponent<PackedSprite>().CurAnimIndex + 7);
        rankNumber.transform.localScale = new Vector3(1, 1, 1);
        // iTween.Defaults is static, so this bounce ease also applies to any later iTween call
        // that relies on the default.
        iTween.Defaults.easeType = iTween.EaseType.bounce;
        // The scale was set to 1 just before, so ScaleFrom starts at 8 and shrinks back to 1 over
        // 0.3 seconds.
        iTween.ScaleFrom(rankNumber, rankNumber.transform.localScale * 8f, 0.3f);
        ScrollTextScript.Scroll(scoreText, 0, score, 3, 0, InGameScriptRefrences.soundFxManager.pointClickSound);
        

    }
}
