/*
 * Speed-boost lane that scrolls toward the camera, pulses in size and charges while the hero ship
 * stays inside it. Once charged, it speeds up the terrain, awards points, counts toward the
 * ChasingWave pass goal and plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedLane : MonoBehaviour{

    const float chargeValue = 0.4f;

    bool isCharged = false;

    float currentCharge = 0.0f;

    Vector3 scale;

    ChasingWave waveConnect;

    HeroShip ship;

    float speedMult = 2.5f;
    float chargeSpeed = 0.1f;

    Color chargingColor = new Color (0, 1, 0);

    void Start(){
        scale = transform.localScale;
        waveConnect = GameGraphics.GAME_STAGE.GetComponent<ChasingWave> ();
    }

    void Update(){

        transform.position += Vector3.back * GameGraphics.TERRAIN.Speed * 0.8f * Time.deltaTime;
        // PingPong over Time.time/2 keeps the scale between 1 and 1.2 times the original.
        transform.localScale = scale * (Mathf.PingPong (Time.time / 2, 0.2f) + 1);

        if (transform.position.z < -9) {
            Destroy (gameObject);
        }
    }

    void OnTriggerStay(Collider other){
        Ship s = other.gameObject.GetComponent<HeroShip> ();

        if (s != null) {
            // Charge grows per physics step, not per second: at 0.1 a step, it reaches 0.4 after
            // about four steps.
            currentCharge += chargeSpeed;

            gameObject.GetComponent<MeshRenderer> ().material.color = chargingColor;

            if (currentCharge >= chargeValue) {
                isCharged = true;
                GameGraphics.TERRAIN.Speed = StageTerrain.defaultSpeed * speedMult;

                // Disabling the collider stops further trigger calls, so the reward is given once.
                gameObject.GetComponent<BoxCollider> ().enabled = false;

                GameGraphics.GAME_STAGE_COMPONENT.scores += 70;
                GameObject g = Instantiate (GameGraphics.MESSAGE_UI, Camera.main.WorldToScreenPoint (transform.position), GameGraphics.QUATERNION_ZERO, GameGraphics.CANVAS.transform);
                g.GetComponent<FadeAndSlide> ().sprite = 70;

                waveConnect.unitsDefeated++;
                waveConnect.Units.Remove (gameObject);

                GameGraphics.GAME_STAGE_COMPONENT.lanesCounter.text = waveConnect.unitsDefeated + " / " + waveConnect.countToPass; 

                if(waveConnect.unitsDefeated == waveConnect.countToPass){
                    GameGraphics.GAME_STAGE_COMPONENT.lanesCounter.color = GameGraphics.COLOR_MAT_GREEN_BRIGHT; 
                }

                GameSound.CollectHP.Play ();
            }
        }
    }

    void OnDestroy(){
        // Counts every lane that leaves play, whether it was charged or not.
        waveConnect.lanesCounter++;
    }
}
