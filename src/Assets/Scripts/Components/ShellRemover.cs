using UnityEngine;

/// <summary>
/// Класс ShellRemover
/// Cистема удаления снарядов при выходе за пределы игрового поля
/// Представляет изначальный вариант класса Remover и добавлена для дополнительной отладки в случае возникновений исключений
/// </summary>
public class ShellRemover : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<Shell>() != null && other.GetComponent<Beam>() == null)
        {
            Destroy(other.gameObject);
        }
    }
}
