using UnityEngine;

/// <summary>
/// Класс TerrainGeneratorTrigger
/// Управляет генерацией игрового поля
/// </summary>
public class TerrainGeneratorTrigger : MonoBehaviour
{
    HeroShip ship;

    void OnTriggerEnter(Collider other)
    {
        // Only the hero ship requests terrain. Other colliders are ignored.
        ship = other.gameObject.GetComponent<HeroShip>();
        if (ship != null)
        {
            GameGraphics.TERRAIN.addTerrain();
        }
    }
}
