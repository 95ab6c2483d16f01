using UnityEngine;
using System;

[Serializable]
public class GameManager : MonoBehaviour
{
    // Best score of each level, by inlevel.
    public static int[] levelscore = new int[10];

    public static int inlevel;

    public static int money;

    // 2 steers by tilting the device.
    public static int controltype;

    public static void saveProgress()
    {
        PlayerPrefs.SetInt("money", GameManager.money);
        for (int i = 0; i < GameManager.levelscore.Length; i++)
        {
            PlayerPrefs.SetInt("levelscore" + i, GameManager.levelscore[i]);
        }
        PlayerPrefs.Save();
    }
}
