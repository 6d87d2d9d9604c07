using UnityEngine;

/// <summary>
/// Класс SeModel
/// Эффект из нескольких частей: часть проигрывается, когда ей задан isRun
/// </summary>
public class SeModel : MonoBehaviour
{
    [System.Serializable]
    public class Member
    {
        public ParticleSystem particles;
        public bool isRun;
    }

    public Member[] Members;

    void Update()
    {
        for (int i = 0; i < Members.Length; i++)
        {
            // isRun is a one-shot request. It is cleared and the part plays once on the next
            // Update.
            if (Members[i].isRun)
            {
                Members[i].isRun = false;
                Members[i].particles.Play();
            }
        }
    }
}
