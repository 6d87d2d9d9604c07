/*
 * Counts up end-of-stage results each frame. Defeated enemies and the score climb toward
 * GAME_STAGE_COMPONENT's totals while the counter sound loops. Once both match, counting stops and
 * the hi-score badge animates if isHiScore is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageStats:MonoBehaviour{

    public Tween hiScore;
    public bool isHiScore;
    public Image rank;
    
    public Text stats;
    int currentEnemy;
    int currentScores;

    float slower;
    int increaser = 1;

    bool animate = true;

    public string Rank{
        set{
            switch (value) {
                case "S":
                    rank.sprite = GameGraphics.RANK_S; 
                    break;
                case "A":
                    rank.sprite = GameGraphics.RANK_A; 
                    break;
                case "B":
                    rank.sprite = GameGraphics.RANK_B; 
                    break;
                case "C":
                    rank.sprite = GameGraphics.RANK_C; 
                    break;
                case "D":
                    rank.sprite = GameGraphics.RANK_D; 
                    break;
            }
        }
    }

    void Awake(){
        // Children are taken by index: 1 is the rank image, 2 the stats text and 3 the hi-score
        // tween.
        rank = transform.GetChild (1).GetComponent<Image> ();
        stats = transform.GetChild (2).GetComponent<Text> ();
        hiScore = transform.GetChild (3).GetComponent<Tween> ();
    }

    void Update(){

        if (animate) {

            stats.text = formatStats (currentEnemy, currentScores);

            if(!GameSound.Counter.isPlaying){
                GameSound.Counter.Play();
            }

            if(currentScores == GameGraphics.GAME_STAGE_COMPONENT.scores && currentEnemy == GameGraphics.GAME_STAGE_COMPONENT.squadLink.sb.defeatedUnits){
                animate = false;

                if(isHiScore){
                    hiScore.gameObject.SetActive(true);
                    hiScore.runAnimation = true;
                }
            }

            // The rank appears as soon as the enemy count reaches the total, even while the score
            // is still counting.
            if(currentEnemy == GameGraphics.GAME_STAGE_COMPONENT.squadLink.sb.defeatedUnits){
                rank.gameObject.SetActive(true);
                rank.gameObject.GetComponent<Tween>().runAnimation = true;
            }

            // slower rises by 0.5 each frame, so enemies count up on every other frame.
            if(currentEnemy < GameGraphics.GAME_STAGE_COMPONENT.squadLink.sb.defeatedUnits && slower % 1 == 0){
                currentEnemy++;
            }

            if(currentScores < GameGraphics.GAME_STAGE_COMPONENT.scores){
                currentScores+=10 * increaser;
            }

            slower += 0.5f;

            // Steps of 100 are used while the total exceeds 2000 and over 1000 remain. Example:
            // total 5000 at 3500 gives a gap of 1500, so the step is 100.
            increaser = GameGraphics.GAME_STAGE_COMPONENT.scores > 2000 && GameGraphics.GAME_STAGE_COMPONENT.scores - currentScores > 1000 ? 10 : 1;
        }
    }

    string formatStats(int unitsCount, int scores){
        return "Enemies defeated: " + unitsCount + " / " + GameGraphics.GAME_STAGE_COMPONENT.squadLink.sb.totalUnits + 
        "\nScores: " +  scores.ToString("0,00");
    }
}
