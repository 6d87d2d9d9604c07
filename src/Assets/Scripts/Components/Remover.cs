using UnityEngine;

/// <summary>
/// Класс Remover
/// Cистема удаления игровых объектов при выходе за пределы игрового поля
/// </summary>
public class Remover : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        Destroy(other.gameObject);
    }
}
