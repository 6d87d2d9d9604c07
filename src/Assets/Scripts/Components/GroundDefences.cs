/*
 * Spawns a random number of turrets at distinct points taken from the Defences list when the
 * object starts, binding each turret to its point, and destroys those turrets when this object is
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Класс GroundDefences
/// Описывает наземные защитные сооружения на панелях миссий Silva
/// </summary>
public class GroundDefences : MonoBehaviour
{
    public List<GameObject> Defences;

    public List<GameObject> DefencesList = new List<GameObject>();

    private Vector3 scale = new Vector3(0.9f, 0.9f, 0.9f);

    void Start()
    {
        // Integer Random.Range excludes its maximum, so with 5 points amount is 1 to 4 and at
        // least one point stays empty.
        int amount = Random.Range(1, Defences.Count);

        for (int i=0; i<amount; i++)
        {
            int rand = Random.Range(0, Defences.Count);
            Transform i_trans = Defences[rand].transform;
            
            GameObject i_object = Instantiate(GameGraphics.TURRET_PREFAB);
            i_object.GetComponent<Ship>().bindPoint = i_trans;
            i_object.transform.position = i_trans.position;
            i_object.transform.localScale = scale;

            // Removing the used point shrinks the list, so later iterations never pick the same
            // point twice.
            Defences.RemoveAt(rand);
            DefencesList.Add(i_object);
        }

        Defences.Clear();
        Defences = null;
    }

    void OnDestroy()
    {
        for (int g=0; g<DefencesList.Count; g++)
        {
            // Turrets destroyed elsewhere compare equal to null through Unity's overloaded check,
            // so they are skipped.
            if (DefencesList[g] != null)
            {
                Destroy(DefencesList[g]);
            }
        }
    }
}
