/*
 * Trigger wall that reacts only to the hero ship and switches the stage between the cave section
 * and open flight. With switcher set, it moves camera and ship down, sends the current wave
 * commandWaveAttitude(false) and sets spawns to first-person height. It also unsubscribes
 * automatic wave throwing, turns fog on and destroys itself. Without switcher, it reverses each
 * step, throws a wave at once, resubscribes and starts dimming the fog.
 */
using UnityEngine;

/// <summary>
/// Класс TerrainTrigger
/// </summary>
public class TerrainTrigger : MonoBehaviour
{
    public bool switcher;

    void OnTriggerEnter(Collider obj)
    {
        if (obj.gameObject.GetComponent<HeroShip>() != null)
        {
            if (switcher)
            {
                GameGraphics.MAIN_CAMERA.switchToFirstPerson = true;
                GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.moveDown = true;

                GameGraphics.GAME_STAGE_COMPONENT.squadLink.currentWave.commandWaveAttitude(false);
                GameGraphics.CURRENT_SPAWN_Y = GameGraphics.HERO_SHIP_Y_1ST_PERSON;
                GameEvents.onWaveFinished -= GameGraphics.GAME_STAGE_COMPONENT.squadLink.throwWave;

                RenderSettings.fog = true;

                Destroy(gameObject);
            }
            else
            {
                GameGraphics.MAIN_CAMERA.switchToTop = true;
                GameGraphics.GAME_STAGE_COMPONENT.heroShipComponent.moveUp = true;

                GameGraphics.GAME_STAGE_COMPONENT.squadLink.currentWave.commandWaveAttitude(true);
                GameGraphics.CURRENT_SPAWN_Y = 0f;
                GameGraphics.GAME_STAGE_COMPONENT.squadLink.throwWave();
                GameEvents.onWaveFinished += GameGraphics.GAME_STAGE_COMPONENT.squadLink.throwWave;
                
                GameGraphics.GAME_STAGE_COMPONENT.deemFog = true;
            }
        }
    }
}
