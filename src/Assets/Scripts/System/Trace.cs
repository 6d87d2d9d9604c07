using UnityEngine;

/// <summary>
/// Класс Trace
/// Описывает трассировку для "состояния" 
/// </summary>
public static class Trace
{
    public static void trace(params object[] list)
    {
        string line = string.Empty;
        for (int i = 0; i < list.Length; i++)
        {
            line += list[i] + " ";
        }
        Debug.Log(line);
    }
}
