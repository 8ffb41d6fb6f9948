/*
 * Holds game-wide settings and round state as static fields, shared across scenes without any
 * instance. Defaults such as level 24, a 60-second timer and 10 zombies to kill apply when the
 * type loads.
 */
using UnityEngine;
public class GameConstant : MonoBehaviour
{
    public static int SelectedGun, SelectedLevel=24;
    public static float timer = 60f;
    public static bool timesUp, gameOver, levelClear;
    public static string gameMode = string.Empty;
    public static int zombiesToKill = 10;
    public static int zombiesCount;
    public static bool isEnd;
    public static float zoomSensitivity;
    public static int storeScene;
    public static int headshots;
    public static int lifeAtEnd;
    public static bool showLocalAd;
}
